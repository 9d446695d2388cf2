/*
 * Talks to numbered measuring units over one serial port using fixed 14-byte ASCII frames with an
 * XOR check code, and turns their replies into three numeric readings exposed as Xval, Yval and
 * Zval. Each public command builds a frame with setCmnd, writes it while holding syncObject, and
 * then polls rcv_flag until one of two things clears it: the DataReceived handler parsing a reply
 * with getRcvParam, or the one-shot timer giving up. Both paths leave their outcome in rtVal.
 * cmdparam and rcvparam are shared between these threads, and a reply is split into fields
 * according to the kind of command last built, so only one exchange may be in flight at a time.
 * Callers go through OpenDevice, then SetConnectMode with CMODE_ON, then DoMeasurement, then
 * GetMeasData, after which calcXYZ has filled the readings.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Timers;

namespace Sensor_Library
{
    class CL200IF
    {
        /// <summary>
        /// Reply deadline in milliseconds for the one-shot _timeout timer; if it fires before a
        /// reply arrives, offRcvFlag marks the exchange NOTRESPONSE.
        /// </summary>
        private const int TIMEOUT = 5000;
        /// <summary>
        /// Written into all three readings when calcXYZ cannot parse a reply, so Xval, Yval and
        /// Zval read -1 after a failed parse in GetMeasData.
        /// </summary>
        private const double MEASURE_ERROR_DATA = -1;

        /// <summary>
        /// Returned through DoMeasurement's time parameter: 1 on every failure path, and the next
        /// constant, 500, on success or in sequential mode.
        /// </summary>
        private const int MEASURE_ERROR_TIME = 1;           //測定エラー発生時
        private const int MEASURE_OK_TIME = 500;            //正常時

        /// <summary>
        /// Device numbers are accepted from 0 to SENSOR_MAX_NUM - 1 and sent as two ASCII digits,
        /// e.g. 7 becomes "07".
        /// </summary>
        private const int SENSOR_MAX_NUM = 30;              //CLのデバイスNoは0-29

        //ブロックコード
        private const byte NUL = 0x0;
        private const byte STX = 0x2;
        private const byte ETX = 0x3;
        private const byte SP = 0x20;
        private const byte CR = 0xD;
        private const byte LF = 0xa;

        //関数　戻り値
        private const int SUCCESS =     0;                  //処理成功
        private const int FAILED =      1;                  //処理失敗
        private const int RETRY =       2;                  //リトライ　N回でFAILED
        private const int INVALID_PARAM = 3;                //パラメータ異常
        private const int INVALID_DATA = 4;                 //取得データ異常
        /// <summary>
        /// Set only by offRcvFlag when the timer fires; the public methods translate it into
        /// ERR_SENSOR.TIMEOUT.
        /// </summary>
        private const int NOTRESPONSE =     5;

        /// <summary>
        /// Codes SensorLib tests: a parameter refused, a reply that may come right on a retry, and
        /// a device number outside 0 to 29.
        /// </summary>
        public const int RC_ERR_PARAM = INVALID_PARAM;
        public const int RC_ERR_MEASNOTEDONE = RETRY;
        /// <summary>
        /// RC_ERR_INVALIDDEVCODE is the ERR_SENSOR.INVALID_PARAM that DoMeasurement and GetMeasData
        /// return for a device number outside 0 to 29. RC_ERR_PARAM is the private INVALID_PARAM
        /// that GetMeasData returns when the readings cannot be parsed.
        /// </summary>
        public const int RC_ERR_INVALIDDEVCODE = (int)ERR_SENSOR.INVALID_PARAM;

        /// <summary>
        /// Frame length: STX, two device bytes, two command bytes, four data bytes, ETX, two
        /// check-code characters, CR and LF, i.e. 1+2+2+4+1+2+1+1 = 14.
        /// </summary>
        private const int CMD_LENGTH =      14;             //コマンド文字列の総バイト数

        /// <summary>
        /// GetMeasData picks one of these two by CalMode for the last data byte of its read
        /// request.
        /// </summary>
        private const byte MULTI_MODE = 0x31;
        private const byte NORMAL_MODE = 0x30;
        /// <summary>
        /// GetMeasData compares the third status byte of a reply with this value and reports range
        /// over on a match.
        /// </summary>
        private const byte SW_RANGE = 0x36;     //高精度レンジ

        /// <summary>
        /// Compared with the fourth status byte of a reply; BA_SHUTDOWN there makes GetMeasData
        /// report a battery error.
        /// </summary>
        private const byte BA_NORMAL = 0x30;
        private const byte BA_SHUTDOWN = 0x31;

        //receiveイベント用
        private const int BUFSIZE_SP = 4096;                //受信用バッファのサイズ
        /// <summary>
        /// Used as the port's read and write timeout, and also as the pause SetConnectMode takes
        /// after each reply.
        /// </summary>
        private const int TIMEOUT_SP = 1000;                //送受信のタイムアウト時間
        /// <summary>
        /// 9600 baud, 7 data bits, one stop bit and even parity, applied to the port in the
        /// constructor.
        /// </summary>
        private const int BR_SP = 9600;
        private const int DL_SP = 7;
        private const StopBits STOPBIT_SP = StopBits.One;
        private const Parity PARITY_SP = Parity.Even;

        private SerialPort _serialPort;
        /// <summary>
        /// Two-byte command codes that setCmnd copies into frames. The four R_ reads get the long
        /// reply carrying three values; the other commands get the short one.
        /// </summary>
        private static byte[] R_XYZ = { 0x30, 0x31 };       //CLコマンド取得用　XYZ
        private static byte[] R_EVXY = { 0x30, 0x32 };      //CLコマンド取得用　EV,XY
        private static byte[] R_EVUV = { 0x30, 0x33 };      //CLコマンド取得用　EV,UV
        private static byte[] R_EVTD = { 0x30, 0x38 };      //CLコマンド取得用　EV,T,DUV
        private static byte[] EXT = { 0x34, 0x30 };         //CLコマンド取得用　測定
        private static byte[] CHK = { 0x35, 0x33 };         //CLコマンド取得用　ステータス確認
        private static byte[] CNT = { 0x35, 0x34 };         //CLコマンド取得用　接続/切断
        private static byte[] HLD = { 0x35, 0x35 };         //CLコマンド取得用　結果保持

        /// <summary>
        /// Last readings stored by GetMeasData and exposed by Xval, Yval and Zval. Every
        /// GetMeasData that gets past its two exchanges overwrites them, with -1 if parsing failed.
        /// </summary>
        private double _X;
        private double _Y;
        private double _Z;

        /// <summary>
        /// The DataReceived handler, the timer handler and each frame write take this lock, and
        /// calcXYZ holds it while reading rcvparam, so a reply cannot be swapped in halfway through
        /// a read.
        /// </summary>
        private object syncObject;          //排他制御用　受信処理と送信処理が重複しないようにする　コマンド送信時はRcv側変数の処理がおわるのを待つ、受信時は受信処理が終わった最後の通知を送る
        /// <summary>
        /// AutoReset is false, so it fires at most once per Start; each exchange starts it and
        /// stops it after the poll loop if it has not fired yet.
        /// </summary>
        private System.Timers.Timer _timeout;    //受信時のタイムアウトでフラグを解除する時間の指定

        /// <summary>
        /// The sending method polls it every 10 ms; the DataReceived handler or offRcvFlag clears
        /// it, whichever runs first.
        /// </summary>
        private bool rcv_flag;              //コマンド送信時に設定するフラグ　１：受信確認　０：受信待ち
        /// <summary>
        /// Set by OpenDevice on success and cleared by CloseDevice; SetConnectMode refuses to run
        /// while it is false.
        /// </summary>
        private bool connect_flag;          //０：未接続　１：接続
        /// <summary>
        /// Set only when SetConnectMode(CMODE_ON) completes with a good reply; DoMeasurement and
        /// GetMeasData return NOT_CONNECT while it is false.
        /// </summary>
        private bool cmode_flag;            //０：OFF　　１：ON
        /// <summary>
        /// Outcome of the last exchange: SUCCESS, 2 (RETRY) on a check-code mismatch, INVALID_DATA
        /// on a too-short frame, or NOTRESPONSE from the timer.
        /// </summary>
        private int rtVal;                  //本クラスDataReceivedイベントで各返信について計算終了してから格納
        /// <summary>
        /// Persists between calls; its cmd_type tells getRcvParam whether the next reply comes in
        /// the long form or the short one.
        /// </summary>
        private CmdParam cmdparam;          //送信用コマンド文字列
        /// <summary>
        /// Filled by getRcvParam from each reply, then read by DoMeasurement, GetMeasData and
        /// calcXYZ.
        /// </summary>
        private RcvParam rcvparam;          //取得用コマンド文字列
        /// <summary>
        /// SetConnectMode sends a different first data byte for each of the two modes; CMODE_NUM is
        /// a count, not a mode.
        /// </summary>
        public enum CntMode
        {
            CMODE_OFF = 0,
            CMODE_ON = 1,
            CMODE_NUM
        };
        /// <summary>
        /// Each member selects a command code in setCmnd; the four RD_ members also mark the reply
        /// as the long form with three values.
        /// </summary>
        public enum CmdType
        {
            RD_XYZ=0,
            RD_EXY,
            RD_EUV,
            RD_ETD,
            EXT,
            CHK,
            CNT,
            HLD
        };
        /// <summary>
        /// For MMODE_SEQ, DoMeasurement sends nothing and returns success at once.
        /// </summary>
        public enum MeasMode
        {
            MMODE_ONE = 0,
            MMODE_SEQ,
            MMODE_NUM
        };
        public enum CalMode
        {
            CALMODE_NORMAL = 0,
            CALMODE_MULTI,
            CALMODE_NUM
        };
        /// <summary>
        /// Chooses which read command GetMeasData sends; any other value, such as CLMODE_NUM, falls
        /// back to the XYZ read.
        /// </summary>
        public enum ColorType
        {
            CLMODE_EVXY = 0,
            CLMODE_EVUV,
            CLMODE_EVTCPDUV,
            CLMODE_XYZ,
            CLMODE_NUM
        };
        /// <summary>
        /// Fields of the frame being sent, kept after the write so that getRcvParam can tell from
        /// cmd_type how to split the reply.
        /// </summary>
        private struct CmdParam
        {
            public byte[] sensor_num;
            public byte[] cmd;
            public byte[] data;
            public byte[] bcc;
            public bool cmd_type;
        };
        /// <summary>
        /// Fields of the last reply: data4 is four status bytes, and data3, data2 and data1 are the
        /// six-byte X, Y and Z values. The value fields stay null for short replies.
        /// </summary>
        private struct RcvParam
        {
            public byte[] sensor_num;
            public byte[] cmd;
            public byte[] data4;
            public byte[] data3;
            public byte[] data2;
            public byte[] data1;
            public byte[] bcc;
            public bool cmd_type;
        };
        /// <summary>
        /// Values of the second status byte (data4[1]) of a reply, which DoMeasurement and
        /// GetMeasData test.
        /// </summary>
        private enum MEAS_ERROR : byte
        {
            Normal        = 0x20,
            PowerOn       = 0x31,
            EEPROM        = 0x32,
            CCF           = 0x33,
            HoldOn        = 0x34,
            OverRange     = 0x35,
            UnderRange    = 0x36,
            OutRange      = 0x37
        };
        /// <summary>
        /// Pauses in milliseconds: DoMeasurement sleeps Step2 and Step3 after its two exchanges,
        /// and GetMeasData sleeps Step4 and Step5 after its two.
        /// </summary>
        private enum WaitTime
        {
            Step1 = 1000,           //ms
            Step2 = 400,            //ms
            Step3 = 400,            //ms
            Step4 = 600,            //ms
            Step5 = 200,            //ms
        };
        /// <summary>
        /// Sets up the port with fixed line settings and a default name that OpenDevice replaces,
        /// wires the reply and timeout handlers, and leaves the object unconnected with zero
        /// readings.
        /// </summary>
        public CL200IF()
        {
            syncObject = new object();
            _serialPort = new SerialPort();

            //PORTの初期化
            _serialPort.PortName = "COM1";
            _serialPort.BaudRate = BR_SP;
            _serialPort.DataBits = DL_SP;
            _serialPort.StopBits = STOPBIT_SP;
            _serialPort.Parity = PARITY_SP;
            _serialPort.Handshake = Handshake.None;
            _serialPort.ReadTimeout = TIMEOUT_SP;
            _serialPort.WriteTimeout = TIMEOUT_SP;
            _serialPort.ReadBufferSize = BUFSIZE_SP;
            _serialPort.WriteBufferSize = BUFSIZE_SP;
            _serialPort.DataReceived += _serialPort_DataReceived;

            _timeout = new System.Timers.Timer();
            _timeout.Elapsed += offRcvFlag;
            _timeout.Interval = TIMEOUT;
            _timeout.AutoReset = false;

            rcv_flag = false;
            connect_flag = false;
            cmode_flag = false;
            rtVal = SUCCESS;

            cmdparam = new CmdParam();
            rcvparam = new RcvParam();

            clearCmdParam();
            clearRcvParam();

            _X = 0;
            _Y = 0;
            _Z = 0;
        }
        /// <summary>
        /// Runs on a timer thread when no reply came within TIMEOUT; under the lock it records
        /// NOTRESPONSE and clears rcv_flag, so the waiting poll loop exits.
        /// </summary>
        private void offRcvFlag(object sender, ElapsedEventArgs e)
        {
            lock (syncObject)
            {
                rtVal = NOTRESPONSE;
                rcv_flag = false;
            }
        }

        //PORTを開くウィンドウの代わりに接続先のPORTを指定しオープンする
        public int OpenDevice(string portname)
        {
            if (_serialPort.IsOpen == true)
            {
                return(int)ERR_SENSOR.ALREADY_OPEND;  //既に開かれている
            }
            else if (portname == null)
            {
                return (int)ERR_SENSOR.DEVICE_NAME_EMP;  //デバイスが見つからない
            }
            else
            {
                _serialPort.PortName = portname;
                // Any exception from Open is caught and reported as OPEN_FAILED, with connect_flag
                // cleared.
                try
                {
                    _serialPort.Open();
                }
                catch
                {
                    connect_flag = false;
                    return (int)ERR_SENSOR.OPEN_FAILED;  //Open失敗
                }
            }
            connect_flag = true;
            return (int)ERR_SENSOR.SUCCESS;  //取得完了
        }

        //PORTを閉じる
        public int CloseDevice()
        {
            if (_serialPort.IsOpen == true)
            {
                _serialPort.Close();
            }
            else
            {
                return (int)ERR_SENSOR.ALREADY_CLOSED;  //既に閉じられている
            }
            connect_flag = false;
            return (int)ERR_SENSOR.SUCCESS;  //取得完了
        }

        //unit状態をresetする
        //mode=CMODE_OFFの場合は、Unitの接続完了を行う
        //同状態時に押下しても、Unitに対しては再度コマンド送信を行う
        public int SetConnectMode(CntMode mode)
        {
            // Only the local port state is checked here; whether the unit answers is found out by
            // the exchange below.
            if (connect_flag == false)
            {
                return (int)ERR_SENSOR.IF_NOTOPEN;   //PORTが開けていない
            }
            // setCmnd replaces this with the same fixed pair for CNT anyway, so the connect
            // command never depends on a device number.
            byte[] dev = { 0x39, 0x39 };
            byte[] cmd;
            byte[] w_cmd = new byte[CMD_LENGTH];

            CmdType type = CmdType.CNT;
            {
                // Only the first data byte differs between on and off; the other three are spaces.
                if (mode == CntMode.CMODE_ON)
                {
                    cmd = new byte[] { 0x31, SP, SP, SP };
                }
                else
                {
                    cmd = new byte[] { 0x30, SP, SP, SP };
                }
            }
            // The frame is built and written under the lock, so the DataReceived handler cannot
            // publish a reply before rcv_flag has been set for this exchange.
            lock (syncObject)
            {
                int ret;
                ret = setCmnd(dev, type, cmd, ref w_cmd);
                if (ret != SUCCESS)
                {
                    return (int)ERR_SENSOR.SET_CMND_FAILED; //コマンド送付失敗（パラメータが想定外）
                }
                else
                {
                    // The timer is started before the write, so a unit that never answers still
                    // ends the wait after TIMEOUT ms.
                    _timeout.Start();
                    this.rcv_flag = true; //戻りのレスポンスを待つためrcv_flag=true

                    try
                    {
                        _serialPort.Write(w_cmd, 0, w_cmd.Length);
                        _serialPort.DiscardOutBuffer();

                    }
                    catch
                    {
                        return (int)ERR_SENSOR.WRITE_FAILED; //送信失敗
                    }
                }
            }
            // Waits in 10 ms steps until the handler or the timer clears rcv_flag, which is about
            // 5000 ms at the latest because the timer is running.
            while (rcv_flag)
            {
                Thread.Sleep(10);
            }
            // Stops the timer only when a reply beat it, so it cannot fire later into the next
            // exchange.
            if (_timeout.Enabled)
            {
                _timeout.Stop();
            }
            Thread.Sleep(TIMEOUT_SP);                                          //応答受信後1秒スリープ
            // rtVal is read after the handler or timer has finished writing it. NOTRESPONSE maps
            // to TIMEOUT; any other failure, such as a check-code mismatch, maps to the raw RETRY
            // code.
            if (rtVal == NOTRESPONSE)
            {
                return (int)ERR_SENSOR.TIMEOUT; //他デバイスが利用中でタイムアウト発生
            }
            else if (rtVal != SUCCESS)
            {
                return RETRY; //エラーは起きたがリトライすると回復する可能性があるのでリトライ
            }

            // cmode_flag follows the requested mode only after a good reply, so a failed CMODE_OFF
            // leaves the previous state in place.
            if (mode == CntMode.CMODE_ON)
            {
                cmode_flag = true;
            }
            else
            {
                cmode_flag = false;
            }
            return (int)ERR_SENSOR.SUCCESS; //正常終了
        }

        //計測を実行する
        public int DoMeasurement(int device_no, MeasMode mode, out int time)
        {
            // Needs a prior successful SetConnectMode(CMODE_ON); the time out value is 1 on every
            // failure path and 500 on success.
            if (cmode_flag != true)
            {
                time = MEASURE_ERROR_TIME;
                return (int)ERR_SENSOR.NOT_CONNECT;  //接続されていない
            }
            else if (mode==MeasMode.MMODE_SEQ)
            {
                // Sequential mode sends no frame and reports success with time 500, without
                // checking device_no.
                time = MEASURE_OK_TIME;
                return (int)ERR_SENSOR.SUCCESS; //正常終了
            }

            string sensor;
            if (0 <= device_no && device_no < SENSOR_MAX_NUM)
            {
                // D2 gives exactly two digits for 0 to 29, e.g. 5 becomes "05", and each character
                // becomes one frame byte.
                sensor = device_no.ToString("D2");
            }
            else
            {
                time = MEASURE_ERROR_TIME;
                return (int)ERR_SENSOR.INVALID_PARAM; //パラメータ異常
            }

            int ret;
            byte[] dev_no, cmd;
            byte[] w_cmd = new byte[CMD_LENGTH];
            CmdType type;

            // Two exchanges in order: pass 0 sends HLD and pass 1 sends EXT. Both are given the
            // same device digits, but setCmnd swaps in the fixed pair for HLD.
            for (int i = 0; i < 2; i++)
            {
                switch (i)
                {
                    case 0:
                        dev_no = new byte[] { (byte)sensor[0], (byte)sensor[1] };
                        type = CmdType.HLD;
                        cmd = new byte[] { 0x31, SP, SP, 0x31 };
                        // With rcv_flag false, the poll loop after this write falls through at
                        // once, so the hold reply is not waited for and rtVal keeps this SUCCESS.
                        // The handler parses any reply that arrives during the Step2 pause and
                        // overwrites rtVal.
                        rcv_flag = false;
                        rtVal = SUCCESS;
                        break;
                    case 1:
                        dev_no = new byte[] { (byte)sensor[0], (byte)sensor[1] };
                        type = CmdType.EXT;
                        cmd = new byte[] { 0x31, 0x30, SP, SP };
                        // Set before sending, so the poll loop waits for the EXT reply until the
                        // handler or the timer clears the flag.
                        rcv_flag = true;
                        break;
                    default:
                        dev_no = null;
                        type = CmdType.CNT;
                        cmd = null;
                        rcv_flag = false;
                        rtVal = SUCCESS;
                        break;
                }
                lock (syncObject)
                {
                    // A build or write failure returns at once with time 1.
                    ret = setCmnd(dev_no, type, cmd, ref w_cmd);
                    if (ret != SUCCESS)
                    {
                        time = MEASURE_ERROR_TIME;
                        return (int)ERR_SENSOR.SET_CMND_FAILED; //コマンド作成失敗（パラメータが想定外）
                    }
                    else
                    {
                        _timeout.Start();

                        try
                        {
                            _serialPort.Write(w_cmd, 0, w_cmd.Length);
                            _serialPort.DiscardOutBuffer();
                        }
                        catch
                        {
                            time = MEASURE_ERROR_TIME;
                            return (int)ERR_SENSOR.WRITE_FAILED; //送信失敗
                        }
                    }
                }
                while (rcv_flag)
                {
                    Thread.Sleep(10);
                }
                if (_timeout.Enabled)
                {
                    _timeout.Stop();
                }

                // NOTRESPONSE maps to TIMEOUT and any other failure to the raw RETRY value; the
                // check runs after each pass.
                if (rtVal == NOTRESPONSE)
                {
                    time = MEASURE_ERROR_TIME;
                    return (int)ERR_SENSOR.TIMEOUT; //他デバイスが利用中でタイムアウト発生
                }
                else if (rtVal != SUCCESS)
                {
                    time = MEASURE_ERROR_TIME;
                    return RETRY; //エラーは起きたがリトライすると回復する可能性があるのでリトライ
                }
                // The pause after each pass gives the unit time before the next step; the last
                // pause also delays the return.
                switch (i)
                {
                    case 0:
                        Thread.Sleep((int)WaitTime.Step2);  //取得完了まで400ms待つ
                        break;
                    case 1:
                        Thread.Sleep((int)WaitTime.Step3);  //取得完了まで400ms待つ
                        break;
                    default:
                        Thread.Sleep(10);
                        break;
                }
            }
            // data4 holds the status bytes of the last parsed reply, normally the EXT reply; a
            // HoldOn code there is reported as a light error with time 1.
            if (rcvparam.data4[1] == (byte)MEAS_ERROR.HoldOn)
            {
                time = MEASURE_ERROR_TIME;
                return (int)ERR_SENSOR.MEASERR_SENSOR_LIGHT;
            }
            else
            {
                time = MEASURE_OK_TIME;
                return (int)ERR_SENSOR.SUCCESS; //正常終了
            }
        }

        //計測結果を取得する
        //出力はX.Y.Zの変数に格納する
        public int GetMeasData(int device_no, ColorType color_type, CalMode mode)
        {
            // Uses the same connection gate and device range as DoMeasurement; it sends EXT and
            // then one read command, and parses the read reply into the readings.
            if (cmode_flag != true)
            {
                return (int)ERR_SENSOR.NOT_CONNECT;  //接続されていない
            }
            string sensor;
            if (0 <= device_no && device_no < SENSOR_MAX_NUM)
            {
                sensor = device_no.ToString("D2");
            }
            else
            {
                return (int)ERR_SENSOR.INVALID_PARAM; //パラメータ異常
            }
            int ret;
            byte[] dev_no, cmd;
            byte[] w_cmd = new byte[CMD_LENGTH];
            CmdType type;

            for (int i = 0; i < 2; i++)
            {
                switch (i)
                {
                    case 0:
                        dev_no = new byte[] { (byte)sensor[0], (byte)sensor[1] };
                        type = CmdType.EXT;
                        cmd = new byte[] { 0x32, 0x30, SP, SP };
                        // Pass 0 sends EXT without waiting for its reply and then sleeps Step4
                        // (600 ms); the DataReceived handler deals with any reply that lands in
                        // that pause.
                        rcv_flag = false;
                        rtVal = SUCCESS;
                        break;
                    case 1:
                        dev_no = new byte[] { (byte)sensor[0], (byte)sensor[1] };
                        // The read command decides which quantities the unit puts in the long
                        // reply, while calcXYZ always parses its three six-byte fields the same
                        // way.
                        if (color_type == ColorType.CLMODE_XYZ)
                        {
                            type = CmdType.RD_XYZ;
                        }
                        else if (color_type == ColorType.CLMODE_EVXY)
                        {
                            type = CmdType.RD_EXY;
                        }
                        else if (color_type == ColorType.CLMODE_EVUV)
                        {
                            type = CmdType.RD_EUV;
                        }
                        else if (color_type == ColorType.CLMODE_EVTCPDUV)
                        {
                            type = CmdType.RD_ETD;
                        }
                        else
                        {
                            type = CmdType.RD_XYZ;
                        }

                        // Only the last data byte differs between the two calibration modes.
                        if (mode == CalMode.CALMODE_NORMAL)
                        {
                            cmd = new byte[] { 0x31, 0x32, NORMAL_MODE, NORMAL_MODE };
                        }
                        else
                        {
                            cmd = new byte[] { 0x31, 0x32, NORMAL_MODE, MULTI_MODE };
                        }
                        
                        // This reply is waited for; setCmnd marks RD_ commands as long, so
                        // getRcvParam splits the reply into status plus three values.
                        rcv_flag = true;
                        break;
                    default:
                        dev_no = null;
                        type = CmdType.CNT;
                        cmd = null;
                        rcv_flag = false;
                        rtVal = SUCCESS;
                        break;
                }
                lock (syncObject)
                {
                    ret = setCmnd(dev_no, type, cmd, ref w_cmd);
                    if (ret != SUCCESS)
                    {
                        return (int)ERR_SENSOR.SET_CMND_FAILED; //コマンド作成失敗（パラメータが想定外）
                    }
                    else
                    {
                        _timeout.Start();

                        try
                        {
                            _serialPort.Write(w_cmd, 0, w_cmd.Length);
                            _serialPort.DiscardOutBuffer();
                        }
                        catch
                        {
                            return (int)ERR_SENSOR.WRITE_FAILED; //送信失敗
                        }
                    }
                }
                while (rcv_flag)
                {
                    Thread.Sleep(10);
                }
                if (_timeout.Enabled)
                {
                    _timeout.Stop();
                }

                if (rtVal == NOTRESPONSE)
                {
                    return (int)ERR_SENSOR.TIMEOUT; //他デバイスが利用中でタイムアウト発生
                }
                else if (rtVal != SUCCESS)
                {
                    return RETRY; //エラーは起きたがリトライすると回復する可能性があるのでリトライ
                }
                switch (i)
                {
                    case 0:
                        Thread.Sleep((int)WaitTime.Step4);  //取得完了まで600ms待つ
                        break;
                    case 1:
                        Thread.Sleep((int)WaitTime.Step5);  //取得完了まで200ms待つ
                        break;
                    default:
                        Thread.Sleep(10);
                        break;
                }
            }

            double X, Y, Z;
            // Readings are stored before any status check, so Xval, Yval and Zval show this reply
            // even when an error code is returned, and read -1 if parsing failed.
            ret = calcXYZ(out X, out Y, out Z);
            _X = X;
            _Y = Y;
            _Z = Z;
            // A parse failure is reported as INVALID_PARAM (3), the value exposed as RC_ERR_PARAM.
            if (ret == INVALID_DATA)
            {
                return INVALID_PARAM; //取得データ異常
            }
            else if (this.rcvparam.data4[2] == SW_RANGE)
            {
                return (int)ERR_SENSOR.MEASERR_SENSOR_RANGE_OVER; //レンジオーバー
            }
            else if (this.rcvparam.data4[3] == BA_SHUTDOWN)
            {
                return (int)ERR_SENSOR.MEASERR_SENSOR_BATTERY; //バッテリー切れ
            }

            // PowerOn, EEPROM and CCF give RESET, OverRange gives raw INVALID_PARAM and UnderRange
            // raw INVALID_DATA; Normal, HoldOn, OutRange and any other byte give SUCCESS.
            if (rcvparam.data4[1] == (byte)MEAS_ERROR.PowerOn)
            {
                ret = (int)ERR_SENSOR.MEASERR_SENSOR_RESET;
            }
            else if (rcvparam.data4[1] == (byte)MEAS_ERROR.EEPROM)
            {
                ret = (int)ERR_SENSOR.MEASERR_SENSOR_RESET;
            }
            else if (rcvparam.data4[1] == (byte)MEAS_ERROR.CCF)
            {
                ret = (int)ERR_SENSOR.MEASERR_SENSOR_RESET;
            }
            else if (rcvparam.data4[1] == (byte)MEAS_ERROR.OverRange)
            {
                ret = INVALID_PARAM;
            }
            else if (rcvparam.data4[1] == (byte)MEAS_ERROR.UnderRange)
            {
                ret = INVALID_DATA;
            }
            else
            {
                ret = (int)ERR_SENSOR.SUCCESS;
            }
            return ret;
        }



        //送信用パラメータを初期化する
        private void clearCmdParam()
        {
            // Resets the send fields; setCmnd fills them again before every frame.
            cmdparam.sensor_num = null;
            cmdparam.cmd = null;
            cmdparam.data = null;
            cmdparam.bcc = null;
            cmdparam.cmd_type = false;
        }

        //取得用パラメータを初期化する
        private void clearRcvParam()
        {
            // Nulls every reply field, so calcXYZ reports INVALID_DATA until a long reply has been
            // parsed.
            rcvparam.sensor_num = null;
            rcvparam.cmd = null;
            rcvparam.data4 = null;
            rcvparam.data3 = null;
            rcvparam.data2 = null;
            rcvparam.data1 = null;
            rcvparam.bcc = null;
            rcvparam.cmd_type = false;
        }

        //取得したコマンド文字列をパラメータとしてセットする
        private int getRcvParam(byte[] data)
        {
            //BCC処理
            int bcc_len = cmdparam.cmd_type ? 27 : 9;
            // The reply's form comes from cmdparam.cmd_type, i.e. from the last frame built, not
            // from the reply itself.
            byte[] pre_cal = new byte[bcc_len];
            // The frame starts with STX at index 0. The BCC covers the bytes from index 1
            // through ETX: nine for a short reply, twenty-seven for a read reply.
            if (data.Length < 10)
            {
                // Fewer than 10 bytes cannot hold even the short form. The handler always passes a
                // 4096-byte buffer whose unread tail is zeros.
                return INVALID_DATA; //パラメータ異常
            }
            else
            {
                // Copies data[1] through data[bcc_len], e.g. data[1] to data[9] for a short reply,
                // so STX is left out of the check.
                for (int i = 0; i < bcc_len; i++)
                {
                    pre_cal[i] = data[i+1];
                }
                //BCCを取得
                byte post_bcc;
                byte post_bcc_h;
                byte[] post_bcc_d;

                // calcBCC writes its first hex digit into post_bcc and its second into post_bcc_h,
                // so post_bcc_d holds them in frame order.
                calcBCC(pre_cal, out post_bcc, out post_bcc_h);
                post_bcc_d = new byte[] { post_bcc, post_bcc_h };

            if (cmdparam.cmd_type)
            {
                // Long form: device at 1-2, command 3-4, status 5-8, X 9-14, Y 15-20, Z 21-26,
                // then the byte at 27 closing the checked range and the check digits at 28-29.
                rcvparam.sensor_num = new byte[]       { data[1],  data[2] };
                rcvparam.cmd = new byte[]              { data[3], data[4] };
                rcvparam.data4 = new byte[]            { data[5], data[6],  data[7],  data[8] };
                rcvparam.data3 = new byte[] { data[9],  data[10], data[11], data[12], data[13], data[14] };  //X value
                rcvparam.data2 = new byte[] { data[15], data[16], data[17], data[18], data[19], data[20] };  //Y value
                rcvparam.data1 = new byte[] { data[21], data[22], data[23], data[24], data[25], data[26] };  //Z value
                rcvparam.bcc = new byte[] { data[28], data[29] };
                rcvparam.cmd_type = true;
            }
            else
            {
                // Short form: the same first eight bytes, then the byte at 9 closing the checked
                // range and the check digits at 10-11; the value arrays are nulled.
                rcvparam.sensor_num = new byte[]    { data[1], data[2] };
                rcvparam.cmd = new byte[]           { data[3], data[4] };
                rcvparam.data4 = new byte[]         { data[5], data[6], data[7], data[8] };
                rcvparam.data3 = null;
                rcvparam.data2 = null;
                rcvparam.data1 = null;
                rcvparam.bcc = new byte[]           { data[10], data[11] };
                rcvparam.cmd_type = false;
            }

                // The fields are stored before this comparison, so rcvparam holds this reply even
                // when a mismatch returns 2 (RETRY).
                if (pre_cal == null || rcvparam.bcc[0] != post_bcc_d[0] || rcvparam.bcc[1] != post_bcc_d[1])
                {
                    return 2; //戻り値のBCCと不一致　リトライする可能性がある
                }
                else
                {
                    return (int)ERR_SENSOR.SUCCESS; //正常終了
                }
            }
        }

        //送信用パラメータをセットし、各コマンドのBCCを計算し格納する
        private int setCmnd(byte[] device_no, CmdType type, byte[] data, ref byte[] w_cmd)
        {
            // For CNT and HLD this fixed pair replaces the caller's device number.
            byte[] dev_no = { 0x39, 0x39 };      //接続＆切断の場合は、デバイスNoが固定値
            byte[] cmd;
            byte bcc;
            byte bcc_h;

            // The frame has fixed slots, so the device array must hold exactly 2 bytes and the
            // data array exactly 4.
            if (device_no.Length != 2 || data.Length != 4)
            {
                return INVALID_PARAM; //パラメータ異常
            }

            switch (type)
            {
                case CmdType.CNT:
                case CmdType.HLD:
                    cmdparam.sensor_num = dev_no;
                    break;
                case CmdType.RD_XYZ:
                case CmdType.RD_EXY:
                case CmdType.RD_EUV:
                case CmdType.RD_ETD:
                case CmdType.EXT:
                case CmdType.CHK:
                    cmdparam.sensor_num = device_no;
                    break;
                default:
                    break;
            }
            //イベントの定義は、データのみ異なるため送信部と受信部に分けて格納
            switch (type)
            {
                case CmdType.CNT:
                    cmdparam.cmd = CNT;
                    break;
                case CmdType.HLD:
                    cmdparam.cmd = HLD;
                    break;
                case CmdType.RD_XYZ:
                    cmdparam.cmd = R_XYZ;
                    break;
                case CmdType.RD_EXY:
                    cmdparam.cmd = R_EVXY;
                    break;
                case CmdType.RD_EUV:
                    cmdparam.cmd = R_EVUV;
                    break;
                case CmdType.RD_ETD:
                    cmdparam.cmd = R_EVTD;
                    break;
                case CmdType.EXT:
                    cmdparam.cmd = EXT;
                    break;
                case CmdType.CHK:
                    cmdparam.cmd = CHK;
                    break;
                default:
                    break;
            }
            if (data.Length != 4)
            {
                return INVALID_PARAM; //パラメータ異常
            }
            cmdparam.data = data;

            // cmd_type records whether the reply will come in the long read form; getRcvParam
            // reads it when that reply arrives.
            switch (type)
            {
                case CmdType.EXT:
                case CmdType.CHK:
                case CmdType.CNT:
                case CmdType.HLD:
                    cmdparam.cmd_type = false;      //送信
                    break;
                case CmdType.RD_XYZ:
                case CmdType.RD_EXY:
                case CmdType.RD_EUV:
                case CmdType.RD_ETD:
                    cmdparam.cmd_type = true;       //受信
                    break;
            }

            //BCC処理
            byte[] pre_cal = new byte[9];
            // The check code covers the nine bytes between STX and the check digits: device,
            // command, data and ETX.
            cmdparam.sensor_num.CopyTo(pre_cal, 0);
            cmdparam.cmd.CopyTo(pre_cal, 2);
            cmdparam.data.CopyTo(pre_cal, 4);
            pre_cal[8] = ETX;

            calcBCC(pre_cal, out bcc, out bcc_h);     //pre_calを先頭から全てXORし、16進2桁のASCII文字をBCCとして格納する
            cmdparam.bcc = new byte[] { bcc, bcc_h };

            //コマンド文字列を送信用の配列に格納する　=>　バイナリでなくASCII文字列で渡す
            if (w_cmd.Length !=CMD_LENGTH)
            {
                return INVALID_PARAM; //パラメータ異常
            }

            //送信用のASCII文字配列へ変換
            w_cmd[0] = 0x02;// STX;
            // Layout for device 7: bytes 1-2 hold the characters '0' and '7', command 3-4, data
            // 5-8, ETX 9, check digits 10-11, CR and LF 12-13.
            cmdparam.sensor_num.CopyTo(w_cmd, 1);
            cmdparam.cmd.CopyTo(w_cmd, 3);
            cmdparam.data.CopyTo(w_cmd, 5);
            w_cmd[9] = 0x03; // ETX;
            cmdparam.bcc.CopyTo(w_cmd, 10);
            w_cmd[12] = 0x0d; // CR;
            w_cmd[13] = 0x0a; //LF;
            return (int)ERR_SENSOR.SUCCESS;
        }

        //取得パラメータのXYZ値の計算処理
        private int calcXYZ(out double X, out double Y, out double Z)
        {
            int rtVal;
            double result_x, result_y, result_z;
            // Holds the lock so the handler cannot replace rcvparam's arrays between the three
            // conversions.
            lock (syncObject)
            {
                // Short replies leave the value arrays null, so this fails unless the last parsed
                // reply was a read reply.
                if(rcvparam.data1 == null || rcvparam.data2 == null || rcvparam.data3 == null)
                {
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;
                    return INVALID_DATA; //パラメータ異常
                }
                // data3, data2 and data1 become X, Y and Z in that order; the first failed
                // conversion sets all three to -1.
                rtVal = convertData(rcvparam.data3, out result_x);       //変換後
                if (rtVal != SUCCESS)
                {
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;
                    return INVALID_DATA; //パラメータ異常
                }
                rtVal = convertData(rcvparam.data2, out result_y);       //変換後
                if (rtVal != SUCCESS)
                {
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;
                    return INVALID_DATA; //パラメータ異常
                }
                rtVal = convertData(rcvparam.data1, out result_z);       //変換後
                if(rtVal != SUCCESS)
                {
                    X = MEASURE_ERROR_DATA;
                    Y = MEASURE_ERROR_DATA;
                    Z = MEASURE_ERROR_DATA;
                    return INVALID_DATA; //パラメータ異常
                }
            }
            X = result_x;
            Y = result_y;
            Z = result_z;
            return (int)ERR_SENSOR.SUCCESS;
        }

        //ASCIIパラメータ xxxx,XXXXXX を数値 ((-1)^x x XXXX) x 10^(XXXXXX-4) [cd/m^2] へ変換する
        private int convertData(byte[] data,out double result)
        {
            // Expects six bytes: a sign byte, four mantissa digits and one exponent digit. Any
            // other length gives INVALID_DATA with result 0.
            if (data.Length !=6)
            {
                result = 0;
                return INVALID_DATA; //取得データ異常
            }

            // Only 0x2D in the sign byte makes the value negative; any other byte counts as
            // positive.
            bool minus_flag = data[0] == 0x2D;

            string data_val = null;
            // Bytes 1 to 4 are joined as characters and parsed as an integer, e.g. "1234" gives
            // 1234.
            for (int i = 0; i < 4; i++)
            {
                data_val += (char)data[i + 1];
            }
            int disp_val;
            var result_flag = int.TryParse(data_val, out disp_val);
            if (result_flag == false)
            {
                result = 0;
                return INVALID_DATA; //取得データ異常
            }

            string unit_dig = null;
            // Exponent digit: for "1234" with '5' the result is 1234 x 10^(5-4) = 12340, and with
            // '2' it is 12.34.
            unit_dig += (char)data[5];
            int unit_val;
            result_flag = int.TryParse(unit_dig, out unit_val);
            if (result_flag == false)
            {
                result = 0;
                return INVALID_DATA; //取得データ異常
            }

            if (minus_flag == true)
            {
                result = -1 * disp_val * Math.Pow(10, (unit_val - 4));
            }
            else
            {
                result = 1 * disp_val * Math.Pow(10, (unit_val - 4));
            }

            return SUCCESS;
        }

        //ASCII文字列のXOR値を計算し、BCCを計算する
        private int calcBCC(byte[] data, out byte bcc_high, out byte bcc_low)
        {
            // Needs at least 9 bytes; shorter input returns INVALID_DATA with both digits set to
            // 0.
            int len = data.Length;

            int sum = 0;
            if (len >= 9)
            {
                // XOR of every byte stays within 0 to 255, so "X2" always yields exactly two
                // uppercase hex digits.
                for (int i = 0; i < len; i++)
                {
                    sum ^= data[i];
                }
            }
            else
            {
                bcc_low = 0;
                bcc_high = 0;
                return INVALID_DATA; //パラメータ異常
            }

            string appear_16 = sum.ToString("X2");

            // E.g. an XOR of 0x5B gives "5B": bcc_high is the character '5' and bcc_low is 'B'.
            bcc_high = (byte)appear_16[0];
            bcc_low = (byte)appear_16[1];

            return SUCCESS;
        }

        //PORTから送られてきた受信データを読む処理し、処理結果をパラメータへ格納する
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // A fresh zeroed buffer on each call; getRcvParam reads fixed offsets from index 0, so
            // the frame must start at the beginning of what this Read returns.
            byte[] read_data = new byte[BUFSIZE_SP];
            // Runs on a port event thread; the 100 ms pause lets the rest of the frame arrive
            // before the single Read.
            Thread.Sleep(100);
            try
            {
                // Read errors are swallowed, and parsing goes on with whatever was read, with
                // zeros in the rest of the buffer.
                _serialPort.Read(read_data, 0, read_data.Length);
            }
            catch
            {
            }

            int result;
            lock (syncObject)
            {
                // Parsing, dropping leftover input and publishing the result all happen under one
                // lock, so a waiting sender sees either the old state or the complete new one.
                // DiscardInBuffer drops any bytes that arrived after this Read.
                result = getRcvParam(read_data);
                _serialPort.DiscardInBuffer();
                rtVal = result;
                rcv_flag = false;
            }
        }
        /// <summary>
        /// Read-only view of the last stored reading: 0 before any GetMeasData stores one, and -1
        /// after a failed parse; Yval and Zval behave the same.
        /// </summary>
        public double Xval
        {
            get
            {
                return _X;
            }
        }
        public double Yval
        {
            get
            {
                return _Y;
            }
        }
        public double Zval
        {
            get
            {
                return _Z;
            }
        }
    }
}
