// Stand-in for the game's leaderboard server: an HTTP listener on 127.0.0.1 that keeps the posted records and returns them ranked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class LeaderboardServer : IDisposable
{
    private class Record
    {
        public string Id;
        public string Name;
        public int? Rank;
        public int? Kills;
    }

    private readonly HttpListener _listener = new HttpListener();
    private readonly List<Record> _records = new List<Record>();

    public string Url { get; }

    public LeaderboardServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        _listener.Prefixes.Add(Url + "/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        _listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            HttpListenerRequest request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string reply;
            lock (_records)
            {
                reply = Answer(request.Url.AbsolutePath, request.Headers["DeviceUniqueId"], body);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string path, string deviceId, string body)
    {
        switch (path)
        {
            case "/Offine/SetLeaderboard5.ashx":
            case "/Offine/SetLeaderboard3.ashx":
                JsonElement data = JsonDocument.Parse(body).RootElement;
                string id = data.GetProperty("DeviceUniqueId").GetString();
                Record record = _records.FirstOrDefault(r => r.Id == id);
                if (record == null)
                {
                    record = new Record { Id = id };
                    _records.Add(record);
                }
                record.Name = data.GetProperty("PlayerName").GetString();
                JsonElement rank;
                if (data.TryGetProperty("PlayerRank", out rank))
                {
                    record.Rank = ToInt(rank);
                }
                record.Kills = Math.Max(record.Kills ?? 0, ToInt(data.GetProperty("PlayerKillNum")));
                return "ok";
            case "/Offine/GetLeaderboard4.ashx":
            case "/Offine/GetLeaderboard3.ashx":
                if (string.IsNullOrEmpty(deviceId))
                {
                    return "errorDeviceUniqueId";
                }
                bool byRank = path.EndsWith("4.ashx");
                var rows = _records.Where(r => (byRank ? r.Rank : r.Kills).HasValue)
                    .OrderByDescending(r => byRank ? r.Rank : r.Kills)
                    .Select((r, i) => new Dictionary<string, object>
                    {
                        { "RankId", (i + 1).ToString() },
                        { "DeviceUniqueId", r.Id },
                        { "PlayerName", r.Name },
                        { "PlayerRank", byRank ? r.Rank : r.Kills },
                    });
                return JsonSerializer.Serialize(rows);
            default:
                return "error";
        }
    }

    private static int ToInt(JsonElement value)
    {
        return value.ValueKind == JsonValueKind.String ? int.Parse(value.GetString()) : value.GetInt32();
    }
}
