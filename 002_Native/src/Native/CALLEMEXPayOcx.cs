/*
 * Lets code write new CALLEMEXPayOcx() to create CALLEMEXPayOcxClass, exposing both inherited COM
 * interfaces.
 */
using System.Runtime.InteropServices;

namespace AlraTec
{
	[CoClass(typeof(CALLEMEXPayOcxClass))]
	[Guid("D40EFFD3-4AC9-417C-B89D-58F6E8239B3F")]
	[ComImport]
	public interface CALLEMEXPayOcx : _DSMTPayOcx, _DSMTPayOcxEvents_Event
	{
	}
}
