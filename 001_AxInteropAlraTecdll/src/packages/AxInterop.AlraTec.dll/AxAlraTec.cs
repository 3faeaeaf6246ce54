/*
 * Wraps an ActiveX control, identified by the class ID in the attribute and the base constructor,
 * as a Windows Forms control whose methods and events forward to a COM interface. AxHost calls
 * AttachInterfaces to fetch that interface into ocx, and every forwarding method throws
 * InvalidActiveXStateException while ocx is null, such as before the control is created or after
 * the cast fails. CreateSink hands a multicaster built around this control to a connection point
 * for the COM event interface. The internal Raise methods pass each event on to the matching
 * public .NET event. The delegates and argument classes at the end carry each event's values as
 * public fields.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
namespace AxAlraTec
{
	[DefaultEvent("OnRecvMSG"), DesignTimeVisible(true), AxHost.ClsidAttribute("{d58b1c67-9931-4469-b7e9-01bc1a5bad3c}")]
	public class AxCALLEMEXPayOcx : AxHost
	{
		/// <summary>
		/// Set only by AttachInterfaces. It stays null when the cast there fails, so each
		/// forwarding method throws instead of calling into COM.
		/// </summary>
		private AlraTec._DSMTPayOcx ocx;
		public event _DSMTPayOcxEvents_OnRecvMSGEventHandler OnRecvMSG;

		public event _DSMTPayOcxEvents_OnTestEventHandler OnTest;

		public event _DSMTPayOcxEvents_OnCompletedPrintEventHandler OnCompletedPrint;

		public event _DSMTPayOcxEvents_OnCompletedJobEventHandler OnCompletedJob;

		public event _DSMTPayOcxEvents_OnRecvLastTransDataEventHandler OnRecvLastTransData;

		public AxCALLEMEXPayOcx() : base("d58b1c67-9931-4469-b7e9-01bc1a5bad3c")
		{
		}
		private AxCALLEMEXPayOcxEventMulticaster eventMulticaster;

		/// <summary>
		/// Holds the COM event subscription from CreateSink so DetachSink can end it. If CreateSink
		/// failed it stays null, Disconnect then throws, and the catch ignores that.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// Each forwarding method follows the same pattern: it checks ocx, then returns the COM
		/// call's value unchanged, so what any returned status code means is decided by the control
		/// itself.
		/// </summary>
		public virtual int CMDPrint(string strData)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CMDPrint", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.CMDPrint(strData);
			return result;
		}

		public virtual int CMDMakePair(string strKey, string strValue)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CMDMakePair", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.CMDMakePair(strKey, strValue);
			return result;
		}

		public virtual int CMDReqSend(string strJobCode)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CMDReqSend", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.CMDReqSend(strJobCode);
			return result;
		}

		public virtual string GetResultByName(string strKeyName)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetResultByName", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string result = ocx.GetResultByName(strKeyName);
			return result;
		}

		public virtual int AboutJob()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("AboutJob", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.AboutJob();
			return result;
		}

		public virtual int GetLastTrans(string strTranCode)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetLastTrans", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.GetLastTrans(strTranCode);
			return result;
		}

		public virtual int CMDReqCatSend(string strJobCode)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CMDReqCatSend", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.CMDReqCatSend(strJobCode);
			return result;
		}

		public virtual int SMTBMPPath(string strPath)
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SMTBMPPath", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.SMTBMPPath(strPath);
			return result;
		}

		public virtual int CMDReqCancel()
		{
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("CMDReqCancel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			int result = ocx.CMDReqCancel();
			return result;
		}

		protected override void CreateSink() {
			try {
				eventMulticaster = new AxCALLEMEXPayOcxEventMulticaster(this);
				// Connects the multicaster as the sink for the event interface. A failure here is
				// caught and leaves the control with no events raised, while method calls through
				// ocx are unaffected.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(AlraTec._DSMTPayOcxEvents));
			}
			catch (Exception) {
			}
		}

		protected override void DetachSink() {
			try {
				cookie.Disconnect();
			}
			catch (Exception) {
			}
		}

		protected override void AttachInterfaces() {
			try {
				// GetOcx returns the control's COM object. The cast throws if that object does not
				// implement the expected interface, and the catch then leaves ocx null.
				ocx = (AlraTec._DSMTPayOcx)GetOcx();
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// The null check skips raising when no handler is subscribed. The sender and arguments are
		/// passed through as given.
		/// </summary>
		internal void RaiseOnOnRecvMSG(object sender, _DSMTPayOcxEvents_OnRecvMSGEvent e) {
			if(OnRecvMSG != null) {
				OnRecvMSG(sender, e);
			}
		}

		internal void RaiseOnOnTest(object sender, _DSMTPayOcxEvents_OnTestEvent e) {
			if(OnTest != null) {
				OnTest(sender, e);
			}
		}

		internal void RaiseOnOnCompletedPrint(object sender, _DSMTPayOcxEvents_OnCompletedPrintEvent e) {
			if(OnCompletedPrint != null) {
				OnCompletedPrint(sender, e);
			}
		}

		internal void RaiseOnOnCompletedJob(object sender, _DSMTPayOcxEvents_OnCompletedJobEvent e) {
			if(OnCompletedJob != null) {
				OnCompletedJob(sender, e);
			}
		}

		internal void RaiseOnOnRecvLastTransData(object sender, _DSMTPayOcxEvents_OnRecvLastTransDataEvent e) {
			if(OnRecvLastTransData != null) {
				OnRecvLastTransData(sender, e);
			}
		}
	}

	public delegate void _DSMTPayOcxEvents_OnRecvMSGEventHandler(object sender, _DSMTPayOcxEvents_OnRecvMSGEvent e);

	public delegate void _DSMTPayOcxEvents_OnTestEventHandler(object sender, _DSMTPayOcxEvents_OnTestEvent e);

	public delegate void _DSMTPayOcxEvents_OnCompletedPrintEventHandler(object sender, _DSMTPayOcxEvents_OnCompletedPrintEvent e);

	public delegate void _DSMTPayOcxEvents_OnCompletedJobEventHandler(object sender, _DSMTPayOcxEvents_OnCompletedJobEvent e);

	public delegate void _DSMTPayOcxEvents_OnRecvLastTransDataEventHandler(object sender, _DSMTPayOcxEvents_OnRecvLastTransDataEvent e);

	/// <summary>
	/// Argument holder for OnRecvMSG. nSize arrives beside strMSG as a separate value and is not
	/// checked against the string's length here.
	/// </summary>
	public class _DSMTPayOcxEvents_OnRecvMSGEvent
	{
		public string strMSG;
		public int nSize;
		public _DSMTPayOcxEvents_OnRecvMSGEvent(string strMSG, int nSize)
		{
			this.strMSG = strMSG;
			this.nSize = nSize;
		}
	}

	public class _DSMTPayOcxEvents_OnTestEvent
	{
		public int nCT;
		public _DSMTPayOcxEvents_OnTestEvent(int nCT)
		{
			this.nCT = nCT;
		}
	}

	public class _DSMTPayOcxEvents_OnCompletedPrintEvent
	{
		public int nPrintedCount;
		public _DSMTPayOcxEvents_OnCompletedPrintEvent(int nPrintedCount)
		{
			this.nPrintedCount = nPrintedCount;
		}
	}

	/// <summary>
	/// nResultCode and strMSG are stored exactly as the control reported them.
	/// </summary>
	public class _DSMTPayOcxEvents_OnCompletedJobEvent
	{
		public int nResultCode;
		public string strMSG;
		public _DSMTPayOcxEvents_OnCompletedJobEvent(int nResultCode, string strMSG)
		{
			this.nResultCode = nResultCode;
			this.strMSG = strMSG;
		}
	}

	public class _DSMTPayOcxEvents_OnRecvLastTransDataEvent
	{
		public int nResultCode;
		public string strLastTranCode;
		public _DSMTPayOcxEvents_OnRecvLastTransDataEvent(int nResultCode, string strLastTranCode)
		{
			this.nResultCode = nResultCode;
			this.strLastTranCode = strLastTranCode;
		}
	}
}
