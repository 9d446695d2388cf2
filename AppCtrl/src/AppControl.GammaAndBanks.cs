/*
 * Sends gamma and colour tables to the projector link and chooses correction banks from the
 * adjustment settings. setManualGammaData and reloadCMSData share one retry scheme: each send
 * polls the shared static rcv_flag and rcv_status, maps them to error_code, reconnects through
 * initNetwork on link faults, and leaves the outcome in process_type. setJGD feeds
 * setManualGammaData one colour table of jgd_param. The bank methods read lens aperture, lamp
 * power or LD current, and cine filter from Program.mainCtrl.adjParam, dispatch on PJ_Type and
 * store the chosen bank in bankNo_M2. initTargetLUT, initMatrix and calcSensorComp fill or apply
 * fixed numeric tables.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Icon_Library;
using Network_Library;
using Sensor_Library;
using FileIO_Library;
using System.Timers;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Sends a UInt16 table for one target and channel in two steps. setMG0 goes first. Only if
        /// its reply carries SUITABLE, PARAM1_OUTOFRANGE or PARAM2_OUTOFRANGE does the packed table
        /// follow through setData. It makes up to TRIALNUM attempts and returns nothing; callers
        /// read error_code and process_type, which is DO on success. data may hold at most
        /// MG0_DATA_LENGTH / 2 values or packing throws IndexOutOfRangeException.
        /// </summary>
        public void setManualGammaData(System.UInt16 target, System.UInt16 channel, System.UInt16[] data)
        {
            bool ret;
            byte[] tmp, tmplist;
            int i;

            // Reset once, before the loop rather than per attempt; a status still at -1 after a
            // wait falls to the default case and becomes NOT_RESPONSE.
            AppControl.rcv_status = -1;

            // Early exit relies on i being set to TRIALNUM on success; the following ++i then
            // pushes it past the bound.
            for (i = 0; i < TRIALNUM; ++i)
            {
                // The timer is started before the pause and send, and is stopped below only if it
                // is still enabled after the reply wait.
                timeout_timer.Start();
                // The WAIT_TIME_CMP pause comes before every send, the first one included.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // Both arguments are narrowed to a byte, so values above 255 in target or channel
                // keep only their low byte, e.g. 0x0102 becomes 0x02.
                ret = setMG0((System.Byte)target, (System.Byte)channel);

                // A false return means the command was not sent; nothing is awaited and the
                // attempt is recorded as NOT_SETCOMMAND.
                if (ret == true)
                {
                    //受信確認
                    do
                    {
                        // Nothing inside this loop changes rcv_flag, so the calling thread blocks
                        // in 10 ms steps until some other part of the program clears it.
                        System.Threading.Thread.Sleep(10);
                    } while (AppControl.rcv_flag);

                    // Stopped only while still enabled; from here on rcv_status is read as the
                    // final outcome of this exchange.
                    if (this.timeout_timer.Enabled == true)
                        this.timeout_timer.Stop();

                    // Maps the shared status: 0 gives NULL, 1 means a reply came and its
                    // returnCode is checked, 2 gives TIMEOUT, 3 gives DISCONNECT, and any other
                    // value, the initial -1 included, gives NOT_RESPONSE.
                    switch (AppControl.rcv_status)
                    {
                        case 0://NULL
                            this.error_code = ErrorCode.NULL;
                            break;
                        // The first reply counts when returnCode is any of three values, so
                        // out-of-range on either parameter is accepted here, unlike reloadCMSData
                        // which accepts only SUITABLE.
                        case 1://SUCCESS
                            //エラーコードで条件分岐
                            if (this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM1_OUTOFRANGE) == 0 || this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM2_OUTOFRANGE) == 0 ||
                                this.returnCode.CompareTo(CmdProc.ErrorParam.SUITABLE) == 0)
                            {
                                // Restarted for the second exchange, since it was stopped after
                                // the first reply.
                                this.timeout_timer.Start();
                                // A new byte array is zero-filled, so with a short data array the
                                // bytes past 2 × data.Length are sent as zeros.
                                tmplist = new byte[MG0_DATA_LENGTH];
                                //データ送信
                                for(int j=0;j<data.Length;++j)
                                {
                                    // BitConverter yields bytes in machine order; on a
                                    // little-endian host 0x1234 gives tmp[0] = 0x34 and tmp[1] =
                                    // 0x12.
                                    tmp = BitConverter.GetBytes(data[j]);
                                    // Value j occupies bytes 2j and 2j + 1, e.g. data[3] fills
                                    // tmplist[6] and tmplist[7].
                                    tmplist[j*2+0] = tmp[0];
                                    tmplist[j*2+1] = tmp[1];
                                }

                                // The length passed is always MG0_DATA_LENGTH, whatever
                                // data.Length is.
                                setData(tmplist, MG0_DATA_LENGTH);

                                //受信確認
                                do
                                {
                                    // Same blocking wait as for the first step, now for the reply
                                    // to the table data.
                                    System.Threading.Thread.Sleep(10);
                                } while (AppControl.rcv_flag);

                                if (this.timeout_timer.Enabled == true)
                                    this.timeout_timer.Stop();

                                // Second status check with the same mapping; its result overwrites
                                // error_code for the whole attempt.
                                switch (AppControl.rcv_status)
                                {
                                    case 0://NULL
                                        this.error_code = ErrorCode.NULL;
                                        break;
                                    // Any of the three accepted return codes on the data reply
                                    // yields SUCCESS; other codes give GET_ERRORCODE and lead to
                                    // another attempt.
                                    case 1://SUCCESS
                                        //エラーコードで条件分岐
                                        if (this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM1_OUTOFRANGE) == 0 || this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM2_OUTOFRANGE) == 0 ||
                                            this.returnCode.CompareTo(CmdProc.ErrorParam.SUITABLE) == 0)
                                        {
                                            if (this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM1_OUTOFRANGE) == 0)
                                                this.error_code = ErrorCode.SUCCESS;
                                            else
                                                this.error_code = ErrorCode.SUCCESS;


                                        }
                                        else
                                            this.error_code = ErrorCode.GET_ERRORCODE;
                                        break;
                                    case 2://TIMEOUT
                                        this.error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 3://DISCONNECT
                                        this.error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:
                                        this.error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }


                            }
                            else
                                this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://TIMEOUT
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://DISCONNECT
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }


                }
                else
                {
                    // The send failed, so the timer started for this attempt is stopped here, as
                    // no reply wait follows.
                    if (this.timeout_timer.Enabled == true)
                        this.timeout_timer.Stop();
                    // NOT_SETCOMMAND makes the method return TOP below without further attempts.
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Acts on the attempt's outcome. SUCCESS ends the loop with DO, GET_ERRORCODE and
                // TIMEOUT fall through to the next attempt, and link faults try to reconnect.
                // NULL, NOT_SETCOMMAND and other codes return at once.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Setting i to TRIALNUM makes the for condition fail after ++i, so no further
                    // attempt runs.
                    i = this.TRIALNUM;
                    this.process_type = ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE || this.error_code == ErrorCode.TIMEOUT)
                {
                    /*プログラムはスルー*/
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    // Up to CONNECT_TRIALNUM calls to initNetwork, each followed by WAIT_TIME
                    // before okNetWork is checked; the first success stops trying.
                    for (int j = 0; j < this.CONNECT_TRIALNUM; ++j)
                    {
                        this.initNetwork(CmdProc.CommandMode.TCPIP);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork == true)
                            break;
                    }

                    // If no reconnect brought the link up, give up with RE_BOOT; otherwise the
                    // outer loop continues with its next attempt.
                    if (this.okNetWork == false)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }

                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike DISCONNECT, a missing response first tears the link down and waits
                    // WAIT_TIME before any reconnect attempt.
                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int j = 0; j < this.CONNECT_TRIALNUM; ++j)
                    {
                        this.initNetwork(CmdProc.CommandMode.TCPIP);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork == true)
                            break;
                    }

                    // Same give-up rule as for DISCONNECT: RE_BOOT and return when okNetWork
                    // stayed false.
                    if (this.okNetWork == false)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }

                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    // A NULL status ends the method at once with CLOSE, without using the
                    // remaining attempts.
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // The command could not be sent, so control returns with TOP and no retry.
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any other error code also closes immediately.
                    this.process_type = ProcessType.CLOSE;
                    return;
                }

                // Reached only after GET_ERRORCODE, TIMEOUT or a successful reconnect. On the last
                // attempt it sets CLOSE, e.g. with TRIALNUM 3, failures at i = 0 and 1 retry and a
                // failure at i = 2 closes. This holds even when that last failure was followed by
                // a working reconnect.
                if (this.error_code != ErrorCode.SUCCESS)
                {
                    if (i == this.TRIALNUM - 1)
                        this.process_type = ProcessType.CLOSE;
                }
            }
        }
        /// <summary>
        /// Sends one colour table of jgd_param: channel 0 red, 1 green, 2 blue. A null table, or
        /// any other channel value, sends nothing and leaves error_code and process_type as they
        /// were.
        /// </summary>
        public void setJGD(UInt16 target, UInt16 channel)
        {
            switch (channel)
            {
                case 0:

                    // The channel number is passed on unchanged, so setManualGammaData receives 0,
                    // 1 or 2 alongside the matching table.
                    if (this.jgd_param.red != null)
                        this.setManualGammaData(target, channel, this.jgd_param.red);
                    break;

                case 1:

                    if (this.jgd_param.green != null)
                        this.setManualGammaData(target, channel, this.jgd_param.green);
                    break;

                case 2:

                    if (this.jgd_param.blue != null)
                        this.setManualGammaData(target, channel, this.jgd_param.blue);

                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Uses the same retry, status and reconnect scheme as setManualGammaData but with a single
        /// exchange: setMG1 carries no payload, and only SUITABLE counts as success.
        /// </summary>
        public void reloadCMSData()
        {
            bool ret;
            // Reset once before the loop so an untouched status maps to NOT_RESPONSE in the
            // default case.
            rcv_status = -1;

            for (int i = 0; i < TRIALNUM; ++i)
            {
                timeout_timer.Start();
                // Same WAIT_TIME_CMP pause before each send as in setManualGammaData.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // A false return means nothing was sent; it is handled as NOT_SETCOMMAND below and
                // returns TOP.
                ret = setMG1();

                if (ret == true)
                {
                    //受信確認
                    do
                    {
                        // Blocks in 10 ms steps until another part of the program clears rcv_flag.
                        System.Threading.Thread.Sleep(10);
                    } while (AppControl.rcv_flag);

                    if (this.timeout_timer.Enabled == true)
                        this.timeout_timer.Stop();

                    switch (AppControl.rcv_status)
                    {
                        case 0://NULL
                            this.error_code = ErrorCode.NULL;
                            break;
                        // No out-of-range codes are accepted here: only SUITABLE gives SUCCESS;
                        // anything else gives GET_ERRORCODE, which leads to another attempt.
                        case 1://SUCCESS
                            //エラーコードで条件分岐
                            if (this.returnCode.CompareTo(CmdProc.ErrorParam.SUITABLE) == 0)
                            {

                                this.error_code = ErrorCode.SUCCESS;
                            }
                            else
                                this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://TIMEOUT
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://DISCONNECT
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (this.timeout_timer.Enabled == true)
                        this.timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Outcome handling matches setManualGammaData: success ends the loop with DO,
                // error codes and timeouts retry, and link faults reconnect or end in RE_BOOT.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = this.TRIALNUM;
                    this.process_type = ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE || this.error_code == ErrorCode.TIMEOUT)
                {
                    /*プログラムはスルー*/
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    // Up to CONNECT_TRIALNUM reconnects, each followed by WAIT_TIME, stopping at
                    // the first that sets okNetWork.
                    for (int j = 0; j < this.CONNECT_TRIALNUM; ++j)
                    {
                        this.initNetwork(CmdProc.CommandMode.TCPIP);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork == true)
                            break;
                    }

                    if (this.okNetWork == false)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }

                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Missing response: shut the link down and pause WAIT_TIME before the
                    // reconnect attempts.
                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int j = 0; j < this.CONNECT_TRIALNUM; ++j)
                    {
                        this.initNetwork(CmdProc.CommandMode.TCPIP);

                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork == true)
                            break;
                    }

                    if (this.okNetWork == false)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }

                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    // NULL status returns at once with CLOSE.
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // Nothing was sent, so control returns with TOP.
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }

                // A failure on the final attempt (i == TRIALNUM - 1) sets CLOSE before the loop
                // ends.
                if (this.error_code != ErrorCode.SUCCESS)
                {
                    if (i == this.TRIALNUM - 1)
                        this.process_type = ProcessType.CLOSE;
                }
            }
        }

        //###NX generic
        private void initTargetLUT()
        {
            // ZEUS_Z1, NX9, NX7 and NX5 use initTargetLUT_ZEUS; every other projector type fills
            // the table below.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 
                || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                || Program.mainCtrl.PJ_Type == ProjectorType.NX7
                || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                initTargetLUT_ZEUS();
                return;
            }

            // Fills 4096 entries in three segments on a 0x10000 scale. 0..2048 is linear, e.g.
            // 1024 gives 0.015625, and 2049..2110 are 0. From 2111 the table rises by 32 per index
            // from 2048, so 2111 gives 0.03125 and 4095 gives (1984 × 32 + 2048) / 65536 = 1.0.
            for (int i = 0; i < 4096; ++i)
            {
                if (i <= 2048)
                    targetLUT[i] = (double)i / (double)0x10000;
                else if (i < 2111)
                    targetLUT[i] = 0;
                else
                    targetLUT[i] = (((i - 2111) * 32) + 2048) / (double)0x10000;
            }
        }

        /// <summary>
        /// The lower segment divides by 0x40000, a quarter of the generic slope, so 2048 gives
        /// 0.0078125. From 2049 on, the upper formula applies with a negative offset, e.g. 2049
        /// gives (−62 × 32 + 2048) / 65536 = 64 / 65536 and 4095 again gives 1.0.
        /// </summary>
        private void initTargetLUT_ZEUS()
        {
            for (int i = 0; i < 4096; ++i)
            {
                if (i <= 2048)
                    targetLUT[i] = (double)i / (double)0x040000;
                else
                    targetLUT[i] = (((i - 2111) * 32) + 2048) / (double)0x10000;
            }
        }

        /// <summary>
        /// Sets dataM1, dataM2 and dataM2_backup to diagonal 3×3 matrices stored row-major at index
        /// 3 * i + j. dataM1 gets 0x2000 on the diagonal and the other two get 0x1000, with zero
        /// elsewhere. The three dataM0 entries are set to 0x8000.
        /// </summary>
        private void initMatrix()
        {
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 3; ++j)
                {
                    if (i == j)
                    {
                        // Diagonal entries are indices 0, 4 and 8; e.g. row 1 column 2 is index 5
                        // and gets 0.
                        this.dataM1[3 * i + j] = 0x2000;
                        this.dataM2[3 * i + j] = (UInt16)(0x1000);
                        // The backup starts equal to dataM2, so both hold the same diagonal after
                        // this call.
                        this.dataM2_backup[3 * i + j] = (UInt16)(0x1000);
                    }
                    else
                    {
                        this.dataM1[3 * i + j] = 0;
                        this.dataM2[3 * i + j] = 0;
                        this.dataM2_backup[3 * i + j] = 0;
                    }
                }
            }
            for (int i = 0; i < 3; ++i)
                this.dataM0[i] = 0x8000;
        }
        /// <summary>
        /// Multiplies the input vector by coeff_sensor read as a row-major 3×3 matrix. Identity
        /// coefficients (1 at indices 0, 4 and 8) return the input unchanged. Coefficients 2, 0, 0
        /// in the first row give outX = 2 × inX.
        /// </summary>
        private void calcSensorComp(double inX, double inY, double inZ, out double outX, out double outY, out double outZ)
        {
            outX = this.coeff_sensor[0] * inX + this.coeff_sensor[1] * inY + this.coeff_sensor[2] * inZ;
            outY = this.coeff_sensor[3] * inX + this.coeff_sensor[4] * inY + this.coeff_sensor[5] * inZ;
            outZ = this.coeff_sensor[6] * inX + this.coeff_sensor[7] * inY + this.coeff_sensor[8] * inZ;
        }

        /// <summary>
        /// Picks the M2 bank from adjParam, stores it in bankNo_M2 and returns a paired UInt16
        /// code; ZEUS_Z1 and the NX types go to their own variants. Here and in both variants every
        /// bank number comes with 11423 plus that number, e.g. bank 4 with 11427. Every unmatched
        /// case gives bank 255 with 11465.
        /// </summary>
        private UInt16 setM2BankNo()
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
                return setM2BankNo_ZEUS();

            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9
            || Program.mainCtrl.PJ_Type == ProjectorType.NX7
            || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                return setM2BankNo_LEOCI();

            UInt16 ret;

            // The aperture is ASCII text; a null array is treated like text that fails to parse
            // below.
            string lensStr;
            if (Program.mainCtrl.adjParam.lensAperture != null)
                lensStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                lensStr = "";

            short lensValue;
            // HexNumber parsing reads the text as a 16-bit two's-complement value, so "FFF4" gives
            // −12 and "FFFC" gives −4. When parsing fails, lensValue is set to 1, which lands in
            // the fallback bank 255.
            bool lensCheck = short.TryParse(lensStr, System.Globalization.NumberStyles.HexNumber, null, out lensValue);
            if (lensCheck == false)
                lensValue = 1;

            String LD_powerStr;

            // lampPower is compared as exact text "0" or "1"; any other text, or a null array,
            // ends in bank 255.
            if (Program.mainCtrl.adjParam.lampPower != null)
                LD_powerStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                LD_powerStr = "";

            String CineFilterStr;

            // The cine filter must read exactly "00" or "01"; anything else gives bank 255.
            if (Program.mainCtrl.adjParam.cineFilter != null)
                CineFilterStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                CineFilterStr = "";


            // Generic mapping: power "0" with filter "00" gives banks 1–4 and with "01" banks 5–8;
            // power "1" gives 9–12 and 13–16 respectively.
            if (LD_powerStr == "0")
            {
                if (CineFilterStr == "00")
                {
                    // Aperture steps are checked from most negative upward: ≤ −12 takes the
                    // highest bank of the group of four, ≤ −8 the next, ≤ −4 the next, ≤ 0 the
                    // lowest, and a positive value 255. E.g. −10 fails ≤ −12 and matches ≤ −8,
                    // giving bank 3.
                    if (lensValue <= -12)
                    {
                        ret = 11427;
                        this.bankNo_M2 = 4;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11426;
                        this.bankNo_M2 = 3;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11425;
                        this.bankNo_M2 = 2;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11424;
                        this.bankNo_M2 = 1;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (CineFilterStr == "01")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11431;
                        this.bankNo_M2 = 8;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11430;
                        this.bankNo_M2 = 7;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11429;
                        this.bankNo_M2 = 6;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11428;
                        this.bankNo_M2 = 5;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    // An unknown filter under power "0" gives the fallback pair.
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }

            }
            else if (LD_powerStr == "1")
            {
                if (CineFilterStr == "00")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11435;
                        this.bankNo_M2 = 12;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11434;
                        this.bankNo_M2 = 11;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11433;
                        this.bankNo_M2 = 10;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11432;
                        this.bankNo_M2 = 9;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (CineFilterStr == "01")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11439;
                        this.bankNo_M2 = 16;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11438;
                        this.bankNo_M2 = 15;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11437;
                        this.bankNo_M2 = 14;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11436;
                        this.bankNo_M2 = 13;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }
            }
            else
            {
                // lampPower other than "0" or "1" gives the fallback pair regardless of filter and
                // aperture.
                ret = 11465;
                this.bankNo_M2 = 255;
            }

            return ret;
        }

        /// <summary>
        /// ZEUS_Z1 variant. Instead of lampPower text it derives an LD power level 0–3 from
        /// ldCurrent, and it uses the filter as the outer choice, so it spans banks 1–32.
        /// </summary>
        private UInt16 setM2BankNo_ZEUS()
        {
            UInt16 ret;

            string lensStr;
            if (Program.mainCtrl.adjParam.lensAperture != null)
                lensStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                lensStr = "";

            short lensValue;
            // Same aperture parsing and failure value of 1 as in setM2BankNo.
            bool lensCheck = short.TryParse(lensStr, System.Globalization.NumberStyles.HexNumber, null, out lensValue);
            if (lensCheck == false)
                lensValue = 1;

            //LD_Power value convert to internal scale
            var ldValue = Program.mainCtrl.adjParam.ldCurrent;
            int threshold1_75;
            // Each current in amperes is turned by convertLDCurrentValue into an integer threshold
            // that is compared with ldCurrent below.
            convertLDCurrentValue(1.75, out threshold1_75);

            int threshold1_35;
            convertLDCurrentValue(1.35, out threshold1_35);

            int threshold1_05;
            convertLDCurrentValue(1.05, out threshold1_05);

            // Checks run from the smallest threshold up, which presumes the converted thresholds
            // ascend. A value above the 1.75 A threshold keeps level 0. E.g. ldCurrent between the
            // 1.05 A and 1.35 A thresholds gives level 2.
            short LD_power=0;
            if (ldValue <= threshold1_05) 
                LD_power = 3; //1.05A
            else if (ldValue <= threshold1_35) 
                LD_power = 2; //1.35A
            else if (ldValue <= threshold1_75) 
                LD_power = 1; //1.75A

            String CineFilterStr;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                CineFilterStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                CineFilterStr = "";

            // Filter "00" maps level 0 to banks 1–4, 1 to 5–8, 2 to 9–12 and 3 to 13–16. Filter
            // "01" continues with 17–20, 21–24, 25–28 and 29–32.
            if (CineFilterStr == "00")
            {
                if (LD_power == 0)
                {
                    // Same aperture steps as the generic method: ≤ −12 takes the highest bank of
                    // the group, a positive aperture gives 255.
                    if (lensValue <= -12)
                    {
                        ret = 11427;
                        this.bankNo_M2 = 4;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11426;
                        this.bankNo_M2 = 3;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11425;
                        this.bankNo_M2 = 2;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11424;
                        this.bankNo_M2 = 1;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 1)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11431;
                        this.bankNo_M2 = 8;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11430;
                        this.bankNo_M2 = 7;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11429;
                        this.bankNo_M2 = 6;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11428;
                        this.bankNo_M2 = 5;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 2)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11435;
                        this.bankNo_M2 = 12;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11434;
                        this.bankNo_M2 = 11;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11433;
                        this.bankNo_M2 = 10;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11432;
                        this.bankNo_M2 = 9;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 3)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11439;
                        this.bankNo_M2 = 16;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11438;
                        this.bankNo_M2 = 15;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11437;
                        this.bankNo_M2 = 14;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11436;
                        this.bankNo_M2 = 13;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    // Reachable only if LD_power were outside 0–3, which the assignments above
                    // never produce.
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }
            }
            else if (CineFilterStr == "01")
            {
                // Level 0 under filter "01" starts the second half of the bank range at 17.
                if (LD_power == 0)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11443;
                        this.bankNo_M2 = 20;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11442;
                        this.bankNo_M2 = 19;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11441;
                        this.bankNo_M2 = 18;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11440;
                        this.bankNo_M2 = 17;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 1)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11447;
                        this.bankNo_M2 = 24;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11446;
                        this.bankNo_M2 = 23;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11445;
                        this.bankNo_M2 = 22;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11444;
                        this.bankNo_M2 = 21;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 2)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11451;
                        this.bankNo_M2 = 28;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11450;
                        this.bankNo_M2 = 27;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11449;
                        this.bankNo_M2 = 26;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11448;
                        this.bankNo_M2 = 25;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 3)
                {
                    if (lensValue <= -12)
                    {
                        ret = 11455;
                        this.bankNo_M2 = 32;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11454;
                        this.bankNo_M2 = 31;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11453;
                        this.bankNo_M2 = 30;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11452;
                        this.bankNo_M2 = 29;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }
            }
            else
            {
                // A filter other than "00" or "01" gives the fallback pair whatever the current
                // and aperture.
                ret = 11465;
                this.bankNo_M2 = 255;
            }

            return ret;
        }

        /// <summary>
        /// Variant for NX9, NX7 and NX5. It takes the same text inputs as the generic method but
        /// chooses the filter first. Filter "00" with power "0" or "1" gives banks 1–4 or 5–8, and
        /// filter "01" gives 17–20 or 21–24. Banks 9–16 and 25–32 are never chosen here.
        /// </summary>
        private UInt16 setM2BankNo_LEOCI()
        {
            UInt16 ret;

            string lensStr;
            if (Program.mainCtrl.adjParam.lensAperture != null)
                lensStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                lensStr = "";

            short lensValue;
            bool lensCheck = short.TryParse(lensStr, System.Globalization.NumberStyles.HexNumber, null, out lensValue);
            // An unparsable aperture becomes 1 and so gives bank 255.
            if (lensCheck == false)
                lensValue = 1;

            String LD_powerStr;

            if (Program.mainCtrl.adjParam.lampPower != null)
                LD_powerStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                LD_powerStr = "";

            String CineFilterStr;

            if (Program.mainCtrl.adjParam.cineFilter != null)
                CineFilterStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                CineFilterStr = "";

            if (CineFilterStr == "00")
            {
                // lampPower text is compared exactly; "0" selects the lower group of each filter.
                if (LD_powerStr == "0")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11427;
                        this.bankNo_M2 = 4;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11426;
                        this.bankNo_M2 = 3;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11425;
                        this.bankNo_M2 = 2;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11424;
                        this.bankNo_M2 = 1;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_powerStr == "1")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11431;
                        this.bankNo_M2 = 8;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11430;
                        this.bankNo_M2 = 7;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11429;
                        this.bankNo_M2 = 6;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11428;
                        this.bankNo_M2 = 5;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    // Any lampPower other than "0" or "1" under filter "00" gives the fallback
                    // pair.
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }

            }
            else if (CineFilterStr == "01")
            {
                // Filter "01" uses the same bank numbers as ZEUS levels 0 and 1, starting at 17.
                if (LD_powerStr == "0")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11443;
                        this.bankNo_M2 = 20;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11442;
                        this.bankNo_M2 = 19;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11441;
                        this.bankNo_M2 = 18;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11440;
                        this.bankNo_M2 = 17;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_powerStr == "1")
                {
                    if (lensValue <= -12)
                    {
                        ret = 11447;
                        this.bankNo_M2 = 24;
                    }
                    else if (lensValue <= -8)
                    {
                        ret = 11446;
                        this.bankNo_M2 = 23;
                    }
                    else if (lensValue <= -4)
                    {
                        ret = 11445;
                        this.bankNo_M2 = 22;
                    }
                    else if (lensValue <= 0)
                    {
                        ret = 11444;
                        this.bankNo_M2 = 21;
                    }
                    else
                    {
                        ret = 11465;
                        this.bankNo_M2 = 255;
                    }
                }
                else
                {
                    ret = 11465;
                    this.bankNo_M2 = 255;
                }
            }
            else
            {
                // Unknown filter text gives bank 255 and code 11465.
                ret = 11465;
                this.bankNo_M2 = 255;
            }

            return ret;
        }
        /// <summary>
        /// Makes the same bank choice as setM2BankNo but only updates bankNo_M2 and returns no
        /// code; ZEUS_Z1 and the NX types are routed to their own versions. Its mapping matches
        /// setM2BankNo case for case, so both stay in agreement only if a change to one is made to
        /// the other as well.
        /// </summary>
        public void setRegM2BankNo()
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                setRegM2BankNo_ZEUS();
                return;
            }

            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9
            || Program.mainCtrl.PJ_Type == ProjectorType.NX7
            || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setRegM2BankNo_LEOCI();
                return;
            }

            string lensStr;
            if (Program.mainCtrl.adjParam.lensAperture != null)
                lensStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                lensStr = "";

            short lensValue;
            // Same hex parsing as setM2BankNo; failure gives 1 and so bank 255.
            bool lensCheck = short.TryParse(lensStr, System.Globalization.NumberStyles.HexNumber, null, out lensValue);
            if (lensCheck == false)
                lensValue = 1;

            String LD_powerStr;

            if (Program.mainCtrl.adjParam.lampPower != null)
                LD_powerStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                LD_powerStr = "";

            String CineFilterStr;

            if (Program.mainCtrl.adjParam.cineFilter != null)
                CineFilterStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                CineFilterStr = "";

            // Power "0" selects banks 1–8 and power "1" banks 9–16, with the filter choosing the
            // group of four and the aperture the bank within it.
            if (LD_powerStr == "0")
            {
                if (CineFilterStr == "00")
                {
                    // E.g. aperture text "FFF8" parses to −8, fails ≤ −12 and matches ≤ −8, giving
                    // bank 3.
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 4;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 3;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 2;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 1;
                    }
                    else
                    {
                        this.bankNo_M2 = 255;
                    }

                }
                else if (CineFilterStr == "01")
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 8;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 7;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 6;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 5;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else
                {

                    this.bankNo_M2 = 255;
                }

            }
            else if (LD_powerStr == "1")
            {
                if (CineFilterStr == "00")
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 12;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 11;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 10;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 9;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else if (CineFilterStr == "01")
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 16;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 15;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 14;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 13;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else
                {

                    this.bankNo_M2 = 255;
                }
            }
            else
            {

                // lampPower other than "0" or "1" sets 255.
                this.bankNo_M2 = 255;
            }
        }

        /// <summary>
        /// ZEUS_Z1 counterpart of setM2BankNo_ZEUS without the returned code. It recomputes the LD
        /// level from ldCurrent on each call, so bankNo_M2 follows the current value of adjParam.
        /// </summary>
        public void setRegM2BankNo_ZEUS()
        {
            string lensStr;
            if (Program.mainCtrl.adjParam.lensAperture != null)
                lensStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                lensStr = "";

            short lensValue;
            bool lensCheck = short.TryParse(lensStr, System.Globalization.NumberStyles.HexNumber, null, out lensValue);
            if (lensCheck == false)
                lensValue = 1;

            //LD_Power value convert to internal scale
            var ldValue = Program.mainCtrl.adjParam.ldCurrent;
            int threshold1_75;
            // Thresholds come from convertLDCurrentValue exactly as in setM2BankNo_ZEUS, so both
            // methods classify the same ldCurrent alike.
            convertLDCurrentValue(1.75, out threshold1_75);

            int threshold1_35;
            convertLDCurrentValue(1.35, out threshold1_35);

            int threshold1_05;
            convertLDCurrentValue(1.05, out threshold1_05);

            // Level stays 0 when ldCurrent exceeds the 1.75 A threshold.
            short LD_power=0;
            if (ldValue <= threshold1_05) 
                LD_power = 3; //1.05A
            else if (ldValue <= threshold1_35) 
                LD_power = 2; //1.35A
            else if (ldValue <= threshold1_75) 
                LD_power = 1; //1.75A

            string CineFilterStr;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                CineFilterStr = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                CineFilterStr = "";

            // Filter "00" groups levels 0–3 into banks 1–16 in steps of four; filter "01" uses
            // 17–32.
            if (CineFilterStr == "00")
            {
                if (LD_power == 0)
                {
                    // E.g. level 0 with aperture −4 fails ≤ −12 and ≤ −8, matches ≤ −4, and gives
                    // bank 2.
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 4;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 3;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 2;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 1;
                    }
                    else
                    {
                        this.bankNo_M2 = 255;
                    }

                }
                else if (LD_power == 1)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 8;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 7;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 6;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 5;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 2)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 12;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 11;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 10;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 9;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 3)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 16;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 15;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 14;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 13;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else
                {

                    // Only a level outside 0–3 would reach this, which the thresholds above do not
                    // produce.
                    this.bankNo_M2 = 255;
                }
            }
            else if (CineFilterStr == "01")
            {
                // Under filter "01" each level's group is sixteen banks higher than under "00",
                // e.g. level 2 gives 25–28 instead of 9–12.
                if (LD_power == 0)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 20;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 19;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 18;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 17;
                    }
                    else
                    {
                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 1)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 24;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 23;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 22;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 21;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 2)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 28;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 27;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 26;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 25;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else if (LD_power == 3)
                {
                    if (lensValue <= -12)
                    {
                        this.bankNo_M2 = 32;
                    }
                    else if (lensValue <= -8)
                    {
                        this.bankNo_M2 = 31;
                    }
                    else if (lensValue <= -4)
                    {
                        this.bankNo_M2 = 30;
                    }
                    else if (lensValue <= 0)
                    {
                        this.bankNo_M2 = 29;
                    }
                    else
                    {

                        this.bankNo_M2 = 255;
                    }
                }
                else
                {

                    this.bankNo_M2 = 255;
                }
            }
            else
            {

                // Filter text other than "00" or "01" sets 255 regardless of current and aperture.
                this.bankNo_M2 = 255;
            }
        }
    }
}
