using System.Runtime.InteropServices;

namespace AlraTec
{
	// Event interface of the coclass. Its events are raised through _DSMTPayOcxEvents (the AxHost sink),
	// and CALLEMEXPayOcxClass declares none, so the interface carries no members.
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DSMTPayOcxEvents_Event
	{
	}
}
