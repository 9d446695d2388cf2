/*
 * Reads a stored block from the projector, changes two bytes of it, writes it back and confirms
 * the result, and it also builds the parameter-set and query commands that go over the LAN link.
 * setJPD_SSLD_MK6 reads the block with getSSSV_MK6, patches bytes 6 and 7, sends the write request
 * with setSSLD_MK6 and then the block with setData, and checks each finished write with checkSSLD.
 * Each command builder fills the shared ctrlCmd, hands it to LANCtrl.SendCommand and sets rcv_flag
 * true. If the link is in the wrong command mode, it clears rcv_flag and returns false instead.
 * Callers poll rcv_flag until it drops and then read rcv_status, rcvData and returnCode, so one
 * command is sent and waited on before the next. Failures are retried, repaired through
 * initNetwork and shutDownNetwork, or end the call with a process_type value for the caller.
 */
namespace AppCtrl
{
    using FileIO_Library;
    using Network_Library;
    using static Network_Library.CmdProc;
    using Sensor_Library;
    using System;
    using System.Text;
    using System.Timers;

    public partial class AppControl
    {
        /// <summary>
        /// Reads the stored block (SSSV), writes bytes 6 and 7 with the lamp value for LA or with 0
        /// for any other command type, and sends the block back (SSLD). The outcome is left in
        /// process_type: DO on success, RE_BOOT if reconnecting fails, TOP if the command could not
        /// be sent or no write completed, and CLOSE for any other hard failure. Does nothing for
        /// the X75 projector type.
        /// </summary>
        public void setJPD_SSLD_MK6(EnvCmdType cmdType)
        {
            // The X75 type returns before anything is sent, so process_type and error_code keep
            // whatever earlier calls left in them.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                return;

            int k;
            int j;
            int n;
            int trial;
            bool flag;
            // dest stays null unless a read succeeds, and the check after the read loop uses that
            // to tell whether any block came back.
            byte[] dest = null;
            int num = 0;
            // -1 matches no case of the switches below, so a wait that ends with rcv_status still
            // at -1 is treated as NOT_RESPONSE. It is reset only here, before the first attempt,
            // not before each attempt.
            rcv_status = -1;
            // Runs at most TRIALNUM - 1 read attempts, one fewer than the write loop. For example,
            // with TRIALNUM 3 the block is requested at most twice.
            for (trial = 0; trial < TRIALNUM - 1; trial++)
            {
                // The timer starts before the command goes out and is stopped after the wait only
                // if it is still Enabled, so each attempt leaves it stopped.
                this.timeout_timer.Start();
                // The 100 ms pause comes after the timer has started, so it counts against the
                // timer's period.
                System.Threading.Thread.Sleep(100);
                // A false result skips the wait entirely and is recorded as NOT_SETCOMMAND in the
                // else branch.
                flag = this.getSSSV_MK6();
                if (flag)
                {
                    // Polls in 10 ms steps. The loop has no bound of its own and ends only when
                    // rcv_flag turns false.
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                    } while (rcv_flag);
                    if (this.timeout_timer.Enabled)
                        this.timeout_timer.Stop();
                    // Status 0 is the only outcome that keeps the received data. 1, 2 and 3 map to
                    // GET_ERRORCODE, TIMEOUT and DISCONNECT, and anything else, including the
                    // initial -1, maps to NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:
                            // Copies exactly rcvLength bytes out of rcvData into a new array, so
                            // the edits to bytes 6 and 7 and the later write work on a separate
                            // array from the receive buffer.
                            byte[] copy = new byte[this.rcvLength];
                            for (k = 0; k < this.rcvLength; k++)
                                copy[k] = this.rcvData[k];
                            dest = copy;
                            this.error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:
                            this.error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // A failed send never started a wait, but the timer was already started, so it
                    // is stopped here before NOT_SETCOMMAND is recorded.
                    if (this.timeout_timer.Enabled)
                        this.timeout_timer.Stop();
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Setting trial to TRIALNUM makes the for-increment push it past the limit, which
                // ends the loop with no break.
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    trial = TRIALNUM;
                    this.process_type = ProcessType.DO;
                }
                else if ((this.error_code != ErrorCode.GET_ERRORCODE) && (this.error_code != ErrorCode.TIMEOUT))
                {
                    // GET_ERRORCODE and TIMEOUT skip this block and simply try again on the next
                    // pass. In the read loop, only DISCONNECT, NOT_RESPONSE and NOT_SETCOMMAND
                    // reach here.
                    if (this.error_code == ErrorCode.DISCONNECT)
                    {
                        // Calls initNetwork up to CONNECT_TRIALNUM times, waiting WAIT_TIME after
                        // each call, and stops at the first call that leaves okNetWork true. After
                        // a successful reconnect the outer loop goes on to its next read, which
                        // still counts against TRIALNUM - 1.
                        for (j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            this.initNetwork(0);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (this.okNetWork)
                                break;
                        }
                        // If every reconnect attempt failed, RE_BOOT is set and the method returns
                        // at once, with no further reads and no write.
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (this.error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // Unlike DISCONNECT, a missing reply first tears the link down with
                        // shutDownNetwork and waits WAIT_TIME before the reconnect attempts begin.
                        this.shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (n = 0; n < CONNECT_TRIALNUM; n++)
                        {
                            this.initNetwork(0);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (this.okNetWork)
                                break;
                        }
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else
                    {
                        // Codes not handled above end the method without retrying. NOT_SETCOMMAND
                        // gives TOP, and NULL or any other code gives CLOSE.
                        if (this.error_code == ErrorCode.NULL)
                        {
                            this.process_type = ProcessType.CLOSE;
                            return;
                        }
                        if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            this.process_type = ProcessType.TOP;
                            return;
                        }
                        this.process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }
            // Reached when no read attempt succeeded, for example when every reply was an error
            // code or a timeout, or when a reconnect worked but later reads still failed. In that
            // case the write is never attempted.
            if (dest == null)
            {
                this.process_type = ProcessType.CLOSE;
                return;
            }
            // Only the LA type writes a real value. Every other cmdType clears bytes 6 and 7 to
            // zero.
            if (cmdType == EnvCmdType.LA)
            {
                // pmla holds the value as ASCII hex text, which Convert.ToInt32 with base 16
                // parses. For example, the text "1F4" gives 500.
                string s = Encoding.ASCII.GetString(this.jpd_param.pmla);
                num = Convert.ToInt32(s, 0x10);
            }
            else
                num = 0;
            // Stores the value low byte first in bytes 6 and 7 and drops anything above 16 bits.
            // For example, 500 = 0x01F4 gives dest[6] = 0xF4 and dest[7] = 0x01. dest must hold at
            // least 8 bytes, or these writes throw IndexOutOfRangeException.
            dest[6] = (byte)(num & 0xff);
            dest[7] = (byte)((num & 0xff00) >> 8);
            // Reset again so that the write loop's first wait starts from the unanswered value -1
            // rather than the 0 left by the successful read.
            rcv_status = -1;
            // Runs up to TRIALNUM write attempts, one more than the read loop allowed.
            for (trial = 0; trial < TRIALNUM; trial++)
            {
                this.timeout_timer.Start();
                // Each write attempt pauses 350 ms, after the timer has started, compared with the
                // 100 ms used before each read.
                System.Threading.Thread.Sleep(350);
                // dest is sent by setData further down, and only after the projector answers this
                // request with status 1 and UARMW_RETURN_1.
                flag = this.setSSLD_MK6(dest);
                if (flag)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                    } while (rcv_flag);
                    if (this.timeout_timer.Enabled)
                        this.timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        // In the write phase, status 0 is not success, because success needs
                        // status 1 with the right return code. So 0 becomes NULL, which ends the
                        // method with CLOSE below.
                        case 0:
                            this.error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // On UARMW_RETURN_1, setData sends dest with length 0x180 (384), the
                            // same as the receive_data_length set by setSSLD_MK6. The timer and
                            // the wait are then repeated, and only status 1 with UARMW_RETURN_2 on
                            // this second reply counts as SUCCESS.
                            if (returnCode == ErrorParam.UARMW_RETURN_1)
                            {
                                // Restarts the timer for the data step so that the second wait is
                                // covered the same way as the first.
                                this.timeout_timer.Start();
                                this.setData(dest, 0x180);
                                do
                                {
                                    System.Threading.Thread.Sleep(10);
                                } while (rcv_flag);
                                if (this.timeout_timer.Enabled)
                                    this.timeout_timer.Stop();
                                switch (rcv_status)
                                {
                                    // A status of 0 after the data step is handled as in the
                                    // request step: it becomes NULL and then CLOSE.
                                    case 0:
                                        this.error_code = ErrorCode.NULL;
                                        break;
                                    case 1:
                                        // Any other return code after the data step becomes
                                        // GET_ERRORCODE, which only retries. The next pass resends
                                        // both the request and the whole block.
                                        if (returnCode == ErrorParam.UARMW_RETURN_2)
                                        {
                                            this.error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                            this.error_code = ErrorCode.GET_ERRORCODE;
                                        break;
                                    case 2:
                                        this.error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 3:
                                        // A disconnect during the data step leads to the same
                                        // reconnect as one during the request step, and the next
                                        // pass starts again from setSSLD_MK6.
                                        this.error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:
                                        this.error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                // A status 1 reply whose return code is not UARMW_RETURN_1 is
                                // retried like an error reply, without reconnecting and without
                                // sending the block.
                                this.error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:
                            this.error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (this.timeout_timer.Enabled)
                        this.timeout_timer.Stop();
                    // As in the read phase, a failed setSSLD_MK6 becomes NOT_SETCOMMAND, which
                    // ends the method with TOP further down.
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // A success on the wire is not enough. checkSSLD must also confirm the stored
                // value. If it does not, the loop tries again with no change to process_type,
                // unless checkSSLD lost the link for good (RE_BOOT).
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    flag = this.checkSSLD(cmdType);
                    if (flag)
                    {
                        // Ends the loop the same way as in the read phase. error_code stays
                        // SUCCESS, so the final check leaves DO in place.
                        trial = TRIALNUM;
                        this.process_type = ProcessType.DO;
                    }
                    else if (this.process_type == ProcessType.RE_BOOT)
                    {
                        // checkSSLD can set RE_BOOT itself. Returning here keeps that value, which
                        // later passes could otherwise change.
                        return;
                    }
                }
                else if ((this.error_code != ErrorCode.GET_ERRORCODE) && (this.error_code != ErrorCode.TIMEOUT))
                {
                    // The write phase uses the same recovery as the read phase. DISCONNECT
                    // reconnects, NOT_RESPONSE shuts down first and then reconnects, and a
                    // reconnect that never succeeds returns with RE_BOOT.
                    if (this.error_code == ErrorCode.DISCONNECT)
                    {
                        for (k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            this.initNetwork(0);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (this.okNetWork)
                                break;
                        }
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (this.error_code == ErrorCode.NOT_RESPONSE)
                    {
                        this.shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int i = 0; i < CONNECT_TRIALNUM; i++)
                        {
                            this.initNetwork(0);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (this.okNetWork)
                                break;
                        }
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else
                    {
                        // Here NULL does occur, from a status-0 reply in either step of the write,
                        // and it ends the method with CLOSE. NOT_SETCOMMAND from a failed
                        // setSSLD_MK6 gives TOP.
                        if (this.error_code == ErrorCode.NULL)
                        {
                            this.process_type = ProcessType.CLOSE;
                            return;
                        }
                        if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            this.process_type = ProcessType.TOP;
                            return;
                        }
                        this.process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }
            // A write that no attempt completed ends the method with TOP; process_type still
            // holds the read's DO.
            if (this.error_code != ErrorCode.SUCCESS)
                this.process_type = ProcessType.TOP;
        }

        /// <summary>
        /// Builds a PM set command for one parameter. The first switch picks the CmdParam_PM code
        /// for paramType, the second picks the matching jpd_param value, and the result is placed
        /// in the shared ctrlCmd and sent. A true result means the command was handed to
        /// SendCommand and rcv_flag is set for the caller's wait.
        /// </summary>
        private bool setPM3_MK6(EnvCmdType paramType)
        {
            // CompareTo returning 0 means the current command mode equals CEDIA. Any other mode
            // sends nothing, clears rcv_flag and returns false.
            if (this.LANCtrl.GetCommandMode().CompareTo(this.CEDIA) == 0)
            {
                byte[] buffer;
                // An EnvCmdType with no case here leaves buffer null, and the command is still
                // sent with a null param1.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        buffer = CmdParam_PM.PM;
                        break;
                    case EnvCmdType.AN:
                        buffer = CmdParam_PM.AN;
                        break;
                    case EnvCmdType.DI:
                        buffer = CmdParam_PM.DI;
                        break;
                    case EnvCmdType.PR:
                        buffer = CmdParam_PM.PR;
                        break;
                    case EnvCmdType.CL:
                        buffer = CmdParam_PM.CL;
                        break;
                    case EnvCmdType.CC:
                        buffer = CmdParam_PM.CC;
                        break;
                    case EnvCmdType.GR:
                        buffer = CmdParam_PM.GR;
                        break;
                    case EnvCmdType.GG:
                        buffer = CmdParam_PM.GG;
                        break;
                    case EnvCmdType.GB:
                        buffer = CmdParam_PM.GB;
                        break;
                    case EnvCmdType.OR:
                        buffer = CmdParam_PM.OR;
                        break;
                    case EnvCmdType.OG:
                        buffer = CmdParam_PM.OG;
                        break;
                    case EnvCmdType.OB:
                        buffer = CmdParam_PM.OB;
                        break;
                    case EnvCmdType.GT:
                        buffer = CmdParam_PM.GT;
                        break;
                    case EnvCmdType.FW:
                        buffer = CmdParam_PM.FW;
                        break;
                    case EnvCmdType.FR:
                        buffer = CmdParam_PM.FR;
                        break;
                    case EnvCmdType.FG:
                        buffer = CmdParam_PM.FG;
                        break;
                    case EnvCmdType.FB:
                        buffer = CmdParam_PM.FB;
                        break;
                    case EnvCmdType.CN:
                        buffer = CmdParam_PM.CN;
                        break;
                    case EnvCmdType.BR:
                        buffer = CmdParam_PM.BR;
                        break;
                    case EnvCmdType.CO:
                        buffer = CmdParam_PM.CO;
                        break;
                    case EnvCmdType.TI:
                        buffer = CmdParam_PM.TI;
                        break;
                    case EnvCmdType.RN:
                        buffer = CmdParam_PM.RN;
                        break;
                    case EnvCmdType.MN:
                        buffer = CmdParam_PM.MN;
                        break;
                    case EnvCmdType.GC:
                        buffer = CmdParam_PM.GC;
                        break;
                    case EnvCmdType.DR:
                        buffer = CmdParam_PM.DR;
                        break;
                    case EnvCmdType.DG:
                        buffer = CmdParam_PM.DG;
                        break;
                    case EnvCmdType.DB:
                        buffer = CmdParam_PM.DB;
                        break;
                    case EnvCmdType.RW:
                        buffer = CmdParam_PM.RW;
                        break;
                    case EnvCmdType.RR:
                        buffer = CmdParam_PM.RR;
                        break;
                    case EnvCmdType.RG:
                        buffer = CmdParam_PM.RG;
                        break;
                    case EnvCmdType.RB:
                        buffer = CmdParam_PM.RB;
                        break;
                    case EnvCmdType.KW:
                        buffer = CmdParam_PM.KW;
                        break;
                    case EnvCmdType.KR:
                        buffer = CmdParam_PM.KR;
                        break;
                    case EnvCmdType.KG:
                        buffer = CmdParam_PM.KG;
                        break;
                    case EnvCmdType.KB:
                        buffer = CmdParam_PM.KB;
                        break;
                    case EnvCmdType.CB:
                        buffer = CmdParam_PM.CB;
                        break;
                    case EnvCmdType.AR:
                        buffer = CmdParam_PM.AR;
                        break;
                    case EnvCmdType.AO:
                        buffer = CmdParam_PM.AO;
                        break;
                    case EnvCmdType.AY:
                        buffer = CmdParam_PM.AY;
                        break;
                    case EnvCmdType.AG:
                        buffer = CmdParam_PM.AG;
                        break;
                    case EnvCmdType.AC:
                        buffer = CmdParam_PM.AC;
                        break;
                    case EnvCmdType.AB:
                        buffer = CmdParam_PM.AB;
                        break;
                    case EnvCmdType.AM:
                        buffer = CmdParam_PM.AM;
                        break;
                    case EnvCmdType.HR:
                        buffer = CmdParam_PM.HR;
                        break;
                    case EnvCmdType.HO:
                        buffer = CmdParam_PM.HO;
                        break;
                    case EnvCmdType.HY:
                        buffer = CmdParam_PM.HY;
                        break;
                    case EnvCmdType.HG:
                        buffer = CmdParam_PM.HG;
                        break;
                    case EnvCmdType.HC:
                        buffer = CmdParam_PM.HC;
                        break;
                    case EnvCmdType.HB:
                        buffer = CmdParam_PM.HB;
                        break;
                    case EnvCmdType.HM:
                        buffer = CmdParam_PM.HM;
                        break;
                    case EnvCmdType.SR:
                        buffer = CmdParam_PM.SR;
                        break;
                    case EnvCmdType.SO:
                        buffer = CmdParam_PM.SO;
                        break;
                    case EnvCmdType.SY:
                        buffer = CmdParam_PM.SY;
                        break;
                    case EnvCmdType.SG:
                        buffer = CmdParam_PM.SG;
                        break;
                    case EnvCmdType.SC:
                        buffer = CmdParam_PM.SC;
                        break;
                    case EnvCmdType.SB:
                        buffer = CmdParam_PM.SB;
                        break;
                    case EnvCmdType.SM:
                        buffer = CmdParam_PM.SM;
                        break;
                    case EnvCmdType.LR:
                        buffer = CmdParam_PM.LR;
                        break;
                    case EnvCmdType.LO:
                        buffer = CmdParam_PM.LO;
                        break;
                    case EnvCmdType.LY:
                        buffer = CmdParam_PM.LY;
                        break;
                    case EnvCmdType.LG:
                        buffer = CmdParam_PM.LG;
                        break;
                    case EnvCmdType.LC:
                        buffer = CmdParam_PM.LC;
                        break;
                    case EnvCmdType.LB:
                        buffer = CmdParam_PM.LB;
                        break;
                    case EnvCmdType.LM:
                        buffer = CmdParam_PM.LM;
                        break;
                    case EnvCmdType.CM:
                        buffer = CmdParam_PM.CM;
                        break;
                    case EnvCmdType.LA:
                        buffer = CmdParam_PM.LA;
                        break;
                    case EnvCmdType.LP:
                        buffer = CmdParam_PM.LP;
                        break;
                    case EnvCmdType.MA:
                        buffer = CmdParam_PM.MA;
                        break;
                    case EnvCmdType.US:
                        buffer = CmdParam_PM.US;
                        break;
                    case EnvCmdType.RP:
                        buffer = CmdParam_PM.RP;
                        break;
                    case EnvCmdType.EN:
                        buffer = CmdParam_PM.EN;
                        break;
                    case EnvCmdType.DY:
                        buffer = CmdParam_PM.DY;
                        break;
                    case EnvCmdType.ST:
                        buffer = CmdParam_PM.ST;
                        break;
                    case EnvCmdType.ME:
                        buffer = CmdParam_PM.ME;
                        break;
                    case EnvCmdType.GM:
                        buffer = CmdParam_PM.GM;
                        break;
                    case EnvCmdType.LL:
                        buffer = CmdParam_PM.LL;
                        break;
                    case EnvCmdType.TM:
                        buffer = CmdParam_PM.TM;
                        break;
                    case EnvCmdType.TL:
                        buffer = CmdParam_PM.TL;
                        break;
                    default:
                        buffer = null;
                        break;
                }
                byte[] value;

                // Most types take the jpd_param field with the matching name. CL, CC and GT may
                // reshape their field first, and DR, DG, DB and unlisted types send no value.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        value = jpd_param.pmpm;
                        break;
                    case EnvCmdType.AN:
                        value = jpd_param.pman;
                        break;
                    case EnvCmdType.DI:
                        value = jpd_param.pmdi;
                        break;
                    case EnvCmdType.PR:
                        value = jpd_param.pmpr;
                        break;
                    case EnvCmdType.CL:
                        // The ZEUS_Z1, NX9, NX7 and NX5 types are given a two-byte value, and all
                        // other types one byte. A one-byte value gets 0x30 put in front, so {0x35}
                        // becomes {0x30, 0x35}. pmcl must hold at least one byte here.
                        if ((Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
                        {
                            if (jpd_param.pmcl.Length < 2)
                            {
                                byte[] padded = new byte[2];
                                padded[0] = 0x30;
                                padded[1] = jpd_param.pmcl[0];
                                // The padded array replaces the jpd_param field itself. Later
                                // reads of pmcl therefore see two bytes, and a second call does
                                // not pad it again.
                                jpd_param.pmcl = padded;
                            }
                        }
                        else
                        {
                            // On the other types, a value longer than one byte keeps only its
                            // second byte, so {0x30, 0x35} becomes {0x35}.
                            if (jpd_param.pmcl.Length > 1)
                            {
                                byte[] trimmed = new byte[1];
                                trimmed[0] = jpd_param.pmcl[1];
                                // This also replaces the field itself. A value of three or more
                                // bytes is cut down to its second byte alone.
                                jpd_param.pmcl = trimmed;
                            }
                        }

                        value = jpd_param.pmcl;
                        break;
                    case EnvCmdType.CC:
                        // CC follows the same pad-or-trim rule as CL, applied to pmcc and saved
                        // back into it.
                        if ((Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
                        {
                            if (jpd_param.pmcc.Length < 2)
                            {
                                byte[] padded = new byte[2];
                                padded[0] = 0x30;
                                padded[1] = jpd_param.pmcc[0];
                                jpd_param.pmcc = padded;
                            }
                        }
                        else
                        {
                            if (jpd_param.pmcc.Length > 1)
                            {
                                byte[] trimmed = new byte[1];
                                trimmed[0] = jpd_param.pmcc[1];
                                jpd_param.pmcc = trimmed;
                            }
                        }
                        value = jpd_param.pmcc;
                        break;
                    case EnvCmdType.GR:
                        value = jpd_param.pmgr;
                        break;
                    case EnvCmdType.GG:
                        value = jpd_param.pmgg;
                        break;
                    case EnvCmdType.GB:
                        value = jpd_param.pmgb;
                        break;
                    case EnvCmdType.OR:
                        value = jpd_param.pmor;
                        break;
                    case EnvCmdType.OG:
                        value = jpd_param.pmog;
                        break;
                    case EnvCmdType.OB:
                        value = jpd_param.pmob;
                        break;
                    case EnvCmdType.GT:
                        // GT follows the same pad-or-trim rule as CL, applied to pmgt and saved
                        // back into it.
                        if ((Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1) || (Program.mainCtrl.PJ_Type == ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == ProjectorType.NX7) || (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
                        {
                            if (jpd_param.pmgt.Length < 2)
                            {
                                byte[] padded = new byte[2];
                                padded[0] = 0x30;
                                padded[1] = jpd_param.pmgt[0];
                                jpd_param.pmgt = padded;
                            }
                        }
                        else
                        {
                            if (jpd_param.pmgt.Length > 1)
                            {
                                byte[] trimmed = new byte[1];
                                trimmed[0] = jpd_param.pmgt[1];
                                jpd_param.pmgt = trimmed;
                            }
                        }

                        value = jpd_param.pmgt;
                        break;
                    case EnvCmdType.FW:
                        value = jpd_param.pmfw;
                        break;
                    case EnvCmdType.FR:
                        value = jpd_param.pmfr;
                        break;
                    case EnvCmdType.FG:
                        value = jpd_param.pmfg;
                        break;
                    case EnvCmdType.FB:
                        value = jpd_param.pmfb;
                        break;
                    case EnvCmdType.CN:
                        value = jpd_param.pmcn;
                        break;
                    case EnvCmdType.BR:
                        value = jpd_param.pmbr;
                        break;
                    case EnvCmdType.CO:
                        value = jpd_param.pmco;
                        break;
                    case EnvCmdType.TI:
                        value = jpd_param.pmti;
                        break;
                    case EnvCmdType.RN:
                        value = jpd_param.pmrn;
                        break;
                    case EnvCmdType.MN:
                        value = jpd_param.pmmn;
                        break;
                    case EnvCmdType.GC:
                        value = jpd_param.pmgc;
                        break;
                    case EnvCmdType.DR:
                    case EnvCmdType.DG:
                    case EnvCmdType.DB:
                        // DR, DG and DB send no value. They are the three types given a data step
                        // and a longer timeout below.
                        value = null;
                        break;
                    case EnvCmdType.RW:
                        value = jpd_param.pmrw;
                        break;
                    case EnvCmdType.RR:
                        value = jpd_param.pmrr;
                        break;
                    case EnvCmdType.RG:
                        value = jpd_param.pmrg;
                        break;
                    case EnvCmdType.RB:
                        value = jpd_param.pmrb;
                        break;
                    case EnvCmdType.KW:
                        value = jpd_param.pmkw;
                        break;
                    case EnvCmdType.KR:
                        value = jpd_param.pmkr;
                        break;
                    case EnvCmdType.KG:
                        value = jpd_param.pmkg;
                        break;
                    case EnvCmdType.KB:
                        value = jpd_param.pmkb;
                        break;
                    case EnvCmdType.CB:
                        value = jpd_param.pmcb;
                        break;
                    case EnvCmdType.AR:
                        value = jpd_param.pmar;
                        break;
                    case EnvCmdType.AO:
                        value = jpd_param.pmao;
                        break;
                    case EnvCmdType.AY:
                        value = jpd_param.pmay;
                        break;
                    case EnvCmdType.AG:
                        value = jpd_param.pmag;
                        break;
                    case EnvCmdType.AC:
                        value = jpd_param.pmac;
                        break;
                    case EnvCmdType.AB:
                        value = jpd_param.pmab;
                        break;
                    case EnvCmdType.AM:
                        value = jpd_param.pmam;
                        break;
                    case EnvCmdType.HR:
                        value = jpd_param.pmhr;
                        break;
                    case EnvCmdType.HO:
                        value = jpd_param.pmho;
                        break;
                    case EnvCmdType.HY:
                        value = jpd_param.pmhy;
                        break;
                    case EnvCmdType.HG:
                        value = jpd_param.pmhg;
                        break;
                    case EnvCmdType.HC:
                        value = jpd_param.pmhc;
                        break;
                    case EnvCmdType.HB:
                        value = jpd_param.pmhb;
                        break;
                    case EnvCmdType.HM:
                        value = jpd_param.pmhm;
                        break;
                    case EnvCmdType.SR:
                        value = jpd_param.pmsr;
                        break;
                    case EnvCmdType.SO:
                        value = jpd_param.pmso;
                        break;
                    case EnvCmdType.SY:
                        value = jpd_param.pmsy;
                        break;
                    case EnvCmdType.SG:
                        value = jpd_param.pmsg;
                        break;
                    case EnvCmdType.SC:
                        value = jpd_param.pmsc;
                        break;
                    case EnvCmdType.SB:
                        value = jpd_param.pmsb;
                        break;
                    case EnvCmdType.SM:
                        value = jpd_param.pmsm;
                        break;
                    case EnvCmdType.LR:
                        value = jpd_param.pmlr;
                        break;
                    case EnvCmdType.LO:
                        value = jpd_param.pmlo;
                        break;
                    case EnvCmdType.LY:
                        value = jpd_param.pmly;
                        break;
                    case EnvCmdType.LG:
                        value = jpd_param.pmlg;
                        break;
                    case EnvCmdType.LC:
                        value = jpd_param.pmlc;
                        break;
                    case EnvCmdType.LB:
                        value = jpd_param.pmlb;
                        break;
                    case EnvCmdType.LM:
                        value = jpd_param.pmlm;
                        break;
                    case EnvCmdType.CM:
                        value = jpd_param.pmcm;
                        break;
                    case EnvCmdType.LA:
                        value = jpd_param.pmla;
                        break;
                    case EnvCmdType.LP:
                        value = jpd_param.pmlp;
                        break;
                    case EnvCmdType.MA:
                        value = jpd_param.pmma;
                        break;
                    case EnvCmdType.US:
                        value = jpd_param.pmus;
                        break;
                    case EnvCmdType.RP:
                        value = jpd_param.pmrp;
                        break;
                    case EnvCmdType.EN:
                        value = jpd_param.pmen;
                        break;
                    case EnvCmdType.DY:
                        value = jpd_param.pmdy;
                        break;
                    case EnvCmdType.ST:
                        value = jpd_param.pmst;
                        break;
                    case EnvCmdType.ME:
                        value = jpd_param.pmme;
                        break;
                    case EnvCmdType.GM:
                        value = jpd_param.pmgm;
                        break;
                    case EnvCmdType.LL:
                        value = jpd_param.pmll;
                        break;
                    case EnvCmdType.TM:
                        value = jpd_param.pmtm;
                        break;
                    case EnvCmdType.TL:
                        value = jpd_param.pmtl;
                        break;
                    default:
                        value = null;
                        break;
                }
                // Each send overwrites the shared ctrlCmd. All seven fields used here are assigned
                // every time, so none of them carries over from the previous command.
                this.ctrlCmd.cmd = this.PM;
                this.ctrlCmd.param1 = buffer;
                this.ctrlCmd.param2 = value;
                // b_set is true here and in setSSLD_MK6, and false in getZ50.
                this.ctrlCmd.b_set = true;
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                // Default timing for a plain parameter: no data step, no expected data and
                // MICRO_TIMEOUT.
                this.ctrlCmd.timeout = TimeOutType.MICRO_TIMEOUT;


                // DR, DG and DB instead expect one data transfer of 0x200 (512) bytes and wait
                // with LONG_TIMEOUT.
                if ((paramType == EnvCmdType.DR) || (paramType == EnvCmdType.DG) || (paramType == EnvCmdType.DB))
                {
                    this.ctrlCmd.data_transmit_times = 1;
                    this.ctrlCmd.receive_data_length = 0x200;
                    this.ctrlCmd.timeout = TimeOutType.LONG_TIMEOUT;
                }

                // ParamNum is set to 1 before every send, here and in the other two builders.
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                // rcv_flag becomes true only after SendCommand returns. Callers then poll until it
                // turns false.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Sends SS with LD as its parameter and no value, as a set command. It announces one data
        /// transfer of 0x180 (384) bytes under LONG_TIMEOUT, the length setData later uses for the
        /// block. It works only in CEDIA mode; otherwise it clears rcv_flag and returns false.
        /// </summary>
        private bool setSSLD_MK6(byte[] data)
        {
            if (this.LANCtrl.GetCommandMode().CompareTo(this.CEDIA) == 0)
            {
                this.ctrlCmd.cmd = this.SS;
                this.ctrlCmd.param1 = this.LD;
                this.ctrlCmd.param2 = null;
                this.ctrlCmd.b_set = true;
                this.ctrlCmd.data_transmit_times = 1;
                this.ctrlCmd.receive_data_length = 0x180;
                this.ctrlCmd.timeout = TimeOutType.LONG_TIMEOUT;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Builds a Z50 query with b_set false, no value and MICRO_TIMEOUT, and sends it only in
        /// COMPATIBLE command mode rather than CEDIA. Any other mode clears rcv_flag and returns
        /// false.
        /// </summary>
        private bool getZ50(byte param)
        {
            if (this.LANCtrl.GetCommandMode().CompareTo(this.COMPATIBLE) == 0)
            {
                byte[] buffer;
                // Values 0x00 to 0x16 and 0x1F to 0x22 each pick the field with the same hex name.
                // Values 0x17 to 0x1E and above 0x22 leave buffer null, and the query is still
                // sent.
                switch (param)
                {
                    case 0:
                        buffer = this.param00;
                        break;
                    case 1:
                        buffer = this.param01;
                        break;
                    case 2:
                        buffer = this.param02;
                        break;
                    case 3:
                        buffer = this.param03;
                        break;
                    case 4:
                        buffer = this.param04;
                        break;
                    case 5:
                        buffer = this.param05;
                        break;
                    case 6:
                        buffer = this.param06;
                        break;
                    case 7:
                        buffer = this.param07;
                        break;
                    case 8:
                        buffer = this.param08;
                        break;
                    case 9:
                        buffer = this.param09;
                        break;
                    case 10:
                        buffer = this.param0A;
                        break;
                    case 11:
                        buffer = this.param0B;
                        break;
                    case 12:
                        buffer = this.param0C;
                        break;
                    case 13:
                        buffer = this.param0D;
                        break;
                    case 14:
                        buffer = this.param0E;
                        break;
                    case 15:
                        buffer = this.param0F;
                        break;
                    case 0x10:
                        buffer = this.param10;
                        break;
                    case 0x11:
                        buffer = this.param11;
                        break;
                    case 0x12:
                        buffer = this.param12;
                        break;
                    case 0x13:
                        buffer = this.param13;
                        break;
                    // 20 is 0x14, so this case maps to param14 in line with its hex-written
                    // neighbours.
                    case 20:
                        buffer = this.param14;
                        break;
                    case 0x15:
                        buffer = this.param15;
                        break;
                    case 0x16:
                        buffer = this.param16;
                        break;
                    case 0x1f:
                        buffer = this.param1F;
                        break;
                    case 0x20:
                        buffer = this.param20;
                        break;
                    case 0x21:
                        buffer = this.param21;
                        break;
                    case 0x22:
                        buffer = this.param22;
                        break;
                    default:
                        buffer = null;
                        break;
                }
                this.ctrlCmd.cmd = this.Z50;
                this.ctrlCmd.param1 = buffer;
                this.ctrlCmd.param2 = null;
                this.ctrlCmd.b_set = false;
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = TimeOutType.MICRO_TIMEOUT;
                this.LANCtrl.ParamNum = 1;
                this.LANCtrl.SendCommand(this.ctrlCmd);
                // As in the other builders, a true return with rcv_flag set means a reply is now
                // awaited.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }
    }
}
