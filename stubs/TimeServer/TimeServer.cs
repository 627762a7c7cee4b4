// Stand-in for the public NTP time servers that NetworkTime asks: a UDP listener on 127.0.0.1 that answers each request with this machine's clock, or with a clock that a test sets to a given time.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class TimeServer : IDisposable
{
    private static readonly DateTime Era = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private readonly UdpClient _socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

    public string Host
    {
        get { return "127.0.0.1"; }
    }

    public int Port { get; }

    private readonly TimeSpan _shift;

    public TimeServer() : this(DateTime.UtcNow)
    {
    }

    public TimeServer(DateTime at)
    {
        _shift = at - DateTime.UtcNow;
        Port = ((IPEndPoint)_socket.Client.LocalEndPoint).Port;
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        _socket.Close();
    }

    private void Serve()
    {
        while (true)
        {
            IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
            byte[] request;
            try
            {
                request = _socket.Receive(ref client);
            }
            catch (Exception)
            {
                return;
            }
            DateTime received = DateTime.UtcNow + _shift;
            if (request.Length < 48)
            {
                continue;
            }
            byte[] reply = new byte[48];
            reply[0] = (byte)((request[0] & 0x38) | 4); // no leap second, the client's version, mode 4: server
            reply[1] = 1; // stratum 1: its own clock
            Encoding.ASCII.GetBytes("LOCL").CopyTo(reply, 12);
            Write(reply, 16, received);
            Array.Copy(request, 40, reply, 24, 8); // originate: the client's transmit time
            Write(reply, 32, received);
            Write(reply, 40, DateTime.UtcNow + _shift);
            _socket.Send(reply, reply.Length, client);
        }
    }

    // an NTP timestamp: seconds since 1900 and their fraction in 1/2^32, big-endian
    private static void Write(byte[] data, int offset, DateTime utc)
    {
        ulong ticks = (ulong)(utc - Era).Ticks;
        ulong value = (ticks / TimeSpan.TicksPerSecond) << 32 | ((ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
        for (int i = 0; i < 8; i++)
        {
            data[offset + i] = (byte)(value >> (56 - 8 * i));
        }
    }
}
