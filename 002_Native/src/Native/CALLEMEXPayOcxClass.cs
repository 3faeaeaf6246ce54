using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Creatable ActiveX control bound by the CLSID below; the runtime creates the native object,
	/// so the extern members have no managed body.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("AlraTec._DSMTPayOcxEvents\0\0")]
	[Guid("D58B1C67-9931-4469-B7E9-01BC1A5BAD3C")]
	[ComImport]
	public class CALLEMEXPayOcxClass : _DSMTPayOcx, CALLEMEXPayOcx, _DSMTPayOcxEvents_Event
	{
		/// <summary>
		/// Each call reaches the control by this DispId, which must equal the id on _DSMTPayOcx;
		/// the int comes back unchanged for the caller to check.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(1)]
		public virtual extern int CMDPrint([In] [MarshalAs(UnmanagedType.BStr)] string strData);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(2)]
		public virtual extern int CMDMakePair([In] [MarshalAs(UnmanagedType.BStr)] string strKey, [In] [MarshalAs(UnmanagedType.BStr)] string strValue);

		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern int CMDReqSend([In] [MarshalAs(UnmanagedType.BStr)] string strJobCode);

		/// <summary>
		/// The result string is marshaled from the BSTR the control returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[PreserveSig]
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetResultByName([In] [MarshalAs(UnmanagedType.BStr)] string strKeyName);

		[PreserveSig]
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int AboutJob();

		[PreserveSig]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(6)]
		public virtual extern int GetLastTrans([In] [MarshalAs(UnmanagedType.BStr)] string strTranCode);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(7)]
		[PreserveSig]
		public virtual extern int CMDReqCatSend([In] [MarshalAs(UnmanagedType.BStr)] string strJobCode);

		[PreserveSig]
		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int SMTBMPPath([In] [MarshalAs(UnmanagedType.BStr)] string strPath);

		[PreserveSig]
		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CMDReqCancel();
	}
}
