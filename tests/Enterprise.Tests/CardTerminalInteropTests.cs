using AxAlraTec;
using Xunit;

namespace Enterprise.Tests
{
    public class CardTerminalInteropTests
    {
        [Fact]
        public void CommandsWithoutTheControlAreRefused()
        {
            // This wrapper is never sited, so no control exists and every command throws.
            var ax = new AxCALLEMEXPayOcx();
            Assert.Throws<System.Windows.Forms.AxHost.InvalidActiveXStateException>(() => ax.CMDPrint("receipt"));
        }
    }
}
