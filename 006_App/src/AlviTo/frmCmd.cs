/*
 * Builds a window where the user types one or more command lines, runs them through cmd.exe and
 * streams the process's standard output and error into a colored, read-only log. The layout is
 * built in code after the designer setup, with a running vertical position that places each row
 * below the last. On click, the lines are joined with && so later lines run only after earlier
 * ones succeed, the input controls are disabled for the run, and the wait for exit happens on a
 * worker thread. LogMessage and SetCommandControlsEnabled switch to the UI thread themselves,
 * because the output events arrive on other threads.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AlviTo
{
    public class frmCmd : Form
    {
        private Label lblCommandLabel;
        private TextBox txtCommand;
        private Button btnExecuteAsAdmin;
        private RichTextBox rtbOutput;
        private System.ComponentModel.IContainer components;
     
        public frmCmd()
        {
            // Runs first so the components container exists and the designer defaults are in place
            // before the custom layout overrides the title and size.
            InitializeComponent();
            InitializeCustomComponents();
        }

        private void InitializeCustomComponents()
        {
            this.Text = "C# 관리자 CMD 실행 및 명령 실행";
            this.Size = new Size(700, 450);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Font = new Font("맑은 고딕", 9F);

            // yPos grows downward: each new row adds the previous control's height, the margin and
            // 15 extra pixels.
            int yPos = 20;
            int xLabel = 20;
            int lblWidth = 100;
            int txtCommandWidth = 450;
            int btnWidth = 150;
            int margin = 10;

            lblCommandLabel = CreateLabel("실행할 명령:", xLabel, yPos, lblWidth);
            // Placed from the label's right edge, so it starts at x = 20 + 100 + 10 = 130.
            txtCommand = CreateTextBox("dir C:\\Windows", lblCommandLabel.Right + margin, yPos, txtCommandWidth);

            yPos += txtCommand.Height + margin + 15;

            // The button is 150 + 50 = 200 pixels wide.
            btnExecuteAsAdmin = CreateButton("관리자 권한으로 실행", xLabel, yPos, btnWidth + 50);
            btnExecuteAsAdmin.Click += BtnExecuteAsAdmin_ClickAsync;

            yPos += btnExecuteAsAdmin.Height + margin + 15;

            rtbOutput = new RichTextBox();
            rtbOutput.Location = new Point(20, yPos);
            // Fills the client area left below the button, with a 20-pixel border on the left,
            // right and bottom; the four anchors then keep it stretching when the form is resized.
            rtbOutput.Size = new Size(this.ClientSize.Width - 40, this.ClientSize.Height - yPos - 20);
            rtbOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbOutput.Multiline = true;
            rtbOutput.ScrollBars = RichTextBoxScrollBars.Vertical;
            rtbOutput.ReadOnly = true;
            this.Controls.Add(rtbOutput);

            this.Controls.AddRange(new Control[] {
                lblCommandLabel, txtCommand, btnExecuteAsAdmin
            });
        }

        /// <summary>
        /// Each helper creates a control, adds it to the form's Controls and returns it, so the
        /// caller can read its bounds to place the next one; the label is right-aligned so its text
        /// sits against the text box.
        /// </summary>
        private Label CreateLabel(string text, int x, int y, int width)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.Location = new Point(x, y);
            lbl.Size = new Size(width, 20);
            lbl.TextAlign = ContentAlignment.MiddleRight;
            this.Controls.Add(lbl);
            return lbl;
        }

        private TextBox CreateTextBox(string text, int x, int y, int width)
        {
            TextBox txt = new TextBox();
            txt.Text = text;
            txt.Location = new Point(x, y);
            txt.Size = new Size(width, 20);
            this.Controls.Add(txt);
            return txt;
        }

        private Button CreateButton(string text, int x, int y, int width)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.Location = new Point(x, y);
            btn.Size = new Size(width, 28);
            this.Controls.Add(btn);
            return btn;
        }

        private async void BtnExecuteAsAdmin_ClickAsync(object sender, EventArgs e)
        {
            string command = txtCommand.Text.Trim();
            if (string.IsNullOrEmpty(command))
            {
                MessageBox.Show("실행할 명령어를 입력해주세요.", "입력 오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Splits only on Environment.NewLine and drops empty entries, so blank lines add no
            // empty && segment; for example, "cd C:\" and "dir" separated by a blank line become
            // "cd C:\ && dir".
            string[] commandLines = command.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            string combinedCommand = string.Join(" && ", commandLines);

            rtbOutput.Clear();
            SetCommandControlsEnabled(false);
            LogMessage("", false);
            LogMessage($"실행될 최종 명령: {combinedCommand}", false);

            try
            {
                // The joined command goes after /C in quotes, so cmd runs it and then exits;
                // redirecting both streams requires UseShellExecute to be false.
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C \"{combinedCommand}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = false
                };

                using (var process = new Process())
                {
                    process.StartInfo = processStartInfo;
                    processStartInfo.UseShellExecute = false;

                    // Both handlers are attached before Start and the Begin...ReadLine calls so no
                    // line is missed; they run on pool threads, which is why LogMessage marshals
                    // to the UI thread.
                    process.OutputDataReceived += (s, args) =>
                    {
                        if (!string.IsNullOrEmpty(args.Data))
                        {
                            LogMessage("[CMD Output] " + args.Data);
                        }
                    };
                    process.ErrorDataReceived += (s, args) =>
                    {
                        if (!string.IsNullOrEmpty(args.Data))
                        {
                            LogMessage("[CMD Error] " + args.Data, true);
                        }
                    };

                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // WaitForExit blocks, so it runs on a worker thread to keep the form
                    // responsive; the parameterless overload also waits for the redirected streams
                    // to finish, so the exit line is logged after the output.
                    await Task.Run(() => process.WaitForExit());

                    int exitCode = process.ExitCode;
                    LogMessage($"명령 프롬프트 프로세스 종료. 종료 코드: {exitCode}");
                    // A nonzero code is logged in red; with && chaining it comes from the first
                    // line that failed.
                    if (exitCode == 0)
                    {
                        LogMessage("");
                    }
                    else
                    {
                        LogMessage($"명령 실행 실패. 종료 코드: {exitCode}", true);
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception winEx)
            {
                // Failures raised by Process.Start are split on their native error code; only the
                // final branch logs the message and the code.
                if (winEx.NativeErrorCode == 1223)
                {
                    LogMessage("", true);
                }
                else if (winEx.NativeErrorCode == 740)
                {
                    LogMessage("", true);
                    MessageBox.Show("이 작업을 수행하려면 애플리케이션을 관리자 권한으로 실행해야 합니다.", "권한 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    LogMessage($"Win32 오류 발생: {winEx.Message} (코드: {winEx.NativeErrorCode})", true);
                }
            }
            catch (Exception ex)
            {
                LogMessage($"명령 실행 중 예외 발생: {ex.Message}", true);
            }
            finally
            {
                SetCommandControlsEnabled(true);
            }
        }

        private void LogMessage(string message, bool isError = false)
        {
            // Invoke blocks the calling thread until the append has run on the UI thread, so lines
            // keep their arrival order.
            if (rtbOutput.InvokeRequired)
            {
                rtbOutput.Invoke(new Action(() => LogMessage(message, isError)));
                return;
            }

            // Putting a zero-length selection at the end before setting SelectionColor makes only
            // the appended text take the color; each line is stamped with HH:mm:ss.
            rtbOutput.SelectionStart = rtbOutput.TextLength;
            rtbOutput.SelectionLength = 0;
            rtbOutput.SelectionColor = isError ? Color.Red : Color.Black;
            rtbOutput.AppendText($"{DateTime.Now:HH:mm:ss} - {message}{Environment.NewLine}");
            rtbOutput.ScrollToCaret();
        }

        private void SetCommandControlsEnabled(bool enabled)
        {
            // Uses the same marshaling pattern; the controls stay disabled for the whole run, so a
            // second click can't start an overlapping process.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => SetCommandControlsEnabled(enabled)));
                return;
            }
            txtCommand.Enabled = enabled;
            btnExecuteAsAdmin.Enabled = enabled;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "frmCmd";
        }

        /// <summary>
        /// Uses the same filtering and prefix as the inline output lambda; Data is null when the
        /// stream closes, and empty lines are dropped too.
        /// </summary>
        private void OutputDataReceivedHandler(object sender, DataReceivedEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.Data))
            {
                LogMessage("[CMD Output] " + args.Data, false);
            }
        }

        private void ErrorDataReceivedHandler(object sender, DataReceivedEventArgs args)
        {
            // Mirrors the inline error lambda: non-empty lines get the error prefix and are logged
            // in red.
            if (!string.IsNullOrEmpty(args.Data))
            {
                LogMessage("[CMD Error] " + args.Data, isError: true);
            }
        }


        #endregion
    }
}
