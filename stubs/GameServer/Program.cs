// Stand-in for the game's servers: starts the version, gateway, main and chat stand-ins on
// 127.0.0.1 with the ports of settings.json (or of the file named as the first argument).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            GameServerSettings settings = GameServerSettings.Load(path);
            GameServerHost host = new GameServerHost();
            host.Start(settings);
            Console.WriteLine("Game server stand-in on 127.0.0.1: version " + settings.versionPort + ", gateway " + settings.gatewayPort
                + ", main " + settings.mainPort + ", chat " + settings.chatPort + ". Ctrl+C stops it.");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Stop();
        }
    }
}
