using System;

public static class ServerConfig
{
    //排行榜服务器地址（如 http://127.0.0.1:5000），取自环境变量 LEADERBOARD_URL，也可由启动程序设置
    public static string LeaderboardUrl = Environment.GetEnvironmentVariable("LEADERBOARD_URL");

    //调试面板测试连接的服务器地址，取自环境变量 DEBUG_SERVER_URL
    public static string DebugUrl = Environment.GetEnvironmentVariable("DEBUG_SERVER_URL");
}
