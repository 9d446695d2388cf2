/*
 * Converts stored measurement tables into screen points for gamma, chromaticity and
 * color-temperature charts, and runs read-modify-write sequences against the projector. The
 * drawing half reads the log_before or log_after table and fixed reference tables, then fills
 * caller-supplied PointF arrays relative to a chart origin, with y growing upward. The device half
 * reads a 16-bit value with getC01, changes a few bits and writes it back with setC01. Both steps
 * share one retry pattern driven by the shared fields timeout_timer, rcv_flag, rcv_status,
 * rcvData, rcvLength, returnCode, error_code and process_type. Callers wrap these writes between
 * setToCompatible plus sendN_Comp and setToCEDIA, and setCTCBypass must run before resetCTCBypass
 * because the first saves the value the second restores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sensor_Library;
using static Network_Library.CmdProc;

using FileIO_Library;
using System.Text;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Fills three chart series and one white point from a single measurement table. gamma
        /// needs at least 9 slots, cspace 6 and ctemp 8, and the table needs at least 3 rows and 15
        /// columns, or indexing throws. Row 0, 1 and 2 are read as the three tristimulus channels,
        /// and row 1 alone feeds the gamma curve. Each chart has its own scale, but all share
        /// originX and originY. Y values are subtracted from the origin so larger values plot
        /// higher on screen.
        /// </summary>
        public void logToPointF(bool log_type, float originX, float originY,
                                float scale_gm, float scale_ct, float scale_csx, float scale_csy, 
                                ref PointF[] gamma, ref PointF[] cspace, ref PointF[] ctemp, ref PointF wpoint)
        {
            // One entry per gamma step, taken from row 1, columns 6 to 14 of the table, after
            // optional black-level removal.
            double[] dgamma = new double[9];

            // log_type true selects the log_after table and false selects log_before. Nothing else
            // in the method depends on which table is used.
            double[,] MATRIXDATArgbTable;
            if (log_type)
            {
                MATRIXDATArgbTable = log_after;
            }
            else
            {
                MATRIXDATArgbTable = log_before;
            }

            //Offset値であるBlackレベルを求める
            double BlackLevel = MATRIXDATArgbTable[1, 6];		//★修正 by 20150313 MATRIXDATArgbTableのBカラムのOffset
            // When offsetDarkLevel is set, column 6 is subtracted from every step, so dgamma[0]
            // always becomes 0. Example: with columns 6 and 14 at 0.5 and 100.5, dgamma[0] is 0
            // and dgamma[8] is 100.
            for (int dcount = 0; dcount < 9; dcount++)
            {
                if (offsetDarkLevel)
                {
                    // A step that reads below the black level keeps its raw value instead of
                    // turning negative. Such a point is therefore not offset like the others.
                    if (MATRIXDATArgbTable[1, 6 + dcount] >= BlackLevel)
                    {
                        dgamma[dcount] = MATRIXDATArgbTable[1, 6 + dcount] - BlackLevel;    //★修正 by 20150313 MATRIXDATArgbTableのGカラム
                    }
                    else
                    {
                        dgamma[dcount] = MATRIXDATArgbTable[1, 6 + dcount];
                    }
                }
                else
                {
                    // With offsetDarkLevel off, the raw readings are used, and the curve is
                    // normalised against the raw column 14 below.
                    dgamma[dcount] = MATRIXDATArgbTable[1, 6 + dcount];
                }
            }

            //Gamma(0～255)のガンマ
            double dOUT1 = dgamma[8];  //log[1,14]は(255,255,255)の出力
            // Each of the nine steps is normalised by the last step, dgamma[8]. The x position
            // spreads the steps evenly, dcount/8 of scale_gm. The y position is (value/last)^0.45,
            // about the inverse of a 2.2 power, times scale_gm.
            for (int dcount = 0; dcount < 9; dcount++)
            {
                // A zero top step would divide by zero, so in that case every gamma point is set
                // to (0,0) instead.
                if (dOUT1 != 0.0)
                {
                    // Example with scale_gm 200: step 4 at 0.2 of the top value gives x = originX
                    // + 100 and y = originY - 200*0.2^0.45, which is about originY - 97.
                    gamma[dcount] = new PointF(originX + (float)((dcount / 8.0) * scale_gm), originY - (float)(Math.Pow(dgamma[dcount] / dOUT1, 0.45) * scale_gm));
                }
                else
                {
                    // This (0,0) point is an absolute screen coordinate, not a point relative to
                    // originX or originY.
                    gamma[dcount] = new PointF(0.0f, 0.0f);
                }
            }

            //色空間
            double red, green, blue, tmpr, tmpg;
            // Columns 0 to 5 each give one chromaticity point. Each x uses row 0 over the sum of
            // the three rows, and each y uses row 1 over that sum.
            for (int dcount = 0; dcount < 6; dcount++)
            {
                tmpr = MATRIXDATArgbTable[0, dcount];
                tmpg = MATRIXDATArgbTable[1, dcount];
                blue = MATRIXDATArgbTable[2, dcount];
                // An all-zero column would divide by zero. It is mapped to (-1,-1), which plots
                // one scale unit left of and below the origin.
                if (tmpr + tmpg + blue == 0.0)
                {
                    red = -1.0;
                    green = -1.0;
                }
                else
                {
                    //本当はX,Yなんだけどx,yにの式に変形
                    red = tmpr / (tmpr + tmpg + blue);
                    green = tmpg / (tmpr + tmpg + blue);    //★修正 by 20150331
                }

                // Example: rows 41, 21 and 38 sum to 100, giving x 0.41 and y 0.21. The point is
                // then drawn at originX + 0.41*scale_csx and originY - 0.21*scale_csy.
                cspace[dcount] = new PointF(originX + (float)(red * scale_csx), originY - (float)(green * scale_csy));
            }

            //色温度
            for (int dcount = 0; dcount < 8; dcount++)
            {
                //(255,255,255)まで
                tmpr = MATRIXDATArgbTable[0, 7 + dcount];
                // The temperature series reads columns 7 to 14, the same columns the gamma curve
                // reads from row 1. Here all three rows are used, for chromaticity.
                tmpg = MATRIXDATArgbTable[1, 7 + dcount];
                blue = MATRIXDATArgbTable[2, 7 + dcount];
                // The same all-zero guard as the color-space loop, producing (-1,-1) before the ct
                // offset is applied.
                if (tmpr + tmpg + blue == 0.0)
                {
                    red = -1.0;
                    green = -1.0;
                }
                else
                {
                    red = tmpr / (tmpr + tmpg + blue);
                    green = tmpg / (tmpr + tmpg + blue);
                }

                // These points are shifted by the shared ct_originX and ct_originY before one
                // common scale_ct is applied. That way only the region near those coordinates
                // fills the chart. Example: x 0.32 with ct_originX 0.30 and scale_ct 1000 gives
                // originX + 20.
                ctemp[dcount] = new PointF(originX + (float)((red - ct_originX) * scale_ct), originY - (float)((green - ct_originY) * scale_ct));

                //最後に白座標を求める
                if (dcount == 7)
                {
                    // Column 14, the last temperature point, is also plotted as the white point.
                    // It uses the color-space scales and no ct offset, so it lands on the cspace
                    // chart rather than the temperature chart.
                    wpoint = new PointF(originX + (float)(red * scale_csx), originY - (float)(green * scale_csy));
                }
            }
        }

        /// <summary>
        /// Converts one of the fixed reference tables, selected by calc_type, into screen points.
        /// It returns false without writing anything when length does not match the table's row
        /// count. point must hold at least length elements.
        /// </summary>
        public bool doubleToPointF(CalcType calc_type, Int32 length, float scale_x, float scale_y, ref PointF[] point, float origin_x, float origin_y)
        {
            double[,] doublePoint;

            // Each case only picks which field-held table to read. The column layout used below
            // depends on the case.
            switch (calc_type)
            {
                case CalcType.CIE_XY:
                    doublePoint = CIEXY;
                    break;
                case CalcType.COLORTEMP:
                    doublePoint = COLOR_TEMP;
                    break;
                case CalcType.GAMMA22:
                    doublePoint = GAMMA22;
                    break;
                case CalcType.GAMMA26:
                    doublePoint = GAMMA26;
                    break;
                case CalcType.REC709:
                    doublePoint = REC709;
                    break;
                case CalcType.DCI:
                    doublePoint = DCI;
                    break;
                case CalcType.ADOBERGB:
                    doublePoint = ADOBE;
                    break;
                case CalcType.SRGB:
                    doublePoint = SRGB;
                    break;
                case CalcType.BLACK_BODY_RADIATION:
                    doublePoint = BLACK_BODY_RADIATION;
                    break;
                default:
                    doublePoint = null;
                    break;
            }

            // Callers must pass the exact row count of the chosen table; a shorter or longer
            // length is rejected here rather than partly drawn.
            if (length != doublePoint.GetLength(0))
            {
                return false;
            }

            for (int count = 0; count < length; count++)
            {
                // Most tables are read as plain (x,y) pairs in columns 0 and 1 and are scaled
                // straight from the origin.
                if (calc_type != CalcType.COLORTEMP && calc_type != CalcType.BLACK_BODY_RADIATION)
                {
                    point[count] = new PointF(origin_x + (float)(doublePoint[count, 0] * scale_x), origin_y - (float)(doublePoint[count, 1] * scale_y));
                }
                else if (calc_type == CalcType.COLORTEMP)
                {
                    // COLORTEMP uses columns 0 and 1 but subtracts ct_originX and ct_originY
                    // first. This matches the offset logToPointF applies to measured temperature
                    // points, so both series line up on one chart.
                    point[count] = new PointF(origin_x + (float)((doublePoint[count, 0] - ct_originX) * scale_x), origin_y - (float)((doublePoint[count, 1] - ct_originY) * scale_y));
                }
                else if (calc_type == CalcType.BLACK_BODY_RADIATION)
                {
                    // BLACK_BODY_RADIATION keeps its x and y in columns 1 and 2 rather than 0 and
                    // 1. It gets the same ct offset as COLORTEMP.
                    point[count] = new PointF(origin_x + (float)((doublePoint[count, 1] - ct_originX) * scale_x), origin_y - (float)((doublePoint[count, 2] - ct_originY) * scale_y));
                }
                else
                {
                    point[count] = new PointF(0.0f, 0.0f);
                }
            }
            // True only after every row up to length has been written into point.
            return true;
        }

 //============================START================================

        public void writeRGBMute(bool on)
        {
            // Turns the RGB mute bits on or off by reading the current 16-bit word and writing it
            // back with only the low three bits changed. The read phase and the write phase each
            // retry up to TRIALNUM times. Each phase ends early with process_type set to TOP,
            // CLOSE or RE_BOOT when a failure is not worth retrying.
            bool wait;

            ushort targetFlash;
            // Word address for most projector types. The ZEUS_Z1 and NX9, NX7 and NX5 group uses
            // commandZ1 instead.
            ushort command = 0x0012;
            const ushort commandZ1 = 0x0029;
            ushort bankNo = 0;

            // The same four projector types select the alternate address in every method of this
            // file.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5 )
            {
                targetFlash = commandZ1;
            }
            else
            {
                targetFlash = command;
            }
            
            // GetC01
            //==================================================================================
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                // A short pause before each send attempt, after the timeout timer has been
                // started.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = getC01(targetFlash);

                // getC01 returning false means the request could not be sent. That is handled as
                // NOT_SETCOMMAND, which stops the method and returns process_type TOP.
                if (wait)
                {
                    // Waits in SN_NUM-millisecond steps until rcv_flag is false. This loop has no
                    // count limit, and nothing in this method clears the flag, so it depends on
                    // the receive path doing that.
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        case 0:             // 受信成功
                            // Copies only the first rcvLength bytes of the shared rcvData buffer
                            // before decoding, so leftover bytes from older replies are not
                            // parsed.
                            byte[] rcvData_gc01 = new byte[rcvLength];
                            for (int count = 0; count < rcvLength; count++)
                            {
                                rcvData_gc01[count] = rcvData[count];
                            }
                            string strModel = System.Text.Encoding.ASCII.GetString(rcvData_gc01);

                            // The reply is read as ASCII hex text. For example, "00A3" gives
                            // bankNo 0x00A3. Text that is not valid hex leaves bankNo at 0, yet
                            // the read still counts as a success, so a later write would start
                            // from an all-clear word.
                            bool parseBool = UInt16.TryParse(strModel, System.Globalization.NumberStyles.AllowHexSpecifier, null, out bankNo);
                            if (!parseBool)
                            {
                                bankNo = 0;
                            }

                            // Only rcv_status 0 counts as success in the read phase. Status 1
                            // means an error reply and is retried.
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1://ただし、ERRの場合もあり
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    //40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Setting trial to TRIALNUM makes this the last pass, so a successful read leaves
                // the loop without a break.
                if (error_code == ErrorCode.SUCCESS)
                {
                    // When every trial ends in GET_ERRORCODE or TIMEOUT, the loop simply runs out.
                    // error_code is then left non-success, and the check before the write phase
                    // stops the method.
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        // After a disconnect, reconnects in ProMode up to CONNECT_TRIALNUM times,
                        // waiting WAIT_TIME after each try. If a reconnect works, the same trial
                        // loop carries on and sends the request again.
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        // RE_BOOT is chosen only when all reconnect attempts fail. The method
                        // returns without writing.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // For a missing response, the link is shut down first and then rebuilt. A
                    // disconnect only rebuilds the link.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // ErrorCode.NULL is never produced by this read phase, but it is handled the
                    // same way as in the write phase.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            

            // SetC01
            //==================================================================================

            ushort writeFlash;
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (on) 
                {
                    // Sets bits 0 to 2 and leaves the rest unchanged. Example: 0x00A0 becomes
                    // 0x00A7. Both projector branches use the same masks.
                    writeFlash = (ushort)(bankNo | 0x0007);
                }
                else
                {
                    // Clears bits 0 to 2 only. Example: 0x00A7 becomes 0x00A0.
                    writeFlash = (ushort)(bankNo & 0xfff8);
                }
            }
            else
            {
                if (on) 
                {
                    writeFlash = (ushort)(bankNo | 0x0007);
                }
                else
                {
                    writeFlash = (ushort)(bankNo & 0xfff8);
                }
            }

            // The write phase runs only if the read phase ended in SUCCESS. This includes the case
            // where retries ran out after a reconnect.
            if (error_code != ErrorCode.SUCCESS)
            {
                return;
            }

            // Resetting rcv_status to -1 means that, if nothing updates it before the switch, the
            // value falls to the default branch and is treated as NOT_RESPONSE. A stale 0 from the
            // read is not reused.
            rcv_status = -1;
           
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = setC01(targetFlash, writeFlash);//9月5日追加
                // setC01 sends the address together with the modified word. The same send, poll
                // and stop-timer sequence as the read phase follows.
                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();//9月1日10:51追加
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        // In the write phase, rcv_status 0 (data came back) is treated as an
                        // unexpected reply. It maps to NULL, which sets process_type CLOSE and
                        // returns.
                        case 0:             // 受信成功
                            error_code = ErrorCode.NULL;//9月2日追加
                            break;
                        case 1:
                            // Status 1 is the normal result of a write. It counts as success only
                            // when returnCode equals ErrorParam.NEND, and any other code is
                            // retried.
                            if (returnCode.CompareTo(ErrorParam.NEND) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;//9月2日追加
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;//9月2日追加
                            }
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //↓エラーコードの名称が上記の内容とは、逆になっているにご注意
                if (error_code == ErrorCode.SUCCESS)
                {
                    // As in the read phase, forcing trial to TRIALNUM ends the loop after a
                    // confirmed write and leaves process_type DO.
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    //Cデータを受けとたものの、末尾が00以外で受信できなかった場合
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }


        /// <summary>
        /// 工程 ON/OFF
        /// </summary>
        /// <param name="on"></param>
        /// <seealso cref="5.4.3"/>
        public void writeDDR3Reset3(bool on)
        {
            // Switches a single bit in another device word by the same read-modify-write-and-retry
            // sequence as writeRGBMute. Only the address and the masks differ, and the bit and its
            // polarity depend on projector type.
            bool wait;

            ushort targetFlash;
            // Address 0x0011 for most types. The ZEUS_Z1 and NX9, NX7 and NX5 group uses 0x000A.
            ushort command = 0x0011;

            const ushort commandZ1 = 0x000A;

            ushort bankNo = 0;

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                targetFlash = commandZ1;
            }
            else
            {
                targetFlash = command;
            }


            // GetC01
            //==================================================================================
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = getC01(targetFlash);

                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        case 0:             // 受信成功
                            byte[] rcvData_gc01 = new byte[rcvLength];
                            for (int count = 0; count < rcvLength; count++)
                            {
                                rcvData_gc01[count] = rcvData[count];
                            }
                            string strModel = System.Text.Encoding.ASCII.GetString(rcvData_gc01);

                            // Same hex parse as the mute method. An unparsable reply leaves bankNo
                            // 0 while still reporting SUCCESS.
                            bool parseBool = UInt16.TryParse(strModel, System.Globalization.NumberStyles.AllowHexSpecifier, null, out bankNo);
                            if (!parseBool)
                            {
                                bankNo = 0;
                            }

                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1://ただし、ERRの場合もあり
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    //40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }


            // SetC01
            //==================================================================================

            ushort writeFlash;
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (on)
                {
                    // For the ZEUS_Z1 group, on clears bit 8, the opposite polarity of the other
                    // types. Example: 0x0100 becomes 0x0000.
                    writeFlash = (ushort)(bankNo & 0xfeff);//変更15:39 by 20150901
                }
                else
                {
                    // For the ZEUS_Z1 group, off sets bit 8. Example: 0x0000 becomes 0x0100.
                    writeFlash = (ushort)(bankNo | 0x0100);
                }
            }
            else
            {
                if (on)
                {
                    // For other types, on sets bit 6. Example: 0x0003 becomes 0x0043.
                    writeFlash = (ushort)(bankNo | 0x0040);
                }
                else
                {
                    // For other types, off clears bit 6. Example: 0x0043 becomes 0x0003.
                    writeFlash = (ushort)(bankNo & 0xffbf);
                }
            }

            // The write is skipped unless the read succeeded, so the masks above are applied only
            // to a value actually read in this call.
            if (error_code != ErrorCode.SUCCESS)
            {
                return;
            }

            // Cleared for the same reason as in writeRGBMute: a reply that never updates the
            // status is treated as NOT_RESPONSE.
            rcv_status = -1;

            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = setC01(targetFlash, writeFlash);//9月5日追加
                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();//9月1日10:51追加
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        // Here too, a data reply to the write ends the method with CLOSE, and only
                        // status 1 with returnCode NEND counts as success.
                        case 0:             // 受信成功
                            error_code = ErrorCode.NULL;//9月2日追加
                            break;
                        case 1:
                            if (returnCode.CompareTo(ErrorParam.NEND) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;//9月2日追加
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;//9月2日追加
                            }
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //↓エラーコードの名称が上記の内容とは、逆になっているにご注意
                if (error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    //Cデータを受けとたものの、末尾が00以外で受信できなかった場合
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

        }
 //============================END================================

        public void resetDDR()
        {
            // Compatible mode and the sendN_Comp protocol switch must come before any getC01 or
            // setC01 call here. setToCEDIA at the end restores the normal mode.
            setToCompatible();              // プロモード移行
            Program.mainCtrl.sendN_Comp();  //Bypassプロトコル移行 COMPATIBLEモード　 by 20150925

            // The output is muted before the reset bit is toggled. Each write call reads the word
            // again, so only its own bits change.
            writeRGBMute(true);//可変
            // The reset bit is driven on and then off. Its exact bit and polarity come from
            // writeDDR3Reset3 and depend on projector type.
            writeDDR3Reset3(true);//0x0040
            writeDDR3Reset3(false);//0x0000
            // Holds the mute for 450 ms after the reset before unmuting.
            System.Threading.Thread.Sleep(450);

            // Each step runs whether or not an earlier one set process_type to TOP, CLOSE or
            // RE_BOOT, because process_type is not checked between calls.
            writeRGBMute(false);    
            // Leaves the projector back in CEDIA mode after the sequence.
            setToCEDIA();           // CEDIAモード復帰
        }

        //Setボタン押下時
        public void setCTCBypass()
        {
            // Reads the word at the bypass address, saves it in c11_18_dat, and writes it back
            // with bit 0 set. c11_18_valid records whether the saved value came from a parsed
            // reply, and resetCTCBypass uses that flag to decide whether to restore.
            bool wait;

            ushort writeFlash;
            ushort targetFlash;
            // Address 0x0018 for most types and 0x0070 for the ZEUS_Z1 group. resetCTCBypass must
            // use the same pair.
            ushort command = 0x0018;
            const ushort commandZ1 = 0x0070;
          
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                targetFlash = commandZ1;
            }
            else
            {
                targetFlash = command;
            }


            
            // GetC01
            //==================================================================================
            c11_18_valid = false;
            // c11_18_valid was cleared just before this loop, so a failed or abandoned read leaves
            // nothing for resetCTCBypass to restore.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = getC01(targetFlash);

                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        case 0:             // 受信成功
                            byte[] rcvData_gc01 = new byte[rcvLength];
                            for (int count = 0; count < rcvLength; count++)
                            {
                                rcvData_gc01[count] = rcvData[count];
                            }
                            string strModel = System.Text.Encoding.ASCII.GetString(rcvData_gc01);

                            // The parsed word goes straight into the shared c11_18_dat field, not
                            // a local. Even a retried read therefore overwrites any value saved
                            // earlier.
                            bool parseBool = UInt16.TryParse(strModel, System.Globalization.NumberStyles.AllowHexSpecifier, null, out c11_18_dat);
                            if (!parseBool)
                            {
                                // On a parse failure, the saved value is zeroed and c11_18_valid
                                // stays false. The read still counts as SUCCESS, so the write
                                // below sends 0x0001.
                                c11_18_dat = 0;
                            }
                            else
                            {
                                // Only a reply that parses as hex marks the saved value as
                                // restorable.
                                c11_18_valid = true;
                            }

                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1://ただし、ERRの場合もあり
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    //40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }


           

            // The write is skipped unless the read succeeded. c11_18_valid may still be true in
            // that case, and a later reset would then restore the value that was read.
            if (error_code != ErrorCode.SUCCESS)
            {
                return;
            }

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                // Both projector branches set bit 0 and keep the other bits. Example: 0x0010 is
                // written as 0x0011, while c11_18_dat keeps 0x0010 for the reset.
                writeFlash = (ushort)(c11_18_dat | 0x0001);//変更前(c11_18_dat & 0xFFFE) 20150913
            }
            else
            {
                writeFlash = (ushort)(c11_18_dat | 0x0001);//変更前(c11_18_dat & 0xFFFE) 20150913
            }



            // SetC01
            //==================================================================================


            rcv_status = -1;

            // Same write retry loop as the other methods, sending the modified word to the bypass
            // address.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = setC01(targetFlash, writeFlash);//9月5日追加
                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();//9月1日10:51追加
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        // A data reply to the write is handled as an unexpected response and ends
                        // the method with CLOSE.
                        case 0:             // 受信成功
                            error_code = ErrorCode.NULL;//9月2日追加
                            break;
                        case 1:
                            // Success needs status 1 and returnCode equal to ErrorParam.NEND.
                            // Other return codes are retried until TRIALNUM runs out.
                            if (returnCode.CompareTo(ErrorParam.NEND) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;//9月2日追加
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;//9月2日追加
                            }
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //↓エラーコードの名称が上記の内容とは、逆になっているにご注意
                if (error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    //Cデータを受けとたものの、末尾が00以外で受信できなかった場合
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }


        //Resetボタン押下時
        public void resetCTCBypass()
        {
            // Restores the word saved by setCTCBypass to the bypass address. There is no read
            // phase, so it depends on c11_18_dat and c11_18_valid already being set.
            bool wait;

            ushort writeFlash = 0;
            ushort targetFlash;
            ushort command = 0x0018;
            const ushort commandZ1 = 0x0070;
          

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                targetFlash = commandZ1;
            }
            else
            {
                targetFlash = command;
            }

            // SetC01
            //==================================================================================

            if (c11_18_valid == false)
            {
                // Nothing is written if no valid value was saved, for example when setCTCBypass
                // never ran or its reply did not parse.
                return;
            }
            // The flag is cleared before the write is tried. A second reset without a new set
            // therefore does nothing, even if this write fails.
            c11_18_valid = false;

            // The saved word is written back unchanged. Example: a saved 0x0010 is written over
            // the 0x0011 that the set wrote.
            writeFlash = c11_18_dat;

            // Cleared so that a reply which never updates the status falls to NOT_RESPONSE instead
            // of reusing an older value.
            rcv_status = -1;

            // Each trial resends the same saved word, because writeFlash is fixed before the loop.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // 40秒のタイムアウトタイマー起動
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                //工程の応答を受け取る処理のメソッドを実行
                wait = setC01(targetFlash, writeFlash);//9月5日追加
                if (wait)
                {
                    while (true)
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                        if (rcv_flag == false)
                        {
                            break;
                        }
                    }

                    // 40秒のタイムアウトタイマー停止（キャンセル）
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();//UD_86で追加
                    }

                    //受信できている場合はその値を取得
                    switch (rcv_status)
                    {
                        // As in the other write phases, status 0 maps to NULL and then CLOSE, and
                        // status 1 with returnCode NEND is the success path.
                        case 0:             // 受信成功
                            error_code = ErrorCode.NULL;//9月2日追加
                            break;
                        case 1:
                            if (returnCode.CompareTo(ErrorParam.NEND) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;//9月2日追加
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;//9月2日追加
                            }
                            break;
                        case 2://タイムアウトは宣言したものの、実行されない場合
                            //受信に失敗
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default://ここに入ることはないとは思うが一応
                            //応答なし
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //↓エラーコードの名称が上記の内容とは、逆になっているにご注意
                if (error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    //Cデータを受けとたものの、末尾が00以外で受信できなかった場合
                    // リトライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //ProMode移行失敗（ネットワーク切断された）
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int retry = 0; retry < CONNECT_TRIALNUM; retry++)
                    {
                        initNetwork(CommandMode.ProMode);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    //APP終了
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

        }


        /// <summary>
        /// Wraps setCTCBypass in the mode changes it needs: compatible mode and the sendN_Comp
        /// protocol before it, CEDIA mode after it.
        /// </summary>
        public void setBypass()
        {
            setToCompatible();              // プロモード移行
            Program.mainCtrl.sendN_Comp();  //Bypassプロトコル移行 COMPATIBLEモード　 by 20150925

            // This call fills c11_18_dat and c11_18_valid, which resetBypass later reads back.
            setCTCBypass();

            // CEDIA mode is restored even when setCTCBypass returned early with process_type set
            // to an error state.
            setToCEDIA();                   // CEDIAモード復帰
        }

        /// <summary>
        /// The counterpart of setBypass. It wraps resetCTCBypass in the same compatible-mode entry
        /// and CEDIA-mode exit.
        /// </summary>
        public void resetBypass()
        {
            setToCompatible();              // プロモード移行
            Program.mainCtrl.sendN_Comp();  //Bypassプロトコル移行 COMPATIBLEモード　 by 20150925

            // Restores the word saved by the last setBypass only if it is still marked valid.
            // Otherwise it returns without sending anything.
            resetCTCBypass();

            setToCEDIA();                   // CEDIAモード復帰
        }


    }
}
