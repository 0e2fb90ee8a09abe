namespace GameFramework
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Timers;
    using System.Net.Sockets;
	using System.Text;
    using UnityEngine;

    /// <summary>
    /// Two worker threads do the work: one connects and one reads. Apart from errors raised while
    /// starting the connect thread, every callback fires on one of those threads, not on Unity's
    /// main thread.
    /// </summary>
    public class ServerConnection
    {
        private enum PKType
        {
            S_TO_C = 11,
            C_TO_S = 12
        }

        /// <summary>
        /// Sizes both the read chunk and the shared outgoing encode buffer EnTempBuf.
        /// </summary>
        const int READ_BUFFER_SIZE = 65535;

        /// <summary>
        /// The length field on the wire is two bytes, so the type plus body of a frame must fit in
        /// 65535 bytes.
        /// </summary>
        const int HEAD_BYTE_SIZE = 2;

        /// <summary>
        /// The type field is a four-byte int, and the length field counts it along with the body.
        /// </summary>
        const int PK_TYPE_BUFFER_SIZE = 4;

        // This delagate will fire on succesful socket connection
        public delegate void OnConnectionDelegate();

        public OnConnectionDelegate onConnection;

        // This delegate will fire when there is an socket connection error
        public delegate void OnConnectionErrorDelegate(string message);

        public OnConnectionErrorDelegate onConnectionError;

        // This delegate will fire when socket connection is lost
        public delegate void OnConnectionLostDelegate(string message);

        public OnConnectionLostDelegate onConnectionLost;

        // This delegate will return an IOError
        public delegate void OnIOErrorDelegate(string messaage);

        public OnIOErrorDelegate onIOError;
        // This delegate will return an debugMessage
        public delegate void OnDebugDelegate(string messaage);

        public OnDebugDelegate onDebugMessage;
        // This delegate will return an OnDataDelegate
        public delegate void OnRecieveDataDelegate(byte[] dataBuf);

        public OnRecieveDataDelegate onReceiveServerData;

        // Host name
        public string hostName
        {
            get;
            private set;
        }

        // Port
        public int port
        {
            get;
            private set;
        }
        public int timeoutMSec
        {
            get;
            private set;
        }

        // Is the client connected to the server
        private bool connected;
        private bool connecting;

        // Thread that will connect to the server
        private Thread thrConnect;

        // Thread that read socket data
        private Thread thrSocketReader;

        // The TCP client used to connect to the server
        private TcpClient socketConnection;

        // Deletegate for read sockets
        private NetworkStream networkStream;

        // Variables required to read a socket 	
        private byte[] byteBuffer = new byte[READ_BUFFER_SIZE];

        // message buffer
        private byte[] messageBuffer = new byte[0];

        // socket pool delay
        private int socketPollSleep;

        private object disconnectionLocker = new object();

        public ServerConnection()
        {
        }
        public void setSocketPollDelay(int delay)
        {
            this.socketPollSleep = delay;
        }
		
		/// <summary>
		/// Ignored while connected or connecting. Settings are stored and the connect runs on a new
		/// thread, so this returns before the outcome is known.
		/// </summary>
		public void connect (string hostName, int port, int timeoutMSec)
		{
            Debug.Log(" 連線 Server[" + hostName + ":" + port + "]");
            // Trace message
            this.debugMessage("Trying to connect");

			if (this.connected == false && this.connecting == false) {
				try {
					// Trace message
					this.debugMessage("*** CONNECTING ***");
					this.connecting = true;

                    // apply settings
                    this.hostName = hostName;
                    this.port = port;
                    this.timeoutMSec = timeoutMSec;

                    // Create the thread object, we need to do this every time in order to be able to restart the thread
                    this.thrConnect = new Thread(this.handleConnectThread);

                    // Start the new thread
                    this.thrConnect.Start();

				} catch (Exception e) {
					// Clear connection flag
					this.connecting = false;
					// Fire connection error event
					this.fireSocketConnectionErrorEvent (e.Message);
				}
			} else {
				// Trace message
				this.debugMessage("*** ALREADY CONNECTED ***");
			}
		}
		
		/// <summary>
		/// Locked because the reader thread and the caller can both get here. onConnectionLost
		/// fires on every call, even when nothing was connected. The socket is shut down but not
		/// closed.
		/// </summary>
		public void disconnect ()
		{
            lock (this.disconnectionLocker)
            {

                // Do we have to report the disconnection?
                if (this.connected == true)
                {
                    try
                    {
                        // shutdown the socket
                        this.socketConnection.Client.Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception e)
                    {
						// Fire IO disconnection event
						this.fireIOErrorEvent(e.Message);
					}
					
                    // Clear connection flag
                    this.connected = false;
                }
                // drop any partial frame left from this connection
                this.clearMessageBuffer();
                // Fire socket disconnection event
                this.fireSocketDisconnectionEvent(string.Empty);
            }
        }
		
		public bool IsConnected()
		{
			return connected;
		}
		
		public void send (byte[] bodyBuffer)
		{


            bool _isBinaryEncoding = true;
              //打包方式, 兩個彼此會相容.
            if (_isBinaryEncoding)
            {
                // Only a warning: an oversized body is still sent.
                if(bodyBuffer.Length > 30 * 1024)
                {
                    Debug.LogWarning(" 封包長度大於30720");
                }


                // The body is encoded into EnTempBuf, which holds READ_BUFFER_SIZE bytes, and only
                // szWrite bytes of it are framed.
                int szWrite = PacketCodec._Encode_ToServer(bodyBuffer.Length, bodyBuffer, EnTempBuf);

                this.writeToSocket(EnTempBuf, szWrite);
            }
            else
            {
                this.writeToSocket(bodyBuffer, bodyBuffer.Length);
            }
            // Ended in receivedData, once for each incoming message.
            SWDApplication.instance.StartPackageTimer();

        }

        byte[] EnTempBuf = new byte[READ_BUFFER_SIZE];
        /// <summary>
        /// Runs on the reader thread, once for each complete message.
        /// </summary>
        private void receivedData (byte[] bodyData)
        {
            this.fireReceiveServerDataEvent(bodyData);


            SWDApplication.instance.EndPackageTimer();
        }

        /// <summary>
        /// Appends by reallocating. Leftover partial bytes from splitBufferMessages stay at the
        /// front, so a frame split across reads is joined again.
        /// </summary>
        private void addToMessageBuffer (byte[] buf, int count)
        {
            // allocate sufficien bytes
            byte[] newBuffer = new byte[this.messageBuffer.Length + count];

            // copy current and new buffers
            Buffer.BlockCopy (this.messageBuffer, 0, newBuffer, 0, this.messageBuffer.Length);
            Buffer.BlockCopy (buf, 0, newBuffer, this.messageBuffer.Length, count);

            // update the buffer
            this.messageBuffer = newBuffer;
        }
		
		private void clearMessageBuffer()
		{
			// update the buffer
			this.messageBuffer = new byte[0];
		}
		
		/// <summary>
		/// Frame layout: [2-byte length = BufferLength + 4][4-byte type C_TO_S = 12][body].
		/// Example: a 10-byte body gives length 14 and a 16-byte frame.
		/// </summary>
		private void writeToSocket (byte[] bodyBuffer, int BufferLength)
		{
			// Check that we are connected
			if (this.connected == false)
            {
                this.debugMessage("WriteToSocket: Not Connected.");
				return;
			}
			// Only these three exception types are reported through onIOError. Any other exception
			// from Write reaches the caller of send.
			try {
				//將資料轉成 StreamWriter, 並指定 NetworkStream 做為資料流的輸出端
				System.IO.StreamWriter writer = new System.IO.StreamWriter(networkStream);
				
				// socket body length.
				byte[] bufferLength = BitConverter.GetBytes (BufferLength + PK_TYPE_BUFFER_SIZE);
				// socket body type
				byte[] pkTypeBuffer = BitConverter.GetBytes ((int)PKType.C_TO_S);
				
				// socket body
				byte[] socketBuffer = new byte[HEAD_BYTE_SIZE + PK_TYPE_BUFFER_SIZE + BufferLength];
				
				// BitConverter uses the machine byte order. On little-endian hosts these two bytes
				// are the low 16 bits, so a length above 65535 wraps.
				Buffer.BlockCopy (bufferLength, 0, socketBuffer, 0, HEAD_BYTE_SIZE);
				Buffer.BlockCopy (pkTypeBuffer, 0, socketBuffer, HEAD_BYTE_SIZE, PK_TYPE_BUFFER_SIZE);
				Buffer.BlockCopy (bodyBuffer, 0, socketBuffer, HEAD_BYTE_SIZE + PK_TYPE_BUFFER_SIZE, BufferLength);
				
				networkStream.Write(socketBuffer, 0, socketBuffer.Length);
				//使用 StreamWriter.Flush() 來強制將 StreamWriter.AutoFlush 設定
				//為 Flase 或資料量超過 Buffer 時將資料流推送至 NetworkStream.
				writer.Flush ();
			}
			catch (NullReferenceException e)
			{
				this.fireIOErrorEvent (e.Message);
			}
			catch (SocketException e)
			{
				this.fireIOErrorEvent (e.Message);
			}
            catch (System.ArgumentNullException e)
            {
				this.fireIOErrorEvent (e.Message);
			}
        }
		
		/// <summary>
		/// Cuts every complete frame off the front of messageBuffer and returns the frame bodies,
		/// keeping a trailing partial frame for the next read. Example: 0E 00 | 0B 00 00 00 | 10
		/// body bytes gives length 14, body 10 and type 11, and head moves 16.
		/// </summary>
		ArrayList splitBufferMessages()
		{
			ArrayList messages = new ArrayList();
			
			int i = 0;
			int head = 0;
			bool fullByte = true;
            // head, not i, tracks the position, and each pass consumes one whole frame.
            for (i = 0, head = 0; i < this.messageBuffer.Length; i++)
            {
                //至少要能收到，body 長度指標+type指標+type
                if (head + HEAD_BYTE_SIZE + 4 > this.messageBuffer.Length)
                {
                    //不完整封包
                    fullByte = false;
                    break;
                }

				int bufferLength = 0;
				int pkType = 0;
				byte[] headPackageLengthBuffer = new byte[4];
				byte[] headPackageTypeBuffer = new byte[4];
				
				// The two length bytes go into a zeroed four-byte buffer, so ToInt32 reads
				// 0..65535 on little-endian hosts.
				Buffer.BlockCopy(this.messageBuffer, head, headPackageLengthBuffer, 0, 2);
				Buffer.BlockCopy(this.messageBuffer, head + HEAD_BYTE_SIZE, headPackageTypeBuffer, 0, PK_TYPE_BUFFER_SIZE);
			
				bufferLength = BitConverter.ToInt32(headPackageLengthBuffer, 0) - PK_TYPE_BUFFER_SIZE; // for read buffer length is 4 byte but package length use short(2 byte).
				pkType = BitConverter.ToInt32(headPackageTypeBuffer, 0);
				
				//封包長度不正確, 丟棄目前的資料
				if (bufferLength < 0)
				{
					this.fireIOErrorEvent("Package length Error! length == " + (bufferLength + PK_TYPE_BUFFER_SIZE));
					// A length below 4 cannot be trusted, so every buffered byte is dropped.
					// fullByte stays true, so the buffer is cleared below.
					head = this.messageBuffer.Length;
					break;
				}
				
				//不完整封包
				if (head + HEAD_BYTE_SIZE + PK_TYPE_BUFFER_SIZE + bufferLength > this.messageBuffer.Length)
				{
					//不完整封包
					fullByte = false;
					break;
				}
				
				// A frame of any type other than S_TO_C is not returned but is still consumed, so
				// parsing goes on with the next frame.
				byte[] buf = new byte[bufferLength];
				//如果不是 S_TO_C 的封包, kick, 或是要求重新連線
				if(pkType == (int)PKType.S_TO_C)
				{
					// head + 4 + 2 is the same offset as head + HEAD_BYTE_SIZE +
					// PK_TYPE_BUFFER_SIZE.
					Buffer.BlockCopy(this.messageBuffer, head + PK_TYPE_BUFFER_SIZE + 2, buf, 0, bufferLength );
					messages.Add (buf);
				}
				else
				{
					onIOError("PKType Error! type == " + pkType );
				}
				//增加指標 buffer head ,pkType head .buffer length
				head = head + HEAD_BYTE_SIZE + PK_TYPE_BUFFER_SIZE + bufferLength;
            }

            // Only the bytes from head onward are kept. When head equals the length, this leaves
            // an empty buffer.
            if (fullByte == false)
            {
                // 找出不完成的部分
                int restLen = this.messageBuffer.Length - head;
                byte[] restBuf = new byte[restLen];
                Buffer.BlockCopy(this.messageBuffer, head, restBuf, 0, restLen);

                this.messageBuffer = restBuf;
            }else
            {
                // clear the buffer
                this.clearMessageBuffer();
            }

            return messages;
        }

        /// <summary>
        /// Runs on thrConnect and waits up to timeoutMSec. If the connect failed, EndConnect
        /// throws, and the catches then fire onConnectionError.
        /// </summary>
        private void handleConnectThread()
		{
            socketConnection = TempDataSystem.GetTcpClient(hostName, port.ToString());

            IAsyncResult ar = socketConnection.BeginConnect(hostName, port, null, null);

            DateTime last = DateTime.UtcNow;

            try
            {
                if (!ar.AsyncWaitHandle.WaitOne(timeoutMSec, false))
                {
                    //連線逾時
                    if (DateTime.UtcNow.AddSeconds(-2) > last)
                    {
                        //這是因為iPhone的TimeZone改變導致的DateTime改變，請使用UTCTime避免
                        debugMessage(" 連線逾時：" + timeoutMSec / 1000 + " 秒");
                        if (!socketConnection.Connected)
                        {
                            socketConnection.Close();
                        }
                    }
                }

                // connected is set before the reader starts and before onConnection fires, so
                // writeToSocket accepts data from inside that callback.
                socketConnection.EndConnect(ar);
                // Set connected flag
                this.connected = true;

                // Setup data buffers
                this.networkStream = this.socketConnection.GetStream();

                // Create the thread object, we need to do this every time in order to be able to restart the thread
                this.thrSocketReader = new Thread(this.handleReceiveSocketDataThread);

                // Start the new thread
                this.thrSocketReader.Start();


                // Fire the socket connection event
                this.fireSocketConnectionEvent(this, new EventArgs());
            }
            catch (SocketException e)
            {
                // Clear connection flag
                this.connecting = false;
                // Fire connection error event
                this.fireSocketConnectionErrorEvent(e.Message);
            }
            catch (Exception e)
            {
                // Clear connection flag
                this.connecting = false;
                // Fire connection error event
                this.fireSocketConnectionErrorEvent(e.Message);
            }
            finally
            {
                // connecting is cleared on every path, so after a failure connect can be called
                // again. After a success, connected alone blocks a second connect.
                this.connecting = false;
            }
        }
		
		/**
		 * Read incoming data from the socket
		 */
		private void handleReceiveSocketDataThread()
		{			
			// A Read of 0 bytes means the server closed the stream. That, or any exception, ends
			// the loop through disconnect, so onConnectionLost fires on this thread.
			int bytesRead = 0;
			try {

                while (true)
                {

                    // interval
                    if (socketPollSleep > 0)
                    {

                        // A socketPollSleep of 0 or less means no pause between reads.
                        Thread.Sleep(socketPollSleep);
                    }

                    // Attempt to read incoming data
                    bytesRead = networkStream.Read(this.byteBuffer, 0, READ_BUFFER_SIZE);
                    if (bytesRead < 1)
                    {

                        // Trace message
                        this.debugMessage("Disconnect due to lost socket connection");
                        // Fire socket connection event
                        this.disconnect();
                        // Exit loop
                        break;
                    }

                    // Process the incoming bytes
                    this.addToMessageBuffer(this.byteBuffer, bytesRead);

                    ArrayList messages = this.splitBufferMessages();

                    if (messages.Count == 0)
                        continue;

                    for (int i = 0; i < messages.Count; i++)
                    {
                        byte[] data = (byte[])messages[i];

                        // 轉換成可讀的類型
                        receivedData(data);
                    }
                }
            }
			catch (Exception e)
			{
				this.debugMessage("Disconnect due to: " + e.Message );
				this.disconnect();
			}
		}
		
		private void fireSocketDisconnectionEvent (string message)
		{
			if (this.onConnectionLost != null) {
				this.onConnectionLost (message);
			}			
		}
		
		private void fireSocketConnectionErrorEvent(string message)
		{
			if (this.onConnectionError != null) {
				this.onConnectionError (message);
			}
		}
		
		private void fireSocketConnectionEvent(object sender, EventArgs e)
		{
			if (this.onConnection != null) {
				this.onConnection ();
			}
		}
		
		private void fireReceiveServerDataEvent (byte[] buf)
		{
			if(this.onReceiveServerData != null){
				this.onReceiveServerData (buf);
			}
		}
		
		private void fireIOErrorEvent (string originalError)
		{
			if (this.onIOError != null) {	
				this.onIOError (originalError);
			}
		}
		
		internal void debugMessage (string message)
		{
			System.Console.Out.WriteLine (message);
			if (this.onDebugMessage != null) {
				this.onDebugMessage (message);
			}			
		}
	}

    /// <summary>
    /// 排程系統, 來做倒數,數時等事件
    /// </summary>
    public class TimeScheduleSystem
    {
        /// <summary>
        /// -1 never equals the run count, so such a schedule stays until removeSchedule removes it.
        /// </summary>
        public static int UNLIMITED_TIME = -1;
        // DateTime.Ticks 的單位, ticks for 1 second.
        const long ONE_SECOND_TOTAL_TICKS = 10000000;

        private Dictionary<string, Schedule> schedules;

        /// <summary>
        /// 建構式
        /// </summary>
        public TimeScheduleSystem()
        {
            // init.
            schedules = new Dictionary<string, Schedule>();
        }

        /// <summary>
        /// 增加排程
        /// Unlimit效能會差很多，請注意使用。
        /// </summary>
        /// <param name="name">排程名稱</param>
        /// <param name="intervalSec">時間間隔(單位為秒)</param>
        /// <param name="delayTime">延遲時間(單位為秒)</param>
        /// <param name="times">更新次數, 要無限次則填入 TimeScheduleSystem.UNLIMITED_TIME</param>
        /// <param name="updateScheduleHandler">排程時間到會呼叫</param>
        public void addSchedule(string name, long intervalSec, long delayTime, int times, UpdateScheduleDelegate updateScheduleHandler)
        {
            // A duplicate name is only logged, and the existing schedule and its handler are kept.
            if (!schedules.ContainsKey(name))
            {
                Schedule schedule = new Schedule(name, intervalSec, delayTime, times, updateScheduleHandler);
                schedules.Add(name, schedule);
            }
            else
            {
                Debug.Log("Schedule has duplicate name " + name);
            }
        }

        /// <summary>
        /// 移除指定排程
        /// </summary>
        /// <param name="name">排程名稱</param>
        public void removeSchedule(string name)
        {
            if (schedules.ContainsKey(name))
            {
                schedules.Remove(name);
            }
        }

        /// <summary>
        /// 更新整個系統
        /// 這邊會依照執行邏輯連續幾秒，所以註冊時間單位一定是秒。
        /// </summary>
        public void update()
        {
            // 旗標表示是否移除
            List<string> finishSchedules = new List<string>();

            // 系統現在時間
            DateTime nowTime = S_Tools.GetServerDateTime();

            // 跑每個排程
            foreach (Schedule schedule in new List<Schedule>(schedules.Values))
            {
                // Handlers run inside this foreach over a copy of the values, so a handler may
                // call addSchedule or removeSchedule.
                schedule.run(nowTime);

                // check remove schedule
                if (schedule.isFinishSchedule())
                {
                    // Removal waits for the second loop.
                    finishSchedules.Add(schedule.name);
                }
            }

            // remove schedule for already reach the times 
            foreach (string scheduleName in finishSchedules)
            {
                if (schedules.ContainsKey(scheduleName))
                {
                    schedules.Remove(scheduleName);
                }
            }
        }

        /// <summary>
        /// 排程類型
        /// </summary>
        private class Schedule
        {
            /// <summary>
            /// Interval and delay are whole seconds, checked against S_Tools.GetServerDateTime both
            /// here and in update.
            /// </summary>
            public Schedule(string name, long intervalSec, long delayTimeSec, int times, UpdateScheduleDelegate updateScheduleHandler)
            {
                this.name = name;
                this.intervalSec = intervalSec;
                this.totalTimes = times;
                this.delayTimeSec = delayTimeSec;
                this.updateScheduleHandler = updateScheduleHandler;

                startTime = S_Tools.GetServerDateTime();
                lastTime = startTime;
            }

            // 排程名稱
            public string name
            {
                get;
                private set;
            }

            // 檢查是否要執行排程, 有機會多次執行內部執行。
            public void run(DateTime nowTime)
            {
                // 當前時間 < 開始啟始時間 + 延遲時間
                // 改成回傳就算了，因為如果要刪除還要做先刪除清單，很麻煩。
                if (nowTime.Ticks < startTime.Ticks + delayTimeSec * ONE_SECOND_TOTAL_TICKS)
                {
                    return;
                }

                // 有限次檢查是否次數已經滿了
                if (totalTimes != UNLIMITED_TIME && currentTimes > totalTimes)
                    return;

                // 要執行, 時間 = 上次時間 + 秒數 * 次數
                if (currentTimes == 0 || nowTime.Ticks - lastTime.Ticks >= intervalSec * ONE_SECOND_TOTAL_TICKS)
                {
                    // The first call after the delay fires at once, whatever the interval. Later
                    // calls need intervalSec since the previous call actually ran, so a late
                    // update is not caught up and at most one call fires per update. Example:
                    // delay 5, interval 2, update every second from t=0: calls at 5, 7 and 9.
                    currentTimes++;
                    lastTime = nowTime;

                    if (updateScheduleHandler != null)
                    {
                        updateScheduleHandler(name, intervalSec, currentTimes);
                    }
                }
            }

            // 檢查是否要結束這個排程
            public bool isFinishSchedule()
            {
                // Example: times = 3 gives the handler currentTimes 1, 2 and 3, and the schedule
                // is removed in the update that made the third call.
                return this.currentTimes == this.totalTimes;
            }

            // 時間間隔
            private long intervalSec;

            // 延遲時間
            private long delayTimeSec;

            // 啟動時間
            private DateTime startTime;

            // 總執行次數
            private int totalTimes;

            // 上次的目前執行次數
            private int currentTimes;

            // 上次執行時間
            private DateTime lastTime;

            // 更新排程時呼叫
            private UpdateScheduleDelegate updateScheduleHandler;
        }

        /// <summary>
        /// 更新排程觸發時
        /// </summary>
        /// <param name="scheName">排程名稱</param>
        /// <param name="intervalSec">排程間隔時間</param>
        public delegate void UpdateScheduleDelegate(string scheName, long intervalSec, int currentTimes);
    }
}
