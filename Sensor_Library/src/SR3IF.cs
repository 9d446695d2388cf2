/*
 * Drives a measuring instrument over an RS-232 serial port and turns its replies into X, Y and Z
 * values. The constructor sets up the port, a one-shot timeout timer and a DataReceived handler.
 * Each public command method then sends a four-byte frame of two command bytes plus CR LF and
 * polls rcv_flag until the handler or the timer clears it. rtVal, rcv_flag, pending_flag and
 * rcvparam are shared by the caller, handler and timer threads under syncObject. The expected
 * order is OpenDevice, SetConnectMode with CMODE_RM, DoMeasurement, then GetMeasData, which splits
 * the reply into lines and parses lines five to seven.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;


namespace Sensor_Library
{
    /// <summary>
    /// SR-3000，SR-5000シリーズ　RS232C通信インタフェースクラス
    /// </summary>
    internal class SR3IF
    {
        /// <summary>
        /// RS232C通信タイムアウト
        /// </summary>
        private const int TIMEOUT = 120000;

        /// <summary>
        /// 巡回時計測エラーデータ
        /// </summary>
        private const double MEASURE_ERROR_DATA = -1.0d;

        /// <summary>
        /// 巡回測定時間
        /// </summary>
        private const int MEASURE_ERROR_TIME = 1;

        /// <summary>
        /// 連続測定OK時待ち時間[msec]
        /// </summary>
        private const int MEASURE_OK_TIME = 500;

        /// <summary>
        /// センサ使用最大数
        /// </summary>
        private const int SENSOR_MAX_NUM = 30;

        /// <summary>
        /// RS232インタフェース用定数
        /// </summary>
        private const byte NUL = 0x00;
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte SP  = 0x20;
        /// <summary>
        /// CR and LF mark line ends when getRcvParam splits a data reply; BCC and the tail of OK
        /// hold the same two byte values.
        /// </summary>
        private const byte CR  = 0x0d;
        private const byte LF  = 0x0a;

        /// <summary>
        /// 通信結果
        /// </summary>
        private const int SUCCESS = 0;
        /// <summary>
        /// FAILED comes only from getRcvParam, for a reply of at most four bytes that does not
        /// match OK; the public methods map any non-SUCCESS rtVal to RETRY.
        /// </summary>
        private const int FAILED  = 1;
        private const int RETRY   = 2;

        /// <summary>
        /// A reply that failed or did not come in time; SensorLib retries on it.
        /// </summary>
        public const int RC_ERR_INVALIDCALLOGIC = RETRY;

        /// <summary>
        /// パラメータ不正
        /// </summary>
        private const int INVALID_PARAM = 3;

        //データ不正
        private const int INVALID_DATA = 4;

        //待ちuタイムアウト
        private const int NOTRESPONSE = 5;

        /// <summary>
        /// 測定指令長
        /// </summary>
        private const int CMD_LENGTH = 14;

        /// <summary>
        /// サイズ定義
        /// </summary>
        private const int BUFSIZE_SP = 4096;

        /// <summary>
        /// シリアル通信タイムアウト
        /// </summary>
        private const int TIMEOUT_SP = 120000;

        /// <summary>
        /// シリアル通信パラメータ
        /// </summary>
        private const int BR_SP = 38400;
        /// <summary>
        /// The constructor sets literal values equal to these three constants rather than reading
        /// them.
        /// </summary>
        private const int DL_SP = 8;
        private const System.IO.Ports.StopBits STOPBIT_SP = System.IO.Ports.StopBits.One;
        private const System.IO.Ports.Parity   PARITY_SP  = System.IO.Ports.Parity.None;

        #region privateメンバー

        /// <summary>
        /// RS232Cインスタンス
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// 排他制御オブジェクト
        /// </summary>
        private object syncObject;

        /// <summary>
        /// タイムアウトタイマインスタンス
        /// </summary>
        private System.Timers.Timer _timeout;

        /// <summary>
        /// 待ち合わせ用フラグ
        /// </summary>
        private bool rcv_flag;

        /// <summary>
        /// 待ち合わせ前に受信済みのデータ応答フラグ
        /// </summary>
        private bool pending_flag;

        /// <summary>
        /// ハンドル有効フラグ
        /// </summary>
        private bool connect_flag;

        /// <summary>
        /// 接続モードフラグ（RM時：true、LM時：false）
        /// </summary>
        private bool cmode_flag;

        /// <summary>
        /// RS232指令変換情報
        /// </summary>
        private struct CmdParam
        {
            /// <summary>
            /// cmd holds the two command bytes and bcc the two trailing bytes; together they fill
            /// the four-byte frame that is written.
            /// </summary>
            public byte[] cmd;
            public byte[] bcc;
        }

        /// <summary>
        /// 返信値変換情報
        /// </summary>
        private struct RcvParam
        {
            /// <summary>
            /// data1 to data13 receive the reply's lines in order, without CR LF; calcXYZ reads
            /// only data5, data6 and data7.
            /// </summary>
            public byte[] data1;
            public byte[] data2;
            public byte[] data3;
            public byte[] data4;
            public byte[] data5;
            public byte[] data6;
            public byte[] data7;
            public byte[] data8;
            public byte[] data9;
            public byte[] data10;
            public byte[] data11;
            public byte[] data12;
            public byte[] data13;
            public byte[] end;
        }

        /// <summary>
        /// RS232指令変換用
        /// </summary>
        private CmdParam cmdparam;

        /// <summary>
        /// 返信値変換用
        /// </summary>
        private RcvParam rcvparam;

        /// <summary>
        /// 指令無線時タイムアウト判定用
        /// </summary>
        private int rtVal;

        #region serialport:送受信用文字列

        /// <summary>
        /// Each of these five arrays is a two-byte command copied into the first half of an
        /// outgoing frame.
        /// </summary>
        private static byte[] RM = new byte[2] {0x52, 0x4d};
        private static byte[] LM = new byte[2] {0x4c, 0x4d};
        private static byte[] ST = new byte[2] {0x53, 0x54};
        private static byte[] D0 = new byte[2] {0x44, 0x30};
        private static byte[] D1 = new byte[2] {0x44, 0x31};
        private static byte[] BCC = new byte[2] {0x0d, 0x0a};
        /// <summary>
        /// OK is the whole four-byte reply that getRcvParam treats as success when a reply has at
        /// most four bytes.
        /// </summary>
        private static byte[] OK = new byte[4] { 0x4f, 0x4b, 0x0d, 0x0a };

        #endregion

        #endregion

        /// <summary>
        /// クラスインスタンス生成
        /// </summary>
        public SR3IF()
        {
            // Guards rtVal, rcv_flag, pending_flag and rcvparam, which are written by the caller
            // thread, the DataReceived thread and the timer thread.
            syncObject = new Object();
            _serialPort = new SerialPort();
            // Placeholder name only; OpenDevice replaces it before the port is opened.
            _serialPort.PortName = "COM6";

            _serialPort.BaudRate = SR3IF.BR_SP;
            _serialPort.DataBits = 8;
            _serialPort.StopBits = StopBits.One; // = STOPBIT_SP
            _serialPort.Parity = Parity.None;       // =  PARITY_SP
            _serialPort.RtsEnable = true;
            _serialPort.DtrEnable = true;
            _serialPort.Handshake = Handshake.None;
            _serialPort.ReadTimeout = TIMEOUT_SP;
            _serialPort.WriteTimeout = TIMEOUT_SP;
            _serialPort.ReadBufferSize = BUFSIZE_SP;
            _serialPort.WriteBufferSize = BUFSIZE_SP;

            // SerialPort raises DataReceived on a secondary thread, so the handler and the polling
            // loops run concurrently.
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(this._serialPort_DataReceived);   // 受信時処理
            _timeout = new System.Timers.Timer();
            // When the interval passes without a reply, offRcvFlag sets rtVal to NOTRESPONSE and
            // releases whichever polling loop is waiting.
            _timeout.Elapsed += new System.Timers.ElapsedEventHandler(this.offRcvFlag);   // タイマ時間経過処理
            _timeout.Interval = TIMEOUT;  // タイムアウトの時間
            // One-shot: after firing, the timer disables itself, which is why the wait loops check
            // Enabled before calling Stop.
            _timeout.AutoReset = false;
            _timeout.Enabled = true;
            rcv_flag = false;
            connect_flag = false;
            cmode_flag = false;

            // Holds the outcome of the latest reply or timeout: SUCCESS, FAILED or NOTRESPONSE.
            rtVal = 0;

            cmdparam = new CmdParam();
            rcvparam = new RcvParam();
            clearCmdParam();
            clearRcvParam();

            // The values stay 0.0 until the first GetMeasData call stores a result.
            _X = 0.0d;
            _Y = 0.0d;
            _Z = 0.0d;

            return;
        }

        #region SR3000通信処理
        /// <summary>
        /// RS232Cデバイスオープン処理
        /// </summary>
        /// <param name="portname">通信ポート名</param>
        /// <returns>処理結果</returns>
        public int OpenDevice(string portname)
        {
            // ハンドル有効チェック
            if (_serialPort.IsOpen == false)
            {
                // ポート名チェック
                if (portname == null)
                {
                    // A null port name gives 804 and leaves the port closed.
                    return 804;
                }

                // ポート名セット
                _serialPort.PortName = portname;

                // RS232Cデバイスオープン
                try
                {
                    _serialPort.Open();
                }
                catch
                {
                    connect_flag = false;
                    // Any exception from Open, such as a missing or busy port, gives 801 and
                    // clears connect_flag.
                    return 801;
                }
            }
            else
            {
                // An already open port also gives 801; connect_flag keeps its earlier value.
                return 801;
            }
            // connect_flag is the gate that SetConnectMode checks.
            connect_flag = true;
            return SUCCESS;
        }

        /// <summary>
        /// RS232Cデバイスクローズ処理
        /// </summary>
        /// <returns>処理結果</returns>
        public int CloseDevice()
        {
            if (_serialPort.IsOpen == true)
            {
                _serialPort.Close();
            }
            else
            {
                // Closing a port that is not open gives 801 and leaves connect_flag unchanged.
                return 801;
            }
            connect_flag = false;
            return SUCCESS;
        }

        /// <summary>
        /// 接続モード選択
        /// </summary>
        /// <param name="mode">CntMode構造体</param>
        /// <returns>処理結果</returns>
        public int SetConnectMode(CntMode mode)
        {
            // ハンドル有効なチェック
            if (connect_flag == false)
            {
                // Without a successful OpenDevice the mode is not sent, and the result is 803.
                return 803;
            }

            // Frame layout: bytes 0 and 1 hold the command, bytes 2 and 3 hold CR LF.
            byte[] data = new byte[4];

            // コマンド作成
            if (mode.CompareTo(CntMode.CMODE_RM) == 0)
            {
                cmdparam.cmd = RM;
            }
            else
            {
                // Any value other than CMODE_RM, including CMODE_NUM, sends LM.
                cmdparam.cmd = LM;
            }
            cmdparam.bcc = BCC;

            // 指令をコピー
            cmdparam.cmd.CopyTo(data, 0);
            cmdparam.bcc.CopyTo(data, 2);

            //　指令送信
            lock (syncObject)
            {
                // The timer start, the flag set and the write share the lock, so the DataReceived
                // handler, which takes the same lock, cannot clear rcv_flag before it is set here.
                _timeout.Start();
                rcv_flag = true;
                // Clearing pending_flag stops a data reply received earlier from being taken later
                // by GetMeasData as if it were fresh.
                pending_flag = false;
                try
                {
                    _serialPort.Write(data, 0, data.Length);
                    _serialPort.DiscardOutBuffer();
                }
                catch
                {
                    // A write failure gives 801 before any reply is awaited.
                    return 801;
                }
            }

            //　受信待ち
            while (rcv_flag == true)
            {
                // Polls every 10 ms; the loop ends when the handler stores a reply or after the
                // 120000 ms timeout.
                Thread.Sleep(10);
            }

            //　返信判定
            if (_timeout.Enabled == true)
            {
                // Stops the timer when a reply arrived first; if the timer fired, it has already
                // disabled itself.
                _timeout.Stop();
            }

            // Fixed 200 ms pause after the reply before rtVal is read.
            Thread.Sleep(200);

            //　返信処理
            if (rtVal != SUCCESS)
            {
                // RETRY covers both a timeout and a short reply that did not match OK; any reply
                // longer than four bytes counts as SUCCESS.
                return RETRY;
            }

            // モード確定
            if (mode.CompareTo(CntMode.CMODE_RM) == 0)
            {
                // Only a successful RM sets cmode_flag; a successful LM clears it, and
                // DoMeasurement and GetMeasData then return 807.
                cmode_flag = true;
            }
            else
            {
                cmode_flag = false;
            }

            return SUCCESS;
        }

        /// <summary>
        /// 測定モード選択
        /// </summary>
        /// <param name="mode">MeasureMode構造体</param>
        /// <returns>処理結果</returns>
        public int DoMeasurement(MeasureMode mode)
        {
            // ハンドル有効なチェック
            if (cmode_flag == false)
            {
                // 807 means the device was not switched to RM by SetConnectMode.
                return 807;
            }

            // Waits 500 ms before every measurement command.
            Thread.Sleep(MEASURE_OK_TIME);

            byte[] data = new byte[4];

            //　コマンド作成
            switch (mode)
            {
                case MeasureMode.MMODE_D0:
                    cmdparam.cmd = D0;
                    break;
                case MeasureMode.MMODE_D1:
                    cmdparam.cmd = D1;
                    break;
                // MMODE_ST and any other value, including MMODE_NUM, send ST.
                case MeasureMode.MMODE_ST:
                default:
                    cmdparam.cmd = ST;
                    break;
            }
            cmdparam.bcc = BCC;

            //　指令をコピー
            cmdparam.cmd.CopyTo(data, 0);
            cmdparam.bcc.CopyTo(data, 2);

            //　指令送信
            lock (syncObject)
            {
                // Same locked send sequence as SetConnectMode, so the handler cannot clear the
                // flag before it is set.
                _timeout.Start();
                rcv_flag = true;
                pending_flag = false;
                try
                {
                    _serialPort.Write(data, 0, data.Length);
                    _serialPort.DiscardOutBuffer();
                }
                catch
                {
                    return 801;
                }
            }

            //　受信待ち
            while (rcv_flag == true)
            {
                Thread.Sleep(10);
            }

            if (_timeout.Enabled == true)
            {
                _timeout.Stop();
            }

            // Shorter 100 ms pause here, compared with 200 ms in the other two waits.
            Thread.Sleep(100);

            //　返信処理
            if (rtVal != SUCCESS)
            {
                return RETRY;
            }

            // SUCCESS only confirms that the command got an OK or a longer reply; the measurement
            // values themselves come from GetMeasData.
            return SUCCESS;
        }

        /// <summary>
        /// 返信処理
        /// </summary>
        /// <returns>処理結果</returns>
        public int GetMeasData()
        {
            int st;
            double x, y, z;

            // ハンドル有効なチェック
            if (cmode_flag == false)
            {
                return 807;
            }

            // No command is sent here; this call waits for the next reply the instrument sends on
            // its own, such as measurement data following an earlier command, or takes a data
            // reply that arrived before this call.
            lock (syncObject)
            {
                // pending_flag is set when a data reply arrived while no wait was open; it is used
                // up here, rcv_flag stays false and the loop below ends at once, with rtVal from
                // that reply.
                if (pending_flag == true)
                {
                    pending_flag = false;
                }
                else
                {
                    // Otherwise a new wait is opened under the lock, so a reply arriving now
                    // cannot be missed.
                    _timeout.Start();
                    rcv_flag = true;
                }
            }
            //受信待ち
            while (rcv_flag == true)
            {
                Thread.Sleep(10);
            }
            if (_timeout.Enabled == true)
            {
                _timeout.Stop();
            }
            // Fixed 200 ms pause before reading rtVal and rcvparam.
            Thread.Sleep(200);

            //　返信処理
            if (rtVal != SUCCESS)
            {
                // A timeout or a short reply other than OK gives RETRY and leaves Xval, Yval and
                // Zval unchanged.
                return RETRY;  
            }

            Thread.Sleep(10);

            /* XYZ座標計算 */
            st = calcXYZ(out x, out y, out z);
            // The values are stored even on failure, in which case all three are -1.0.
            _X = x;
            _Y = y;
            _Z = z;

            if (st == INVALID_DATA)
            {
                // A missing or unparseable coordinate line gives 3.
                return 3;
            }

            st = SUCCESS;
            return st;
        }
        #endregion

        /// <summary>
        /// 受信待ちタイムアウト時処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベント</param>

        private void offRcvFlag(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread; takes the lock so that its NOTRESPONSE cannot interleave
            // with a reply being stored.
            lock (syncObject)
            {
                rtVal = NOTRESPONSE;
                rcv_flag = false;
            }
        }

        /// <summary>
        /// 受信完了時コール処理
        /// </summary>
        /// <param name="sender">イベント発行オブジェクト</param>
        /// <param name="e">イベント</param>
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        { 
            // The handler sleeps 500 ms before reading, so a reply arriving in pieces can build up
            // and be taken by one Read of up to 4096 bytes.
            byte[] buf = new byte[BUFSIZE_SP];
            int rcvsize;
            int rtval;

            //timer待ち(500msec)
            Thread.Sleep(MEASURE_OK_TIME);

            //受信処理
            try
            {
                // Read returns the bytes available, from one up to the buffer length.
                rcvsize = _serialPort.Read(buf, 0, buf.Length);
            }
            catch 
            {
                // A failed read counts as zero bytes, which getRcvParam reports as FAILED because
                // an empty array does not match OK.
                rcvsize = 0;
            }

            lock (syncObject)
            {
                // Parsing happens under the lock, so calcXYZ never sees rcvparam half rebuilt.
                rtval = getRcvParam(buf, rcvsize);//SRからの返信をパースする
                // Drops any bytes that arrived after the Read, so they do not start another reply.
                _serialPort.DiscardInBuffer();
                rtVal = rtval;  //process status
                // Marks a data reply that came with no wait open; for example, a four-byte OK is
                // never pending, while a reply of more than four bytes is.
                pending_flag = (rcv_flag == false && rcvsize > 4);
                // Releases any polling loop; rtVal already holds this reply's result.
                rcv_flag = false;
            }
            return;
        }

        /// <summary>
        /// 送信用構造体の初期化
        /// </summary>
        private void clearCmdParam()
        {
            // Empties the command slots; each send fills them again before building the frame.
            cmdparam.cmd = null;
            cmdparam.bcc = null;
        }

        /// <summary>
        /// 受信用構造体の初期化
        /// </summary>
        private void clearRcvParam()
        {
            // Every line slot is set to null, so a line that a shorter reply does not reach reads
            // as missing.
            rcvparam.data1  = null;
            rcvparam.data2  = null;
            rcvparam.data3  = null;
            rcvparam.data4  = null;
            rcvparam.data5  = null;
            rcvparam.data6  = null;
            rcvparam.data7  = null;
            rcvparam.data8  = null;
            rcvparam.data9  = null;
            rcvparam.data10 = null;
            rcvparam.data11 = null;
            rcvparam.data12 = null;
            rcvparam.data13 = null;
            rcvparam.end    = null;
        }

        /// <summary>
        /// 受信データ処理
        /// </summary>
        /// <param name="data">受信データ</param>
        /// <param name="size">受信データ長</param>
        /// <returns>処理結果</returns>
        private int getRcvParam(byte[] data, int size)
        {
            // Copies only the bytes received, so the length checks and the comparison with OK
            // ignore the rest of the 4096-byte buffer.
            byte[] buf = new byte[size];
            int i;

            //バイト配列にコピー
            for (i = 0; i < size; i++)
            {
                buf[i] = data[i];
            }

            //計測終了応答処理(OK^F^Vの場合)
            if(size <= 4)
            {
                // For example, a two-byte reply or a four-byte reply that differs from OK gives
                // FAILED.
                if (buf.SequenceEqual(OK) == true)
                {
                    return SUCCESS;
                }
                return FAILED;
            }

            //データ応答処理
            int sp;
            // st is the index where the current line starts; sp is the write position inside that
            // line's array.
            int st = 0;
            int ed;
            int mcnt = 0;
            int num = 0;

            // Splits the reply at each CR LF pair. Each line, without its CR LF, goes into
            // data1..data13 in arrival order, and any later line lands in end. Fields not reached
            // are left null, because rcvparam is cleared before the split.
            clearRcvParam();
            for (i = 0; i < size; i++)
            {
                /* CR+LFを検索 */
                if (i > 1 && buf[i - 1] == CR && buf[i] == LF)
                {
                    // ed is the index of the last byte before the CR; for a line at positions 0 to
                    // 2 with CR at 3 and LF at 4, i is 4, ed is 2, and the array length ed - st +
                    // 1 is 3.
                    ed = i - 2;
                    sp = 0;

                    /* 内部配列を新規で作成 */
                    switch (num)
                    {
                        case 0:
                            // An empty line, where CR LF follows directly, gives a zero-length
                            // array, because ed is then st - 1.
                            rcvparam.data1 = new byte[ed - st + 1];
                            break;
                        case 1:
                            rcvparam.data2 = new byte[ed - st + 1];
                            break;
                        case 2:
                            rcvparam.data3 = new byte[ed - st + 1];
                            break;
                        case 3:
                            rcvparam.data4 = new byte[ed - st + 1];
                            break;
                        case 4:
                            rcvparam.data5 = new byte[ed - st + 1];
                            break;
                        case 5:
                            rcvparam.data6 = new byte[ed - st + 1];
                            break;
                        case 6:
                            rcvparam.data7 = new byte[ed - st + 1];
                            break;
                        case 7:
                            rcvparam.data8 = new byte[ed - st + 1];
                            break;
                        case 8:
                            rcvparam.data9 = new byte[ed - st + 1];
                            break;
                        case 9:
                            rcvparam.data10 = new byte[ed - st + 1];
                            break;
                        case 10:
                            rcvparam.data11 = new byte[ed - st + 1];
                            break;
                        case 11:
                            rcvparam.data12 = new byte[ed - st + 1];
                            break;
                        case 12:
                            rcvparam.data13 = new byte[ed - st + 1];
                            break;
                        default:
                            rcvparam.end = new byte[ed - st + 1];
                            break;
                    }

                    /* 移し替え */
                    for (mcnt = st; mcnt <= ed; mcnt++)
                    {
                        // Copies the line's bytes from st to ed into the array chosen by num, one
                        // byte at a time.
                        switch (num)
                        {
                            case 0:
                                rcvparam.data1[sp++] = buf[mcnt];
                                break;
                            case 1:
                                rcvparam.data2[sp++] = buf[mcnt];
                                break;
                            case 2:
                                rcvparam.data3[sp++] = buf[mcnt];
                                break;
                            case 3:
                                rcvparam.data4[sp++] = buf[mcnt];
                                break;
                            case 4:
                                rcvparam.data5[sp++] = buf[mcnt];
                                break;
                            case 5:
                                rcvparam.data6[sp++] = buf[mcnt];
                                break;
                            case 6:
                                rcvparam.data7[sp++] = buf[mcnt];
                                break;
                            case 7:
                                rcvparam.data8[sp++] = buf[mcnt];
                                break;
                            case 8:
                                rcvparam.data9[sp++] = buf[mcnt];
                                break;
                            case 9:
                                rcvparam.data10[sp++] = buf[mcnt];
                                break;
                            case 10:
                                rcvparam.data11[sp++] = buf[mcnt];
                                break;
                            case 11:
                                rcvparam.data12[sp++] = buf[mcnt];
                                break;
                            case 12:
                                rcvparam.data13[sp++] = buf[mcnt];
                                break;
                            case 13:
                                rcvparam.end[sp++] = buf[mcnt];
                                break;
                            default:
                                break;
                        }
                    }

                    // The next line starts right after the LF; with the example above, st becomes
                    // 5.
                    st = i + 1;
                    num++;
                }
            }
            // Returns SUCCESS whatever the number of lines; bytes after the last CR LF are not
            // stored.
            return SUCCESS;
        }

        //返信値構造体よりXYZ座標を計算
        private int calcXYZ(out double X, out double Y, out double Z)
        {
            // Holds the lock while reading rcvparam, because the DataReceived handler can replace
            // it at any time.
            int rtval;
            double x;
            double y;
            double z;
            lock (syncObject)
            {
                // Check data5, convert data
                if (rcvparam.data5 == null || rcvparam.data6 == null || rcvparam.data7 == null)
                {
                    /* 無効値 */
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;

                    return INVALID_DATA;
                }
                // Line five gives X, line six gives Y and line seven gives Z; the first one that
                // fails makes all three -1.0.
                rtval = convertData(rcvparam.data5, out x);
                if (rtval != SUCCESS)
                {
                    /* 無効値 */
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;

                    return INVALID_DATA;
                }

                // Check data6, convert data
                rtval = convertData(rcvparam.data6, out y);
                if (rtval != SUCCESS)
                {
                    /* 無効値 */
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;

                    return INVALID_DATA;
                }

                // Check data7, convert data
                rtval = convertData(rcvparam.data7, out z);
                if (rtval != SUCCESS)
                {
                    /* 無効値 */
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;

                    return INVALID_DATA;
                }
            }
            /* 結果を返す */
            X = x;
            Y = y;
            Z = z;

            return SUCCESS;
        }

        /// <summary>
        /// バイト配列からD型データ変換
        /// </summary>
        /// <param name="data">変換データ</param>
        /// <param name="result">変換結果</param>
        /// <returns>処理結果</returns>
        private int convertData(byte[] data, out double result)
        {
            bool exp;
            // A field must be exactly 10 bytes: a six-byte mantissa at 0 to 5, a sign byte at 7
            // and two exponent digits at 8 and 9; byte 6 is not read.
            if (data.Length != 10)
            {
                result = 0.0d;
                return INVALID_DATA;
            }

            // A sign byte of 0x2d makes the exponent negative; any other byte makes it positive.
            exp = (data[7].CompareTo((byte)0x2d) == 0);

            #region Mantissa Processing

            // convert mantissa
            // - target data: [data0] to [data5]
            string my_mantissa = string.Empty;
            for (int i = 0; i < 6; i++)
            {
                // Each byte becomes one char, so the mantissa text has exactly six characters.
                my_mantissa += (char)data[i];
            }

            double mantissa;
            // This TryParse overload uses the current culture's number format; text it does not
            // accept gives INVALID_DATA.
            bool mantissa_parse_success = double.TryParse(my_mantissa, out mantissa);
            if (mantissa_parse_success == false)
            {
                result = 0.0d;
                return INVALID_DATA;
            }

            #endregion // Mantissa Processing

            #region Exponent Processing

            // convert exponent
            // - target data: [data8] to [data9]
            string my_exponent = string.Empty;
            for (int j = 0; j < 2; j++)
            {
                my_exponent += (char)data[j + 8];
            }

            int exponent;
            // The two exponent bytes are parsed as an int; for example 0 and 3 give exponent 3.
            mantissa_parse_success = int.TryParse(my_exponent, out exponent);
            if (mantissa_parse_success == false)
            {
                result = 0.0d;
                return INVALID_DATA;
            }

            #endregion // Exponent Processing

            #region Result Processing

            if (exp == true)
            {
                // For example, mantissa 1.2345 with sign 0x2d and exponent 03 gives 1.2345 × 10^-3
                // = 0.0012345.
                result = mantissa * Math.Pow(10.0d, (-1.0d * exponent));
            }
            else
            {
                // With the same digits and any other sign byte, the result is 1.2345 × 10^3 =
                // 1234.5.
                result = mantissa * Math.Pow(10.0d, (1.0d * exponent));
            }

            #endregion // Result Processing

            return SUCCESS;
        }

        #region プロパティ
        /// <summary>
        /// Backs Xval; it changes only when GetMeasData gets past its reply check, and holds -1.0
        /// after a data error.
        /// </summary>
        private double _X;
        /// <summary>
        /// センサー測定値 X軸
        /// </summary>
        public double Xval { get { return _X; } }

        private double _Y;
        /// <summary>
        /// センサー測定値 Y軸
        /// </summary>
        public double Yval { get { return _Y; } }

        private double _Z;
        /// <summary>
        /// センサー測定値 Z軸
        /// </summary>
        public double Zval { get { return _Z; } }
        #endregion

        #region パブリック列挙型

        /// <summary>
        /// CMODE_NUM is not a mode; passed to SetConnectMode it sends LM, like CMODE_LM.
        /// </summary>
        public enum CntMode
        {
            CMODE_RM = 0,
            CMODE_LM = 1,
            CMODE_NUM = 2,
        }

        /// <summary>
        /// MMODE_NUM is not a mode; passed to DoMeasurement it sends ST, like MMODE_ST.
        /// </summary>
        public enum MeasureMode
        {
            MMODE_ST = 0,
            MMODE_D0 = 1,
            MMODE_D1 = 2,
            MMODE_NUM = 3,
        }
        #endregion

    }
}
