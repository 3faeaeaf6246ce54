using System.Runtime.InteropServices;

namespace AlraTec
{
	/// <summary>
	/// Receives events from the control and forwards each to its delegate field; with no delegate
	/// set, the event is dropped.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _DSMTPayOcxEvents_SinkHelper : _DSMTPayOcxEvents
	{
		public _DSMTPayOcxEvents_OnRecvMSGEventHandler m_OnRecvMSGDelegate;
		public _DSMTPayOcxEvents_OnTestEventHandler m_OnTestDelegate;
		public _DSMTPayOcxEvents_OnCompletedPrintEventHandler m_OnCompletedPrintDelegate;
		public _DSMTPayOcxEvents_OnCompletedJobEventHandler m_OnCompletedJobDelegate;
		public _DSMTPayOcxEvents_OnRecvLastTransDataEventHandler m_OnRecvLastTransDataDelegate;
		/// <summary>
		/// Starts at 0; nothing in this class reads it.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// A handler's exception is not caught here and goes back to the control as a failed call.
		/// </summary>
		public void OnRecvMSG(string strMSG, int nSize)
		{
			if (m_OnRecvMSGDelegate != null)
			{
				m_OnRecvMSGDelegate(strMSG, nSize);
				return;
			}
		}
		public void OnTest(int nCT)
		{
			if (m_OnTestDelegate != null)
			{
				m_OnTestDelegate(nCT);
				return;
			}
		}
		public void OnCompletedPrint(int nPrintedCount)
		{
			if (m_OnCompletedPrintDelegate != null)
			{
				m_OnCompletedPrintDelegate(nPrintedCount);
				return;
			}
		}
		public void OnCompletedJob(int nResultCode, string strMSG)
		{
			if (m_OnCompletedJobDelegate != null)
			{
				m_OnCompletedJobDelegate(nResultCode, strMSG);
				return;
			}
		}
		public void OnRecvLastTransData(int nResultCode, string strLastTranCode)
		{
			if (m_OnRecvLastTransDataDelegate != null)
			{
				m_OnRecvLastTransDataDelegate(nResultCode, strLastTranCode);
				return;
			}
		}
		/// <summary>
		/// Internal, so only this assembly can create sinks.
		/// </summary>
		internal _DSMTPayOcxEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnRecvMSGDelegate = null;
			m_OnTestDelegate = null;
			m_OnCompletedPrintDelegate = null;
			m_OnCompletedJobDelegate = null;
			m_OnRecvLastTransDataDelegate = null;
		}
	}
}
