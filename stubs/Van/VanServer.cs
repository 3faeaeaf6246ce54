// Stand-in for the VAN (payment network) behind the counter's CALLEMEXMsgEncDec telegrams: Naver pay auth (0200) and
// cancel (0420) of supplier NMDW, Kakao pay cancel (0420) of KKPY. Listens on 127.0.0.1, reads each telegram (four-digit
// length, then the fields split by 0x1C, ending in CR) and answers in the form the counter reads, then closes the
// connection. It approves nothing: every telegram is refused with code 05 (do not honor) unless a test that hosts it
// sets Approve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Van
{
    public class VanServer
    {
        private readonly TcpListener listener;

        public VanServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        // Only a test's own call sets it: the stand-in never approves by itself.
        public bool Approve { get; set; }

        // The telegrams received, length included, oldest first.
        public List<string> Telegrams { get; } = new List<string>();

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    return;   // stopped
                }
                using (client)
                {
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        stream.ReadTimeout = 10000;
                        string length = Encoding.ASCII.GetString(ReadFully(stream, 4));
                        string telegram = length + Encoding.ASCII.GetString(ReadFully(stream, int.Parse(length)));
                        lock (Telegrams)
                            Telegrams.Add(telegram);
                        byte[] answer = Encoding.ASCII.GetBytes(Answer(telegram));
                        stream.Write(answer, 0, answer.Length);
                        Console.WriteLine("telegram " + telegram.Replace('\x1c', '|').TrimEnd('\r') + " -> " + Encoding.ASCII.GetString(answer).Replace('\x1c', '|').TrimEnd('\r'));
                    }
                    catch (Exception ex) when (ex is IOException || ex is FormatException || ex is ArgumentException)
                    {
                        Console.WriteLine("telegram not read: " + ex.Message);
                    }
                }
            }
        }

        private static byte[] ReadFully(NetworkStream stream, int size)
        {
            var buffer = new byte[size];
            for (int done = 0, n; done < size; done += n)
                if ((n = stream.Read(buffer, done, size - done)) <= 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        // The answer header is the request's with the answer's type (0200 -> 0210, 0420 -> 0430).
        // Kakao pay (KKPY): header, 4-digit code ("0000" approved), message. Naver pay (NMDW): header, terminal id,
        // 2-digit code ("00" approved), nine fields the counter does not read, two message fields.
        private string Answer(string telegram)
        {
            string[] fields = telegram.Substring(4).TrimEnd('\r').Split('\x1c');
            string header = fields[0].Substring(0, 3) + (int.Parse(fields[0].Substring(3, 4)) + 10).ToString("D4") + fields[0].Substring(7);
            string code = Approve ? "00" : "05", reason = Approve ? "APPROVED" : "DECLINED", detail = Approve ? "" : "the VAN stand-in approves nothing";
            var answer = new List<string> { header };
            if (header.EndsWith("KKPY"))
                answer.AddRange(new[] { "00" + code, (reason + " " + detail).Trim() });
            else
            {
                answer.AddRange(new[] { fields.Length > 1 ? fields[1] : "", code });
                answer.AddRange(new string[9]);
                answer.AddRange(new[] { reason, detail });
            }
            string data = string.Join("\x1c", answer) + "\x1c\r";
            return data.Length.ToString("D4") + data;
        }
    }
}
