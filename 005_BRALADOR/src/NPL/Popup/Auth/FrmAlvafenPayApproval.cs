/*
 * Reuses the card approval popup's base for its status label, but takes a barcode instead of using
 * the terminal. The OK action sends the amount, trimmed barcode and caption through the main form.
 * It returns false so the popup stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using NPL.Dao;
using BRALADOR;

namespace NPL.Popup.Auth
{
    /// <summary>
    /// 피카페이(바코드) 승인: 바코드를 읽혀 서버에 승인을 요청한다. 결과는 부른 창(caption)으로 간다.
    /// </summary>
    public class FrmAlvafenPayApproval : BRALADOR.Popup.FrmCardApproval
    {
        public FrmAlvafenPayApproval(FrmMain mainForm, string caption, int amount)
        {
            Text = "피카페이 승인";
            Controls.Add(new Label { Text = "결제금액 : " + amount.ToString("N0") + "원", Location = new Point(16, 16), Size = new Size(314, 20) });
            TextBox txtBarcode = AddInputRow("바코드", 84);
            AddOkCancelButtons(120, () =>
            {
                // A blank barcode sends nothing.
                if (txtBarcode.Text.Trim() == "")
                    return false;
                mainForm.SendPcStartTimeChange(amount, txtBarcode.Text.Trim(), caption);
                return false;
            }, "승인요청");
        }
    }
}
