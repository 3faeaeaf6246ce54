using System.Runtime.InteropServices;

namespace AlraTec
{
	// 코클래스의 이벤트 인터페이스: 이벤트는 _DSMTPayOcxEvents(AxHost 싱크)로 올라오고
	// CALLEMEXPayOcxClass 에 선언된 이벤트가 없어 멤버가 없다.
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DSMTPayOcxEvents_Event
	{
	}
}
