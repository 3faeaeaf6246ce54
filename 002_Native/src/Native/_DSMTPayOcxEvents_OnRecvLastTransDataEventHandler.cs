using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Kept out of COM; handler type for the OnRecvLastTransData event.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DSMTPayOcxEvents_OnRecvLastTransDataEventHandler(int nResultCode, [In] [MarshalAs(UnmanagedType.BStr)] string strLastTranCode);
}
