/*
 * Keeps one connection to a server and moves everything its ServerConnection reports from other
 * threads onto the thread that calls update(). Each callback is wrapped in an Action and queued
 * only if it came from the current connection. update() drains the queue in order, so connection
 * events and listener handlers run there. Outgoing packets become JSON through LitJson. Incoming
 * bodies are decoded, their PKID is read, and they are mapped to the type registered for that
 * PKID. The connection field and the queue share one lock, and disconnecting or losing the
 * connection clears the queue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GameFramework;
using LitJson;
using UnityEngine;

/// <summary>
/// SwdServerService.cs
/// 一個伺服器(Version、Gateway、Main、Chat)的連線服務。
/// 封包以 LitJson 轉成 JSON 文字,經 ServerConnection 送出;
/// ServerConnection 在自己的執行緒回報事件與收到的封包,這裡先排入佇列,
/// 由主執行緒每個 frame 呼叫 update() 時依序交給註冊的處理函式。
/// </summary>
public class SwdServerService
{
    public delegate void ReceivedDataDelegate(object data);

    public bool m_ReconnectionSync = false;     // 重新連線成功後為 true,下一個封包的時間戳記送 -1 (S_RoleData.GetTimestamp)
    public int m_DefAutoDisconnectTime = 0;     // 伺服器登入結果給的自動斷線時間

    public Action onConnected;
    public Action<string> onConnectFailed;
    public Action<string> onDisconnected;

    private string m_ServiceName;
    private ServerConnection m_Connection = null;
    /// <summary>
    /// Stays true once a connection has succeeded and is never reset here, so every later
    /// successful connect counts as a reconnection.
    /// </summary>
    private bool m_HasConnected = false;

    private Dictionary<PacketID, Type> m_ListenerType = new Dictionary<PacketID, Type>();
    private Dictionary<PacketID, ReceivedDataDelegate> m_Listener = new Dictionary<PacketID, ReceivedDataDelegate>();

    // 連線執行緒與讀取執行緒排入,主執行緒在 update() 取出
    private object m_QueueLock = new object();
    private Queue<Action> m_EventQueue = new Queue<Action>();

    public SwdServerService(string serviceName)
    {
        m_ServiceName = serviceName;
    }

    /// <summary>
    /// 非同步連線,結果在 update() 以 onConnected 或 onConnectFailed 通知
    /// </summary>
    public void connect(string ip, int port)
    {
        // 每次連線用新的 ServerConnection,舊連線遲到的事件不再處理
        disconnect();

        // The lambdas capture this local instance rather than the field, so Enqueue can recognise
        // late callbacks from a replaced connection and drop them.
        ServerConnection connection = new ServerConnection();
        connection.onConnection = () => Enqueue(connection, OnConnected);
        connection.onConnectionError = message => Enqueue(connection, () => { if (onConnectFailed != null) onConnectFailed(message); });
        connection.onConnectionLost = message => Enqueue(connection, () => OnConnectionLost(message));
        connection.onReceiveServerData = body => Enqueue(connection, () => ReceiveData(body));
        // IO errors are only logged, on the reporting thread, without going through the queue.
        connection.onIOError = message => Debug.LogWarning(m_ServiceName + " IOError:" + message);

        lock (m_QueueLock)
        {
            // The field is set before connect starts, so a callback that fires at once already
            // matches m_Connection in Enqueue.
            m_Connection = connection;
        }
        connection.connect(ip, port, GameDefine.DEF_CONNECT_TIMEOUT);
    }

    /// <summary>
    /// 主動斷線: 不會觸發 onDisconnected,佇列中尚未處理的事件一併捨棄
    /// </summary>
    public void disconnect()
    {
        ServerConnection connection;
        lock (m_QueueLock)
        {
            connection = m_Connection;
            m_Connection = null;
            m_EventQueue.Clear();
        }
        // The connection is closed after the field is cleared, so any callback it raises while
        // closing no longer matches and is dropped.
        if (connection != null)
            connection.disconnect();
    }

    public bool isConnected()
    {
        // The field is read once, without the lock, so the null check and the call use the same
        // instance.
        ServerConnection connection = m_Connection;
        return connection != null && connection.IsConnected();
    }

    /// <summary>
    /// 封包轉成 JSON (UTF-8) 送出
    /// </summary>
    public void send(JSONPG_RequestBase packet)
    {
        ServerConnection connection = m_Connection;
        if (connection == null)
        {
            Debug.LogWarning(m_ServiceName + " 未連線,無法送出封包 PKID:" + packet.PKID);
            return;
        }
        string json = JsonMapper.ToJson(packet);
        connection.send(Encoding.UTF8.GetBytes(json));
    }

    /// <summary>
    /// 指定 PacketID 的封包要轉成的類別與處理函式,同一 PacketID 以後註冊的為準
    /// </summary>
    public void registerListener(PacketID id, Type type, ReceivedDataDelegate handler)
    {
        // Both maps are written together, so ReceiveData can index m_Listener once it has found
        // the id in m_ListenerType.
        m_ListenerType[id] = type;
        m_Listener[id] = handler;
    }

    /// <summary>
    /// 主執行緒每個 frame 呼叫: 依收到的順序處理連線事件與封包
    /// </summary>
    public void update()
    {
        while (true)
        {
            Action action;
            lock (m_QueueLock)
            {
                // The lock is held only to take one action. The action runs unlocked, so it may
                // call connect or disconnect; if that clears the queue, the loop ends at the next
                // check.
                if (m_EventQueue.Count == 0)
                    return;
                action = m_EventQueue.Dequeue();
            }
            action();
        }
    }

    private void Enqueue(ServerConnection connection, Action action)
    {
        lock (m_QueueLock)
        {
            if (connection == m_Connection)
                m_EventQueue.Enqueue(action);
        }
    }

    private void OnConnected()
    {
        // 曾經連線過,這次是重新連線
        if (m_HasConnected)
            m_ReconnectionSync = true;
        m_HasConnected = true;

        if (onConnected != null)
            onConnected();
    }

    private void OnConnectionLost(string message)
    {
        lock (m_QueueLock)
        {
            // After a lost connection, send refuses packets and isConnected returns false until
            // connect is called again. Events still queued behind this one are discarded.
            m_Connection = null;
            m_EventQueue.Clear();
        }
        if (onDisconnected != null)
            onDisconnected(message);
    }

    /// <summary>
    /// 解碼封包內容,依 PKID 轉成註冊的類別後交給處理函式
    /// </summary>
    private void ReceiveData(byte[] body)
    {
        byte[] buffer = new byte[body.Length];
        // The codec writes into a buffer as large as the body and returns how many bytes it
        // filled; only those bytes are read as UTF-8.
        int length = PacketCodec._Decode_FromServer(body.Length, body, buffer);
        string json = Encoding.UTF8.GetString(buffer, 0, length);

        // The JSON is parsed twice: once generically to read PKID, then again into the registered
        // type.
        PacketID id = (PacketID)(int)JsonMapper.ToObject(json)["PKID"];
        Type type;
        if (!m_ListenerType.TryGetValue(id, out type))
        {
            // Packets with an unregistered PKID are logged and dropped.
            Debug.LogWarning(m_ServiceName + " 沒有註冊的封包 PKID:" + (int)id);
            return;
        }
        m_Listener[id](JsonMapper.ToObject(json, type));
    }
}
