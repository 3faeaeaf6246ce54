namespace BRALADOR.CustomControl
{
    partial class ctrlLoginShopItem
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblShopName = new System.Windows.Forms.Label();
            this.lblPcUseRate = new System.Windows.Forms.Label();
            this.lblInUsePc = new System.Windows.Forms.Label();
            this.lblTotalPc = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblShopName
            // 
            this.lblShopName.AutoEllipsis = true;
            this.lblShopName.BackColor = System.Drawing.Color.Transparent;
            this.lblShopName.Font = new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Bold);
            this.lblShopName.Location = new System.Drawing.Point(4, 9);
            this.lblShopName.Name = "lblShopName";
            this.lblShopName.Size = new System.Drawing.Size(247, 20);
            this.lblShopName.TabIndex = 0;
            this.lblShopName.Text = "숭구리당당 숭당당 구리구리 당당당";
            this.lblShopName.MouseEnter += new System.EventHandler(this.lblShopName_MouseEnter);
            this.lblShopName.MouseLeave += new System.EventHandler(this.lblShopName_MouseLeave);
            // 
            // lblPcUseRate
            // 
            this.lblPcUseRate.BackColor = System.Drawing.Color.Transparent;
            this.lblPcUseRate.Font = new System.Drawing.Font("맑은 고딕", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblPcUseRate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.lblPcUseRate.Location = new System.Drawing.Point(27, 58);
            this.lblPcUseRate.Name = "lblPcUseRate";
            this.lblPcUseRate.Size = new System.Drawing.Size(62, 18);
            this.lblPcUseRate.TabIndex = 43;
            this.lblPcUseRate.Text = "-";
            this.lblPcUseRate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPcUseRate.MouseEnter += new System.EventHandler(this.lblUsagePercent_MouseEnter);
            this.lblPcUseRate.MouseLeave += new System.EventHandler(this.lblUsagePercent_MouseLeave);
            // 
            // lblInUsePc
            // 
            this.lblInUsePc.BackColor = System.Drawing.Color.Transparent;
            this.lblInUsePc.Font = new System.Drawing.Font("맑은 고딕", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblInUsePc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.lblInUsePc.Location = new System.Drawing.Point(100, 58);
            this.lblInUsePc.Name = "lblPcUseCount";
            this.lblInUsePc.Size = new System.Drawing.Size(62, 18);
            this.lblInUsePc.TabIndex = 44;
            this.lblInUsePc.Text = "-";
            this.lblInUsePc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInUsePc.MouseEnter += new System.EventHandler(this.lblInUsePc_MouseEnter);
            this.lblInUsePc.MouseLeave += new System.EventHandler(this.lblInUsePc_MouseLeave);
            // 
            // lblTotalPc
            // 
            this.lblTotalPc.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalPc.Font = new System.Drawing.Font("맑은 고딕", 10.5F, System.Drawing.FontStyle.Bold);
            this.lblTotalPc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.lblTotalPc.Location = new System.Drawing.Point(168, 58);
            this.lblTotalPc.Name = "lblPcTotalCount";
            this.lblTotalPc.Size = new System.Drawing.Size(62, 18);
            this.lblTotalPc.TabIndex = 45;
            this.lblTotalPc.Text = "-";
            this.lblTotalPc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTotalPc.MouseEnter += new System.EventHandler(this.lblTotalPc_MouseEnter);
            this.lblTotalPc.MouseLeave += new System.EventHandler(this.lblTotalPc_MouseLeave);
            // 
            // ctrlLoginShopItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
            this.BackgroundImage = global::BRALADOR.Properties.Resources.LOGIN_SHOP_DEFAULT;
            this.Controls.Add(this.lblTotalPc);
            this.Controls.Add(this.lblInUsePc);
            this.Controls.Add(this.lblPcUseRate);
            this.Controls.Add(this.lblShopName);
            this.Name = "ctrlLoginShopItem";
            this.Size = new System.Drawing.Size(252, 88);
            this.Tag = "F";
            this.MouseEnter += new System.EventHandler(this.ctrlLoginShopItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ctrlLoginShopItem_MouseLeave);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblShopName;
        private System.Windows.Forms.Label lblPcUseRate;
        private System.Windows.Forms.Label lblInUsePc;
        private System.Windows.Forms.Label lblTotalPc;
    }
}
