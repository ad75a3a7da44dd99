// Stand-in for the NuGet package GuerrillaNtp, which is not served here: only the members that
// the program calls. It sends one real SNTP (RFC 4330) query to the server over UDP port 123.
using System;
using System.Net;
using System.Net.Sockets;

namespace GuerrillaNtp
{
    public class NtpClient
    {
        private readonly IPEndPoint _endpoint;
        public NtpClient(IPAddress address)
        {
            _endpoint = new IPEndPoint(address, 123);
        }
        /// <summary>
        /// How far the local clock is behind the server: ((t2 - t1) + (t3 - t4)) / 2.
        /// </summary>
        public TimeSpan GetCorrectionOffset()
        {
            byte[] request = new byte[48];
            request[0] = 0x1B; // LI 0, version 3, mode 3 (client)
            using (UdpClient udp = new UdpClient(_endpoint.AddressFamily))
            {
                udp.Client.ReceiveTimeout = 5000;
                udp.Connect(_endpoint);
                DateTime t1 = DateTime.UtcNow;
                udp.Send(request, request.Length);
                IPEndPoint from = null;
                byte[] reply = udp.Receive(ref from);
                DateTime t4 = DateTime.UtcNow;
                if (reply.Length < 48)
                    throw new InvalidOperationException("Short NTP reply.");
                DateTime t2 = ReadTimestamp(reply, 32);
                DateTime t3 = ReadTimestamp(reply, 40);
                return TimeSpan.FromTicks(((t2 - t1) + (t3 - t4)).Ticks / 2);
            }
        }
        private static DateTime ReadTimestamp(byte[] data, int offset)
        {
            ulong seconds = (ulong)data[offset] << 24 | (ulong)data[offset + 1] << 16 | (ulong)data[offset + 2] << 8 | data[offset + 3];
            ulong fraction = (ulong)data[offset + 4] << 24 | (ulong)data[offset + 5] << 16 | (ulong)data[offset + 6] << 8 | data[offset + 7];
            return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)
                .AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond >> 32));
        }
    }
}
