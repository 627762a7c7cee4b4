// The start: plays the Unity player's part for the game's scenes, runs the frame loop and exits after the frames or seconds asked.
using System;
using System.Globalization;
using UnityEngine;

namespace GameHost
{
    public static class Program
    {
        /// <summary>
        /// Defaults to 600 frames. A flag counts only with a value after it, the last flag given
        /// wins, and --seconds converts at 60 frames a second rounded up, e.g. 2.5 gives 150 and
        /// 0.01 gives 1. A value that does not parse throws.
        /// </summary>
        public static int Main(string[] args)
        {
            int frames = 600;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--frames")
                {
                    frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                }
                else if (args[i] == "--seconds")
                {
                    frames = (int)Math.Ceiling(float.Parse(args[i + 1], CultureInfo.InvariantCulture) * 60f);
                }
            }
            using (LeaderboardServer board = new LeaderboardServer())
            using (TimeServer clock = new TimeServer())
            {
                // The servers' addresses go into ServerConfig before any scene is built; both
                // servers are disposed only after Quit.
                ServerConfig.LeaderboardUrl = board.Url;
                ServerConfig.TimeServerHost = clock.Host;
                ServerConfig.TimeServerPort = clock.Port;
                Scenes.Start();
                EngineHost.Run(frames);
                EngineHost.Quit();
            }
            Console.WriteLine("Ran " + Time.frameCount + " frames; " + EngineHost.Exceptions.Count + " script exceptions.");
            // Exit code 0 only when no script exception was recorded.
            return EngineHost.Exceptions.Count == 0 ? 0 : 1;
        }
    }
}
