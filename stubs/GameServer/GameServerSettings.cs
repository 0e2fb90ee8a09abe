// Stand-in for the game's servers: the ports the stand-in listens on (127.0.0.1 only), read from
// settings.json. The shipped LocalList and WorldList rows name the same ports.
using System.IO;
using LitJson;

namespace GameServer
{
    public class GameServerSettings
    {
        public int versionPort;
        public int gatewayPort;
        public int mainPort;
        public int chatPort;
        // Gateway connections beyond this many are answered with GtoC_ConnectionsFull.
        public int gatewayCapacity;
        // A full chat server answers every chat connection with CHtoC_ConnectionsFull.
        public bool chatFull;
        // The folder of the shipped .dbfs tables that the answers draw from (relative to the
        // working folder, or absolute).
        public string dbfPath;

        public static GameServerSettings Load(string path)
        {
            return JsonMapper.ToObject<GameServerSettings>(File.ReadAllText(path));
        }
    }
}
