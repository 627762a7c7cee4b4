/*
 * Fetches the current time from an NTP server over UDP and stores it in NtpDateTime, notifying
 * subscribers on success. A request first records the real-time clock. It then either tries hosts
 * one by one on the calling thread, or chains asynchronous DNS, connect and receive callbacks that
 * move to the next host after each failure. GetDays and GetSeconds advance NtpDateTime by the real
 * time elapsed since the last call before comparing against it.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using UnityEngine;

public class NetworkTime : BaseMgrSingleton<NetworkTime>
{
    protected static string[] TimeServerHost => ServerConfig.TimeServerHost != null ? new[] { ServerConfig.TimeServerHost } : new string[15]
    {
        "ntp7.aliyun.com", "time.windows.com", "time.nist.gov", "time.apple.com",
        "time.asia.apple.com", "pool.ntp.org", "time.google.com", "time.cloudflare.com",
        "time.hko.hk", "ntp.nict.jp", "time.nist.gov", "ntp.tuna.tsinghua.edu.cn",
        "ntp.neu.edu.cn", "ntp.nc.u-tokyo.ac.jp", "ntp.ix.ru"
    };
    /// <summary>
    /// Holds milliseconds since 1900 from the last parsed reply. It stays 0 until a reply arrives,
    /// and IsConnected tests exactly that.
    /// </summary>
    protected long ntpTimestamp = 0;
    /// <summary>
    /// Time.realtimeSinceStartup at the last sync request or time query; it is used to advance
    /// NtpDateTime without another network call.
    /// </summary>
    protected float gameTime = 0;
    private Action<DateTime> ntpRecv;

    public DateTime NtpDateTime { get; private set; }

    public void GetNetworkTime(Action<DateTime> callback, bool isAsync)
    {
        gameTime = Time.realtimeSinceStartup;
        if(callback != null)
        {
            // Callbacks accumulate and are not removed here, so every later successful reply calls
            // all of them again.
            ntpRecv += callback;
        }
        if (isAsync)
        {
            GetNetworkTimeAsync(0);
        }else
        {
            GetNetworkTime();
        }
    }

    protected void GetNetworkTime()
    {
        foreach (var host in TimeServerHost)
        {
            try
            {
                var ntpData = new byte[48];
                // Builds the 48-byte NTP request with only its first byte set; the same buffer
                // then receives the reply.
                ntpData[0] = 0x1B;
                IPAddress[] addresses = Dns.GetHostEntry(host).AddressList;
                IPEndPoint ipe = new IPEndPoint(addresses[0], ServerConfig.TimeServerPort);
                Socket socket = new Socket(AddressFamily.InterNetwork,
                SocketType.Dgram, ProtocolType.Udp);
                socket.ReceiveTimeout = 5000;
                socket.Connect(ipe);
                socket.Send(ntpData);
                socket.Receive(ntpData);
                socket.Close();

                long timestamp = ParseTimestamp(ntpData);
                UpdateTimestamp(timestamp);
            }
            catch
            {
                // After any failure, NtpDateTime falls back to the device clock and the next host
                // is tried. If every host fails, this fallback value stays and ntpTimestamp is not
                // set.
                TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
                NtpDateTime = DateTime.UtcNow + offset;
                continue;
            }
            break;
        }
    }

    protected void GetNetworkTimeAsync(int i = 0)
    {
        if (i >= TimeServerHost.Length)
        {
            return;
        }

        // The host index travels as the async state, so each failure handler can retry with index
        // + 1. Past the last host, the chain stops silently.
        Dns.BeginGetHostEntry(TimeServerHost[i], HostEntryAsync, i);
    }

    void HostEntryAsync(IAsyncResult ar)
    {
        try
        {
            IPAddress[] addresses = Dns.EndGetHostEntry(ar).AddressList;
            IPEndPoint ipe = new IPEndPoint(addresses[0], ServerConfig.TimeServerPort);
            Socket socket = new Socket(AddressFamily.InterNetwork,
            SocketType.Dgram, ProtocolType.Udp);
            socket.ReceiveTimeout = 5000;
            StateObject stateObject = new StateObject() { socket = socket, host = (int)ar.AsyncState };
            socket.BeginConnect(ipe, ConnectAsync, stateObject);
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("GetHostEntryAsync {0}", e.Message);
            GetNetworkTimeAsync((int)ar.AsyncState + 1);
        }
    }

    void ConnectAsync(IAsyncResult ar)
    {
        StateObject stateObject = ar.AsyncState as StateObject;
        try
        {
            stateObject.socket.EndConnect(ar);
            stateObject.socket.Send(stateObject.data);
            IAsyncResult receiveResult = stateObject.socket.BeginReceive(stateObject.data, 0, stateObject.data.Length, SocketFlags.None, ReceiveCallBack, ar.AsyncState);
            // Socket.ReceiveTimeout does not apply to BeginReceive, so this wait closes the socket
            // if no reply arrives within that many milliseconds.
            ThreadPool.RegisterWaitForSingleObject(receiveResult.AsyncWaitHandle, (state, timedOut) => { if (timedOut) stateObject.socket.Close(); }, null, stateObject.socket.ReceiveTimeout, true);
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("ConnectAsync {0}" ,e.Message);
            stateObject.socket.Close();
            GetNetworkTimeAsync(stateObject.host + 1);
        }
    }

    void SendCallBack(IAsyncResult ar)
    {
        StateObject stateObject = ar.AsyncState as StateObject;
        try
        {
            stateObject.socket.EndSend(ar);
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("SendCallBack {0}", e.Message);
            stateObject.socket.Close();
            GetNetworkTimeAsync(stateObject.host + 1);
        }
    }

    void ReceiveCallBack(IAsyncResult ar)
    {
        StateObject stateObject = ar.AsyncState as StateObject;
        try
        {
            if (stateObject.socket.EndReceive(ar) > 0)
            {
                long timestamp = ParseTimestamp(stateObject.data);
                UpdateTimestamp(timestamp);
                stateObject.PrintUsedTime();
            }
        }
        catch(Exception e)
        {
            Debug.LogErrorFormat("ReceiveCallBack {0}", e.Message);
            GetNetworkTimeAsync(stateObject.host + 1);
        }

        stateObject.socket?.Close();
    }

    /// <summary>
    /// Bytes 40 to 47 hold the reply's transmit timestamp: big-endian whole seconds since 1900,
    /// then a 32-bit fraction of a second. Example: a fraction of 0x80000000 scales to 0x80000000 *
    /// 1000 / 2^32 = 500 ms.
    /// </summary>
    long ParseTimestamp(byte[] data)
    {
        ulong intPart = (ulong)data[40] << 24 | (ulong)data[41] << 16 | (ulong)data[42] << 8 | (ulong)data[43];
        ulong fracPart = (ulong)data[44] << 24 | (ulong)data[45] << 16 | (ulong)data[46] << 8 | (ulong)data[47];
        return (long)intPart * 1000 + (long)((fracPart * 1000) / 0x100000000L);
    }

    void UpdateTimestamp(long data)
    {
        ntpTimestamp = data;
        // The 1900 epoch matches the NTP seconds count; the time-zone offset for that moment is
        // then added to the result.
        DateTime dt = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Local);
        dt = dt.AddMilliseconds(ntpTimestamp);
        TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
        NtpDateTime = dt + offset;
        ntpRecv?.Invoke(NtpDateTime);
    }

    public int GetDays(DateTime dt)
    {
        float curTime = Time.realtimeSinceStartup;
        float dtTime = curTime - gameTime;
        NtpDateTime = NtpDateTime.AddSeconds(dtTime);
        gameTime = curTime;
        // Across a year boundary, the result is total days rounded, with a minimum of 1. Within
        // the same year, it is the day-of-year difference, which is negative when dt is later.
        // Example: day 100 against day 95 gives 5.
        if(NtpDateTime.Year > dt.Year)
        {
            return Mathf.Max(1, Mathf.RoundToInt((float)(NtpDateTime - dt).TotalDays));
        }
        return NtpDateTime.DayOfYear - dt.DayOfYear;
    }

    public double GetSeconds(long timestamp)
    {
        if (!IsConnected()) return -1;
        float curTime = Time.realtimeSinceStartup;
        float dtTime = curTime - gameTime;
        NtpDateTime = NtpDateTime.AddSeconds(dtTime);
        gameTime = curTime;
        // The timestamp is read as Unix seconds in local time, so the result is positive when it
        // lies ahead. Example: 60 s ahead of NtpDateTime returns 60.
        DateTime serTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        double a = serTime.AddSeconds(timestamp).Subtract(NtpDateTime).TotalSeconds;
        return a;
    }

    public bool IsConnected()
    {
        return ntpTimestamp > 0;
    }

    public class StateObject
    {
        public Socket socket;
        public int host;
        public byte[] data = new byte[48];

        public StateObject()
        {
            data[0] = 0x1B;
        }

        public void PrintUsedTime()
        {
        }
    }
}
