/*
 * Receives the payment control's COM event callbacks through the _DSMTPayOcxEvents interface and
 * forwards each one to the owning AxCALLEMEXPayOcx wrapper. Each callback packs its arguments into
 * the matching event-argument object and passes the wrapper as the sender.
 */
namespace AxAlraTec
{
	public class AxCALLEMEXPayOcxEventMulticaster : AlraTec._DSMTPayOcxEvents
	{
		private AxCALLEMEXPayOcx parent;

		public AxCALLEMEXPayOcxEventMulticaster(AxCALLEMEXPayOcx parent)
		{
			// Every callback dereferences this field, so a null parent makes the first incoming
			// event throw NullReferenceException.
			this.parent = parent;
		}

		public virtual void OnRecvMSG(string strMSG, int nSize)
		{
			parent.RaiseOnOnRecvMSG(parent, new _DSMTPayOcxEvents_OnRecvMSGEvent(strMSG, nSize));
		}

		public virtual void OnTest(int nCT)
		{
			parent.RaiseOnOnTest(parent, new _DSMTPayOcxEvents_OnTestEvent(nCT));
		}

		public virtual void OnCompletedPrint(int nPrintedCount)
		{
			parent.RaiseOnOnCompletedPrint(parent, new _DSMTPayOcxEvents_OnCompletedPrintEvent(nPrintedCount));
		}

		public virtual void OnCompletedJob(int nResultCode, string strMSG)
		{
			parent.RaiseOnOnCompletedJob(parent, new _DSMTPayOcxEvents_OnCompletedJobEvent(nResultCode, strMSG));
		}

		public virtual void OnRecvLastTransData(int nResultCode, string strLastTranCode)
		{
			parent.RaiseOnOnRecvLastTransData(parent, new _DSMTPayOcxEvents_OnRecvLastTransDataEvent(nResultCode, strLastTranCode));
		}
	}
}
