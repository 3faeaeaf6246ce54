using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Kept out of COM; handler type for the OnCompletedJob event.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DSMTPayOcxEvents_OnCompletedJobEventHandler(int nResultCode, [In] [MarshalAs(UnmanagedType.BStr)] string strMSG);
}
