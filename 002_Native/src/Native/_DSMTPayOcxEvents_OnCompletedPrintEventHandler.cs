using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Kept out of COM; handler type for the OnCompletedPrint event.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DSMTPayOcxEvents_OnCompletedPrintEventHandler(int nPrintedCount);
}
