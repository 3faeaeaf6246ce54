namespace BRALADOR
{
    public partial class FrmMain
    {
        private void InitializeComponent() {
            DevExpress.XtraGrid.GridLevelNode levelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode levelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            detailHost = new BRALADOR.CustomControl.UcDoubleBufferPanel();
            hiddenPictureBox = new System.Windows.Forms.PictureBox();
            leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            summaryEmptyLabel = new System.Windows.Forms.Label();
            doneGridControl = new DevExpress.XtraGrid.GridControl();
            doneGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            calcMemberNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            calcPcNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            calcEndTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            calcMemberNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            calcMemberGradeNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            calcRemainTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            listPanel = new DevExpress.XtraEditors.PanelControl();
            listEmptyLabel = new System.Windows.Forms.Label();
            waitingGridControl = new DevExpress.XtraGrid.GridControl();
            listPanelView = new DevExpress.XtraGrid.Views.Grid.GridView();
            waitMemberNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            waitMemberGradeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            waitTicketNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            waitMemberNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            waitMemberGradeNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            startTimeLabel = new System.Windows.Forms.Label();
            gradeIconBox = new System.Windows.Forms.PictureBox();
            pcNoLabel = new System.Windows.Forms.Label();
            ageLevelLabel = new System.Windows.Forms.Label();
            gradeLabel = new System.Windows.Forms.Label();
            birthLabel = new System.Windows.Forms.Label();
            memIdLabel = new System.Windows.Forms.Label();
            feeGameGrid = new DevExpress.XtraGrid.GridControl();
            feeGameView = new DevExpress.XtraGrid.Views.Grid.GridView();
            feeGameNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            gameUseTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            memNameLabel = new System.Windows.Forms.Label();
            pauseTimeLabel = new System.Windows.Forms.Label();
            serviceTimeLabel = new System.Windows.Forms.Label();
            remainTimeLabel = new System.Windows.Forms.Label();
            deduct4Label = new System.Windows.Forms.Label();
            deduct3Label = new System.Windows.Forms.Label();
            deduct2Label = new System.Windows.Forms.Label();
            deduct1Label = new System.Windows.Forms.Label();
            useProcessLabel = new System.Windows.Forms.Label();
            doneModeLabel = new System.Windows.Forms.Label();
            addWaitMemberLabel = new System.Windows.Forms.Label();
            overviewTab = new System.Windows.Forms.Label();
            searchHintTextBox = new BRALADOR.CustomControl.ctlHintTextBox();
            topBarPanel = new System.Windows.Forms.Panel();
            testButton = new System.Windows.Forms.Button();
            notificationBadge = new CustomRendering.BadgeLabel();
            jallaFenLabel = new System.Windows.Forms.Label();
            jallaFenBadge = new CustomRendering.BadgeLabel();
            wrongConnectBadge = new CustomRendering.BadgeLabel();
            VersionLabel = new System.Windows.Forms.Label();
            orderListBadge = new CustomRendering.BadgeLabel();
            OtherSalesLabel = new System.Windows.Forms.Label();
            CardSalesLabel = new System.Windows.Forms.Label();
            CashSalesLabel = new System.Windows.Forms.Label();
            TotalSalesLabel = new System.Windows.Forms.Label();
            totalCaptionLabel = new System.Windows.Forms.Label();
            kioskSafeCaptionLabel = new System.Windows.Forms.Label();
            counterSafeCaptionLabel = new System.Windows.Forms.Label();
            receivedCaptionLabel = new System.Windows.Forms.Label();
            seatLayoutPanel = new System.Windows.Forms.Panel();
            freePositionIcon = new System.Windows.Forms.PictureBox();
            positionModeIcon = new System.Windows.Forms.PictureBox();
            zone6Button = new BRALADOR.CustomControl.UcActionButton();
            zone5Button = new BRALADOR.CustomControl.UcActionButton();
            zone4Button = new BRALADOR.CustomControl.UcActionButton();
            zone3Button = new BRALADOR.CustomControl.UcActionButton();
            zone2Button = new BRALADOR.CustomControl.UcActionButton();
            zone1Button = new BRALADOR.CustomControl.UcActionButton();
            seatEditorLabel = new System.Windows.Forms.Label();
            zoneSettingIcon = new System.Windows.Forms.PictureBox();
            cancelLayoutButton = new System.Windows.Forms.Button();
            saveLayoutButton = new System.Windows.Forms.Button();
            bottomInfoPanel = new System.Windows.Forms.Panel();
            memoBox2 = new System.Windows.Forms.RichTextBox();
            systemLogIcon = new System.Windows.Forms.PictureBox();
            pcStatusGrid = new DevExpress.XtraGrid.GridControl();
            hardwareView = new DevExpress.XtraGrid.Views.Grid.GridView();
            pcStatePcNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateOsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateHddColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateRamColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateCpuColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateVgaColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateBootTimeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateClientVerColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateOldRamColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateOldCpuColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStateOldVgaColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            programListGrid = new DevExpress.XtraGrid.GridControl();
            processGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            useProcPcNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            useProcMemberNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            useProcMemberIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            useProcCaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            useProcProcessNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            useProcClassNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            memoIcon = new System.Windows.Forms.PictureBox();
            systemLogGrid = new DevExpress.XtraGrid.GridControl();
            systemLogView = new DevExpress.XtraGrid.Views.Grid.GridView();
            systemLogDateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogCateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogContentsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogPaymentTypeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogPcNoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogMemNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            systemLogAdminNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            pcStatusTab = new System.Windows.Forms.Label();
            programListTab = new System.Windows.Forms.Label();
            InfoLabel = new System.Windows.Forms.Label();
            bottomToggleButton = new System.Windows.Forms.PictureBox();
            actionButtonPanel = new System.Windows.Forms.Panel();
            topMenuPanel = new System.Windows.Forms.Panel();
            counterLabelRight = new System.Windows.Forms.Label();
            counterLabelMiddle = new System.Windows.Forms.Label();
            hintTextBox = new BRALADOR.CustomControl.ctlHintTextBox();
            topMenuButtonPanel = new System.Windows.Forms.Panel();
            reportMenuButton = new System.Windows.Forms.PictureBox();
            goodsMenuButton = new System.Windows.Forms.PictureBox();
            seeMoreMenuButton = new System.Windows.Forms.PictureBox();
            marketingMenuButton = new System.Windows.Forms.PictureBox();
            paymentMenuButton = new System.Windows.Forms.PictureBox();
            chargeMenuButton = new System.Windows.Forms.PictureBox();
            memberMenuButton = new System.Windows.Forms.PictureBox();
            storeMenuButton = new System.Windows.Forms.PictureBox();
            counterRateLabel = new System.Windows.Forms.Label();
            searchBox = new System.Windows.Forms.PictureBox();
            useRateBox = new System.Windows.Forms.PictureBox();
            actionButton = new System.Windows.Forms.Button();
            mainTableView2 = new BRALADOR.CustomControl.MainTableView();
            bottomSplitContainer = new System.Windows.Forms.SplitContainer();
            leftSplitContainer = new System.Windows.Forms.SplitContainer();
            leftDetailPanel = new System.Windows.Forms.Panel();
            memoBox = new System.Windows.Forms.RichTextBox();
            detailHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)hiddenPictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)leftPanelControl).BeginInit();
            leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)doneGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)doneGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)listPanel).BeginInit();
            listPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)waitingGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)listPanelView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gradeIconBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)feeGameGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)feeGameView).BeginInit();
            topBarPanel.SuspendLayout();
            seatLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)freePositionIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)positionModeIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)zoneSettingIcon).BeginInit();
            bottomInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)systemLogIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pcStatusGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)hardwareView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)programListGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)processGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)systemLogGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)systemLogView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bottomToggleButton).BeginInit();
            topMenuPanel.SuspendLayout();
            topMenuButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)reportMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)goodsMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)seeMoreMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)marketingMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)paymentMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chargeMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memberMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)storeMenuButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)useRateBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bottomSplitContainer).BeginInit();
            bottomSplitContainer.Panel1.SuspendLayout();
            bottomSplitContainer.Panel2.SuspendLayout();
            bottomSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)leftSplitContainer).BeginInit();
            leftSplitContainer.Panel1.SuspendLayout();
            leftSplitContainer.Panel2.SuspendLayout();
            leftSplitContainer.SuspendLayout();
            leftDetailPanel.SuspendLayout();
            SuspendLayout();
            // 
            // pnlDetailInfo
            // 
            detailHost.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            detailHost.BackgroundImage = (System.Drawing.Image)Properties.Resources.DETAIL_USERINFO_BACK;
            detailHost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            detailHost.Controls.Add(hiddenPictureBox);
            detailHost.Controls.Add(leftPanelControl);
            detailHost.Controls.Add(listPanel);
            detailHost.Controls.Add(startTimeLabel);
            detailHost.Controls.Add(gradeIconBox);
            detailHost.Controls.Add(pcNoLabel);
            detailHost.Controls.Add(ageLevelLabel);
            detailHost.Controls.Add(gradeLabel);
            detailHost.Controls.Add(birthLabel);
            detailHost.Controls.Add(memIdLabel);
            detailHost.Controls.Add(feeGameGrid);
            detailHost.Controls.Add(memNameLabel);
            detailHost.Controls.Add(pauseTimeLabel);
            detailHost.Controls.Add(serviceTimeLabel);
            detailHost.Controls.Add(remainTimeLabel);
            detailHost.Controls.Add(deduct4Label);
            detailHost.Controls.Add(deduct3Label);
            detailHost.Controls.Add(deduct2Label);
            detailHost.Controls.Add(deduct1Label);
            detailHost.Controls.Add(useProcessLabel);
            detailHost.Controls.Add(doneModeLabel);
            detailHost.Controls.Add(addWaitMemberLabel);
            detailHost.Controls.Add(overviewTab);
            detailHost.Controls.Add(searchHintTextBox);
            detailHost.Dock = System.Windows.Forms.DockStyle.Fill;
            detailHost.Location = new System.Drawing.Point(0, 0);
            detailHost.Name = "pnlDetailInfo";
            detailHost.Size = new System.Drawing.Size(280, 695);
            detailHost.TabIndex = 4;
            detailHost.Paint += PaintTabIndicator;
            detailHost.Layout += CaptureLabelLocations;
            detailHost.MouseClick += OnWaitingGuestButtonClick;
            detailHost.Resize += LayoutDetailPanels;
            // 
            // pictureBox1
            // 
            hiddenPictureBox.BackColor = System.Drawing.Color.Transparent;
            hiddenPictureBox.Location = new System.Drawing.Point(237, 11);
            hiddenPictureBox.Name = "pictureBox1";
            hiddenPictureBox.Size = new System.Drawing.Size(30, 30);
            hiddenPictureBox.TabIndex = 37;
            hiddenPictureBox.TabStop = false;
            hiddenPictureBox.Visible = false;
            // 
            // pnlCalcMember
            // 
            leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            leftPanelControl.Controls.Add(summaryEmptyLabel);
            leftPanelControl.Controls.Add(doneGridControl);
            leftPanelControl.Location = new System.Drawing.Point(142, 225);
            leftPanelControl.Name = "pnlCalcMember";
            leftPanelControl.Size = new System.Drawing.Size(87, 76);
            leftPanelControl.TabIndex = 23;
            leftPanelControl.Visible = false;
            // 
            // lblCalcEmptyMsg
            // 
            summaryEmptyLabel.AutoEllipsis = true;
            summaryEmptyLabel.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            summaryEmptyLabel.Font = new System.Drawing.Font("맑은 고딕", 9F);
            summaryEmptyLabel.ForeColor = System.Drawing.Color.White;
            summaryEmptyLabel.Location = new System.Drawing.Point(0, 79);
            summaryEmptyLabel.Name = "lblCalcEmptyMsg";
            summaryEmptyLabel.Size = new System.Drawing.Size(250, 23);
            summaryEmptyLabel.TabIndex = 39;
            summaryEmptyLabel.Text = "계산된 손님이 존재하지 않습니다.";
            summaryEmptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            summaryEmptyLabel.Visible = false;
            // 
            // gcCalcMember
            // 
            doneGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            levelNode1.RelationName = "Level1";
            levelNode2.RelationName = "Level2";
            doneGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { levelNode1, levelNode2 });
            doneGridControl.Location = new System.Drawing.Point(0, 0);
            doneGridControl.MainView = doneGridView;
            doneGridControl.Name = "gcCalcMember";
            doneGridControl.Size = new System.Drawing.Size(87, 76);
            doneGridControl.TabIndex = 7;
            doneGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { doneGridView });
            doneGridControl.Load += ResizeDoneColumns;
            // 
            // gvCalcMember
            // 
            doneGridView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            doneGridView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            doneGridView.Appearance.HeaderPanel.Options.UseFont = true;
            doneGridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            doneGridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            doneGridView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            doneGridView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            doneGridView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            doneGridView.Appearance.Row.Options.UseFont = true;
            doneGridView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            doneGridView.AppearancePrint.Lines.Options.UseBorderColor = true;
            doneGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            doneGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { calcMemberNameColumn, calcPcNoColumn, calcEndTimeColumn, calcMemberNoColumn, calcMemberGradeNoColumn, calcRemainTimeColumn });
            doneGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            doneGridView.GridControl = doneGridControl;
            doneGridView.Name = "gvCalcMember";
            doneGridView.OptionsBehavior.Editable = false;
            doneGridView.OptionsCustomization.AllowColumnMoving = false;
            doneGridView.OptionsCustomization.AllowFilter = false;
            doneGridView.OptionsCustomization.AllowSort = false;
            doneGridView.OptionsDragDrop.AllowDataReordering = false;
            doneGridView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            doneGridView.OptionsFilter.AllowFilterEditor = false;
            doneGridView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            doneGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            doneGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            doneGridView.OptionsView.ShowGroupPanel = false;
            doneGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            doneGridView.OptionsView.ShowIndicator = false;
            doneGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            doneGridView.PopupMenuShowing += OnDonePopupMenuShowing;
            doneGridView.MouseDown += OnGridMouseDown;
            doneGridView.MouseUp += OnGridMouseUp;
            doneGridView.MouseMove += OnDoneGridMouseMove;
            calcMemberNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            calcMemberNameColumn.AppearanceCell.Options.UseFont = true;
            calcMemberNameColumn.AppearanceCell.Options.UseTextOptions = true;
            calcMemberNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            calcMemberNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            calcMemberNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            calcMemberNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            calcMemberNameColumn.AppearanceHeader.Options.UseBackColor = true;
            calcMemberNameColumn.AppearanceHeader.Options.UseBorderColor = true;
            calcMemberNameColumn.AppearanceHeader.Options.UseFont = true;
            calcMemberNameColumn.Caption = "회원이름";
            calcMemberNameColumn.FieldName = "MemberName";
            calcMemberNameColumn.Name = "CalcMemberName";
            calcMemberNameColumn.Visible = true;
            calcMemberNameColumn.VisibleIndex = 0;
            calcMemberNameColumn.Width = 20;
            // 
            // CalcPcNo
            // 
            calcPcNoColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            calcPcNoColumn.AppearanceCell.Options.UseFont = true;
            calcPcNoColumn.AppearanceCell.Options.UseTextOptions = true;
            calcPcNoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            calcPcNoColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            calcPcNoColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            calcPcNoColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            calcPcNoColumn.AppearanceHeader.Options.UseBackColor = true;
            calcPcNoColumn.AppearanceHeader.Options.UseFont = true;
            calcPcNoColumn.Caption = "PC번호";
            calcPcNoColumn.FieldName = "PcNo";
            calcPcNoColumn.Name = "CalcPcNo";
            calcPcNoColumn.Visible = true;
            calcPcNoColumn.VisibleIndex = 1;
            calcPcNoColumn.Width = 80;
            // 
            // CalcEndTime
            // 
            calcEndTimeColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            calcEndTimeColumn.AppearanceCell.Options.UseFont = true;
            calcEndTimeColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            calcEndTimeColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            calcEndTimeColumn.AppearanceHeader.Options.UseBackColor = true;
            calcEndTimeColumn.AppearanceHeader.Options.UseFont = true;
            calcEndTimeColumn.Caption = "종료시간";
            calcEndTimeColumn.FieldName = "EndTime";
            calcEndTimeColumn.Name = "CalcEndTime";
            calcEndTimeColumn.Visible = true;
            calcEndTimeColumn.VisibleIndex = 2;
            calcEndTimeColumn.Width = 20;
            // 
            // CalcMemberNo
            // 
            calcMemberNoColumn.Caption = "회원번호(미)";
            calcMemberNoColumn.FieldName = "MemberNo";
            calcMemberNoColumn.MinWidth = 10;
            calcMemberNoColumn.Name = "CalcMemberNo";
            calcMemberNoColumn.Width = 10;
            // 
            // CalcMemberGradeNo
            // 
            calcMemberGradeNoColumn.Caption = "회원등급(미)";
            calcMemberGradeNoColumn.FieldName = "MemberGradeNo";
            calcMemberGradeNoColumn.MinWidth = 10;
            calcMemberGradeNoColumn.Name = "CalcMemberGradeNo";
            calcMemberGradeNoColumn.Width = 10;
            // 
            // CalcMemberRemainTime
            // 
            calcRemainTimeColumn.Caption = "남은시간";
            calcRemainTimeColumn.FieldName = "RemainTime";
            calcRemainTimeColumn.Name = "CalcMemberRemainTime";
            // 
            // pnlWaitMember
            // 
            listPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            listPanel.Controls.Add(listEmptyLabel);
            listPanel.Controls.Add(waitingGridControl);
            listPanel.Location = new System.Drawing.Point(22, 236);
            listPanel.Name = "pnlWaitMember";
            listPanel.Size = new System.Drawing.Size(89, 91);
            listPanel.TabIndex = 22;
            listPanel.Visible = false;
            // 
            // lblWaitEmptyMsg
            // 
            listEmptyLabel.AutoEllipsis = true;
            listEmptyLabel.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            listEmptyLabel.Font = new System.Drawing.Font("맑은 고딕", 9F);
            listEmptyLabel.ForeColor = System.Drawing.Color.White;
            listEmptyLabel.Location = new System.Drawing.Point(0, 79);
            listEmptyLabel.Name = "lblWaitEmptyMsg";
            listEmptyLabel.Size = new System.Drawing.Size(250, 23);
            listEmptyLabel.TabIndex = 38;
            listEmptyLabel.Text = "대기손님이 존재하지 않습니다.";
            listEmptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            listEmptyLabel.Visible = false;
            // 
            // gcWaitMember
            // 
            waitingGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            waitingGridControl.Location = new System.Drawing.Point(0, 0);
            waitingGridControl.MainView = listPanelView;
            waitingGridControl.Name = "gcWaitMember";
            waitingGridControl.Size = new System.Drawing.Size(89, 91);
            waitingGridControl.TabIndex = 6;
            waitingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { listPanelView });
            waitingGridControl.Load += ResizeWaitingColumns;
            // 
            // gvWaitMember
            // 
            listPanelView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            listPanelView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            listPanelView.Appearance.HeaderPanel.Options.UseFont = true;
            listPanelView.Appearance.HeaderPanel.Options.UseForeColor = true;
            listPanelView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            listPanelView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            listPanelView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            listPanelView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            listPanelView.Appearance.Row.Options.UseFont = true;
            listPanelView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            listPanelView.AppearancePrint.Lines.Options.UseBorderColor = true;
            listPanelView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            listPanelView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { waitMemberNameColumn, waitMemberGradeColumn, waitTicketNameColumn, waitMemberNoColumn, waitMemberGradeNoColumn });
            listPanelView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            listPanelView.GridControl = waitingGridControl;
            listPanelView.Name = "gvWaitMember";
            listPanelView.OptionsBehavior.Editable = false;
            listPanelView.OptionsCustomization.AllowColumnMoving = false;
            listPanelView.OptionsCustomization.AllowFilter = false;
            listPanelView.OptionsCustomization.AllowSort = false;
            listPanelView.OptionsDragDrop.AllowDataReordering = false;
            listPanelView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            listPanelView.OptionsFilter.AllowFilterEditor = false;
            listPanelView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            listPanelView.OptionsSelection.EnableAppearanceFocusedCell = false;
            listPanelView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            listPanelView.OptionsView.ShowGroupPanel = false;
            listPanelView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            listPanelView.OptionsView.ShowIndicator = false;
            listPanelView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            listPanelView.PopupMenuShowing += OnWaitingPopupMenuShowing;
            listPanelView.MouseDown += OnGridMouseDown;
            listPanelView.MouseUp += OnGridMouseUp;
            listPanelView.MouseMove += OnGridMouseMove;
            waitMemberNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            waitMemberNameColumn.AppearanceCell.Options.UseFont = true;
            waitMemberNameColumn.AppearanceCell.Options.UseTextOptions = true;
            waitMemberNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            waitMemberNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            waitMemberNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            waitMemberNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            waitMemberNameColumn.AppearanceHeader.Options.UseBackColor = true;
            waitMemberNameColumn.AppearanceHeader.Options.UseBorderColor = true;
            waitMemberNameColumn.AppearanceHeader.Options.UseFont = true;
            waitMemberNameColumn.Caption = "회원이름";
            waitMemberNameColumn.FieldName = "MemberName";
            waitMemberNameColumn.Name = "WaitMemberName";
            waitMemberNameColumn.Visible = true;
            waitMemberNameColumn.VisibleIndex = 0;
            waitMemberNameColumn.Width = 88;
            // 
            // WaitMemberGrade
            // 
            waitMemberGradeColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            waitMemberGradeColumn.AppearanceCell.Options.UseFont = true;
            waitMemberGradeColumn.AppearanceCell.Options.UseTextOptions = true;
            waitMemberGradeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            waitMemberGradeColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            waitMemberGradeColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            waitMemberGradeColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            waitMemberGradeColumn.AppearanceHeader.Options.UseBackColor = true;
            waitMemberGradeColumn.AppearanceHeader.Options.UseFont = true;
            waitMemberGradeColumn.Caption = "회원등급";
            waitMemberGradeColumn.FieldName = "MemberGrade";
            waitMemberGradeColumn.Name = "WaitMemberGrade";
            waitMemberGradeColumn.Visible = true;
            waitMemberGradeColumn.VisibleIndex = 1;
            waitMemberGradeColumn.Width = 88;
            // 
            // WaitTicketName
            // 
            waitTicketNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            waitTicketNameColumn.AppearanceCell.Options.UseFont = true;
            waitTicketNameColumn.AppearanceCell.Options.UseTextOptions = true;
            waitTicketNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            waitTicketNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            waitTicketNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            waitTicketNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 10F);
            waitTicketNameColumn.AppearanceHeader.Options.UseBackColor = true;
            waitTicketNameColumn.AppearanceHeader.Options.UseFont = true;
            waitTicketNameColumn.Caption = "요금제명";
            waitTicketNameColumn.FieldName = "TicketName";
            waitTicketNameColumn.Name = "WaitTicketName";
            waitTicketNameColumn.Visible = true;
            waitTicketNameColumn.VisibleIndex = 2;
            waitTicketNameColumn.Width = 88;
            // 
            // WaitMemberNo
            // 
            waitMemberNoColumn.Caption = "회원번호(미)";
            waitMemberNoColumn.FieldName = "MemberNo";
            waitMemberNoColumn.Name = "WaitMemberNo";
            // 
            // WaitMemberGradeNo
            // 
            waitMemberGradeNoColumn.Caption = "회원등급번호(미)";
            waitMemberGradeNoColumn.FieldName = "MemberGradeNo";
            waitMemberGradeNoColumn.Name = "WaitMemberGradeNo";
            // 
            // lblDetailStartTime
            // 
            startTimeLabel.AutoEllipsis = true;
            startTimeLabel.BackColor = System.Drawing.Color.Transparent;
            startTimeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            startTimeLabel.ForeColor = System.Drawing.Color.White;
            startTimeLabel.Location = new System.Drawing.Point(96, 225);
            startTimeLabel.Name = "lblDetailStartTime";
            startTimeLabel.Size = new System.Drawing.Size(168, 23);
            startTimeLabel.TabIndex = 36;
            startTimeLabel.Text = "12시 18분";
            startTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picDetailIcon
            // 
            gradeIconBox.BackColor = System.Drawing.Color.Transparent;
            gradeIconBox.BackgroundImage = (System.Drawing.Image)Properties.Resources.Grade_Smile_L;
            gradeIconBox.Location = new System.Drawing.Point(28, 101);
            gradeIconBox.Name = "picDetailIcon";
            gradeIconBox.Size = new System.Drawing.Size(58, 58);
            gradeIconBox.TabIndex = 22;
            gradeIconBox.TabStop = false;
            // 
            // lblDetailPcNo
            // 
            pcNoLabel.AutoEllipsis = true;
            pcNoLabel.BackColor = System.Drawing.Color.Transparent;
            pcNoLabel.Font = new System.Drawing.Font("맑은 고딕", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            pcNoLabel.ForeColor = System.Drawing.Color.White;
            pcNoLabel.Location = new System.Drawing.Point(15, 162);
            pcNoLabel.Name = "lblDetailPcNo";
            pcNoLabel.Size = new System.Drawing.Size(85, 38);
            pcNoLabel.TabIndex = 35;
            pcNoLabel.Text = "169";
            pcNoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDetailAgeLevelName
            // 
            ageLevelLabel.AutoEllipsis = true;
            ageLevelLabel.BackColor = System.Drawing.Color.Transparent;
            ageLevelLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            ageLevelLabel.ForeColor = System.Drawing.Color.White;
            ageLevelLabel.Location = new System.Drawing.Point(184, 186);
            ageLevelLabel.Name = "lblDetailAgeLevelName";
            ageLevelLabel.Size = new System.Drawing.Size(84, 23);
            ageLevelLabel.TabIndex = 34;
            ageLevelLabel.Text = "성인";
            ageLevelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ageLevelLabel.TextChanged += AdjustDetailLabelLocation;
            // 
            // lblDetailGradeName
            // 
            gradeLabel.AutoEllipsis = true;
            gradeLabel.BackColor = System.Drawing.Color.Transparent;
            gradeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            gradeLabel.ForeColor = System.Drawing.Color.White;
            gradeLabel.Location = new System.Drawing.Point(184, 164);
            gradeLabel.Name = "lblDetailGradeName";
            gradeLabel.Size = new System.Drawing.Size(84, 23);
            gradeLabel.TabIndex = 33;
            gradeLabel.Text = "스마일 회원";
            gradeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            gradeLabel.TextChanged += AdjustDetailLabelLocation;
            // 
            // lblDetailBirth
            // 
            birthLabel.AutoEllipsis = true;
            birthLabel.BackColor = System.Drawing.Color.Transparent;
            birthLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            birthLabel.ForeColor = System.Drawing.Color.White;
            birthLabel.Location = new System.Drawing.Point(184, 142);
            birthLabel.Name = "lblDetailBirth";
            birthLabel.Size = new System.Drawing.Size(84, 23);
            birthLabel.TabIndex = 32;
            birthLabel.Text = "1985.10.12";
            birthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDetailMemID
            // 
            memIdLabel.AutoEllipsis = true;
            memIdLabel.BackColor = System.Drawing.Color.Transparent;
            memIdLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            memIdLabel.ForeColor = System.Drawing.Color.White;
            memIdLabel.Location = new System.Drawing.Point(184, 119);
            memIdLabel.Name = "lblDetailMemID";
            memIdLabel.Size = new System.Drawing.Size(84, 23);
            memIdLabel.TabIndex = 31;
            memIdLabel.Text = "sampleuser00000";
            memIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            memIdLabel.TextChanged += AdjustDetailLabelLocation;
            // 
            // gcFeeGameUseList
            // 
            feeGameGrid.Location = new System.Drawing.Point(8, 482);
            feeGameGrid.MainView = feeGameView;
            feeGameGrid.Name = "gcFeeGameUseList";
            feeGameGrid.Size = new System.Drawing.Size(264, 102);
            feeGameGrid.TabIndex = 6;
            feeGameGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { feeGameView });
            // 
            // gvFeeGameUseList
            // 
            feeGameView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            feeGameView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            feeGameView.Appearance.HeaderPanel.Options.UseFont = true;
            feeGameView.Appearance.HeaderPanel.Options.UseForeColor = true;
            feeGameView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            feeGameView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            feeGameView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            feeGameView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            feeGameView.Appearance.Row.Options.UseFont = true;
            feeGameView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            feeGameView.AppearancePrint.Lines.Options.UseBorderColor = true;
            feeGameView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            feeGameView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { feeGameNameColumn, gameUseTimeColumn });
            feeGameView.GridControl = feeGameGrid;
            feeGameView.Name = "gvFeeGameUseList";
            feeGameView.OptionsBehavior.Editable = false;
            feeGameView.OptionsCustomization.AllowColumnMoving = false;
            feeGameView.OptionsCustomization.AllowFilter = false;
            feeGameView.OptionsCustomization.AllowSort = false;
            feeGameView.OptionsDragDrop.AllowDataReordering = false;
            feeGameView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            feeGameView.OptionsFilter.AllowFilterEditor = false;
            feeGameView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            feeGameView.OptionsSelection.EnableAppearanceFocusedCell = false;
            feeGameView.OptionsSelection.EnableAppearanceFocusedRow = false;
            feeGameView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            feeGameView.OptionsView.ShowColumnHeaders = false;
            feeGameView.OptionsView.ShowGroupPanel = false;
            feeGameView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            feeGameView.OptionsView.ShowIndicator = false;
            feeGameView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            feeGameNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            feeGameNameColumn.AppearanceCell.Options.UseFont = true;
            feeGameNameColumn.AppearanceCell.Options.UseTextOptions = true;
            feeGameNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            feeGameNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            feeGameNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            feeGameNameColumn.AppearanceHeader.Options.UseBackColor = true;
            feeGameNameColumn.AppearanceHeader.Options.UseBorderColor = true;
            feeGameNameColumn.Caption = "항목";
            feeGameNameColumn.FieldName = "FeeGameName";
            feeGameNameColumn.Name = "FeeGameName";
            feeGameNameColumn.Visible = true;
            feeGameNameColumn.VisibleIndex = 0;
            feeGameNameColumn.Width = 74;
            // 
            // GameUseTime
            // 
            gameUseTimeColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            gameUseTimeColumn.AppearanceCell.Options.UseFont = true;
            gameUseTimeColumn.AppearanceCell.Options.UseTextOptions = true;
            gameUseTimeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gameUseTimeColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gameUseTimeColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            gameUseTimeColumn.AppearanceHeader.Options.UseBackColor = true;
            gameUseTimeColumn.Caption = "간사용시";
            gameUseTimeColumn.FieldName = "GameUseTime";
            gameUseTimeColumn.Name = "GameUseTime";
            gameUseTimeColumn.Visible = true;
            gameUseTimeColumn.VisibleIndex = 1;
            gameUseTimeColumn.Width = 53;
            // 
            // lblDetailMemName
            // 
            memNameLabel.AutoEllipsis = true;
            memNameLabel.BackColor = System.Drawing.Color.Transparent;
            memNameLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            memNameLabel.ForeColor = System.Drawing.Color.White;
            memNameLabel.Location = new System.Drawing.Point(184, 99);
            memNameLabel.Name = "lblDetailMemName";
            memNameLabel.Size = new System.Drawing.Size(84, 23);
            memNameLabel.TabIndex = 30;
            memNameLabel.Text = "홍길동";
            memNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            memNameLabel.TextChanged += AdjustDetailLabelLocation;
            // 
            // lblDetailPauseTime
            // 
            pauseTimeLabel.AutoEllipsis = true;
            pauseTimeLabel.BackColor = System.Drawing.Color.Transparent;
            pauseTimeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            pauseTimeLabel.ForeColor = System.Drawing.Color.White;
            pauseTimeLabel.Location = new System.Drawing.Point(186, 287);
            pauseTimeLabel.Name = "lblDetailPauseTime";
            pauseTimeLabel.Size = new System.Drawing.Size(84, 23);
            pauseTimeLabel.TabIndex = 29;
            pauseTimeLabel.Text = "23분";
            pauseTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDetailServiceTime
            // 
            serviceTimeLabel.AutoEllipsis = true;
            serviceTimeLabel.BackColor = System.Drawing.Color.Transparent;
            serviceTimeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            serviceTimeLabel.ForeColor = System.Drawing.Color.White;
            serviceTimeLabel.Location = new System.Drawing.Point(96, 287);
            serviceTimeLabel.Name = "lblDetailServiceTime";
            serviceTimeLabel.Size = new System.Drawing.Size(84, 23);
            serviceTimeLabel.TabIndex = 28;
            serviceTimeLabel.Text = "30분";
            serviceTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDetailRemainTime
            // 
            remainTimeLabel.AutoEllipsis = true;
            remainTimeLabel.BackColor = System.Drawing.Color.Transparent;
            remainTimeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            remainTimeLabel.ForeColor = System.Drawing.Color.White;
            remainTimeLabel.Location = new System.Drawing.Point(12, 287);
            remainTimeLabel.Name = "lblDetailRemainTime";
            remainTimeLabel.Size = new System.Drawing.Size(84, 23);
            remainTimeLabel.TabIndex = 27;
            remainTimeLabel.Text = "12시간 18분";
            remainTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDetailDeduct4
            // 
            deduct4Label.AutoEllipsis = true;
            deduct4Label.BackColor = System.Drawing.Color.Transparent;
            deduct4Label.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            deduct4Label.ForeColor = System.Drawing.Color.White;
            deduct4Label.Location = new System.Drawing.Point(116, 424);
            deduct4Label.Name = "lblDetailDeduct4";
            deduct4Label.Size = new System.Drawing.Size(148, 23);
            deduct4Label.TabIndex = 26;
            deduct4Label.Text = "5시간";
            deduct4Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetailDeduct3
            // 
            deduct3Label.AutoEllipsis = true;
            deduct3Label.BackColor = System.Drawing.Color.Transparent;
            deduct3Label.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            deduct3Label.ForeColor = System.Drawing.Color.White;
            deduct3Label.Location = new System.Drawing.Point(116, 399);
            deduct3Label.Name = "lblDetailDeduct3";
            deduct3Label.Size = new System.Drawing.Size(148, 23);
            deduct3Label.TabIndex = 25;
            deduct3Label.Text = "10분";
            deduct3Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetailDeduct2
            // 
            deduct2Label.AutoEllipsis = true;
            deduct2Label.BackColor = System.Drawing.Color.Transparent;
            deduct2Label.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            deduct2Label.ForeColor = System.Drawing.Color.White;
            deduct2Label.Location = new System.Drawing.Point(116, 373);
            deduct2Label.Name = "lblDetailDeduct2";
            deduct2Label.Size = new System.Drawing.Size(148, 23);
            deduct2Label.TabIndex = 24;
            deduct2Label.Text = "2시간";
            deduct2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetailDeduct1
            // 
            deduct1Label.AutoEllipsis = true;
            deduct1Label.BackColor = System.Drawing.Color.Transparent;
            deduct1Label.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            deduct1Label.ForeColor = System.Drawing.Color.White;
            deduct1Label.Location = new System.Drawing.Point(116, 347);
            deduct1Label.Name = "lblDetailDeduct1";
            deduct1Label.Size = new System.Drawing.Size(148, 23);
            deduct1Label.TabIndex = 23;
            deduct1Label.Text = "1시간 30분";
            deduct1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetailUseProcess
            // 
            useProcessLabel.AutoEllipsis = true;
            useProcessLabel.BackColor = System.Drawing.Color.Transparent;
            useProcessLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            useProcessLabel.ForeColor = System.Drawing.Color.White;
            useProcessLabel.Location = new System.Drawing.Point(16, 620);
            useProcessLabel.Name = "lblDetailUseProcess";
            useProcessLabel.Size = new System.Drawing.Size(249, 23);
            useProcessLabel.TabIndex = 22;
            useProcessLabel.Text = "Google Chrome.exe";
            useProcessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCalcMember
            // 
            doneModeLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            doneModeLabel.ForeColor = System.Drawing.Color.White;
            doneModeLabel.Location = new System.Drawing.Point(186, 52);
            doneModeLabel.Name = "lblCalcMember";
            doneModeLabel.Size = new System.Drawing.Size(88, 32);
            doneModeLabel.TabIndex = 7;
            doneModeLabel.Tag = "F";
            doneModeLabel.Text = "사용종료";
            doneModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            doneModeLabel.MouseClick += OnTabLabelClick;
            doneModeLabel.MouseEnter += OnDoneModeLabelMouseEnter;
            doneModeLabel.MouseLeave += OnDoneModeLabelMouseLeave;
            // 
            // lblWaitMember
            // 
            addWaitMemberLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            addWaitMemberLabel.ForeColor = System.Drawing.Color.White;
            addWaitMemberLabel.Location = new System.Drawing.Point(96, 52);
            addWaitMemberLabel.Name = "lblWaitMember";
            addWaitMemberLabel.Size = new System.Drawing.Size(88, 32);
            addWaitMemberLabel.TabIndex = 6;
            addWaitMemberLabel.Tag = "F";
            addWaitMemberLabel.Text = "대기";
            addWaitMemberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            addWaitMemberLabel.MouseClick += OnTabLabelClick;
            addWaitMemberLabel.MouseEnter += OnAddWaitMemberLabelMouseEnter;
            addWaitMemberLabel.MouseLeave += OnAddWaitMemberLabelMouseLeave;
            // 
            // lblUserInfo
            // 
            overviewTab.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            overviewTab.ForeColor = System.Drawing.Color.White;
            overviewTab.Location = new System.Drawing.Point(8, 52);
            overviewTab.Name = "lblUserInfo";
            overviewTab.Size = new System.Drawing.Size(88, 32);
            overviewTab.TabIndex = 5;
            overviewTab.Tag = "T";
            overviewTab.Text = "사용자 정보";
            overviewTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            overviewTab.MouseClick += OnTabLabelClick;
            overviewTab.MouseEnter += OnOverviewTabMouseEnter;
            overviewTab.MouseLeave += OnOverviewTabMouseLeave;
            // 
            // txtDetailMemberSearch
            // 
            searchHintTextBox.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            searchHintTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            searchHintTextBox.DefaultColor = System.Drawing.Color.White;
            searchHintTextBox.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            searchHintTextBox.ForeColor = System.Drawing.Color.Gray;
            searchHintTextBox.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            searchHintTextBox.Location = new System.Drawing.Point(15, 16);
            searchHintTextBox.Name = "txtDetailMemberSearch";
            searchHintTextBox.PlaceHolderText = "회원 이름 검색";
            searchHintTextBox.Size = new System.Drawing.Size(214, 19);
            searchHintTextBox.TabIndex = 5;
            searchHintTextBox.Text = "회원 이름 검색";
            searchHintTextBox.KeyDown += OnWaitingGuestKeyDown;
            // 
            // pnlBottomBar
            // 
            topBarPanel.BackColor = System.Drawing.Color.Black;
            topBarPanel.Controls.Add(testButton);
            topBarPanel.Controls.Add(notificationBadge);
            topBarPanel.Controls.Add(jallaFenLabel);
            topBarPanel.Controls.Add(jallaFenBadge);
            topBarPanel.Controls.Add(wrongConnectBadge);
            topBarPanel.Controls.Add(VersionLabel);
            topBarPanel.Controls.Add(orderListBadge);
            topBarPanel.Controls.Add(OtherSalesLabel);
            topBarPanel.Controls.Add(CardSalesLabel);
            topBarPanel.Controls.Add(CashSalesLabel);
            topBarPanel.Controls.Add(TotalSalesLabel);
            topBarPanel.Controls.Add(totalCaptionLabel);
            topBarPanel.Controls.Add(kioskSafeCaptionLabel);
            topBarPanel.Controls.Add(counterSafeCaptionLabel);
            topBarPanel.Controls.Add(receivedCaptionLabel);
            topBarPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            topBarPanel.Location = new System.Drawing.Point(0, 884);
            topBarPanel.Name = "pnlBottomBar";
            topBarPanel.Padding = new System.Windows.Forms.Padding(0, 0, 16, 0);
            topBarPanel.Size = new System.Drawing.Size(1680, 50);
            topBarPanel.TabIndex = 8;
            topBarPanel.Paint += panel11_Paint;
            // 
            // btnTest
            // 
            testButton.Location = new System.Drawing.Point(953, 13);
            testButton.Name = "btnTest";
            testButton.Size = new System.Drawing.Size(75, 27);
            testButton.TabIndex = 22;
            testButton.Text = "테스트버튼";
            testButton.UseVisualStyleBackColor = true;
            testButton.Visible = false;
            testButton.Click += OnKioskRemoteClick;
            // 
            // lblNotification
            // 
            notificationBadge.BackColor = System.Drawing.Color.Transparent;
            notificationBadge.BadgeBackColor = System.Drawing.Color.FromArgb(34, 197, 94);
            notificationBadge.BadgeTextColor = System.Drawing.Color.White;
            notificationBadge.BadgeValue = "";
            notificationBadge.Dock = System.Windows.Forms.DockStyle.Right;
            notificationBadge.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            notificationBadge.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            notificationBadge.Location = new System.Drawing.Point(1262, 0);
            notificationBadge.Name = "lblNotification";
            notificationBadge.Size = new System.Drawing.Size(47, 50);
            notificationBadge.TabIndex = 13;
            notificationBadge.Text = "알림";
            notificationBadge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            notificationBadge.Click += OnNotificationClick;
            // 
            // lblJallaFen
            // 
            jallaFenLabel.BackColor = System.Drawing.Color.Transparent;
            jallaFenLabel.Dock = System.Windows.Forms.DockStyle.Right;
            jallaFenLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            jallaFenLabel.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            jallaFenLabel.Location = new System.Drawing.Point(1309, 0);
            jallaFenLabel.Name = "lblJallaFen";
            jallaFenLabel.Size = new System.Drawing.Size(79, 50);
            jallaFenLabel.TabIndex = 12;
            jallaFenLabel.Text = "피카플레이";
            jallaFenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            jallaFenLabel.Click += OnJallaFenClick;
            jallaFenLabel.MouseEnter += OnJallaFenMouseEnter;
            jallaFenLabel.MouseLeave += OnJallaFenMouseLeave;
            // 
            // lblReserveList
            // 
            jallaFenBadge.BackColor = System.Drawing.Color.Transparent;
            jallaFenBadge.BadgeBackColor = System.Drawing.Color.FromArgb(34, 197, 94);
            jallaFenBadge.BadgeTextColor = System.Drawing.Color.White;
            jallaFenBadge.BadgeValue = "";
            jallaFenBadge.Dock = System.Windows.Forms.DockStyle.Right;
            jallaFenBadge.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            jallaFenBadge.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            jallaFenBadge.Location = new System.Drawing.Point(1388, 0);
            jallaFenBadge.Name = "lblReserveList";
            jallaFenBadge.Size = new System.Drawing.Size(69, 50);
            jallaFenBadge.TabIndex = 11;
            jallaFenBadge.Text = "예약내역";
            jallaFenBadge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            jallaFenBadge.Click += OnReserveListClick;
            // 
            // lblWrongConnect
            // 
            wrongConnectBadge.BackColor = System.Drawing.Color.Transparent;
            wrongConnectBadge.BadgeBackColor = System.Drawing.Color.FromArgb(34, 197, 94);
            wrongConnectBadge.BadgeTextColor = System.Drawing.Color.White;
            wrongConnectBadge.BadgeValue = "";
            wrongConnectBadge.Dock = System.Windows.Forms.DockStyle.Right;
            wrongConnectBadge.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            wrongConnectBadge.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            wrongConnectBadge.Location = new System.Drawing.Point(1457, 0);
            wrongConnectBadge.Name = "lblWrongConnect";
            wrongConnectBadge.Size = new System.Drawing.Size(69, 50);
            wrongConnectBadge.TabIndex = 10;
            wrongConnectBadge.Text = "연결이상";
            wrongConnectBadge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            wrongConnectBadge.Click += OnWrongConnectClick;
            // 
            // lblCounterUpdate
            // 
            VersionLabel.BackColor = System.Drawing.Color.Transparent;
            VersionLabel.Dock = System.Windows.Forms.DockStyle.Right;
            VersionLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            VersionLabel.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            VersionLabel.Location = new System.Drawing.Point(1526, 0);
            VersionLabel.Name = "lblCounterUpdate";
            VersionLabel.Size = new System.Drawing.Size(69, 50);
            VersionLabel.TabIndex = 9;
            VersionLabel.Text = "업데이트";
            VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            VersionLabel.MouseClick += OnVersionLabelClick;
            VersionLabel.MouseEnter += OnVersionLabelMouseEnter;
            VersionLabel.MouseLeave += OnVersionLabelMouseLeave;
            VersionLabel.MouseHover += OnVersionLabelMouseHover;
            // 
            // lblOrderList
            // 
            orderListBadge.BackColor = System.Drawing.Color.Transparent;
            orderListBadge.BadgeBackColor = System.Drawing.Color.FromArgb(34, 197, 94);
            orderListBadge.BadgeTextColor = System.Drawing.Color.White;
            orderListBadge.BadgeValue = "";
            orderListBadge.Dock = System.Windows.Forms.DockStyle.Right;
            orderListBadge.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            orderListBadge.ForeColor = System.Drawing.Color.FromArgb(106, 106, 106);
            orderListBadge.Location = new System.Drawing.Point(1595, 0);
            orderListBadge.Name = "lblOrderList";
            orderListBadge.Size = new System.Drawing.Size(69, 50);
            orderListBadge.TabIndex = 8;
            orderListBadge.Tag = "주문내역";
            orderListBadge.Text = "주문내역";
            orderListBadge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            orderListBadge.Click += OpenOrderHistory;
            // 
            // lblBotTotalMoney
            // 
            OtherSalesLabel.AutoSize = true;
            OtherSalesLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            OtherSalesLabel.ForeColor = System.Drawing.Color.White;
            OtherSalesLabel.Location = new System.Drawing.Point(754, 17);
            OtherSalesLabel.Name = "lblBotTotalMoney";
            OtherSalesLabel.Size = new System.Drawing.Size(104, 17);
            OtherSalesLabel.TabIndex = 7;
            OtherSalesLabel.Text = "100,000,000 원";
            // 
            // lblBotKioskInsuMoney
            // 
            CardSalesLabel.AutoSize = true;
            CardSalesLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            CardSalesLabel.ForeColor = System.Drawing.Color.White;
            CardSalesLabel.Location = new System.Drawing.Point(565, 17);
            CardSalesLabel.Name = "lblBotKioskInsuMoney";
            CardSalesLabel.Size = new System.Drawing.Size(104, 17);
            CardSalesLabel.TabIndex = 6;
            CardSalesLabel.Text = "100,000,000 원";
            // 
            // lblBotBankMoney
            // 
            CashSalesLabel.AutoSize = true;
            CashSalesLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            CashSalesLabel.ForeColor = System.Drawing.Color.White;
            CashSalesLabel.Location = new System.Drawing.Point(322, 17);
            CashSalesLabel.Name = "lblBotBankMoney";
            CashSalesLabel.Size = new System.Drawing.Size(104, 17);
            CashSalesLabel.TabIndex = 5;
            CashSalesLabel.Text = "100,000,000 원";
            // 
            // lblBotInsuMoney
            // 
            TotalSalesLabel.AutoSize = true;
            TotalSalesLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            TotalSalesLabel.ForeColor = System.Drawing.Color.White;
            TotalSalesLabel.Location = new System.Drawing.Point(89, 17);
            TotalSalesLabel.Name = "lblBotInsuMoney";
            TotalSalesLabel.Size = new System.Drawing.Size(104, 17);
            TotalSalesLabel.TabIndex = 4;
            TotalSalesLabel.Text = "100,000,000 원";
            // 
            // label5
            // 
            totalCaptionLabel.AutoSize = true;
            totalCaptionLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            totalCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(106, 117, 131);
            totalCaptionLabel.Location = new System.Drawing.Point(711, 17);
            totalCaptionLabel.Name = "label5";
            totalCaptionLabel.Size = new System.Drawing.Size(37, 17);
            totalCaptionLabel.TabIndex = 3;
            totalCaptionLabel.Text = "합계:";
            // 
            // label4
            // 
            kioskSafeCaptionLabel.AutoSize = true;
            kioskSafeCaptionLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            kioskSafeCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(106, 117, 131);
            kioskSafeCaptionLabel.Location = new System.Drawing.Point(465, 17);
            kioskSafeCaptionLabel.Name = "label4";
            kioskSafeCaptionLabel.Size = new System.Drawing.Size(94, 17);
            kioskSafeCaptionLabel.TabIndex = 2;
            kioskSafeCaptionLabel.Text = "판매기기 금고:";
            // 
            // label3
            // 
            counterSafeCaptionLabel.AutoSize = true;
            counterSafeCaptionLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            counterSafeCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(106, 117, 131);
            counterSafeCaptionLabel.Location = new System.Drawing.Point(235, 17);
            counterSafeCaptionLabel.Name = "label3";
            counterSafeCaptionLabel.Size = new System.Drawing.Size(81, 17);
            counterSafeCaptionLabel.TabIndex = 1;
            counterSafeCaptionLabel.Text = "카운터 금고:";
            // 
            // label2
            // 
            receivedCaptionLabel.AutoSize = true;
            receivedCaptionLabel.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            receivedCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(106, 117, 131);
            receivedCaptionLabel.Location = new System.Drawing.Point(20, 17);
            receivedCaptionLabel.Name = "label2";
            receivedCaptionLabel.Size = new System.Drawing.Size(63, 17);
            receivedCaptionLabel.TabIndex = 0;
            receivedCaptionLabel.Text = "인수금액:";
            // 
            // pnlSeatEditer
            // 
            seatLayoutPanel.BackColor = System.Drawing.Color.FromArgb(106, 117, 131);
            seatLayoutPanel.BackgroundImage = Properties.Resources.PC_SEAT_POSITION_BACK;
            seatLayoutPanel.Controls.Add(freePositionIcon);
            seatLayoutPanel.Controls.Add(positionModeIcon);
            seatLayoutPanel.Controls.Add(zone6Button);
            seatLayoutPanel.Controls.Add(zone5Button);
            seatLayoutPanel.Controls.Add(zone4Button);
            seatLayoutPanel.Controls.Add(zone3Button);
            seatLayoutPanel.Controls.Add(zone2Button);
            seatLayoutPanel.Controls.Add(zone1Button);
            seatLayoutPanel.Controls.Add(seatEditorLabel);
            seatLayoutPanel.Controls.Add(zoneSettingIcon);
            seatLayoutPanel.Controls.Add(cancelLayoutButton);
            seatLayoutPanel.Controls.Add(saveLayoutButton);
            seatLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            seatLayoutPanel.Location = new System.Drawing.Point(0, 131);
            seatLayoutPanel.Name = "pnlSeatEditer";
            seatLayoutPanel.Size = new System.Drawing.Size(1680, 56);
            seatLayoutPanel.TabIndex = 17;
            seatLayoutPanel.Visible = false;
            // 
            // picFreePosition
            // 
            freePositionIcon.BackgroundImage = (System.Drawing.Image)Properties.Resources.MAIN_ZONE_VIEW_FREE;
            freePositionIcon.Location = new System.Drawing.Point(976, 11);
            freePositionIcon.Name = "picFreePosition";
            freePositionIcon.Size = new System.Drawing.Size(119, 36);
            freePositionIcon.TabIndex = 13;
            freePositionIcon.TabStop = false;
            freePositionIcon.MouseClick += OnPositionModeClick;
            freePositionIcon.MouseEnter += OnFreePositionMouseEnter;
            freePositionIcon.MouseLeave += OnFreePositionMouseLeave;
            // 
            // picCellPosition
            // 
            positionModeIcon.BackgroundImage = (System.Drawing.Image)Properties.Resources.MAIN_ZONE_VIEW_CELL_ON;
            positionModeIcon.Location = new System.Drawing.Point(888, 11);
            positionModeIcon.Name = "picCellPosition";
            positionModeIcon.Size = new System.Drawing.Size(83, 36);
            positionModeIcon.TabIndex = 12;
            positionModeIcon.TabStop = false;
            positionModeIcon.MouseClick += OnPositionModeClick;
            positionModeIcon.MouseEnter += OnCellPositionMouseEnter;
            positionModeIcon.MouseLeave += OnCellPositionMouseLeave;
            // 
            // btnZone6
            // 
            zone6Button.AutoEllipsis = true;
            zone6Button.BackColor = System.Drawing.Color.Transparent;
            zone6Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone6Button.FlatAppearance.BorderSize = 0;
            zone6Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone6Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone6Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone6Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone6Button.ForeColor = System.Drawing.Color.White;
            zone6Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_L;
            zone6Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_M;
            zone6Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_R;
            zone6Button.Location = new System.Drawing.Point(566, 14);
            zone6Button.Name = "btnZone6";
            zone6Button.Size = new System.Drawing.Size(100, 41);
            zone6Button.SpaceUse = false;
            zone6Button.TabIndex = 11;
            zone6Button.Text = "구역6";
            zone6Button.UseVisualStyleBackColor = false;
            zone6Button.Click += OnZone6Click;
            // 
            // btnZone5
            // 
            zone5Button.AutoEllipsis = true;
            zone5Button.BackColor = System.Drawing.Color.Transparent;
            zone5Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone5Button.FlatAppearance.BorderSize = 0;
            zone5Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone5Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone5Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone5Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone5Button.ForeColor = System.Drawing.Color.White;
            zone5Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_L;
            zone5Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_M;
            zone5Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_R;
            zone5Button.Location = new System.Drawing.Point(462, 14);
            zone5Button.Name = "btnZone5";
            zone5Button.Size = new System.Drawing.Size(100, 41);
            zone5Button.SpaceUse = false;
            zone5Button.TabIndex = 10;
            zone5Button.Text = "구역5";
            zone5Button.UseVisualStyleBackColor = false;
            zone5Button.Click += OnZone5Click;
            // 
            // btnZone4
            // 
            zone4Button.AutoEllipsis = true;
            zone4Button.BackColor = System.Drawing.Color.Transparent;
            zone4Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone4Button.FlatAppearance.BorderSize = 0;
            zone4Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone4Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone4Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone4Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone4Button.ForeColor = System.Drawing.Color.White;
            zone4Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_L;
            zone4Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_M;
            zone4Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_R;
            zone4Button.Location = new System.Drawing.Point(358, 14);
            zone4Button.Name = "btnZone4";
            zone4Button.Size = new System.Drawing.Size(100, 41);
            zone4Button.SpaceUse = false;
            zone4Button.TabIndex = 9;
            zone4Button.Text = "구역4";
            zone4Button.UseVisualStyleBackColor = false;
            zone4Button.Click += OnZone4Click;
            // 
            // btnZone3
            // 
            zone3Button.AutoEllipsis = true;
            zone3Button.BackColor = System.Drawing.Color.Transparent;
            zone3Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone3Button.FlatAppearance.BorderSize = 0;
            zone3Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone3Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone3Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone3Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone3Button.ForeColor = System.Drawing.Color.White;
            zone3Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_L;
            zone3Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_M;
            zone3Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_R;
            zone3Button.Location = new System.Drawing.Point(254, 14);
            zone3Button.Name = "btnZone3";
            zone3Button.Size = new System.Drawing.Size(100, 41);
            zone3Button.SpaceUse = false;
            zone3Button.TabIndex = 8;
            zone3Button.Text = "구역3";
            zone3Button.UseVisualStyleBackColor = false;
            zone3Button.Click += OnZone3Click;
            // 
            // btnZone2
            // 
            zone2Button.AutoEllipsis = true;
            zone2Button.BackColor = System.Drawing.Color.Transparent;
            zone2Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone2Button.FlatAppearance.BorderSize = 0;
            zone2Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone2Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone2Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone2Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone2Button.ForeColor = System.Drawing.Color.White;
            zone2Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_L;
            zone2Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_M;
            zone2Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_R;
            zone2Button.Location = new System.Drawing.Point(150, 14);
            zone2Button.Name = "btnZone2";
            zone2Button.Size = new System.Drawing.Size(100, 41);
            zone2Button.SpaceUse = false;
            zone2Button.TabIndex = 7;
            zone2Button.Text = "구역2";
            zone2Button.UseVisualStyleBackColor = false;
            zone2Button.Click += OnZone2Click;
            // 
            // btnZone1
            // 
            zone1Button.AutoEllipsis = true;
            zone1Button.BackColor = System.Drawing.Color.Transparent;
            zone1Button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            zone1Button.FlatAppearance.BorderSize = 0;
            zone1Button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            zone1Button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            zone1Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            zone1Button.Font = new System.Drawing.Font("맑은 고딕", 10F, System.Drawing.FontStyle.Bold);
            zone1Button.ForeColor = System.Drawing.Color.White;
            zone1Button.Image1 = Properties.Resources.PC_SEAT_POSITION_ZONE_SELECT_L;
            zone1Button.Image2 = Properties.Resources.PC_SEAT_POSITION_ZONE_SELECT_M;
            zone1Button.Image3 = Properties.Resources.PC_SEAT_POSITION_ZONE_SELECT_R;
            zone1Button.Location = new System.Drawing.Point(46, 14);
            zone1Button.Name = "btnZone1";
            zone1Button.Size = new System.Drawing.Size(100, 41);
            zone1Button.SpaceUse = false;
            zone1Button.TabIndex = 6;
            zone1Button.Text = "구역1";
            zone1Button.UseVisualStyleBackColor = false;
            zone1Button.Click += OnZone1Click;
            // 
            // lblSeatEditer
            // 
            seatEditorLabel.AutoSize = true;
            seatEditorLabel.Font = new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            seatEditorLabel.ForeColor = System.Drawing.Color.White;
            seatEditorLabel.Location = new System.Drawing.Point(532, 17);
            seatEditorLabel.Name = "lblSeatEditer";
            seatEditorLabel.Size = new System.Drawing.Size(172, 21);
            seatEditorLabel.TabIndex = 5;
            seatEditorLabel.Text = "자리배치 및 구역 설정";
            // 
            // picZone
            // 
            zoneSettingIcon.BackgroundImage = (System.Drawing.Image)Properties.Resources.PC_SEAT_POSITION_ZONE;
            zoneSettingIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            zoneSettingIcon.ImageLocation = "";
            zoneSettingIcon.Location = new System.Drawing.Point(14, 19);
            zoneSettingIcon.Name = "picZone";
            zoneSettingIcon.Size = new System.Drawing.Size(21, 19);
            zoneSettingIcon.TabIndex = 4;
            zoneSettingIcon.TabStop = false;
            zoneSettingIcon.Click += OnZoneSettingClick;
            zoneSettingIcon.MouseEnter += OnZoneSettingMouseEnter;
            zoneSettingIcon.MouseLeave += OnZoneSettingMouseLeave;
            // 
            // btnCancel
            // 
            cancelLayoutButton.BackColor = System.Drawing.Color.Transparent;
            cancelLayoutButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            cancelLayoutButton.FlatAppearance.BorderSize = 0;
            cancelLayoutButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            cancelLayoutButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            cancelLayoutButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cancelLayoutButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            cancelLayoutButton.ForeColor = System.Drawing.Color.FromArgb(35, 35, 35);
            cancelLayoutButton.Image = (System.Drawing.Image)Properties.Resources.PC_SEAT_POSITION_CLOSE;
            cancelLayoutButton.Location = new System.Drawing.Point(1105, 9);
            cancelLayoutButton.Name = "btnCancel";
            cancelLayoutButton.Size = new System.Drawing.Size(79, 39);
            cancelLayoutButton.TabIndex = 3;
            cancelLayoutButton.Text = " 닫기";
            cancelLayoutButton.UseVisualStyleBackColor = false;
            cancelLayoutButton.Click += OnTableViewClosing;
            cancelLayoutButton.MouseEnter += OnCancelLayoutMouseEnter;
            cancelLayoutButton.MouseLeave += OnCancelLayoutMouseLeave;
            // 
            // btnSave
            // 
            saveLayoutButton.BackColor = System.Drawing.Color.Transparent;
            saveLayoutButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(106, 117, 131);
            saveLayoutButton.FlatAppearance.BorderSize = 0;
            saveLayoutButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            saveLayoutButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            saveLayoutButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            saveLayoutButton.Font = new System.Drawing.Font("맑은 고딕", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 129);
            saveLayoutButton.ForeColor = System.Drawing.Color.White;
            saveLayoutButton.Image = (System.Drawing.Image)Properties.Resources.PC_SEAT_POSITION_SAVE;
            saveLayoutButton.Location = new System.Drawing.Point(1192, 9);
            saveLayoutButton.Name = "btnSave";
            saveLayoutButton.Size = new System.Drawing.Size(79, 39);
            saveLayoutButton.TabIndex = 2;
            saveLayoutButton.Text = "저장";
            saveLayoutButton.UseVisualStyleBackColor = false;
            saveLayoutButton.Click += OnSaveLayoutClick;
            saveLayoutButton.MouseEnter += OnSaveLayoutMouseEnter;
            saveLayoutButton.MouseLeave += OnSaveLayoutMouseLeave;
            // 
            // pnlBotLog
            // 
            bottomInfoPanel.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            bottomInfoPanel.Controls.Add(memoBox2);
            bottomInfoPanel.Controls.Add(systemLogIcon);
            bottomInfoPanel.Controls.Add(pcStatusGrid);
            bottomInfoPanel.Controls.Add(programListGrid);
            bottomInfoPanel.Controls.Add(memoIcon);
            bottomInfoPanel.Controls.Add(systemLogGrid);
            bottomInfoPanel.Controls.Add(pcStatusTab);
            bottomInfoPanel.Controls.Add(programListTab);
            bottomInfoPanel.Controls.Add(InfoLabel);
            bottomInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            bottomInfoPanel.Location = new System.Drawing.Point(0, 0);
            bottomInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            bottomInfoPanel.Name = "pnlBotLog";
            bottomInfoPanel.Size = new System.Drawing.Size(460, 206);
            bottomInfoPanel.TabIndex = 18;
            bottomInfoPanel.Visible = false;
            bottomInfoPanel.Paint += PaintSideTabIndicator;
            bottomInfoPanel.Resize += LayoutBottomControls;
            // 
            // richMemo
            // 
            memoBox2.BackColor = System.Drawing.Color.FromArgb(251, 251, 211);
            memoBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            memoBox2.Font = new System.Drawing.Font("맑은 고딕", 10.5F);
            memoBox2.ForeColor = System.Drawing.Color.FromArgb(130, 130, 89);
            memoBox2.Location = new System.Drawing.Point(325, 89);
            memoBox2.Name = "richMemo";
            memoBox2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            memoBox2.Size = new System.Drawing.Size(100, 96);
            memoBox2.TabIndex = 22;
            memoBox2.Text = "";
            // 
            // picSysLogSetting
            // 
            systemLogIcon.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            systemLogIcon.BackgroundImage = (System.Drawing.Image)Properties.Resources.BOTTOM_LOG_BTN_SYS_SETTING;
            systemLogIcon.Location = new System.Drawing.Point(341, 44);
            systemLogIcon.Name = "picSysLogSetting";
            systemLogIcon.Size = new System.Drawing.Size(18, 18);
            systemLogIcon.TabIndex = 9;
            systemLogIcon.TabStop = false;
            systemLogIcon.Click += OpenSystemLogSettings;
            systemLogIcon.MouseEnter += OnSystemLogIconMouseEnter;
            systemLogIcon.MouseLeave += OnSystemLogIconMouseLeave;
            // 
            // gcPcInfoState
            // 
            pcStatusGrid.Location = new System.Drawing.Point(232, 44);
            pcStatusGrid.MainView = hardwareView;
            pcStatusGrid.Name = "gcPcInfoState";
            pcStatusGrid.Size = new System.Drawing.Size(103, 100);
            pcStatusGrid.TabIndex = 8;
            pcStatusGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { hardwareView });
            // 
            // gvPcInfoState
            // 
            hardwareView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            hardwareView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            hardwareView.Appearance.HeaderPanel.Options.UseFont = true;
            hardwareView.Appearance.HeaderPanel.Options.UseForeColor = true;
            hardwareView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            hardwareView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            hardwareView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            hardwareView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            hardwareView.Appearance.Row.Options.UseFont = true;
            hardwareView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            hardwareView.AppearancePrint.Lines.Options.UseBorderColor = true;
            hardwareView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            hardwareView.ColumnPanelRowHeight = 32;
            hardwareView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { pcStatePcNoColumn, pcStateOsColumn, pcStateHddColumn, pcStateRamColumn, pcStateCpuColumn, pcStateVgaColumn, pcStateBootTimeColumn, pcStateClientVerColumn, pcStateOldRamColumn, pcStateOldCpuColumn, pcStateOldVgaColumn });
            hardwareView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            hardwareView.GridControl = pcStatusGrid;
            hardwareView.Name = "gvPcInfoState";
            hardwareView.OptionsBehavior.Editable = false;
            hardwareView.OptionsCustomization.AllowColumnMoving = false;
            hardwareView.OptionsCustomization.AllowFilter = false;
            hardwareView.OptionsCustomization.AllowSort = false;
            hardwareView.OptionsDragDrop.AllowDataReordering = false;
            hardwareView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            hardwareView.OptionsFilter.AllowFilterEditor = false;
            hardwareView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            hardwareView.OptionsSelection.EnableAppearanceFocusedCell = false;
            hardwareView.OptionsSelection.EnableAppearanceFocusedRow = false;
            hardwareView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            hardwareView.OptionsView.ShowGroupPanel = false;
            hardwareView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            hardwareView.OptionsView.ShowIndicator = false;
            hardwareView.RowHeight = 22;
            hardwareView.RowCellStyle += ColorChangedHardwareCells;
            hardwareView.RowStyle += OnGridRowStyle;
            hardwareView.DoubleClick += OnGridDoubleClick;
            pcStatePcNoColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStatePcNoColumn.AppearanceCell.Options.UseFont = true;
            pcStatePcNoColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStatePcNoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStatePcNoColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStatePcNoColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStatePcNoColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStatePcNoColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStatePcNoColumn.AppearanceHeader.Options.UseFont = true;
            pcStatePcNoColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStatePcNoColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStatePcNoColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStatePcNoColumn.Caption = "PC번호";
            pcStatePcNoColumn.FieldName = "PcNo";
            pcStatePcNoColumn.Name = "PcStatePcNo";
            pcStatePcNoColumn.Visible = true;
            pcStatePcNoColumn.VisibleIndex = 0;
            pcStatePcNoColumn.Width = 53;
            // 
            // PcStateOS
            // 
            pcStateOsColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateOsColumn.AppearanceCell.Options.UseFont = true;
            pcStateOsColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateOsColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateOsColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateOsColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateOsColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateOsColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateOsColumn.AppearanceHeader.Options.UseFont = true;
            pcStateOsColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateOsColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateOsColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateOsColumn.Caption = "OS";
            pcStateOsColumn.FieldName = "OS";
            pcStateOsColumn.Name = "PcStateOS";
            pcStateOsColumn.Visible = true;
            pcStateOsColumn.VisibleIndex = 1;
            pcStateOsColumn.Width = 53;
            // 
            // PcStateHDD
            // 
            pcStateHddColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateHddColumn.AppearanceCell.Options.UseFont = true;
            pcStateHddColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateHddColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateHddColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateHddColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateHddColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateHddColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateHddColumn.AppearanceHeader.Options.UseBorderColor = true;
            pcStateHddColumn.AppearanceHeader.Options.UseFont = true;
            pcStateHddColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateHddColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateHddColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateHddColumn.Caption = "HDD/SSD";
            pcStateHddColumn.FieldName = "HDD";
            pcStateHddColumn.Name = "PcStateHDD";
            pcStateHddColumn.Visible = true;
            pcStateHddColumn.VisibleIndex = 2;
            pcStateHddColumn.Width = 74;
            // 
            // PcStateRAM
            // 
            pcStateRamColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateRamColumn.AppearanceCell.Options.UseFont = true;
            pcStateRamColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateRamColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateRamColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateRamColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateRamColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateRamColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateRamColumn.AppearanceHeader.Options.UseFont = true;
            pcStateRamColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateRamColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateRamColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateRamColumn.Caption = "RAM";
            pcStateRamColumn.FieldName = "RAM";
            pcStateRamColumn.Name = "PcStateRAM";
            pcStateRamColumn.Visible = true;
            pcStateRamColumn.VisibleIndex = 3;
            pcStateRamColumn.Width = 53;
            // 
            // PcStateCPU
            // 
            pcStateCpuColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateCpuColumn.AppearanceCell.Options.UseFont = true;
            pcStateCpuColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateCpuColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateCpuColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateCpuColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateCpuColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateCpuColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateCpuColumn.AppearanceHeader.Options.UseFont = true;
            pcStateCpuColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateCpuColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateCpuColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateCpuColumn.Caption = "CPU";
            pcStateCpuColumn.FieldName = "CPU";
            pcStateCpuColumn.Name = "PcStateCPU";
            pcStateCpuColumn.Visible = true;
            pcStateCpuColumn.VisibleIndex = 4;
            pcStateCpuColumn.Width = 53;
            // 
            // PcStateVGA
            // 
            pcStateVgaColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateVgaColumn.AppearanceCell.Options.UseFont = true;
            pcStateVgaColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateVgaColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateVgaColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateVgaColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateVgaColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateVgaColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateVgaColumn.AppearanceHeader.Options.UseFont = true;
            pcStateVgaColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateVgaColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateVgaColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateVgaColumn.Caption = "GPU";
            pcStateVgaColumn.FieldName = "VGA";
            pcStateVgaColumn.Name = "PcStateVGA";
            pcStateVgaColumn.Visible = true;
            pcStateVgaColumn.VisibleIndex = 5;
            // 
            // PcStateBootTime
            // 
            pcStateBootTimeColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateBootTimeColumn.AppearanceCell.Options.UseFont = true;
            pcStateBootTimeColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateBootTimeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateBootTimeColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateBootTimeColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateBootTimeColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateBootTimeColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateBootTimeColumn.AppearanceHeader.Options.UseFont = true;
            pcStateBootTimeColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateBootTimeColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateBootTimeColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateBootTimeColumn.Caption = "부팅시간";
            pcStateBootTimeColumn.FieldName = "BootTime";
            pcStateBootTimeColumn.Name = "PcStateBootTime";
            pcStateBootTimeColumn.Visible = true;
            pcStateBootTimeColumn.VisibleIndex = 6;
            // 
            // PcStateClientVer
            // 
            pcStateClientVerColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateClientVerColumn.AppearanceCell.Options.UseFont = true;
            pcStateClientVerColumn.AppearanceCell.Options.UseTextOptions = true;
            pcStateClientVerColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateClientVerColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateClientVerColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            pcStateClientVerColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            pcStateClientVerColumn.AppearanceHeader.Options.UseBackColor = true;
            pcStateClientVerColumn.AppearanceHeader.Options.UseFont = true;
            pcStateClientVerColumn.AppearanceHeader.Options.UseTextOptions = true;
            pcStateClientVerColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            pcStateClientVerColumn.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            pcStateClientVerColumn.Caption = "클라이언트 버전";
            pcStateClientVerColumn.FieldName = "ClientVer";
            pcStateClientVerColumn.Name = "PcStateClientVer";
            pcStateClientVerColumn.Visible = true;
            pcStateClientVerColumn.VisibleIndex = 7;
            // 
            // PcStateOldRAM
            // 
            pcStateOldRamColumn.Caption = "gridColumn1";
            pcStateOldRamColumn.FieldName = "OldRAM";
            pcStateOldRamColumn.Name = "PcStateOldRAM";
            // 
            // PcStateOldCPU
            // 
            pcStateOldCpuColumn.Caption = "gridColumn2";
            pcStateOldCpuColumn.FieldName = "OldCPU";
            pcStateOldCpuColumn.Name = "PcStateOldCPU";
            // 
            // PcStateOldVGA
            // 
            pcStateOldVgaColumn.Caption = "gridColumn3";
            pcStateOldVgaColumn.FieldName = "OldVGA";
            pcStateOldVgaColumn.Name = "PcStateOldVGA";
            // 
            // gcUseProgram
            // 
            programListGrid.Location = new System.Drawing.Point(123, 44);
            programListGrid.MainView = processGridView;
            programListGrid.Name = "gcUseProgram";
            programListGrid.Size = new System.Drawing.Size(103, 100);
            programListGrid.TabIndex = 7;
            programListGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { processGridView });
            // 
            // gvUseProgram
            // 
            processGridView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            processGridView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            processGridView.Appearance.HeaderPanel.Options.UseFont = true;
            processGridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            processGridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            processGridView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            processGridView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            processGridView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            processGridView.Appearance.Row.Options.UseFont = true;
            processGridView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            processGridView.AppearancePrint.Lines.Options.UseBorderColor = true;
            processGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            processGridView.ColumnPanelRowHeight = 32;
            processGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { useProcPcNoColumn, useProcMemberNameColumn, useProcMemberIdColumn, useProcCaptionColumn, useProcProcessNameColumn, useProcClassNameColumn });
            processGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            processGridView.GridControl = programListGrid;
            processGridView.Name = "gvUseProgram";
            processGridView.OptionsBehavior.Editable = false;
            processGridView.OptionsCustomization.AllowColumnMoving = false;
            processGridView.OptionsCustomization.AllowFilter = false;
            processGridView.OptionsCustomization.AllowSort = false;
            processGridView.OptionsDragDrop.AllowDataReordering = false;
            processGridView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            processGridView.OptionsFilter.AllowFilterEditor = false;
            processGridView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            processGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            processGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            processGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            processGridView.OptionsView.ShowGroupPanel = false;
            processGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            processGridView.OptionsView.ShowIndicator = false;
            processGridView.RowHeight = 22;
            processGridView.RowStyle += OnGridRowStyle;
            processGridView.PopupMenuShowing += OnProcessPopupMenuShowing;
            useProcPcNoColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcPcNoColumn.AppearanceCell.Options.UseFont = true;
            useProcPcNoColumn.AppearanceCell.Options.UseTextOptions = true;
            useProcPcNoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            useProcPcNoColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            useProcPcNoColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            useProcPcNoColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcPcNoColumn.AppearanceHeader.Options.UseBackColor = true;
            useProcPcNoColumn.AppearanceHeader.Options.UseFont = true;
            useProcPcNoColumn.Caption = "PC번호";
            useProcPcNoColumn.FieldName = "PcNo";
            useProcPcNoColumn.Name = "UseProcPcNo";
            useProcPcNoColumn.Visible = true;
            useProcPcNoColumn.VisibleIndex = 0;
            useProcPcNoColumn.Width = 53;
            // 
            // UseProcMemberName
            // 
            useProcMemberNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcMemberNameColumn.AppearanceCell.Options.UseFont = true;
            useProcMemberNameColumn.AppearanceCell.Options.UseTextOptions = true;
            useProcMemberNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            useProcMemberNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            useProcMemberNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            useProcMemberNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcMemberNameColumn.AppearanceHeader.Options.UseBackColor = true;
            useProcMemberNameColumn.AppearanceHeader.Options.UseFont = true;
            useProcMemberNameColumn.Caption = "이름";
            useProcMemberNameColumn.FieldName = "MemberName";
            useProcMemberNameColumn.Name = "UseProcMemberName";
            useProcMemberNameColumn.Visible = true;
            useProcMemberNameColumn.VisibleIndex = 1;
            useProcMemberNameColumn.Width = 53;
            // 
            // UseProcMemberID
            // 
            useProcMemberIdColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcMemberIdColumn.AppearanceCell.Options.UseFont = true;
            useProcMemberIdColumn.AppearanceCell.Options.UseTextOptions = true;
            useProcMemberIdColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            useProcMemberIdColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            useProcMemberIdColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            useProcMemberIdColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcMemberIdColumn.AppearanceHeader.Options.UseBackColor = true;
            useProcMemberIdColumn.AppearanceHeader.Options.UseBorderColor = true;
            useProcMemberIdColumn.AppearanceHeader.Options.UseFont = true;
            useProcMemberIdColumn.Caption = "아이디";
            useProcMemberIdColumn.FieldName = "MemberID";
            useProcMemberIdColumn.Name = "UseProcMemberID";
            useProcMemberIdColumn.Visible = true;
            useProcMemberIdColumn.VisibleIndex = 2;
            useProcMemberIdColumn.Width = 74;
            // 
            // UseProcCaption
            // 
            useProcCaptionColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcCaptionColumn.AppearanceCell.Options.UseFont = true;
            useProcCaptionColumn.AppearanceCell.Options.UseTextOptions = true;
            useProcCaptionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            useProcCaptionColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            useProcCaptionColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            useProcCaptionColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcCaptionColumn.AppearanceHeader.Options.UseBackColor = true;
            useProcCaptionColumn.AppearanceHeader.Options.UseFont = true;
            useProcCaptionColumn.Caption = "캡션 명";
            useProcCaptionColumn.FieldName = "Caption";
            useProcCaptionColumn.Name = "UseProcCaption";
            useProcCaptionColumn.Visible = true;
            useProcCaptionColumn.VisibleIndex = 3;
            useProcCaptionColumn.Width = 53;
            // 
            // UseProcProcessName
            // 
            useProcProcessNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcProcessNameColumn.AppearanceCell.Options.UseFont = true;
            useProcProcessNameColumn.AppearanceCell.Options.UseTextOptions = true;
            useProcProcessNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            useProcProcessNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            useProcProcessNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            useProcProcessNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            useProcProcessNameColumn.AppearanceHeader.Options.UseBackColor = true;
            useProcProcessNameColumn.AppearanceHeader.Options.UseFont = true;
            useProcProcessNameColumn.Caption = "프로세스 명";
            useProcProcessNameColumn.FieldName = "ProcessName";
            useProcProcessNameColumn.Name = "UseProcProcessName";
            useProcProcessNameColumn.Visible = true;
            useProcProcessNameColumn.VisibleIndex = 4;
            useProcProcessNameColumn.Width = 53;
            // 
            // UseProcClassName
            // 
            useProcClassNameColumn.Caption = "명클래스 ";
            useProcClassNameColumn.FieldName = "ClassName";
            useProcClassNameColumn.Name = "UseProcClassName";
            // 
            // picBotMemoSave
            // 
            memoIcon.BackgroundImage = (System.Drawing.Image)Properties.Resources.BOTTOM_LOG_BTN_MEMO_SAVE;
            memoIcon.Location = new System.Drawing.Point(414, 75);
            memoIcon.Name = "picBotMemoSave";
            memoIcon.Size = new System.Drawing.Size(352, 36);
            memoIcon.TabIndex = 6;
            memoIcon.TabStop = false;
            memoIcon.Click += SaveMemo;
            // 
            // gcMainSystemLog
            // 
            systemLogGrid.Location = new System.Drawing.Point(22, 44);
            systemLogGrid.MainView = systemLogView;
            systemLogGrid.Name = "gcMainSystemLog";
            systemLogGrid.Size = new System.Drawing.Size(95, 100);
            systemLogGrid.TabIndex = 5;
            systemLogGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { systemLogView });
            systemLogGrid.Resize += ResizeGridColumns;
            // 
            // gvMainSystemLog
            // 
            systemLogView.Appearance.HeaderPanel.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            systemLogView.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            systemLogView.Appearance.HeaderPanel.Options.UseFont = true;
            systemLogView.Appearance.HeaderPanel.Options.UseForeColor = true;
            systemLogView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            systemLogView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogView.Appearance.HorzLine.BorderColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogView.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            systemLogView.Appearance.Row.Options.UseFont = true;
            systemLogView.AppearancePrint.Lines.BorderColor = System.Drawing.Color.Red;
            systemLogView.AppearancePrint.Lines.Options.UseBorderColor = true;
            systemLogView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            systemLogView.ColumnPanelRowHeight = 32;
            systemLogView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { systemLogDateColumn, systemLogCateColumn, systemLogContentsColumn, systemLogPaymentTypeColumn, systemLogPcNoColumn, systemLogMemNameColumn, systemLogAdminNameColumn });
            systemLogView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            systemLogView.GridControl = systemLogGrid;
            systemLogView.Name = "gvMainSystemLog";
            systemLogView.OptionsBehavior.Editable = false;
            systemLogView.OptionsCustomization.AllowColumnMoving = false;
            systemLogView.OptionsCustomization.AllowFilter = false;
            systemLogView.OptionsCustomization.AllowSort = false;
            systemLogView.OptionsDragDrop.AllowDataReordering = false;
            systemLogView.OptionsDragDrop.AllowSortedDataDragDrop = false;
            systemLogView.OptionsFilter.AllowFilterEditor = false;
            systemLogView.OptionsFilter.InHeaderSearchMode = DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode.Disabled;
            systemLogView.OptionsSelection.EnableAppearanceFocusedCell = false;
            systemLogView.OptionsSelection.EnableAppearanceFocusedRow = false;
            systemLogView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            systemLogView.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.False;
            systemLogView.OptionsView.ShowGroupPanel = false;
            systemLogView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            systemLogView.OptionsView.ShowIndicator = false;
            systemLogView.RowHeight = 22;
            systemLogView.RowStyle += OnGridRowStyle;
            systemLogView.PopupMenuShowing += OnSystemLogPopupMenuShowing;
            systemLogDateColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            systemLogDateColumn.AppearanceCell.Options.UseFont = true;
            systemLogDateColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogDateColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogDateColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogDateColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogDateColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogDateColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogDateColumn.AppearanceHeader.Options.UseBorderColor = true;
            systemLogDateColumn.AppearanceHeader.Options.UseFont = true;
            systemLogDateColumn.Caption = "일시";
            systemLogDateColumn.FieldName = "SystemLogDate";
            systemLogDateColumn.Name = "SystemLogDate";
            systemLogDateColumn.Visible = true;
            systemLogDateColumn.VisibleIndex = 0;
            systemLogDateColumn.Width = 74;
            // 
            // SystemLogCate
            // 
            systemLogCateColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogCateColumn.AppearanceCell.Options.UseFont = true;
            systemLogCateColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogCateColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogCateColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogCateColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogCateColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogCateColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogCateColumn.AppearanceHeader.Options.UseFont = true;
            systemLogCateColumn.Caption = "항목";
            systemLogCateColumn.FieldName = "SystemLogCate";
            systemLogCateColumn.Name = "SystemLogCate";
            systemLogCateColumn.Visible = true;
            systemLogCateColumn.VisibleIndex = 1;
            systemLogCateColumn.Width = 53;
            // 
            // SystemLogContents
            // 
            systemLogContentsColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogContentsColumn.AppearanceCell.Options.UseFont = true;
            systemLogContentsColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogContentsColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogContentsColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogContentsColumn.AppearanceHeader.Options.UseFont = true;
            systemLogContentsColumn.Caption = "내용";
            systemLogContentsColumn.FieldName = "SystemLogContents";
            systemLogContentsColumn.Name = "SystemLogContents";
            systemLogContentsColumn.Visible = true;
            systemLogContentsColumn.VisibleIndex = 2;
            systemLogContentsColumn.Width = 53;
            // 
            // SystemLogPaymentType
            // 
            systemLogPaymentTypeColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogPaymentTypeColumn.AppearanceCell.Options.UseFont = true;
            systemLogPaymentTypeColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogPaymentTypeColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogPaymentTypeColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogPaymentTypeColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogPaymentTypeColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogPaymentTypeColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogPaymentTypeColumn.AppearanceHeader.Options.UseFont = true;
            systemLogPaymentTypeColumn.Caption = "결제수단";
            systemLogPaymentTypeColumn.FieldName = "SystemLogPaymentType";
            systemLogPaymentTypeColumn.Name = "SystemLogPaymentType";
            systemLogPaymentTypeColumn.Visible = true;
            systemLogPaymentTypeColumn.VisibleIndex = 3;
            systemLogPaymentTypeColumn.Width = 53;
            // 
            // SystemLogBuyCnt
            // 
            systemLogPcNoColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogPcNoColumn.AppearanceCell.Options.UseFont = true;
            systemLogPcNoColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogPcNoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogPcNoColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogPcNoColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogPcNoColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogPcNoColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogPcNoColumn.AppearanceHeader.Options.UseFont = true;
            systemLogPcNoColumn.Caption = "PC번호";
            systemLogPcNoColumn.FieldName = "SystemLogPcNo";
            systemLogPcNoColumn.Name = "SystemLogPcNo";
            systemLogPcNoColumn.Visible = true;
            systemLogPcNoColumn.VisibleIndex = 4;
            systemLogPcNoColumn.Width = 53;
            // 
            // SystemLogMemName
            // 
            systemLogMemNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogMemNameColumn.AppearanceCell.Options.UseFont = true;
            systemLogMemNameColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogMemNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogMemNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogMemNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogMemNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogMemNameColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogMemNameColumn.AppearanceHeader.Options.UseFont = true;
            systemLogMemNameColumn.Caption = "회원 이름";
            systemLogMemNameColumn.FieldName = "SystemLogMemName";
            systemLogMemNameColumn.Name = "SystemLogMemName";
            systemLogMemNameColumn.Visible = true;
            systemLogMemNameColumn.VisibleIndex = 5;
            systemLogMemNameColumn.Width = 53;
            // 
            // SystemLogAdminName
            // 
            systemLogAdminNameColumn.AppearanceCell.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogAdminNameColumn.AppearanceCell.Options.UseFont = true;
            systemLogAdminNameColumn.AppearanceCell.Options.UseTextOptions = true;
            systemLogAdminNameColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            systemLogAdminNameColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            systemLogAdminNameColumn.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            systemLogAdminNameColumn.AppearanceHeader.Font = new System.Drawing.Font("맑은 고딕", 9F);
            systemLogAdminNameColumn.AppearanceHeader.Options.UseBackColor = true;
            systemLogAdminNameColumn.AppearanceHeader.Options.UseFont = true;
            systemLogAdminNameColumn.Caption = "관리자";
            systemLogAdminNameColumn.FieldName = "SystemLogAdminName";
            systemLogAdminNameColumn.Name = "SystemLogAdminName";
            systemLogAdminNameColumn.Visible = true;
            systemLogAdminNameColumn.VisibleIndex = 6;
            systemLogAdminNameColumn.Width = 61;
            // 
            // lblPcState
            // 
            pcStatusTab.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            pcStatusTab.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            pcStatusTab.Location = new System.Drawing.Point(298, 3);
            pcStatusTab.Name = "lblPcState";
            pcStatusTab.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            pcStatusTab.Size = new System.Drawing.Size(145, 38);
            pcStatusTab.TabIndex = 4;
            pcStatusTab.Tag = "F";
            pcStatusTab.Text = "손님 PC 상태";
            pcStatusTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            pcStatusTab.MouseClick += OnSideTabClick;
            pcStatusTab.MouseEnter += OnPcStatusTabMouseEnter;
            pcStatusTab.MouseLeave += OnPcStatusTabMouseLeave;
            // 
            // lblUseProgram
            // 
            programListTab.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            programListTab.ForeColor = System.Drawing.Color.FromArgb(194, 194, 194);
            programListTab.Location = new System.Drawing.Point(153, 3);
            programListTab.Name = "lblUseProgram";
            programListTab.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            programListTab.Size = new System.Drawing.Size(145, 38);
            programListTab.TabIndex = 3;
            programListTab.Tag = "F";
            programListTab.Text = "사용 프로그램";
            programListTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            programListTab.MouseClick += OnSideTabClick;
            programListTab.MouseEnter += OnProgramListTabMouseEnter;
            programListTab.MouseLeave += OnProgramListTabMouseLeave;
            // 
            // lblSystemLog
            // 
            InfoLabel.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            InfoLabel.ForeColor = System.Drawing.Color.White;
            InfoLabel.Location = new System.Drawing.Point(8, 3);
            InfoLabel.Name = "lblSystemLog";
            InfoLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            InfoLabel.Size = new System.Drawing.Size(145, 38);
            InfoLabel.TabIndex = 2;
            InfoLabel.Tag = "T";
            InfoLabel.Text = "시스템 로그";
            InfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            InfoLabel.MouseClick += OnSideTabClick;
            InfoLabel.MouseEnter += OnInfoLabelMouseEnter;
            InfoLabel.MouseLeave += OnInfoLabelMouseLeave;
            // 
            // picReportOnOff
            // 
            bottomToggleButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.BOTTOM_LOG_BTN_OPEN;
            bottomToggleButton.Location = new System.Drawing.Point(660, 542);
            bottomToggleButton.Name = "picReportOnOff";
            bottomToggleButton.Size = new System.Drawing.Size(74, 22);
            bottomToggleButton.TabIndex = 17;
            bottomToggleButton.TabStop = false;
            bottomToggleButton.Click += OnBottomToggleClick;
            bottomToggleButton.MouseEnter += OnBottomToggleMouseEnter;
            bottomToggleButton.MouseLeave += OnBottomToggleMouseLeave;
            // 
            // pnlSubToolbar
            // 
            actionButtonPanel.BackColor = System.Drawing.Color.FromArgb(53, 54, 58);
            actionButtonPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject("pnlSubToolbar.BackgroundImage");
            actionButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            actionButtonPanel.Location = new System.Drawing.Point(0, 73);
            actionButtonPanel.Name = "pnlSubToolbar";
            actionButtonPanel.Size = new System.Drawing.Size(1680, 58);
            actionButtonPanel.TabIndex = 16;
            actionButtonPanel.Paint += panel2_Paint;
            actionButtonPanel.MouseDown += panel1_MouseDown;
            // 
            // pnlTopMenu
            // 
            topMenuPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject("pnlTopMenu.BackgroundImage");
            topMenuPanel.Controls.Add(counterLabelRight);
            topMenuPanel.Controls.Add(counterLabelMiddle);
            topMenuPanel.Controls.Add(hintTextBox);
            topMenuPanel.Controls.Add(topMenuButtonPanel);
            topMenuPanel.Controls.Add(counterRateLabel);
            topMenuPanel.Controls.Add(searchBox);
            topMenuPanel.Controls.Add(useRateBox);
            topMenuPanel.Controls.Add(actionButton);
            topMenuPanel.Dock = System.Windows.Forms.DockStyle.Top;
            topMenuPanel.Location = new System.Drawing.Point(0, 0);
            topMenuPanel.Name = "pnlTopMenu";
            topMenuPanel.Size = new System.Drawing.Size(1680, 73);
            topMenuPanel.TabIndex = 15;
            // 
            // lblTotalSeat
            // 
            counterLabelRight.AutoSize = true;
            counterLabelRight.BackColor = System.Drawing.Color.Transparent;
            counterLabelRight.Font = new System.Drawing.Font("맑은 고딕", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            counterLabelRight.ForeColor = System.Drawing.Color.FromArgb(231, 233, 236);
            counterLabelRight.Location = new System.Drawing.Point(265, 34);
            counterLabelRight.Name = "lblTotalSeat";
            counterLabelRight.Size = new System.Drawing.Size(25, 30);
            counterLabelRight.TabIndex = 9;
            counterLabelRight.Text = "0";
            counterLabelRight.Click += OnDeveloperLogClick;
            // 
            // lblUseSeat
            // 
            counterLabelMiddle.AutoSize = true;
            counterLabelMiddle.BackColor = System.Drawing.Color.Transparent;
            counterLabelMiddle.Font = new System.Drawing.Font("맑은 고딕", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            counterLabelMiddle.ForeColor = System.Drawing.Color.FromArgb(231, 233, 236);
            counterLabelMiddle.Location = new System.Drawing.Point(162, 34);
            counterLabelMiddle.Name = "lblUseSeat";
            counterLabelMiddle.Size = new System.Drawing.Size(25, 30);
            counterLabelMiddle.TabIndex = 8;
            counterLabelMiddle.Text = "0";
            // 
            // txtSearch
            // 
            hintTextBox.BackColor = System.Drawing.Color.FromArgb(7, 8, 11);
            hintTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            hintTextBox.DefaultColor = System.Drawing.Color.White;
            hintTextBox.Font = new System.Drawing.Font("맑은 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            hintTextBox.ForeColor = System.Drawing.Color.Gray;
            hintTextBox.Location = new System.Drawing.Point(1107, 26);
            hintTextBox.Name = "txtSearch";
            hintTextBox.PlaceHolderText = "검색";
            hintTextBox.Size = new System.Drawing.Size(222, 22);
            hintTextBox.TabIndex = 4;
            hintTextBox.Text = "검색";
            hintTextBox.Visible = false;
            // 
            // pnlTopMenuBtnList
            // 
            topMenuButtonPanel.BackColor = System.Drawing.Color.Transparent;
            topMenuButtonPanel.Controls.Add(reportMenuButton);
            topMenuButtonPanel.Controls.Add(goodsMenuButton);
            topMenuButtonPanel.Controls.Add(seeMoreMenuButton);
            topMenuButtonPanel.Controls.Add(marketingMenuButton);
            topMenuButtonPanel.Controls.Add(paymentMenuButton);
            topMenuButtonPanel.Controls.Add(chargeMenuButton);
            topMenuButtonPanel.Controls.Add(memberMenuButton);
            topMenuButtonPanel.Controls.Add(storeMenuButton);
            topMenuButtonPanel.Location = new System.Drawing.Point(388, 0);
            topMenuButtonPanel.Name = "pnlTopMenuBtnList";
            topMenuButtonPanel.Size = new System.Drawing.Size(560, 73);
            topMenuButtonPanel.TabIndex = 3;
            // 
            // picTopMenuBtnReport
            // 
            reportMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_REPORT;
            reportMenuButton.Location = new System.Drawing.Point(380, 0);
            reportMenuButton.Name = "picTopMenuBtnReport";
            reportMenuButton.Size = new System.Drawing.Size(86, 73);
            reportMenuButton.TabIndex = 5;
            reportMenuButton.TabStop = false;
            reportMenuButton.Tag = "보고서";
            reportMenuButton.Click += OnMenuPictureClick;
            reportMenuButton.MouseEnter += pb_report_MouseEnter;
            reportMenuButton.MouseLeave += pb_report_MouseLeave;
            // 
            // picTopMenuBtnGoods
            // 
            goodsMenuButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("picTopMenuBtnGoods.BackgroundImage");
            goodsMenuButton.Location = new System.Drawing.Point(304, 0);
            goodsMenuButton.Name = "picTopMenuBtnGoods";
            goodsMenuButton.Size = new System.Drawing.Size(68, 73);
            goodsMenuButton.TabIndex = 7;
            goodsMenuButton.TabStop = false;
            goodsMenuButton.Tag = "상품";
            goodsMenuButton.Click += OnMenuPictureClick;
            goodsMenuButton.MouseEnter += pb_goods_MouseEnter;
            goodsMenuButton.MouseLeave += pb_goods_MouseLeave;
            // 
            // picTopMenuBtnSeemore
            // 
            seeMoreMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_SEEMORE;
            seeMoreMenuButton.Location = new System.Drawing.Point(474, 0);
            seeMoreMenuButton.Name = "picTopMenuBtnSeemore";
            seeMoreMenuButton.Size = new System.Drawing.Size(86, 73);
            seeMoreMenuButton.TabIndex = 6;
            seeMoreMenuButton.TabStop = false;
            seeMoreMenuButton.Tag = "더보기";
            seeMoreMenuButton.Click += OnMenuPictureClick;
            seeMoreMenuButton.MouseEnter += pb_more_MouseEnter;
            seeMoreMenuButton.MouseLeave += pb_more_MouseLeave;
            // 
            // picTopMenuBtnMarketing
            // 
            marketingMenuButton.BackgroundImage = (System.Drawing.Image)resources.GetObject("picTopMenuBtnMarketing.BackgroundImage");
            marketingMenuButton.Location = new System.Drawing.Point(340, 0);
            marketingMenuButton.Name = "picTopMenuBtnMarketing";
            marketingMenuButton.Size = new System.Drawing.Size(86, 73);
            marketingMenuButton.TabIndex = 4;
            marketingMenuButton.TabStop = false;
            marketingMenuButton.Tag = "마케팅";
            marketingMenuButton.Visible = false;
            marketingMenuButton.Click += OnMenuPictureClick;
            marketingMenuButton.MouseLeave += pb_marketing_MouseLeave;
            // 
            // picTopMenuBtnPayment
            // 
            paymentMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_PAYMENT;
            paymentMenuButton.Location = new System.Drawing.Point(228, 0);
            paymentMenuButton.Name = "picTopMenuBtnPayment";
            paymentMenuButton.Size = new System.Drawing.Size(68, 73);
            paymentMenuButton.TabIndex = 3;
            paymentMenuButton.TabStop = false;
            paymentMenuButton.Tag = "결제";
            paymentMenuButton.Click += OnMenuPictureClick;
            paymentMenuButton.MouseEnter += pb_payment_MouseEnter;
            paymentMenuButton.MouseLeave += pb_payment_MouseLeave;
            // 
            // picTopMenuBtnCharge
            // 
            chargeMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_CHARGE;
            chargeMenuButton.Location = new System.Drawing.Point(152, 0);
            chargeMenuButton.Name = "picTopMenuBtnCharge";
            chargeMenuButton.Size = new System.Drawing.Size(68, 73);
            chargeMenuButton.TabIndex = 2;
            chargeMenuButton.TabStop = false;
            chargeMenuButton.Tag = "요금";
            chargeMenuButton.Click += OnMenuPictureClick;
            chargeMenuButton.MouseEnter += pb_charge_MouseEnter;
            chargeMenuButton.MouseLeave += pb_charge_MouseLeave;
            // 
            // picTopMenuBtnMember
            // 
            memberMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_MEMBER;
            memberMenuButton.Location = new System.Drawing.Point(76, 0);
            memberMenuButton.Name = "picTopMenuBtnMember";
            memberMenuButton.Size = new System.Drawing.Size(68, 73);
            memberMenuButton.TabIndex = 1;
            memberMenuButton.TabStop = false;
            memberMenuButton.Tag = "회원";
            memberMenuButton.Click += OnMenuPictureClick;
            memberMenuButton.MouseEnter += pb_member_MouseEnter;
            memberMenuButton.MouseLeave += pb_member_MouseLeave;
            // 
            // picTopMenuBtnShop
            // 
            storeMenuButton.BackgroundImage = (System.Drawing.Image)Properties.Resources.TOPMENUBTN_STORE;
            storeMenuButton.Location = new System.Drawing.Point(0, 0);
            storeMenuButton.Name = "picTopMenuBtnShop";
            storeMenuButton.Size = new System.Drawing.Size(68, 73);
            storeMenuButton.TabIndex = 0;
            storeMenuButton.TabStop = false;
            storeMenuButton.Tag = "매장";
            storeMenuButton.Click += OnMenuPictureClick;
            storeMenuButton.MouseEnter += pb_store_MouseEnter;
            storeMenuButton.MouseLeave += pb_store_MouseLeave;
            // 
            // lblRate
            // 
            counterRateLabel.AutoSize = true;
            counterRateLabel.BackColor = System.Drawing.Color.Transparent;
            counterRateLabel.Font = new System.Drawing.Font("맑은 고딕", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 129);
            counterRateLabel.ForeColor = System.Drawing.Color.FromArgb(231, 233, 236);
            counterRateLabel.Location = new System.Drawing.Point(39, 34);
            counterRateLabel.Name = "lblRate";
            counterRateLabel.Size = new System.Drawing.Size(72, 30);
            counterRateLabel.TabIndex = 0;
            counterRateLabel.Text = "0.00%";
            // 
            // picSearch
            // 
            searchBox.BackColor = System.Drawing.Color.Transparent;
            searchBox.BackgroundImage = (System.Drawing.Image)resources.GetObject("picSearch.BackgroundImage");
            searchBox.Location = new System.Drawing.Point(1065, 16);
            searchBox.Name = "picSearch";
            searchBox.Size = new System.Drawing.Size(286, 42);
            searchBox.TabIndex = 1;
            searchBox.TabStop = false;
            searchBox.Visible = false;
            // 
            // picTopMenuUseRate
            // 
            useRateBox.BackColor = System.Drawing.Color.Transparent;
            useRateBox.BackgroundImage = (System.Drawing.Image)resources.GetObject("picTopMenuUseRate.BackgroundImage");
            useRateBox.Location = new System.Drawing.Point(24, 12);
            useRateBox.Name = "picTopMenuUseRate";
            useRateBox.Size = new System.Drawing.Size(302, 49);
            useRateBox.TabIndex = 0;
            useRateBox.TabStop = false;
            // 
            // btnURL
            // 
            actionButton.Location = new System.Drawing.Point(325, 26);
            actionButton.Name = "btnURL";
            actionButton.Size = new System.Drawing.Size(75, 27);
            actionButton.TabIndex = 7;
            actionButton.Text = "URL";
            actionButton.UseVisualStyleBackColor = true;
            actionButton.Visible = false;
            actionButton.Click += pb_url_Click;
            actionButton.MouseEnter += OnActionButtonMouseEnter;
            actionButton.MouseLeave += OnActionButtonMouseLeave;
            // 
            // ucTableInfo
            // 
            mainTableView2.Dock = System.Windows.Forms.DockStyle.Fill;
            mainTableView2.Location = new System.Drawing.Point(0, 0);
            mainTableView2.MainForm = null;
            mainTableView2.Name = "pnlTableInfo";
            mainTableView2.Size = new System.Drawing.Size(460, 200);
            mainTableView2.TabIndex = 6;
            // 
            // pnlSplitContainer
            // 
            bottomSplitContainer.BackColor = System.Drawing.Color.FromArgb(65, 65, 65);
            bottomSplitContainer.Location = new System.Drawing.Point(502, 415);
            bottomSplitContainer.Name = "pnlSplitContainer";
            bottomSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // bottomSplitContainer.Panel1
            // 
            bottomSplitContainer.Panel1.Controls.Add(mainTableView2);
            bottomSplitContainer.Panel1MinSize = 200;
            // 
            // bottomSplitContainer.Panel2
            // 
            bottomSplitContainer.Panel2.Controls.Add(bottomInfoPanel);
            bottomSplitContainer.Panel2MinSize = 100;
            bottomSplitContainer.Size = new System.Drawing.Size(460, 411);
            bottomSplitContainer.SplitterDistance = 200;
            bottomSplitContainer.SplitterWidth = 5;
            bottomSplitContainer.TabIndex = 20;
            bottomSplitContainer.TabStop = false;
            bottomSplitContainer.SplitterMoved += OnSplitterMoved;
            bottomSplitContainer.Paint += PaintSplitterLine;
            bottomSplitContainer.MouseUp += OnSplitterMouseUp;
            // 
            // pnlSplitContainerLeft
            // 
            leftSplitContainer.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            leftSplitContainer.Location = new System.Drawing.Point(0, 131);
            leftSplitContainer.Name = "pnlSplitContainerLeft";
            leftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // leftSplitContainer.Panel1
            // 
            leftSplitContainer.Panel1.Controls.Add(detailHost);
            leftSplitContainer.Panel1MinSize = 500;
            // 
            // leftSplitContainer.Panel2
            // 
            leftSplitContainer.Panel2.Controls.Add(leftDetailPanel);
            leftSplitContainer.Panel2MinSize = 20;
            leftSplitContainer.Size = new System.Drawing.Size(280, 740);
            leftSplitContainer.SplitterDistance = 695;
            leftSplitContainer.SplitterWidth = 6;
            leftSplitContainer.TabIndex = 21;
            leftSplitContainer.SplitterMoved += OnDetailSplitterMoved;
            leftSplitContainer.Paint += PaintDetailSplitter;
            leftSplitContainer.MouseUp += OnDetailSplitterMouseUp;
            // 
            // pnlDetailBottom
            // 
            leftDetailPanel.BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            leftDetailPanel.Controls.Add(memoBox);
            leftDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            leftDetailPanel.Location = new System.Drawing.Point(0, 0);
            leftDetailPanel.Name = "pnlDetailBottom";
            leftDetailPanel.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
            leftDetailPanel.Size = new System.Drawing.Size(280, 39);
            leftDetailPanel.TabIndex = 22;
            // 
            // txtMemberMemo
            // 
            memoBox.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            memoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            memoBox.Dock = System.Windows.Forms.DockStyle.Fill;
            memoBox.Font = new System.Drawing.Font("맑은 고딕", 9.75F);
            memoBox.ForeColor = System.Drawing.Color.White;
            memoBox.Location = new System.Drawing.Point(8, 0);
            memoBox.Name = "txtMemberMemo";
            memoBox.ReadOnly = true;
            memoBox.Size = new System.Drawing.Size(264, 31);
            memoBox.TabIndex = 22;
            memoBox.Text = "";
            // 
            // FrmMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(30, 30, 30);
            ClientSize = new System.Drawing.Size(1680, 934);
            Controls.Add(leftSplitContainer);
            Controls.Add(bottomToggleButton);
            Controls.Add(bottomSplitContainer);
            Controls.Add(seatLayoutPanel);
            Controls.Add(actionButtonPanel);
            Controls.Add(topMenuPanel);
            Controls.Add(topBarPanel);
            MinimumSize = new System.Drawing.Size(1680, 934);
            Name = "FrmMain";
            Text = "                 ";
            FormClosing += OnFormClosing;
            Load += OnFormShown;
            Shown += OnUnusedEvent;
            KeyPreview = true;
            KeyPress += OnFormKeyPress;
            Resize += LayoutControls;
            detailHost.ResumeLayout(false);
            detailHost.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)hiddenPictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)leftPanelControl).EndInit();
            leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)doneGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)doneGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)listPanel).EndInit();
            listPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)waitingGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)listPanelView).EndInit();
            ((System.ComponentModel.ISupportInitialize)gradeIconBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)feeGameGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)feeGameView).EndInit();
            topBarPanel.ResumeLayout(false);
            topBarPanel.PerformLayout();
            seatLayoutPanel.ResumeLayout(false);
            seatLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)freePositionIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)positionModeIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)zoneSettingIcon).EndInit();
            bottomInfoPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)systemLogIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)pcStatusGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)hardwareView).EndInit();
            ((System.ComponentModel.ISupportInitialize)programListGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)processGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)memoIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)systemLogGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)systemLogView).EndInit();
            ((System.ComponentModel.ISupportInitialize)bottomToggleButton).EndInit();
            topMenuPanel.ResumeLayout(false);
            topMenuPanel.PerformLayout();
            topMenuButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)reportMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)goodsMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)seeMoreMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)marketingMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)paymentMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)chargeMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)memberMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)storeMenuButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)searchBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)useRateBox).EndInit();
            bottomSplitContainer.Panel1.ResumeLayout(false);
            bottomSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)bottomSplitContainer).EndInit();
            bottomSplitContainer.ResumeLayout(false);
            leftSplitContainer.Panel1.ResumeLayout(false);
            leftSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)leftSplitContainer).EndInit();
            leftSplitContainer.ResumeLayout(false);
            leftDetailPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private BRALADOR.CustomControl.UcDoubleBufferPanel detailHost;
        private System.Windows.Forms.PictureBox hiddenPictureBox;
        private DevExpress.XtraEditors.PanelControl leftPanelControl;
        private System.Windows.Forms.Label summaryEmptyLabel;
        private DevExpress.XtraGrid.GridControl doneGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView doneGridView;
        private DevExpress.XtraGrid.Columns.GridColumn calcMemberNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn calcPcNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn calcEndTimeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn calcMemberNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn calcMemberGradeNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn calcRemainTimeColumn;
        private DevExpress.XtraEditors.PanelControl listPanel;
        private System.Windows.Forms.Label listEmptyLabel;
        private DevExpress.XtraGrid.GridControl waitingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView listPanelView;
        private DevExpress.XtraGrid.Columns.GridColumn waitMemberNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn waitMemberGradeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn waitTicketNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn waitMemberNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn waitMemberGradeNoColumn;
        private System.Windows.Forms.Label startTimeLabel;
        private System.Windows.Forms.PictureBox gradeIconBox;
        private System.Windows.Forms.Label pcNoLabel;
        private System.Windows.Forms.Label ageLevelLabel;
        private System.Windows.Forms.Label gradeLabel;
        private System.Windows.Forms.Label birthLabel;
        private System.Windows.Forms.Label memIdLabel;
        private DevExpress.XtraGrid.GridControl feeGameGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView feeGameView;
        private DevExpress.XtraGrid.Columns.GridColumn feeGameNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gameUseTimeColumn;
        private System.Windows.Forms.Label memNameLabel;
        private System.Windows.Forms.Label pauseTimeLabel;
        private System.Windows.Forms.Label serviceTimeLabel;
        private System.Windows.Forms.Label remainTimeLabel;
        private System.Windows.Forms.Label deduct4Label;
        private System.Windows.Forms.Label deduct3Label;
        private System.Windows.Forms.Label deduct2Label;
        private System.Windows.Forms.Label deduct1Label;
        private System.Windows.Forms.Label useProcessLabel;
        private System.Windows.Forms.Label doneModeLabel;
        private System.Windows.Forms.Label addWaitMemberLabel;
        private System.Windows.Forms.Label overviewTab;
        private BRALADOR.CustomControl.ctlHintTextBox searchHintTextBox;
        private System.Windows.Forms.Panel topBarPanel;
        private System.Windows.Forms.Button testButton;
        private CustomRendering.BadgeLabel notificationBadge;
        private System.Windows.Forms.Label jallaFenLabel;
        private CustomRendering.BadgeLabel jallaFenBadge;
        private CustomRendering.BadgeLabel wrongConnectBadge;
        private System.Windows.Forms.Label VersionLabel;
        private CustomRendering.BadgeLabel orderListBadge;
        private System.Windows.Forms.Label OtherSalesLabel;
        private System.Windows.Forms.Label CardSalesLabel;
        private System.Windows.Forms.Label CashSalesLabel;
        private System.Windows.Forms.Label TotalSalesLabel;
        private System.Windows.Forms.Label totalCaptionLabel;
        private System.Windows.Forms.Label kioskSafeCaptionLabel;
        private System.Windows.Forms.Label counterSafeCaptionLabel;
        private System.Windows.Forms.Label receivedCaptionLabel;
        private System.Windows.Forms.Panel seatLayoutPanel;
        private System.Windows.Forms.PictureBox freePositionIcon;
        private System.Windows.Forms.PictureBox positionModeIcon;
        private BRALADOR.CustomControl.UcActionButton zone6Button;
        private BRALADOR.CustomControl.UcActionButton zone5Button;
        private BRALADOR.CustomControl.UcActionButton zone4Button;
        private BRALADOR.CustomControl.UcActionButton zone3Button;
        private BRALADOR.CustomControl.UcActionButton zone2Button;
        private BRALADOR.CustomControl.UcActionButton zone1Button;
        private System.Windows.Forms.Label seatEditorLabel;
        private System.Windows.Forms.PictureBox zoneSettingIcon;
        private System.Windows.Forms.Button cancelLayoutButton;
        private System.Windows.Forms.Button saveLayoutButton;
        private System.Windows.Forms.Panel bottomInfoPanel;
        private System.Windows.Forms.RichTextBox memoBox2;
        private System.Windows.Forms.PictureBox systemLogIcon;
        private DevExpress.XtraGrid.GridControl pcStatusGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView hardwareView;
        private DevExpress.XtraGrid.Columns.GridColumn pcStatePcNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateOsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateHddColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateRamColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateCpuColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateVgaColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateBootTimeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateClientVerColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateOldRamColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateOldCpuColumn;
        private DevExpress.XtraGrid.Columns.GridColumn pcStateOldVgaColumn;
        private DevExpress.XtraGrid.GridControl programListGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView processGridView;
        private DevExpress.XtraGrid.Columns.GridColumn useProcPcNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn useProcMemberNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn useProcMemberIdColumn;
        private DevExpress.XtraGrid.Columns.GridColumn useProcCaptionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn useProcProcessNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn useProcClassNameColumn;
        private System.Windows.Forms.PictureBox memoIcon;
        private DevExpress.XtraGrid.GridControl systemLogGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView systemLogView;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogDateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogCateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogContentsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogPaymentTypeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogPcNoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogMemNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn systemLogAdminNameColumn;
        private System.Windows.Forms.Label pcStatusTab;
        private System.Windows.Forms.Label programListTab;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.PictureBox bottomToggleButton;
        private System.Windows.Forms.Panel actionButtonPanel;
        private System.Windows.Forms.Panel topMenuPanel;
        private System.Windows.Forms.Label counterLabelRight;
        private System.Windows.Forms.Label counterLabelMiddle;
        private BRALADOR.CustomControl.ctlHintTextBox hintTextBox;
        private System.Windows.Forms.Panel topMenuButtonPanel;
        private System.Windows.Forms.PictureBox reportMenuButton;
        private System.Windows.Forms.PictureBox goodsMenuButton;
        private System.Windows.Forms.PictureBox seeMoreMenuButton;
        private System.Windows.Forms.PictureBox marketingMenuButton;
        private System.Windows.Forms.PictureBox paymentMenuButton;
        private System.Windows.Forms.PictureBox chargeMenuButton;
        private System.Windows.Forms.PictureBox memberMenuButton;
        private System.Windows.Forms.PictureBox storeMenuButton;
        private System.Windows.Forms.Label counterRateLabel;
        private System.Windows.Forms.PictureBox searchBox;
        private System.Windows.Forms.PictureBox useRateBox;
        private System.Windows.Forms.Button actionButton;
        private BRALADOR.CustomControl.MainTableView mainTableView2;
        private System.Windows.Forms.SplitContainer bottomSplitContainer;
        private System.Windows.Forms.SplitContainer leftSplitContainer;
        private System.Windows.Forms.Panel leftDetailPanel;
        private System.Windows.Forms.RichTextBox memoBox;
    }
}
