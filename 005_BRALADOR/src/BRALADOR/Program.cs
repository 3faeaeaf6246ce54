/*
 * Makes the app run as a single instance: a named mutex detects a copy that is already running,
 * and in that case the copy's window is restored and brought forward and this process exits.
 * Otherwise it sets up global exception handling, builds the main form, and shows a login form
 * first. The main form runs in a second message loop only if the login reports success.
 */
using App.Services;
using BRALADOR;
using BRALADOR.Class;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AppCore
{
    static class Startup
    {
        public static Icon AppIcon;
        /// <summary>
        /// Kept in a static field so the mutex stays referenced while the app runs.
        /// </summary>
        static Mutex singleInstanceMutex;
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr p1);

        [DllImport("user32.dll")]
        static extern bool ShowWindowAsync(IntPtr p1, int p2);

        [STAThread]
        static void Main()
        {
            AppIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            
            // createdNew is false when another process already holds a mutex with this name.
            singleInstanceMutex = new Mutex(true, "SampleVendor.NPL", out bool createdNew);
            if (!createdNew)
            {
                ActivateRunningInstance();
                return;
            }

            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // CatchException mode sends UI-thread exceptions here, so they are logged instead of
            // ending the app.
            Application.ThreadException += new ThreadExceptionEventHandler((a, b) => { Logger.Write(b.Exception, LogLevel.Error); });
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((a, b) => { });
            TaskScheduler.UnobservedTaskException += (a, b) => { b.SetObserved(); }; //작업자 스레드쪽에서 던진 예외가 최상위 도달

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Logger.Write("FrmMain 시작 전", LogLevel.Info);
            // Created before login because FrmLogin takes it in its constructor.
            var mainForm = new FrmMain();
            Logger.Write("FrmMain 시작 후", LogLevel.Info);
            FrmLogin frmLogin = new FrmLogin(mainForm, "");
            Application.Run(frmLogin);

            if (frmLogin.IsAuthenticated)
            {
                // This second message loop starts only after the login loop has closed. A failed
                // login just lets Main return.
                Application.Run(mainForm);
            }
        }

        static void ActivateRunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            foreach (var p in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                if (p.Id != currentProcess.Id)
                {
                    IntPtr windowHandle = p.MainWindowHandle;
                    if (windowHandle != IntPtr.Zero)
                    {
                        // The Win32 value 9 restores a minimized window before it is focused.
                        const int SW_RESTORE = 9;
                        ShowWindowAsync(windowHandle, SW_RESTORE);
                        SetForegroundWindow(windowHandle);
                    }
                    // Stops at the first other process with the same name, even when that process
                    // has no main window handle.
                    break;
                }
            }
        }
    }
}
