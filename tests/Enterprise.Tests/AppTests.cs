using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlviTo;
using App.Reporting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Builds real WinForms and DevExpress controls, so these tests need a UI-capable runtime.
    /// </summary>
    public class AppTests
    {
        [Fact]
        public void GridReportFormatterAppliesColumnRulesAndRows()
        {
            var grid = new GridControl();
            var view = new GridView();
            grid.MainView = view;
            var formatter = new GridReportFormatter(grid, view, new DataTable());
            // The three overloads: hidden with no width, and an extra flag after the width. The
            // asserts below show a zero or omitted width both become 75, and only that flag turns
            // on editing.
            formatter.SetGridColumnHeader("PcNo", "PC", true, 60, "System.Int32");
            formatter.SetGridColumnHeader("MemberNo", "Member no", false, "System.Int32");
            formatter.SetGridColumnHeader("Paid", "Paid", true, 0, true, "System.Boolean");
            formatter.ExeCuteGridColumnHeader();
            formatter.AddNewRow();
            formatter.AddData("PcNo", 7);
            formatter.AddData("Paid", true);
            formatter.UpdateCurrentRow();

            Assert.Equal(new[] { "PcNo", "MemberNo", "Paid" }, view.Columns.Select(c => c.FieldName));
            Assert.Equal(new[] { true, false, true }, view.Columns.Select(c => c.Visible));
            Assert.Equal(new[] { 60, 75, 75 }, view.Columns.Select(c => c.Width));
            Assert.Equal(new[] { false, false, true }, view.Columns.Select(c => c.OptionsColumn.AllowEdit));
            // The hidden column never reaches the inner DataGridView, so "Paid" sits at index 1
            // there, and a Boolean type gives a checkbox column.
            Assert.Equal(new[] { "PC", "Paid" }, grid.Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.IsType<DataGridViewCheckBoxColumn>(grid.Grid.Columns[1]);
            Assert.Equal(1, view.RowCount);
            // Row and cell are read two ways, by focused handle and by index 0, which must be the
            // same row after one AddNewRow.
            Assert.Equal(7, view.GetRowCellValue(view.FocusedRowHandle, "PcNo"));
            Assert.Equal(true, view.GetRowCellValue(0, "Paid"));
        }

        [Fact]
        public void FrmCmdShowsTheCommandsOutput()
        {
            // Putting the stubs folder first on PATH makes the form start the stub cmd.exe, not
            // the system one.
            string stubs = Path.GetDirectoryName(SchemaDatabase.FindFile("stubs/cmd.exe"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            using (var form = new frmCmd())
            {
                form.Show();
                // two lines run as the shown "a && b": the line after a failing one does not run
                form.Controls.OfType<TextBox>().First().Text = "echo app-test-output" + Environment.NewLine + "false" + Environment.NewLine + "echo not-run";
                var button = form.Controls.OfType<Button>().First();
                var output = form.Controls.OfType<RichTextBox>().First();
                // Mono's WinForms context runs on the thread that first used WinForms: without one the handler resumes
                // on the pool and writes through the form's Invoke; it is done when it enables its button again
                var context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                button.PerformClick();
                SynchronizationContext.SetSynchronizationContext(context);
                var clock = Stopwatch.StartNew();
                // Message pumping lets the form's Invoke calls run; after 20 seconds the asserts
                // run on whatever output has arrived.
                while (!button.Enabled && clock.Elapsed.TotalSeconds < 20)
                    Application.DoEvents();
                // Exit code 1 comes from "false"; "&&" stops the third line, and nothing goes to
                // stderr.
                Assert.Contains("실행될 최종 명령: echo app-test-output && false && echo not-run", output.Text);
                Assert.Contains("[CMD Output] app-test-output", output.Text);
                Assert.DoesNotContain("[CMD Output] not-run", output.Text);
                Assert.Contains("종료 코드: 1", output.Text);
                Assert.DoesNotContain("[CMD Error]", output.Text);
            }
        }
    }
}
