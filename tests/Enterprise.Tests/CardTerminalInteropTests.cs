using AxAlraTec;
using Xunit;

namespace Enterprise.Tests
{
    public class CardTerminalInteropTests
    {
        [Fact]
        public void SinkEventsReachTheControlsEvents()
        {
            var ax = new AxCALLEMEXPayOcx();
            string msg = null; int size = 0, job = 0, printed = 0;
            ax.OnRecvMSG += (s, e) => { msg = e.strMSG; size = e.nSize; };
            ax.OnCompletedJob += (s, e) => job = e.nResultCode;
            ax.OnCompletedPrint += (s, e) => printed = e.nPrintedCount;
            AlraTec._DSMTPayOcxEvents sink = new AxCALLEMEXPayOcxEventMulticaster(ax);
            sink.OnRecvMSG("APPROVED", 8);
            sink.OnCompletedJob(7, "done");
            sink.OnCompletedPrint(2);
            Assert.Equal("APPROVED", msg);
            Assert.Equal(8, size);
            Assert.Equal(7, job);
            Assert.Equal(2, printed);
        }

        [Fact]
        public void CommandsWithoutTheControlAreRefused()
        {
            var ax = new AxCALLEMEXPayOcx();
            Assert.Throws<System.Windows.Forms.AxHost.InvalidActiveXStateException>(() => ax.CMDPrint("receipt"));
        }
    }
}
