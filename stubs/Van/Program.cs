// Stand-in for the VAN (payment network): listens on 127.0.0.1 at the port of its setting VAN_PORT (default 31218, the
// port the counter sends its pay telegrams to) and refuses every telegram; see VanServer.
using System;
using System.Threading;

namespace Van
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("VAN_PORT");
            var van = new VanServer(string.IsNullOrEmpty(port) ? 31218 : int.Parse(port));
            van.Start();
            Console.WriteLine($"VAN stand-in listening on 127.0.0.1:{van.Port}; it approves nothing");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
