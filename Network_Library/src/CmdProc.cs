using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Network_Library
{
    /// <summary>
    /// LAN command processor: one TCP link to the projector. A command goes out as one frame and
    /// every answer comes back to the application through the callbacks it registers: a data
    /// answer through SendReceiveDataToApp (the bytes are then read with GetData), a return code
    /// through SendErrorCodeToApp, no answer within the command's TimeOutType through
    /// SendTimeOutToApp, and the peer closing the link through SendDisConnectToApp.
    ///
    /// Frame to the projector: STX, kind ('S' set, 'G' get, 'N' the N beat, 'M' command mode,
    /// 'D' data block), ParamNum, data_transmit_times, receive_data_length (int32), then cmd,
    /// param1 and param2, each an int32 length and its bytes (a null array is length 0). A data
    /// block carries its bytes as param1; a mode frame carries the mode's name as cmd.
    /// Frame from the projector: STX, 'A' and a return code (int16), or STX, 'R', an int32 length
    /// and the data. Integers are big-endian.
    /// </summary>
    public class CmdProc
    {
        /// <summary>
        /// The projector's command sets. CEDIA is 0, the default, so a CommandMode field left
        /// unset (AppControl's CEDIA) means CEDIA. NORMAL, the set a link opens in, is CEDIA:
        /// AppControl connects in NORMAL and then sends its CEDIA commands. SET_MESSAGEID is the
        /// compatible command set reached by setting the message ID, so it is the same value as COMPATIBLE.
        /// </summary>
        public enum CommandMode
        {
            CEDIA = 0,
            NORMAL = CEDIA,
            COMPATIBLE,
            SET_MESSAGEID = COMPATIBLE,
            READY,
            COMMAND_CLEARING,
            SERVER,
            TCP,
            TCPIP,
            TCP_IP,
            LAN,
            NET,
            STS,
            CM_HIGH_SPEED,
            Shell3,
            UPGRADE,
            ADJUST,
            AdditionalSets,
            EXT,
            I2C,
            OTHER,
            PC_GUI,
            PROJECTION,
            PROJECTION_IEPORT,
            ProMode,
            REQ,
        }

        /// <summary>
        /// Return code of an 'A' answer. The projector answers 0 when it accepts a command or a
        /// data block, so every name that a caller takes as "accepted" or "done" is 0.
        /// </summary>
        public enum ErrorParam
        {
            NO_ERROR = 0,
            E00000 = 0,
            E_SUCCESS = 0,
            SUCCESS = 0,
            ACK = 0,
            NONE = 0,
            NEND = 0,
            NORMAL_COMP = 0,
            ME_RM_COMP = 0,
            UARMW_RETURN_1 = 0,
            UARMW_RETURN_2 = 0,
            PAR_NON = 0,
            SE_COMMAND = 0,
            VALID_FLASHWRITE2 = 0,
            SUITABLE = 0,
            NORMAL_STRUCTURE = 0,
            NG_VARIABLE_LENGTH = 0,
            Undetermined = 0,
            StartAddress = 0,
            BUSY = 1,
            ACCEPTED,
            COMMAND_CORRECT,
            COMMUNICATION_END_WAIT,
            DATA_NOT_READY,
            DECODE_ERR,
            EndAddress,
            InvalidData,
            NEXT_ERR,
            NG_SUPPORT,
            NG_UNDER_VALUE,
            PARAM1_OUTOFRANGE,
            PARAM2_OUTOFRANGE,
            PAR_ON,
            PAR_ONANO,
            RESPONCE_MODE,
            RangeError,
            VALID_FLASHWRITE,
            VWCHANGE_TIMINGERROR,
            null_p,
        }

        /// <summary>
        /// How long to wait for the answer, in milliseconds; callers also cast plain counts,
        /// e.g. (TimeOutType)6000.
        /// </summary>
        public enum TimeOutType
        {
            MICRO_TIMEOUT = 1000,
            OPTION_6000 = 6000,
            TIMEOUT_6SEC = 6000,
            TIME_OUT_6000_MS = 6000,
            CEDIA = 6000,
            PM = 6000,
            IS = 6000,
            SetCommand = 6000,
            TIMEOUT_10SEC = 10000,
            TIME_OUT_10000_MS = 10000,
            MIDDLE = 10000,
            ChSensorReadCommand = 10000,
            OPTION_30000 = 30000,
            LONG_TIMEOUT = 30000,
        }

        public enum Result
        {
            ERROR = -1,
            CONNECTED = 0,
            FAILED,
        }

        /// <summary>
        /// One command: cmd and its ASCII parameters, b_set true for a set and false for a query,
        /// data_transmit_times the data blocks that go with it and receive_data_length their size.
        /// </summary>
        public class CommandParam
        {
            public byte[] cmd;
            public byte[] param1;
            public byte[] param2;
            public bool b_set;
            public int data_transmit_times;
            public int receive_data_length;
            public TimeOutType timeout = TimeOutType.OPTION_6000;
        }

        public delegate void SendReceiveDataToApp(int length);
        public delegate void SendErrorCodeToApp(ErrorParam code);
        public delegate void SendDisConnectToApp();
        public delegate void SendTimeOutToApp();

        private const byte STX = 0x02;
        private const int CONNECT_TIMEOUT = 3000;

        /// <summary>Parameter count sent with the next command.</summary>
        public int ParamNum;

        private CommandMode mode = CommandMode.NORMAL;
        private TcpClient client;
        private NetworkStream stream;
        private Thread receiver;
        private readonly object sendLock = new object();
        private readonly Timer answerTimer;
        private bool waiting;
        private int lastTimeout = (int)TimeOutType.OPTION_6000;
        private byte[] received = new byte[0];

        private SendReceiveDataToApp onReceive;
        private SendErrorCodeToApp onError;
        private SendDisConnectToApp onDisConnect;
        private SendTimeOutToApp onTimeOut;

        public CmdProc()
        {
            answerTimer = new Timer(AnswerTimedOut);
        }

        /// <summary>
        /// Opens the link. A refused or unreachable address gives FAILED, a bad address ERROR;
        /// neither throws.
        /// </summary>
        public Result Connect(string ip, int port)
        {
            Close();
            TcpClient tcp = new TcpClient();
            try
            {
                IAsyncResult ar = tcp.BeginConnect(ip, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT) || !tcp.Connected)
                {
                    tcp.Close();
                    return Result.FAILED;
                }
                tcp.EndConnect(ar);
            }
            catch (SocketException)
            {
                tcp.Close();
                return Result.FAILED;
            }
            catch (Exception)
            {
                tcp.Close();
                return Result.ERROR;
            }
            tcp.NoDelay = true;
            client = tcp;
            stream = tcp.GetStream();
            receiver = new Thread(ReceiveLoop);
            receiver.IsBackground = true;
            receiver.Start(tcp);
            return Result.CONNECTED;
        }

        /// <summary>Closes the link; no callback follows. Safe to call from a callback.</summary>
        public void DisConnect()
        {
            Close();
        }

        public void SetReceiveDataCallback(SendReceiveDataToApp callback) { onReceive = callback; }
        public void SetErrorCallback(SendErrorCodeToApp callback) { onError = callback; }
        public void SetDisConnectCallback(SendDisConnectToApp callback) { onDisConnect = callback; }
        public void SetTimeOutCallback(SendTimeOutToApp callback) { onTimeOut = callback; }

        public CommandMode GetCommandMode()
        {
            return mode;
        }

        /// <summary>
        /// Switches the command set. On an open link the projector is told, and its return code
        /// comes back through the error callback.
        /// </summary>
        public void SetCommandMode(CommandMode newMode)
        {
            mode = newMode;
            if (client != null)
            {
                Send((byte)'M', Encoding.ASCII.GetBytes(newMode.ToString()), null, null, 0, 0, (int)TimeOutType.OPTION_6000);
            }
        }

        public void SendCommand(CommandParam param)
        {
            Send(param.b_set ? (byte)'S' : (byte)'G', param.cmd, param.param1, param.param2,
                param.data_transmit_times, param.receive_data_length, (int)param.timeout);
        }

        /// <summary>Sends the N beat, which the projector answers with a return code.</summary>
        public void SendCommand_N(CommandParam param)
        {
            Send((byte)'N', param.cmd, param.param1, param.param2, 0, 0, (int)param.timeout);
        }

        /// <summary>
        /// Sends the data block of the command before it (length bytes of data, zero-filled when
        /// data is shorter); it is answered like that command.
        /// </summary>
        public void SetData(byte[] data, int length)
        {
            byte[] block = new byte[length];
            if (data != null)
            {
                Array.Copy(data, block, Math.Min(length, data.Length));
            }
            Send((byte)'D', null, block, null, 0, length, lastTimeout);
        }

        /// <summary>
        /// The last data answer as length bytes (zero-filled past what came).
        /// </summary>
        public byte[] GetData(int length)
        {
            byte[] data = new byte[length];
            byte[] last = received;
            Array.Copy(last, data, Math.Min(length, last.Length));
            return data;
        }

        private void Send(byte kind, byte[] cmd, byte[] param1, byte[] param2, int transmitTimes, int receiveLength, int timeout)
        {
            MemoryStream frame = new MemoryStream();
            frame.WriteByte(STX);
            frame.WriteByte(kind);
            frame.WriteByte((byte)ParamNum);
            frame.WriteByte((byte)transmitTimes);
            WriteInt(frame, receiveLength);
            foreach (byte[] field in new byte[][] { cmd, param1, param2 })
            {
                WriteInt(frame, field == null ? 0 : field.Length);
                if (field != null) frame.Write(field, 0, field.Length);
            }
            byte[] bytes = frame.ToArray();

            lock (sendLock)
            {
                lastTimeout = timeout;
                NetworkStream s = stream;
                if (s != null)
                {
                    try
                    {
                        waiting = true;
                        answerTimer.Change(timeout, Timeout.Infinite);
                        s.Write(bytes, 0, bytes.Length);
                        return;
                    }
                    catch (Exception)
                    {
                        // the link broke under the write: reported as a disconnect below
                    }
                }
            }
            LinkLost(null);
        }

        private void ReceiveLoop(object state)
        {
            TcpClient own = (TcpClient)state;
            try
            {
                NetworkStream s = own.GetStream();
                while (true)
                {
                    byte[] head = ReadExact(s, 2);
                    if (head[0] != STX) continue;
                    if (head[1] == (byte)'A')
                    {
                        byte[] code = ReadExact(s, 2);
                        if (Answered())
                        {
                            SendErrorCodeToApp cb = onError;
                            if (cb != null) cb((ErrorParam)((code[0] << 8) | code[1]));
                        }
                    }
                    else if (head[1] == (byte)'R')
                    {
                        byte[] len = ReadExact(s, 4);
                        byte[] data = ReadExact(s, (len[0] << 24) | (len[1] << 16) | (len[2] << 8) | len[3]);
                        if (Answered())
                        {
                            received = data;
                            SendReceiveDataToApp cb = onReceive;
                            if (cb != null) cb(data.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
                LinkLost(own);
            }
        }

        /// <summary>Stops the answer timer; false when no answer was awaited (a late one).</summary>
        private bool Answered()
        {
            lock (sendLock)
            {
                answerTimer.Change(Timeout.Infinite, Timeout.Infinite);
                bool was = waiting;
                waiting = false;
                return was;
            }
        }

        private void AnswerTimedOut(object state)
        {
            lock (sendLock)
            {
                if (!waiting) return;
                waiting = false;
            }
            SendTimeOutToApp cb = onTimeOut;
            if (cb != null) cb();
        }

        /// <summary>
        /// The link is gone: from the receive loop (own is its client) or a failed send (null).
        /// The disconnect callback runs unless the application closed this link itself.
        /// </summary>
        private void LinkLost(TcpClient own)
        {
            lock (sendLock)
            {
                if (own != null && own != client) return;
                answerTimer.Change(Timeout.Infinite, Timeout.Infinite);
                waiting = false;
            }
            Close();
            SendDisConnectToApp cb = onDisConnect;
            if (cb != null) cb();
        }

        private void Close()
        {
            TcpClient old;
            lock (sendLock)
            {
                old = client;
                client = null;
                stream = null;
                answerTimer.Change(Timeout.Infinite, Timeout.Infinite);
                waiting = false;
            }
            if (old != null) old.Close();
        }

        private static byte[] ReadExact(NetworkStream s, int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = s.Read(buf, got, count - got);
                if (n <= 0) throw new IOException("link closed");
                got += n;
            }
            return buf;
        }

        private static void WriteInt(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }
    }
}
