// Stand-in for the AlraTec card terminal, the CALLEMEXPay ActiveX control (CLSID d58b1c67-9931-4469-b7e9-01bc1a5bad3c)
// that AxAlraTec.AxCALLEMEXPayOcx hosts. Under Mono AxHost cannot create an ActiveX control (no ole32.dll), so Attach
// hands this device to the wrapper the way AxHost would: as the AxHost instance that the wrapper's own AttachInterfaces
// reads (GetOcx), and with the wrapper's event multicaster as its sink (Mono's ConnectionPointCookie cannot advise it).
// The device records what it is sent (pairs, jobs, print data), approves (D1) or cancels (D4) only with a card that a
// test presents (CardPresented; none by default, so a payment or its cancel is declined), and raises the control's events.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxAlraTec;

namespace AlraTec
{
    public class CALLEMEXPayDevice : _DSMTPayOcx
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic;
        private static int lastApplNo = 10000000;

        private readonly Dictionary<string, string> pairs = new Dictionary<string, string>();
        private readonly Dictionary<string, string> results = new Dictionary<string, string>();
        private _DSMTPayOcxEvents sink;
        // The control's events run on the thread that attached the device (AxHost makes no window for the control itself)
        private readonly Control invoker = new Control();

        // The device most recently attached to a control
        public static CALLEMEXPayDevice Last { get; private set; }

        // What the counter sent: jobs as "D1 AMOUNT=1000 ...", print data as given
        public List<string> Jobs { get; } = new List<string>();
        public List<string> Printed { get; } = new List<string>();

        // A card on the reader: none unless a test presents one, so the stand-in approves or cancels no payment by itself
        public static bool CardPresented { get; set; }

        // The card read for an approval
        public string CardCorp { get; set; } = "비씨카드";
        public string CardNo { get; set; } = "940912**********";
        public string StoreNo { get; set; } = "00951685";

        /// <summary>
        /// Gives the control its device when AxHost could not create it; returns the device (the existing one, if any).
        /// </summary>
        public static CALLEMEXPayDevice Attach(AxCALLEMEXPayOcx control)
        {
            FieldInfo ocxField = typeof(AxCALLEMEXPayOcx).GetField("ocx", Members);
            if (ocxField?.GetValue(control) is CALLEMEXPayDevice attached)
                return attached;

            var device = new CALLEMEXPayDevice();
            FieldInfo instanceField = typeof(AxHost).GetField("instance", Members);
            instanceField.SetValue(control, device);
            typeof(AxCALLEMEXPayOcx).GetMethod("AttachInterfaces", Members).Invoke(control, null);
            // AxHost would release its instance as a COM object; the wrapper keeps the device in its own field
            instanceField.SetValue(control, null);
            device.sink = new AxCALLEMEXPayOcxEventMulticaster(control);
            device.invoker.CreateControl();
            Last = device;
            return device;
        }

        public int CMDPrint(string strData)
        {
            Printed.Add(strData);
            Raise(s => s.OnCompletedPrint(1));
            return 0;
        }

        public int CMDMakePair(string strKey, string strValue)
        {
            pairs[strKey] = strValue;
            return 0;
        }

        public int CMDReqSend(string strJobCode)
        {
            string job = strJobCode;
            foreach (KeyValuePair<string, string> pair in pairs)
                job += " " + pair.Key + "=" + pair.Value;
            Jobs.Add(job);

            results.Clear();
            pairs.TryGetValue("AMOUNT", out string amountText);
            pairs.TryGetValue("APPLNO", out string applNo);
            pairs.Clear();
            if (!int.TryParse(amountText, out int amount) || amount <= 0)
                return Complete(-1, "금액 오류");

            string now = DateTime.Now.ToString("yyMMddHHmmss");
            switch (strJobCode)
            {
                case "D1":
                    if (!CardPresented)
                        return Complete(-1, "카드를 읽지 못했습니다");
                    results["APPLNO"] = Interlocked.Increment(ref lastApplNo).ToString();
                    results["APPLDATE"] = now;
                    results["INSTALLMENT"] = "0";
                    results["TAXAMOUNT"] = (amount / 11).ToString();
                    results["CARDCORP"] = CardCorp;
                    results["CARDNO"] = CardNo;
                    results["STORENO"] = StoreNo;
                    return Complete(0, "정상승인");
                case "D4":
                    if (!CardPresented)
                        return Complete(-1, "카드를 읽지 못했습니다");
                    if (string.IsNullOrEmpty(applNo))
                        return Complete(-1, "원거래 승인번호 없음");
                    results["APPLNO"] = applNo;
                    results["APPLDATE"] = now;
                    return Complete(0, "정상취소");
                default:
                    return Complete(-1, "지원하지 않는 거래 " + strJobCode);
            }
        }

        public string GetResultByName(string strKeyName)
        {
            return results.TryGetValue(strKeyName, out string value) ? value : "";
        }

        public int AboutJob()
        {
            return 0;
        }

        public int GetLastTrans(string strTranCode)
        {
            Raise(s => s.OnRecvLastTransData(0, strTranCode));
            return 0;
        }

        public int CMDReqCatSend(string strJobCode)
        {
            return CMDReqSend(strJobCode);
        }

        public int SMTBMPPath(string strPath)
        {
            return 0;
        }

        public int CMDReqCancel()
        {
            pairs.Clear();
            return Complete(-2, "거래 중단");
        }

        private int Complete(int resultCode, string message)
        {
            Raise(s => s.OnCompletedJob(resultCode, message));
            return resultCode == 0 ? 0 : -1;
        }

        // The terminal answers after the call returns, on the thread of the control it is attached to
        private void Raise(Action<_DSMTPayOcxEvents> raise)
        {
            if (sink != null)
                invoker.BeginInvoke(new Action(() => raise(sink)));
        }
    }
}
