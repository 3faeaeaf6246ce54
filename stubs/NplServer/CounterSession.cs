// Stand-in for the native NPL server: one counter connection, in the frame of stubs/pmNPLProxy
// (12-byte little-endian header {int32 data size, uint16 type, uint16 id, uint32 relay token}, then UTF-8 JSON).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NplServer
{
    public class CounterSession
    {
        public const int FIT_MSG_TYPE_NOTIFY = 1;
        public const int FIT_MSG_TYPE_RESPONSE = 3;
        private const int HeaderSize = 12;

        private readonly NplHost host;
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";

        public CounterSession(NplHost host, TcpClient client)
        {
            this.host = host;
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte[] header;
                while ((header = ReadExactly(HeaderSize)) != null)
                {
                    int msgId = BitConverter.ToUInt16(header, 6);
                    uint relayToken = BitConverter.ToUInt32(header, 8);
                    byte[] data = ReadExactly(BitConverter.ToInt32(header, 0));
                    if (data == null)
                        break;
                    string json = Encoding.UTF8.GetString(data).TrimEnd('\0');
                    try
                    {
                        host.Handle(this, msgId, relayToken, json);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"{msgId}: {ex}");
                        Reply(msgId, relayToken, new JObject { ["ResCode"] = 800, ["ResMsg"] = ex.Message });
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                Close();
                host.Remove(this);
            }
        }

        public void Reply(int msgId, uint relayToken, JObject body) => Send(FIT_MSG_TYPE_RESPONSE, msgId, relayToken, body);

        public void Notify(int msgId, JObject body) => Send(FIT_MSG_TYPE_NOTIFY, msgId, 0, body);

        public void Close() => client.Close();

        // Closes the sending side once what was sent has gone out; the counter sees the connection end
        public void EndSend() => client.Client.Shutdown(SocketShutdown.Send);

        private void Send(int msgType, int msgId, uint relayToken, JObject body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            byte[] frame = new byte[HeaderSize + data.Length];
            BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
            BitConverter.GetBytes((ushort)msgType).CopyTo(frame, 4);
            BitConverter.GetBytes((ushort)msgId).CopyTo(frame, 6);
            BitConverter.GetBytes(relayToken).CopyTo(frame, 8);
            data.CopyTo(frame, HeaderSize);
            lock (stream)
                stream.Write(frame, 0, frame.Length);
        }

        private byte[] ReadExactly(int size)
        {
            byte[] buffer = new byte[size];
            for (int done = 0, read; done < size; done += read)
            {
                read = stream.Read(buffer, done, size - done);
                if (read <= 0)
                    return null;
            }
            return buffer;
        }
    }
}
