/*
 * Lists the registered shops as clickable items, and clicking one asks the main form to connect to
 * that shop's server. The login inputs stay hidden until a server answers. The main form drives
 * the rest through the public members: it fills AdminList, shows the login panel, reports success
 * or connection failure, and pushes PC usage per shop. Login checks the inputs and hands the
 * chosen admin name and password back to the main form. No network code lives here; every request
 * goes through _mainForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using BRALADOR.Class;
using BRALADOR.CustomControl;
using static BRALADOR.Core.Win32Api;

namespace BRALADOR
{
    /// <summary>
    /// 카운터 로그인: 매장 목록에서 매장을 고르면 그 매장 서버에 연결하고,
    /// 서버가 보낸 관리자 목록에서 관리자를 골라 비밀번호로 로그인한다.
    /// </summary>
    public class FrmLogin : Form
    {
        /// <summary>
        /// The main form supplies the shop list and does all connecting and sending; this form only
        /// reacts to what it is told.
        /// </summary>
        private readonly FrmMain _mainForm;
        private List<NPL_MESSAGE_LOGIN_ADMIN_LIST> _adminList = new List<NPL_MESSAGE_LOGIN_ADMIN_LIST>();

        private readonly FlowLayoutPanel pnlShopList;
        private readonly Panel pnlLogin;
        private readonly ComboBox cboAdmin;
        private readonly TextBox txtPassword;
        private readonly Button btnLogin;
        private readonly Label lblMessage;

        public bool IsAuthenticated { get; private set; }

        public List<NPL_MESSAGE_LOGIN_ADMIN_LIST> AdminList
        {
            get => _adminList;
            set
            {
                // A null list becomes an empty one, so the getter never returns null. The combo is
                // rebuilt in list order, so combo index i is admin i. The first admin is
                // preselected. An empty list leaves SelectedIndex at -1, and Login then reports
                // that no admin is chosen.
                _adminList = value ?? new List<NPL_MESSAGE_LOGIN_ADMIN_LIST>();
                cboAdmin.Items.Clear();
                foreach (var admin in _adminList)
                    cboAdmin.Items.Add(admin.AdminName);
                if (cboAdmin.Items.Count > 0)
                    cboAdmin.SelectedIndex = 0;
            }
        }

        public FrmLogin(FrmMain mainForm, string message)
        {
            _mainForm = mainForm;
            Text = "로그인";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.FromArgb(7, 8, 11);
            ForeColor = Color.White;
            ClientSize = new Size(560, 420);
            Icon = AppCore.Startup.AppIcon;

            Controls.Add(new Label { Text = "매장 선택", Location = new Point(20, 16), AutoSize = true, Font = new Font(Font.FontFamily, 11f, FontStyle.Bold) });
            pnlShopList = new FlowLayoutPanel { Location = new Point(20, 44), Size = new Size(520, 200), AutoScroll = true, BackColor = Color.FromArgb(20, 22, 28) };
            Controls.Add(pnlShopList);

            // Hidden until ShowLoginPanel, and hidden again on SelectShop or a connection failure,
            // so the inputs only show once a server has answered.
            pnlLogin = new Panel { Location = new Point(20, 256), Size = new Size(520, 110), Visible = false };
            pnlLogin.Controls.Add(new Label { Text = "관리자", Location = new Point(0, 8), Size = new Size(80, 20) });
            cboAdmin = new ComboBox { Location = new Point(90, 4), Size = new Size(220, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            pnlLogin.Controls.Add(cboAdmin);
            pnlLogin.Controls.Add(new Label { Text = "비밀번호", Location = new Point(0, 42), Size = new Size(80, 20) });
            txtPassword = new TextBox { Location = new Point(90, 38), Size = new Size(220, 21), UseSystemPasswordChar = true };
            pnlLogin.Controls.Add(txtPassword);
            btnLogin = new Button { Text = "로그인", Location = new Point(320, 4), Size = new Size(100, 55), FlatStyle = FlatStyle.Flat };
            btnLogin.Click += (s, e) => Login();
            pnlLogin.Controls.Add(btnLogin);
            Controls.Add(pnlLogin);
            // Pressing Enter in the password box runs Login through btnLogin.
            AcceptButton = btnLogin;

            // The caller's message, such as a reason for returning to login, is shown at start;
            // null shows nothing.
            lblMessage = new Label { Text = message ?? "", Location = new Point(20, 380), Size = new Size(520, 24), ForeColor = Color.FromArgb(255, 153, 0) };
            Controls.Add(lblMessage);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The shop list is built when the form is first shown, not in the constructor.
            ShowShopList();
        }

        /// <summary>
        /// 등록된 매장을 보여 주고 매장 서버에 연결한다
        /// </summary>
        private void ShowShopList()
        {
            pnlShopList.Controls.Clear();
            // A null list from the main form is treated as empty and leads to the "no shops"
            // message below.
            List<NplWebApi.ShopInfo> shops = _mainForm.GetShopList() ?? new List<NplWebApi.ShopInfo>();
            foreach (var shop in shops)
            {
                var item = new ctrlLoginShopItem { ProductKey = shop.ProductKey };
                item.SetShopName(shop.ShopName);
                // Placeholder usage until UpdateShopPcUse reports real numbers for this product
                // key.
                item.SetPcUseData("-", 0, 0);
                // The foreach variable is fresh on each pass, so each item's click sends its own
                // ProductKey.
                item.Click += (s, e) => SelectShop(item.ProductKey);
                pnlShopList.Controls.Add(item);
            }

            // Servers are connected only when at least one shop exists.
            if (shops.Count == 0)
                lblMessage.Text = "등록된 매장이 없습니다.";
            else
                _mainForm.ConnectToAllServers();
        }

        private void SelectShop(string productKey)
        {
            // Clears any old message and hides the inputs until the newly chosen shop's server
            // responds.
            lblMessage.Text = "";
            pnlLogin.Visible = false;
            _mainForm.ShopConnection(productKey);
        }

        /// <summary>
        /// 서버가 관리자 목록을 보내면 로그인 입력을 보여 준다
        /// </summary>
        public void ShowLoginPanel()
        {
            pnlLogin.Visible = true;
            lblMessage.Text = "";
            // The password is cleared each time the panel appears, so text typed for a previous
            // shop is not carried over.
            txtPassword.Text = "";
            txtPassword.Focus();
        }

        /// <summary>
        /// 관리자와 비밀번호로 로그인을 요청한다. 관리자를 고르지 않았거나 비밀번호가 비면 보내지 않는다.
        /// </summary>
        public bool Login()
        {
            // Returns false without sending anything when a check fails; true means the request
            // went to the main form.
            if (cboAdmin.SelectedIndex < 0)
            {
                lblMessage.Text = "관리자를 선택해 주세요.";
                return false;
            }
            // A whitespace-only password is rejected, but the untrimmed text is what gets sent, so
            // " ab " goes as " ab ".
            if (txtPassword.Text.Trim() == "")
            {
                lblMessage.Text = "비밀번호를 입력해 주세요.";
                txtPassword.Focus();
                return false;
            }

            lblMessage.Text = "";
            // The admin's display name from the combo is sent, not an index.
            _mainForm.SendLogin(cboAdmin.SelectedItem.ToString(), txtPassword.Text);
            return true;
        }

        /// <summary>
        /// 서버가 로그인을 받아들였다: 로그인 창을 닫고 메인 화면으로
        /// </summary>
        public void SuccessLogin()
        {
            // Set before Close so a caller reading IsAuthenticated after ShowDialog sees true.
            IsAuthenticated = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        public void UpdateShopPcUse(string productKey, double useRate, int useCount, int totalCount)
        {
            // Every item with a matching key is updated; none matching does nothing. The rate
            // shows at most one decimal: 45.67 becomes "45.7" and 50.0 becomes "50".
            foreach (ctrlLoginShopItem item in pnlShopList.Controls.OfType<ctrlLoginShopItem>().Where(c => c.ProductKey == productKey))
                item.SetPcUseData(useRate.ToString("0.#"), useCount, totalCount);
        }

        /// <summary>
        /// 매장 서버 연결이 실패했다
        /// </summary>
        public void CheckDorbeVikConnection()
        {
            // Hiding the inputs forces the user to pick a shop again before any login can be
            // attempted.
            pnlLogin.Visible = false;
            lblMessage.Text = "매장 서버에 연결할 수 없습니다. 매장을 다시 선택해 주세요.";
        }
    }
}
