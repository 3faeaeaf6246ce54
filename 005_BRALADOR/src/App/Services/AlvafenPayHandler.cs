namespace App.Services
{
    /// <summary>
    /// 피카페이(바코드 결제) 승인 결과를 받는 창
    /// </summary>
    interface AlvafenPayHandler
    {
        void MsgAlvafenPayApproval(string applNo, string barcode);

        void MsgAlvafenPayApprovalComplete(int amount, string applNo, string oid);
    }
}
