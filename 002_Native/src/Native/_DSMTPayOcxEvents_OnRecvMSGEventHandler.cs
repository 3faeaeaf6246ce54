using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Kept out of COM; handler type for the OnRecvMSG event.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DSMTPayOcxEvents_OnRecvMSGEventHandler([MarshalAs(UnmanagedType.BStr)] [In] string strMSG, int nSize);
}
