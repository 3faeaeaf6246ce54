using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Enterprise.Tests
{
    public class CounterStartTests
    {
        // AppCore.Startup.Main: creates FrmMain, shows the login window and opens the main window only after a login
        [Fact]
        public void StartShowsTheLoginWindowAndNoMainWindowWithoutLogin()
        {
            Type frmMainType = typeof(BRALADOR.FrmMain);
            MethodInfo main = frmMainType.Assembly.GetType("AppCore.Startup").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { main.Invoke(null, null); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Form login = null;
            bool mainShown = false;
            for (int i = 0; i < 200 && login == null; i++)
            {
                Thread.Sleep(100);
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                login = forms.FirstOrDefault(f => f is BRALADOR.FrmLogin && f.Visible);
                mainShown = forms.Any(f => f.GetType() == frmMainType && f.Visible);
            }

            Assert.Null(failure);
            Assert.NotNull(login);
            Assert.Equal("로그인", login.Text);
            Assert.False(mainShown);

            login.Invoke(new Action(login.Close));
            Assert.True(thread.Join(20000));
            Assert.Null(failure);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType() == frmMainType && f.Visible);
        }
    }
}
