using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Outgoing event interface the control calls into; a sink implements it, and each DispId must
	/// match the id the control fires.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("979BFC76-1854-47BB-B48E-70466ED20297")]
	[ComImport]
	public interface _DSMTPayOcxEvents
	{
		/// <summary>
		/// Events return void, so a handler cannot pass a result back to the control.
		/// </summary>
		[PreserveSig]
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void OnRecvMSG([MarshalAs(UnmanagedType.BStr)] [In] string strMSG, int nSize);

		[PreserveSig]
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void OnTest(int nCT);

		[DispId(3)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void OnCompletedPrint(int nPrintedCount);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		[PreserveSig]
		void OnCompletedJob(int nResultCode, [In] [MarshalAs(UnmanagedType.BStr)] string strMSG);

		[DispId(5)]
		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void OnRecvLastTransData(int nResultCode, [MarshalAs(UnmanagedType.BStr)] [In] string strLastTranCode);
	}
}
