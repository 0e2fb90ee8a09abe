/*
 * Wraps a server event as a Message: the name is one of the string constants declared here and the
 * payload goes in data.
 */
using System.Net.Sockets;

public class ServerMessage : GameFramework.Message
{
    public string LOG_EVENT = "ServerMessageLogEvent";

    public ServerMessage(string name, object sender, object data): base(name,sender)
    {
        this.data = data;
    }

    public static string GAMESERVER_CONNECTED_SUCCESS_EVENT = "ServerMessageGameServerConnectedSuccessEvent";
    public static string GAMESERVER_IO_ERROR_EVENT = "ServerMessageGameServerIOErrorEvent";
    public static string GAMESERVER_CONNECTION_LOST_EVENT = "ServerMessageGameServerConnectionLostEvent";

    public static string RECEIVED_DATA_EVENT = "ServerMessageReceivedDataEvent";
    public static string ERROR_EVENT = "ServerMessageErrorEvent";

    /// <summary>
    /// Set only by the constructor, so the payload cannot be replaced after creation.
    /// </summary>
    public object data { get; private set; }
}
