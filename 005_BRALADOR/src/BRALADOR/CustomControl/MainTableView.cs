using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static BRALADOR.Core.Win32Api;
using NPL.Properties;
using App.Services;
using DevExpress.XtraBars;
using BRALADOR.CustomControl;


namespace BRALADOR.CustomControl
{
    public class PicMiniMap : PictureBox
    {
        public PicMiniMap()
        {
            // 더블버퍼링 활성화
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer,
                          true);
            this.UpdateStyles();
            this.DoubleBuffered = true;
        }
    }
    public class MainTableView : UserControl
    {
        public FrmMain MainForm { get; set; }
        private int _currentZoneIndex = 1;
        private readonly Size _miniMapSize = new Size(250, 150);
        private const int zoomGuide_height = 30;

        private bool _isEditNode;
        public PcTableViewPanel customPanel;
        private string _initialSettings = "";
        public PicMiniMap picMiniMap;

        //zone버튼들
        public UcDoubleBufferPanel pnlZoneView;

        private List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> _ZoneInfoList;

        private Timer _timer;
        private bool _NeedUpdate;

        private System.ComponentModel.IContainer components = null;

        public MainTableView()
        {
            InitializeComponent();
            Init();
        }

        public MainTableView(bool bEditNode, FrmMain mainForm)
        {
            InitializeComponent();
            _isEditNode = bEditNode;
            MainForm = mainForm;
            Init();
        }

        private void Init()
        {
            customPanel = new PcTableViewPanel(_isEditNode)
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(7, 8, 11)
            };

            picMiniMap = new PicMiniMap
            {
                Size = _miniMapSize,
                BackColor = Color.FromArgb(7, 8, 11),
                BorderStyle = BorderStyle.FixedSingle,
                Location = new Point(500, 500)
            };
            customPanel.MiniMap = picMiniMap;
            Controls.Add(customPanel);
            Controls.Add(picMiniMap);
            customPanel.MiniMap.Visible = false;
            Controls.SetChildIndex(picMiniMap, 0);


            picMiniMap.MouseClick += (sender, e) =>
            {
                float scaleX = (float)customPanel.DisplayRectangle.Width / picMiniMap.Width;
                float scaleY = (float)customPanel.DisplayRectangle.Height / picMiniMap.Height;

                int scrollX = (int)(e.X * scaleX);
                int scrollY = (int)(e.Y * scaleY);

                int centerX = customPanel.ClientSize.Width / 2;
                int centerY = customPanel.ClientSize.Height / 2;

                scrollX = Math.Max(0, scrollX - centerX);
                scrollY = Math.Max(0, scrollY - centerY);

                // DevExpress의 XtraScrollableControl 방식으로 스크롤 설정
                customPanel.AutoScrollPosition = new Point(scrollX, scrollY);
            };


            if (_isEditNode == false)
            {
                //zone버튼들
                pnlZoneView = new UcDoubleBufferPanel()
                {
                    Size = new Size(44, 44),
                    BackColor = Color.FromArgb(30, 30, 30),
                    BorderStyle = BorderStyle.None,
                    Location = new Point(100, 500)
                };
                Controls.Add(pnlZoneView);
                Controls.SetChildIndex(pnlZoneView, 0);
            }

            RefreshViewPosition();


            if (_isEditNode)
            {
                _initialSettings = customPanel.GetSaveInfoString();
                _initialSettings += MainForm.GetTopButtonString();
            }
        }

        public bool IsChangeTableViewInfo()
        {
            bool bChange = false;
            
            if (customPanel.GetSaveInfoString() + MainForm.GetTopButtonString() != _initialSettings)
            {
                bChange = true;
            }

            return bChange;

        }

        public void SetColor(Color color)
        {
            customPanel.BackColor = color;
        }

        public void RefreshViewPosition()
        {
            // zone 설정 리프레시
            customPanel.RefreshViewPosition();

            // zone 버튼 리프레시
            if (_isEditNode == false)
            {
                _ZoneInfoList = AppSettings.getInstance.ZoneInfoList;

                pnlZoneView.Controls.Clear();

                int nX = 6;
                int i = 0;
                bool bFind = false;
                for (int nIndex = 0; nIndex < _ZoneInfoList.Count; nIndex++)
                {
                    if (_ZoneInfoList[nIndex].IsUse == 1)
                    {
                        UcActionButton newBtn = new UcActionButton()
                        {
                            Size = new Size(120, 32),
                            Location = new Point(nX, 7),
                            Text = _ZoneInfoList[nIndex].ZoneName,

                            Tag = (nIndex + 1).ToString(),
                            SpaceUse = false //스페이스 키 막기
                        };
                        newBtn.FlatAppearance.BorderColor = Color.FromArgb(30, 30, 30);
                        Size textSize = TextRenderer.MeasureText(newBtn.Text, newBtn.Font);
                        newBtn.Width = textSize.Width + 12;
                        nX = nX + newBtn.Width + 4;
                        i = i + 1;
                        newBtn.Click += (sender, e) =>
                        {
                            var button = sender as UcActionButton;
                            if (button != null)
                            {
                                int nZoneIndex = int.Parse(button.Tag.ToString());
                                foreach (Control _ctrl in pnlZoneView.Controls)
                                {
                                    if (_ctrl is UcActionButton ctrl2)
                                    {
                                        ctrl2.Image1 = Resources.MAIN_ZONE_VIEW_BTN_L;
                                        ctrl2.Image2 = Resources.MAIN_ZONE_VIEW_BTN_C;
                                        ctrl2.Image3 = Resources.MAIN_ZONE_VIEW_BTN_R;
                                        ctrl2.ForeColor = Color.FromArgb(161, 167, 188);
                                    }

                                }

                                button.Image1 = Resources.MAIN_ZONE_VIEW_BTN_SEL_L;
                                button.Image2 = Resources.MAIN_ZONE_VIEW_BTN_SEL_C;
                                button.Image3 = Resources.MAIN_ZONE_VIEW_BTN_SEL_R;
                                button.ForeColor = Color.White;
                                SelectZone(nZoneIndex);
                            }
                        };
                        pnlZoneView.Controls.Add(newBtn);

                        if (_currentZoneIndex == nIndex + 1)
                        {
                            bFind = true;
                        }
                    }
                }
                pnlZoneView.Width = nX + 2;
                UpdateLocationZoneView();
                pnlZoneView.Visible = true;
                if (!bFind)
                {
                    _currentZoneIndex = 1;
                }
                foreach (var _ctrl in pnlZoneView.Controls)
                {
                    if (_ctrl is UcActionButton ctrl2)
                    {
                        if (int.Parse(ctrl2.Tag.ToString()) == _currentZoneIndex)
                        {
                            ctrl2.PerformClick();
                            break;
                        }
                    }
                }

                if (i <= 1) //버튼이 하나일 경우 숨기자
                {
                    pnlZoneView.Visible = false;
                }
            }


        }

        public void UpdateLocationZoneView()
        {
            if (MainForm != null && pnlZoneView != null)
            {
                pnlZoneView.Location = new Point(
                    MainForm.IsDetailVisible() ? 8 : 23,
                    this.ClientSize.Height - pnlZoneView.Height - (customPanel.HorizontalScroll.Visible ? 23 : 6)
                );
            }
        }

        public void RefreshTableView()
        {
            this.customPanel.Invalidate();
        }

        internal int CollectPositionChanges(ref List<NPL_MESSAGE_MAIN_PC_POSITION_CHANGE_LIST> inPCPositionList, ref List<NPL_MESSAGE_MAIN_BLOCK_POSITION_CHANGE_LIST> inBlockPositionList)
        {
            return customPanel.RefreshPosition(ref inPCPositionList, ref inBlockPositionList);
        }

        internal void SelectZone(int zoneIndex)
        {
            _currentZoneIndex = zoneIndex;
            customPanel.ZoneClick(zoneIndex);
        }

        internal void UpdateZoneInfo(List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO> List)
        {
            customPanel.ReceiveZoneInfo(List);
        }

        internal void ApplyPanelIndex(int NodeIndex)
        {
            customPanel.SelectNode(NodeIndex);
        }

        internal void SetPanelState(int NodeIndex)
        {
            customPanel.RedrawNode(NodeIndex);
        }

        public void Initialize()
        {
            // 타이머로 UI 갱신
            _timer = new Timer();
            _timer.Interval = 100;
            _timer.Tick += (s, e) => {
                if (_NeedUpdate)
                {
                    _NeedUpdate = false;
                    customPanel.Invalidate();
                }
            };
            _timer.Start();
        }
        internal List<int> GetSelectedPcs()
        {
            return customPanel.GetSelectedNodeIndexes();
        }

        internal void ApplyPanelFilter(string varName)
        {
            customPanel.ShowPCSearchNodeIndex(varName);
        }

        internal void StartColorBlink(NPL_MESSAGE_PC_CUSTOM_COLOR_ACTION_NOTIFY stBlinkInfo)
        {
            customPanel.StartBlink(stBlinkInfo);
        }

        internal void SaveCurrentInfo()
        {
            string SaveString = customPanel.GetSaveInfoString();
            SaveString += MainForm.GetTopButtonString();
            _initialSettings = SaveString;
        }

        /// <summary>
        /// 서버에 저장된 배치로 다시 그리고, 지금 배치를 저장된 상태로 삼는다
        /// </summary>
        internal void RefreshLayout()
        {
            RefreshViewPosition();
            if (_isEditNode)
                SaveCurrentInfo();
        }

        internal void SetPanelZoom(float compensation)
        {
            customPanel.SetFonptMapCompensation(compensation);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
