using System;
using System.Windows.Forms;
using NPL.Popup;

namespace App.Services
{
    static class ClsWebViewModalHelper
    {
        /// <summary>
        /// 웹뷰 팝업을 소유자로 모달 창을 띄우고, 닫힌 뒤 결과를 넘긴다
        /// </summary>
        public static void RunModalWithWebViewOwner(FrmBasePopup owner, Func<Form> create, Action<Form> closed)
        {
            using (Form child = create())
            {
                child.ShowDialog(owner);
                closed?.Invoke(child);
            }
        }
    }
}
