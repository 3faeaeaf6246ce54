using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlviTo;
using App.Reporting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace AppExample
{
    // AlviTo.frmCmd 를 열어 명령을 실행하고, GridReportFormatter 로 채운 그리드를 보여준다.
    // 사용법: AppExample.exe [명령] [screenshot.png]; 스크린샷 경로가 있으면 화면을 저장하고 끝낸다.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "uname -a; ls /";
            string screenshotPath = args.Length > 1 ? args[1] : null;

            var cmdForm = new frmCmd();
            cmdForm.StartPosition = FormStartPosition.Manual;
            cmdForm.Location = new Point(0, 0);
            cmdForm.Controls.OfType<TextBox>().First().Text = command;
            var output = cmdForm.Controls.OfType<RichTextBox>().First();

            var gridForm = new Form { Text = "GridReportFormatter", StartPosition = FormStartPosition.Manual, Location = new Point(0, 460), Size = new Size(700, 250) };
            var gridControl = new GridControl { Dock = DockStyle.Fill };
            var gridView = new GridView();
            gridControl.MainView = gridView;
            gridForm.Controls.Add(gridControl);
            FillGrid(gridControl, gridView);

            cmdForm.Shown += (s, e) =>
            {
                gridForm.Show(cmdForm);
                cmdForm.Controls.OfType<Button>().First().PerformClick();
            };
            var timer = new Timer { Interval = 3000 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Console.WriteLine(output.Text);
                if (screenshotPath == null) return;
                var bounds = Screen.PrimaryScreen.Bounds;
                using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (var graphics = Graphics.FromImage(bitmap)) graphics.CopyFromScreen(0, 0, 0, 0, bounds.Size);
                    bitmap.Save(screenshotPath, System.Drawing.Imaging.ImageFormat.Png);
                }
                cmdForm.Close();
            };
            timer.Start();
            Application.Run(cmdForm);
        }

        static void FillGrid(GridControl gridControl, GridView gridView)
        {
            var formatter = new GridReportFormatter(gridControl, gridView, new DataTable());
            formatter.SetGridColumnHeader("PcNo", "PC", true, 60, "System.Int32");
            formatter.SetGridColumnHeader("MemberName", "Member", true, 160, "System.String");
            formatter.SetGridColumnHeader("MemberNo", "Member no", false, "System.Int32");
            formatter.SetGridColumnHeader("Paid", "Paid", true, 70, true, "System.Boolean");
            formatter.ExeCuteGridColumnHeader();
            string[] names = { "Kim", "Lee", "Park" };
            for (int i = 0; i < names.Length; i++)
            {
                formatter.AddNewRow();
                formatter.AddData("PcNo", i + 1);
                formatter.AddData("MemberName", names[i]);
                formatter.AddData("MemberNo", 1000 + i);
                formatter.AddData("Paid", i % 2 == 0);
                formatter.UpdateCurrentRow();
            }
            formatter.SetGridColor();
        }
    }
}
