using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Pure IDispatch interface: calls are resolved by DispId at run time, so the ids, not member
	/// order, must match the control's type library.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("D40EFFD3-4AC9-417C-B89D-58F6E8239B3F")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _DSMTPayOcx
	{
		/// <summary>
		/// PreserveSig hands back the control's int as is; no exception is raised from it, so
		/// callers must inspect the value themselves.
		/// </summary>
		[DispId(1)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int CMDPrint([In] [MarshalAs(UnmanagedType.BStr)] string strData);

		[DispId(2)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int CMDMakePair([MarshalAs(UnmanagedType.BStr)] [In] string strKey, [In] [MarshalAs(UnmanagedType.BStr)] string strValue);

		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		int CMDReqSend([In] [MarshalAs(UnmanagedType.BStr)] string strJobCode);

		[DispId(4)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetResultByName([In] [MarshalAs(UnmanagedType.BStr)] string strKeyName);

		[PreserveSig]
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int AboutJob();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(6)]
		int GetLastTrans([In] [MarshalAs(UnmanagedType.BStr)] string strTranCode);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		int CMDReqCatSend([MarshalAs(UnmanagedType.BStr)] [In] string strJobCode);

		[PreserveSig]
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int SMTBMPPath([In] [MarshalAs(UnmanagedType.BStr)] string strPath);

		[DispId(9)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int CMDReqCancel();
	}
}
