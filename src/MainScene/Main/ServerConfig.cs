/*
 * Static server settings, each read once from an environment variable when the type initializes.
 * All fields are public and writable, and unset variables leave the strings null.
 */
using System;

public static class ServerConfig
{
    //排行榜服务器地址（如 http://127.0.0.1:5000），取自环境变量 LEADERBOARD_URL，也可由启动程序设置
    public static string LeaderboardUrl = Environment.GetEnvironmentVariable("LEADERBOARD_URL");

    //调试面板测试连接的服务器地址，取自环境变量 DEBUG_SERVER_URL
    public static string DebugUrl = Environment.GetEnvironmentVariable("DEBUG_SERVER_URL");

    //时间服务器（NTP）的主机与端口，取自环境变量 TIME_SERVER_HOST、TIME_SERVER_PORT（默认 123），也可由启动程序设置；未设置主机时 NetworkTime 使用自带的服务器列表
    public static string TimeServerHost = Environment.GetEnvironmentVariable("TIME_SERVER_HOST");
    public static int TimeServerPort = (Environment.GetEnvironmentVariable("TIME_SERVER_PORT") ?? "123").ToInt();
}
