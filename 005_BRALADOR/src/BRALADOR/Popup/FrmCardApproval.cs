/*
 * Approves or cancels a card payment of a fixed amount through a terminal control. The OK action
 * runs Request, which creates the terminal on first use and sends the amount. For a cancel it also
 * sends the original approval number and date, then the request code. Request returns false, so
 * the button never ends the dialog itself. The terminal's completion event calls CompleteJob,
 * which on code 0 fills the response through SetResult and closes with OK. The protected
 * constructor gives subclasses only the status label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxAlraTec;
using BRALADOR.Class;
using NPL.Popup;

namespace BRALADOR.Popup
{
    /// <summary>
    /// 신용카드 승인(1) / 취소(2): 카드 단말기(CALLEMEXPay OCX)에 요청하고 결과를 받는다
    /// </summary>
    public class FrmCardApproval : FrmBasePopup
    {
        /// <summary>
        /// Any type other than CANCEL is treated as an approval throughout.
        /// </summary>
        public const int APPROVAL = 1;
        public const int CANCEL = 2;

        private readonly int _type;
        private readonly int _amount;
        private readonly string _applNo;
        private readonly string _applDate;
        protected readonly Label lblStatus;
        /// <summary>
        /// Created lazily and reused across retries, so the completion handler is attached once.
        /// </summary>
        private AxCALLEMEXPayOcx _terminal;

        public NplWebApi.CardApprovalResp CardApprovalResp { get; private set; }
        public NplWebApi.CardCancelResp CardCancelResp { get; private set; }

        protected FrmCardApproval()
        {
            lblStatus = new Label { Location = new Point(16, 44), Size = new Size(314, 36), ForeColor = Color.FromArgb(255, 153, 0) };
            Controls.Add(lblStatus);
        }

        public FrmCardApproval(int type, int amount, string applNo, string applDate) : this()
        {
            _type = type;
            _amount = amount;
            _applNo = applNo;
            _applDate = applDate;
            Text = type == CANCEL ? "카드 취소" : "카드 승인";
            Controls.Add(new Label { Text = (type == CANCEL ? "취소금액 : " : "승인금액 : ") + amount.ToString("N0") + "원", Location = new Point(16, 16), Size = new Size(314, 20) });
            AddOkCancelButtons(92, Request, type == CANCEL ? "취소요청" : "승인요청");
        }

        private bool Request()
        {
            try
            {
                if (_terminal == null)
                {
                    _terminal = new AxCALLEMEXPayOcx();
                    // Mono의 AxHost는 ActiveX 컨트롤을 만들지 못한다: 그때만 창 없는 단말기 장치를 붙인다
                    try { _terminal.CreateControl(); }
                    catch (NotSupportedException) { AlraTec.CALLEMEXPayDevice.Attach(_terminal); }
                    // The handler is attached only when the terminal is created, so repeated
                    // requests do not stack handlers.
                    _terminal.OnCompletedJob += (s, e) => CompleteJob(e.nResultCode, e.strMSG);
                }
                // All name/value pairs must be set before CMDReqSend, which sends them with the
                // request code chosen by type.
                _terminal.CMDMakePair("AMOUNT", _amount.ToString());
                if (_type == CANCEL)
                {
                    _terminal.CMDMakePair("APPLNO", _applNo);
                    _terminal.CMDMakePair("APPLDATE", _applDate);
                }
                _terminal.CMDReqSend(_type == CANCEL ? "D4" : "D1");
                lblStatus.Text = "카드를 단말기에 넣어 주세요.";
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown, and the dialog stays open so the user can
                // retry.
                App.Services.Logger.Write(ex, LogLevel.Error);
                lblStatus.Text = "카드 단말기와 연결할 수 없습니다.";
            }
            // Always false: only CompleteJob closes the dialog on success.
            return false;
        }

        /// <summary>
        /// 단말기 작업 끝: 0이면 결과를 읽어 창을 닫는다
        /// </summary>
        private void CompleteJob(int resultCode, string message)
        {
            // A nonzero code shows the terminal's message and leaves the dialog open for another
            // attempt.
            if (resultCode != 0)
            {
                lblStatus.Text = message;
                return;
            }
            SetResult(name => _terminal.GetResultByName(name));
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Takes a name-to-value lookup, so the response can be filled from the terminal or any
        /// other source of named fields.
        /// </summary>
        internal void SetResult(Func<string, string> result)
        {
            if (_type == CANCEL)
            {
                // A cancel records only the amount and the cancel date.
                CardCancelResp = new NplWebApi.CardCancelResp { Amount = _amount, CancelDate = result("APPLDATE") };
                return;
            }
            // Missing or non-numeric values leave installment and tax at 0.
            int.TryParse(result("INSTALLMENT"), out int installment);
            int.TryParse(result("TAXAMOUNT"), out int taxAmount);
            string applDate = result("APPLDATE") ?? "";
            // ConfirmDate is the first six characters of the approval date, so "123456789" gives
            // "123456"; a shorter value is kept whole, and null was already turned into "".
            CardApprovalResp = new NplWebApi.CardApprovalResp
            {
                Amount = _amount,
                TaxAmount = taxAmount,
                Installment = installment,
                ApplNo = result("APPLNO"),
                ApplDate = applDate,
                ConfirmDate = applDate.Length >= 6 ? applDate.Substring(0, 6) : applDate,
                CardCorp = result("CARDCORP"),
                CardNo = result("CARDNO"),
                ApplStoreNo = result("STORENO")
            };
        }
    }
}
