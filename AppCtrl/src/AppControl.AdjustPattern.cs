/*
 * Reads a projector's adjustment settings into a FileIO.st_parame record one command index at a
 * time, and switches the projector's adjust and SAX test patterns and sets their levels. Each
 * exchange starts timeout_timer, sends one command, polls until rcv_flag is false, and maps
 * rcv_status to an ErrorCode. That code decides whether the reply is kept, the command retried,
 * the network reconnected, or the work abandoned by setting process_type and returning. getJPD
 * uses replies read earlier in a pass to skip later indexes, then on NX models hands over to
 * getJPD_AdjustName. Pattern switching brackets its sends with setToCompatible and setToCEDIA; the
 * level setters switch no mode.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using static Network_Library.CmdProc;
using FileIO_Library;
using Sensor_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Fills jpd_param field by field by sending the command whose EnvCmdType value equals the
        /// loop index j and storing the reply bytes. The last index and several skip rules depend
        /// on PJ_Type. The on* flags are set from replies earlier in the same pass and decide which
        /// later indexes are skipped. On success it leaves process_type at DO. On an unrecoverable
        /// failure it sets RE_BOOT, CLOSE or TOP and returns at once, leaving the remaining indexes
        /// and the adjust-name step undone.
        /// </summary>
        public void getJPD(ref FileIO.st_parame jpd_param)
        {
            {
                // True when the send call reports that the command went out; only then is a reply
                // awaited.
                bool onErea;

                // Jump size for the GT-dependent block: adding it at index 18 moves j to 23, so 18
                // to 22 are not requested.
                byte st = 5;
                // Jump size for the CB-dependent block: adding it at index 36 moves j to 64, so 36
                // to 63 are not requested.
                byte maxBA16YUCOL = 28;
                // On X75 an index-3 jump of this size lands on 7; in both type branches, this size
                // plus 3 lands on 10 when pmcl was never read.
                byte dstAndSrcRGB = 4;
                // Index-3 jump on non-X75 types when pmcl is set and onCL is true: 3 becomes 4.
                byte refWidthSRC1 = 1;

                byte j;
                // The flags below start false on every call and are set only inside the reply
                // switch, so a skip that depends on one can act only after that command's reply
                // arrived earlier in this pass.
                bool onGT = false;
                bool onCB = false;
                bool onCL = false;
                bool onDI = false;
                bool onNULL = false;
                // Set from the GC reply; while true, indexes 23 to 34 are passed over without a
                // send.
                bool on_setKeyRGB = false;
                // x is the first index and mG0Step the last, inclusive; mG0Step is also the
                // divisor for the progress percentage.
                byte x, mG0Step;

                // ZEUS_Z1 and the NX models end at 79, X75 at 70, and every other type at 73.
                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9
                    || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                    x = 0;
                    mG0Step = 79;
                }
                else if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    x = 0;
                    mG0Step = 70;
                }
                else
                {
                    x = 0;
                    mG0Step = 73;
                }
            
                // Each skip below changes j before the send, and the loop's j++ then continues
                // from the changed value, so the checks act as jumps over ranges of indexes rather
                // than as filters on single indexes.
                for (j = x; j <= mG0Step; j++)
                {
                    // Reset once per index, not once per attempt, so a retry after a failed send
                    // still sees the previous attempt's status.
                    rcv_status = -1;
                    // The LOGSTEP index and the one after it are never sent; processing continues
                    // with LOGSTEP + 2, which the later checks may move again.
                    if (j == LOGSTEP)
                        j += 2;

                    // onGT is set only after pmgt has been filled, so this test amounts to onGT
                    // being false; in that case 18 becomes 23 and the GT-dependent range is not
                    // read.
                    if (jpd_param.pmgt == null || !onGT)
                    {
                        if (j == 18)
                        {
                            j += st;
                        }
                    }

                    // This can only see 18 when onGT is true; with Ambient OSD off it then sends
                    // 19 instead. Example: onGT true, atm_flag false, type NX9 gives 18 → 19 here
                    // and 19 → 20 further down.
                    if (!Program.mainCtrl.atm_flag)             //Ambient OSD:OFFの場合は、コマンド送信を飛ばす
                    {
                        if (j == 18)
                        {
                            j++;
                        }
                    }

                    // Skips 76 when the LL reply was never read or it set onNULL. On X75 (last
                    // index 70) and the types ending at 73, the checks on 76 to 78 never trigger.
                    if (jpd_param.pmll == null || onNULL)
                    {
                        if (j == 76)
                        {
                            j++;
                        }
                    }

                    // The two ifs run in order, so with Ambient OSD on both 77 and 78 are passed
                    // over. Example: j = 76 with onNULL true becomes 77 above, then 78 and 79
                    // here, and 79 is sent.
                    if (Program.mainCtrl.atm_flag)              //Ambient OSD:ON
                    {
                        if (j == 77)
                        {
                            j++;
                        }
                        if (j == 78)
                        {
                            j++;
                        }
                    }
                    // && binds tighter than ||, so the body runs unless on_setKeyRGB is true and j
                    // lies in 23 to 34. Those indexes are then skipped whole: no send, no progress
                    // update, and none of the jumps below are applied to them.
                    if (!on_setKeyRGB || j != 23 && j != 24 && j != 25 && j != 26 && j != 27 && j != 28
                        && j != 29 && j != 30 && j != 31 && j != 32 && j != 33 && j != 34)
                    {
                        // On the listed types index 19 is never requested; j moves to 20.
                        if (j == 19)
                        {
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {
                                j++;
                            }
                        }

                        // When the CB reply is missing, or its first byte was '0', indexes 36 to
                        // 63 are skipped and 64 is handled next.
                        if (jpd_param.pmcb == null || onCB)
                        {
                            if (j == 36)
                            {
                                j += maxBA16YUCOL;
                            }
                        }
                        // The index-3 jump differs only in the size used when pmcl holds a value
                        // with onCL true: X75 lands on 7, the others on 4.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                        {
                            if (jpd_param.pmcl == null || onCL)
                            {
                                if (j == 3)
                                {
                                    // Reached when the CL reply exists and set onCL.
                                    if (jpd_param.pmcl != null)
                                    {
                                        j += dstAndSrcRGB;
                                    }
                                    else
                                    {
                                        // pmcl was never read, so 3 to 9 are skipped and 10 is
                                        // handled.
                                        j += (byte)(dstAndSrcRGB + 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (jpd_param.pmcl == null || onCL)
                            {
                                if (j == 3)
                                {
                                    // CL was read and set onCL: only index 3 is skipped, giving 4.
                                    if (jpd_param.pmcl != null)
                                    {
                                        j += refWidthSRC1;
                                    }
                                    else
                                    {
                                        // Same landing on 10 as the X75 branch when pmcl was never
                                        // read.
                                        j += (byte)(dstAndSrcRGB + 3);
                                    }
                                }
                            }
                        }
                        // On NX models, index 65 is skipped when the DI reply is missing or its
                        // first byte was '1' or '2'.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            if (jpd_param.pmdi == null || onDI)
                            {
                                if (j == 65)
                                {
                                    j++;
                                }
                            }
                        }

                        // continue still runs j++, so these indexes are dropped without a send and
                        // without a progress update. Example: on ZEUS_Z1 with CB skipped, 36
                        // becomes 64, this continue drops 64, and the next pass handles 65.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
                        {
                            if (j == 67 ||
                                j == 69 ||
                                j == 71)
                            {
                                continue;
                            }
                            if (j == 64 ||
                                j == 72 ||
                                j == 73)
                            {
                                continue;
                            }
                        }
                        else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9)
                        {
                            // NX9 drops the same odd indexes as ZEUS_Z1 here.
                            if (j == 67 ||
                                j == 69 ||
                                j == 71)
                            {
                                continue;
                            }
                            // Unlike ZEUS_Z1, NX9 sends 64 and 73. It also drops 37, 44, 51 and
                            // 58, which matter only when the CB range 36 to 63 is being read.
                            if (j == 72 ||
                                j == 37 ||
                                j == 44 ||
                                j == 51 ||
                                j == 58)
                            {
                                continue;
                            }
                        }
                        else if (Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            // NX7 and NX5 drop what NX9 drops, plus 73.
                            if (j == 67 ||
                                j == 69 ||
                                j == 71)
                            {
                                continue;
                            }
                            if (j == 72 ||
                                j == 73 ||
                                j == 37 ||
                                j == 44 ||
                                j == 51 ||
                                j == 58)
                            {
                                continue;
                            }
                        }
                        //状態表示の％
                        status_jpdExport = ((int)j * 100) / (int)mG0Step;
                        // The percentage just stored uses integer division: j = 40 with mG0Step =
                        // 79 gives 4000 / 79 = 50. Up to TRIALNUM - 1 attempts are made. If every
                        // attempt ends in GET_ERRORCODE or TIMEOUT, the loop goes on to the next
                        // index and leaves that field as it was.
                        for (int i = 0; i < TRIALNUM - 1; i++)
                        {
                            // The timer starts before the send and is stopped only after the reply
                            // wait or a failed send.
                            timeout_timer.Start();
                            Thread.Sleep(100);
                            // X75 uses getPM3_MK5 for every index; all other types use getPM3_MK6,
                            // except X700, X500, X750 and X550 at index 65.
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)      //MK5機はPM3
                            {
                                onErea = getPM3_MK5((EnvCmdType)j);
                            }
                            else if (j == 65)
                            {
                                // For these four types index 65 is read with getSSSV_MK6, which
                                // takes no index.
                                if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                                    Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                                {
                                    onErea = getSSSV_MK6();
                                }
                                else if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                        Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                {
                                    onErea = getPM3_MK6((EnvCmdType)j);
                                }
                                else
                                {
                                    onErea = getPM3_MK6((EnvCmdType)j);
                                }
                            }
                            else
                            {
                                onErea = getPM3_MK6((EnvCmdType)j);
                            }

                            #region ---send PM command
                            // Only a command that actually went out is waited on; otherwise
                            // NOT_SETCOMMAND ends the whole read.
                            if (onErea)
                            {
                                // Polls every 10 ms and has no bound of its own; it returns only
                                // once rcv_flag is false.
                                do
                                {
                                    Thread.Sleep(10);
                                } while (rcv_flag);

                                if (timeout_timer.Enabled)
                                    timeout_timer.Stop();

                                // In this method status 0 means a reply with data; 1 to 3 and any
                                // other value map to the failure codes below.
                                switch (rcv_status)
                                {
                                    case 0:
                                        // Copies the first rcvLength bytes of rcvData into a new
                                        // array, so the stored field does not change if rcvData is
                                        // written again.
                                        byte[] PM = new byte[rcvLength];

                                        for (int k = 0; k < rcvLength; k++)
                                        {
                                            PM[k] = rcvData[k];
                                        }

                                        // Casting j picks the field to fill; an index with no case
                                        // here is sent and answered but its reply is dropped.
                                        switch ((EnvCmdType)j)
                                        {
                                            case EnvCmdType.PM:
                                                jpd_param.pmpm = PM;
                                                break;
                                            case EnvCmdType.AN:
                                                jpd_param.pman = PM;
                                                break;
                                            case EnvCmdType.DI:
                                                jpd_param.pmdi = PM;
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // On NX models, a DI reply starting with '1' or '2'
                                                    // sets onDI, which makes index 65 skipped if it
                                                    // comes later in the pass.
                                                    if (jpd_param.pmdi[0] == (byte)'1' || jpd_param.pmdi[0] == (byte)'2')
                                                    {
                                                        onDI = true;
                                                    }
                                                }
                                                break;
                                            case EnvCmdType.PR:
                                                jpd_param.pmpr = PM;
                                                break;
                                            case EnvCmdType.CL:
                                                jpd_param.pmcl = PM;
                                                // Normalizes the CL width. ZEUS_Z1 and NX expect two
                                                // bytes and left-pad a single byte with '0' (reply
                                                // "A" becomes "0A"). Other types keep one byte,
                                                // taking the second of a longer reply ("0B" becomes
                                                // "B").
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    if (jpd_param.pmcl.Length < 2)
                                                    {
                                                        // Requires at least one byte in the reply; the
                                                        // padded copy replaces the stored array.
                                                        byte[] zero = new byte[2];
                                                        zero[0] = (byte)'0';
                                                        zero[1] = jpd_param.pmcl[0];
                                                        jpd_param.pmcl = zero;
                                                    }
                                                }
                                                else
                                                {
                                                    // Only the second byte survives; bytes after it are
                                                    // discarded.
                                                    if (jpd_param.pmcl.Length > 1)
                                                    {
                                                        byte[] zero = new byte[1];
                                                        zero[0] = jpd_param.pmcl[1];
                                                        jpd_param.pmcl = zero;
                                                    }
                                                }
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // After padding the value has two bytes. onCL is set
                                                    // for any value other than "0A", "0B", "0C" and
                                                    // "14", and onCL then controls the index-3 jump.
                                                    if ((jpd_param.pmcl[0] != (byte)'0' || jpd_param.pmcl[1] != (byte)'A') &&
                                                        (jpd_param.pmcl[0] != (byte)'0' || jpd_param.pmcl[1] != (byte)'B') &&
                                                        (jpd_param.pmcl[0] != (byte)'0' || jpd_param.pmcl[1] != (byte)'C') &&
                                                        (jpd_param.pmcl[0] != (byte)'1' || jpd_param.pmcl[1] != (byte)'4'))
                                                    {
                                                        onCL = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // On the one-byte types, any value other than 'A',
                                                    // 'B' or 'C' sets onCL.
                                                    if (jpd_param.pmcl[0] != (byte)'A' && jpd_param.pmcl[0] != (byte)'B'
                                                        && jpd_param.pmcl[0] != (byte)'C')
                                                    {
                                                        onCL = true;
                                                    }
                                                }

                                                break;
                                            case EnvCmdType.CC:
                                                jpd_param.pmcc = PM;
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // Same width normalization as CL, with no flag
                                                    // derived from it.
                                                    if (jpd_param.pmcc.Length < 2)
                                                    {
                                                        byte[] zero = new byte[2];
                                                        zero[0] = (byte)'0';
                                                        zero[1] = jpd_param.pmcc[0];
                                                        jpd_param.pmcc = zero;
                                                    }
                                                }
                                                else
                                                {
                                                    if (jpd_param.pmcc.Length > 1)
                                                    {
                                                        byte[] zero = new byte[1];
                                                        zero[0] = jpd_param.pmcc[1];
                                                        jpd_param.pmcc = zero;
                                                    }
                                                }

                                                break;
                                            case EnvCmdType.GR:
                                                jpd_param.pmgr = PM;
                                                break;
                                            case EnvCmdType.GG:
                                                jpd_param.pmgg = PM;
                                                break;
                                            case EnvCmdType.GB:
                                                jpd_param.pmgb = PM;
                                                break;
                                            case EnvCmdType.OR:
                                                jpd_param.pmor = PM;
                                                break;
                                            case EnvCmdType.OG:
                                                jpd_param.pmog = PM;
                                                break;
                                            case EnvCmdType.OB:
                                                jpd_param.pmob = PM;
                                                break;
                                            case EnvCmdType.GT:
                                                jpd_param.pmgt = PM;
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // Same width normalization as CL, so the value test
                                                    // below reads byte 1 on the two-byte types and byte
                                                    // 0 on the others.
                                                    if (jpd_param.pmgt.Length < 2)
                                                    {
                                                        byte[] zero = new byte[2];
                                                        zero[0] = (byte)'0';
                                                        zero[1] = jpd_param.pmgt[0];
                                                        jpd_param.pmgt = zero;
                                                    }
                                                }
                                                else
                                                {
                                                    if (jpd_param.pmgt.Length > 1)
                                                    {
                                                        byte[] zero = new byte[1];
                                                        zero[0] = jpd_param.pmgt[1];
                                                        jpd_param.pmgt = zero;
                                                    }
                                                }
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // A GT value ending in '4', '5' or '6' sets onGT,
                                                    // which lets indexes 18 to 22 be read if 18 is
                                                    // reached later.
                                                    if (jpd_param.pmgt[1] == (byte)'4' || jpd_param.pmgt[1] == (byte)'5' || jpd_param.pmgt[1] == (byte)'6')
                                                    {
                                                        onGT = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (jpd_param.pmgt[0] == (byte)'4' || jpd_param.pmgt[0] == (byte)'5' || jpd_param.pmgt[0] == (byte)'6')
                                                    {
                                                        onGT = true;
                                                    }
                                                }
                                                break;
                                            case EnvCmdType.FW:
                                                jpd_param.pmfw = PM;
                                                break;
                                            case EnvCmdType.FR:
                                                jpd_param.pmfr = PM;
                                                break;
                                            case EnvCmdType.FG:
                                                jpd_param.pmfg = PM;
                                                break;
                                            case EnvCmdType.FB:
                                                jpd_param.pmfb = PM;
                                                break;
                                            case EnvCmdType.CN:
                                                jpd_param.pmcn = PM;
                                                break;
                                            case EnvCmdType.BR:
                                                jpd_param.pmbr = PM;
                                                break;
                                            case EnvCmdType.CO:
                                                jpd_param.pmco = PM;
                                                break;
                                            case EnvCmdType.TI:
                                                jpd_param.pmti = PM;
                                                break;
                                            case EnvCmdType.RN:
                                                jpd_param.pmrn = PM;
                                                break;
                                            case EnvCmdType.MN:
                                                jpd_param.pmmn = PM;
                                                break;
                                            case EnvCmdType.BN:
                                                jpd_param.pmbn = PM;
                                                break;
                                            case EnvCmdType.GC:
                                                jpd_param.pmgc = PM;
                                                // Unlike CL and GT, the GC reply is not normalized:
                                                // the second byte is read as received. A '4', '5' or
                                                // '6' there sets on_setKeyRGB and removes 23 to 34
                                                // from the pass.
                                                if (jpd_param.pmgc[1] == (byte)'4'
                                                    || jpd_param.pmgc[1] == (byte)'5'
                                                    || jpd_param.pmgc[1] == (byte)'6')
                                                {
                                                    on_setKeyRGB = true;
                                                }
                                                break;
                                            case EnvCmdType.GF:
                                                jpd_param.pmgf = PM;
                                                break;
                                            case EnvCmdType.DR:
                                                jpd_param.pmdr = PM;
                                                break;
                                            case EnvCmdType.DG:
                                                jpd_param.pmdg = PM;
                                                break;
                                            case EnvCmdType.DB:
                                                jpd_param.pmdb = PM;
                                                break;
                                            case EnvCmdType.RW:
                                                jpd_param.pmrw = PM;
                                                break;
                                            case EnvCmdType.RR:
                                                jpd_param.pmrr = PM;
                                                break;
                                            case EnvCmdType.RG:
                                                jpd_param.pmrg = PM;
                                                break;
                                            case EnvCmdType.RB:
                                                jpd_param.pmrb = PM;
                                                break;
                                            case EnvCmdType.KW:
                                                jpd_param.pmkw = PM;
                                                break;
                                            case EnvCmdType.KR:
                                                jpd_param.pmkr = PM;
                                                break;
                                            case EnvCmdType.KG:
                                                jpd_param.pmkg = PM;
                                                break;
                                            case EnvCmdType.KB:
                                                jpd_param.pmkb = PM;
                                                break;
                                            case EnvCmdType.CB:
                                                jpd_param.pmcb = PM;
                                                // A CB reply whose first byte is '0' sets onCB,
                                                // which later skips 36 to 63.
                                                if (jpd_param.pmcb[0] == (byte)'0')
                                                {
                                                    onCB = true;
                                                }
                                                break;
                                            case EnvCmdType.AR:
                                                jpd_param.pmar = PM;
                                                break;
                                            case EnvCmdType.AO:
                                                jpd_param.pmao = PM;
                                                break;
                                            case EnvCmdType.AY:
                                                jpd_param.pmay = PM;
                                                break;
                                            case EnvCmdType.AG:
                                                jpd_param.pmag = PM;
                                                break;
                                            case EnvCmdType.AC:
                                                jpd_param.pmac = PM;
                                                break;
                                            case EnvCmdType.AB:
                                                jpd_param.pmab = PM;
                                                break;
                                            case EnvCmdType.AM:
                                                jpd_param.pmam = PM;
                                                break;
                                            case EnvCmdType.HR:
                                                jpd_param.pmhr = PM;
                                                break;
                                            case EnvCmdType.HO:
                                                jpd_param.pmho = PM;
                                                break;
                                            case EnvCmdType.HY:
                                                jpd_param.pmhy = PM;
                                                break;
                                            case EnvCmdType.HG:
                                                jpd_param.pmhg = PM;
                                                break;
                                            case EnvCmdType.HC:
                                                jpd_param.pmhc = PM;
                                                break;
                                            case EnvCmdType.HB:
                                                jpd_param.pmhb = PM;
                                                break;
                                            case EnvCmdType.HM:
                                                jpd_param.pmhm = PM;
                                                break;
                                            case EnvCmdType.SR:
                                                jpd_param.pmsr = PM;
                                                break;
                                            case EnvCmdType.SO:
                                                jpd_param.pmso = PM;
                                                break;
                                            case EnvCmdType.SY:
                                                jpd_param.pmsy = PM;
                                                break;
                                            case EnvCmdType.SG:
                                                jpd_param.pmsg = PM;
                                                break;
                                            case EnvCmdType.SC:
                                                jpd_param.pmsc = PM;
                                                break;
                                            case EnvCmdType.SB:
                                                jpd_param.pmsb = PM;
                                                break;
                                            case EnvCmdType.SM:
                                                jpd_param.pmsm = PM;
                                                break;
                                            case EnvCmdType.LR:
                                                jpd_param.pmlr = PM;
                                                break;
                                            case EnvCmdType.LO:
                                                jpd_param.pmlo = PM;
                                                break;
                                            case EnvCmdType.LY:
                                                jpd_param.pmly = PM;
                                                break;
                                            case EnvCmdType.LG:
                                                jpd_param.pmlg = PM;
                                                break;
                                            case EnvCmdType.LC:
                                                jpd_param.pmlc = PM;
                                                break;
                                            case EnvCmdType.LB:
                                                jpd_param.pmlb = PM;
                                                break;
                                            case EnvCmdType.LM:
                                                jpd_param.pmlm = PM;
                                                break;
                                            case EnvCmdType.CM:
                                                jpd_param.pmcm = PM;
                                                break;
                                            case EnvCmdType.LA:
                                                // On the X700 family, reply bytes 6 and 7 form a
                                                // little-endian 16-bit value stored in the member
                                                // la. The value is saved as its uppercase hex digits
                                                // in ASCII, with no padding.
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                                                {
                                                    //ASCIIでxxxに変換する
                                                    la = PM[6] | (PM[7] << 8);
                                                    // Example: PM[6] = 0x34 and PM[7] = 0x12 give la =
                                                    // 0x1234, stored as the four bytes of "1234"; 0x000F
                                                    // would give the single byte for "F".
                                                    jpd_param.pmla = Encoding.ASCII.GetBytes(la.ToString("X"));
                                                }
                                                else if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // ZEUS_Z1, NX and all remaining types store the LA
                                                    // reply unchanged.
                                                    jpd_param.pmla = PM;
                                                }
                                                else
                                                {
                                                    jpd_param.pmla = PM;
                                                }
                                                break;
                                            case EnvCmdType.LP:
                                                jpd_param.pmlp = PM;
                                                break;
                                            case EnvCmdType.MA:
                                                jpd_param.pmma = PM;
                                                break;
                                            case EnvCmdType.US:
                                                jpd_param.pmus = PM;
                                                break;
                                            case EnvCmdType.RP:
                                                jpd_param.pmrp = PM;
                                                break;
                                            case EnvCmdType.EN:
                                                jpd_param.pmen = PM;
                                                break;
                                            case EnvCmdType.DY:
                                                jpd_param.pmdy = PM;
                                                break;
                                            case EnvCmdType.ST:
                                                jpd_param.pmst = PM;
                                                break;
                                            case EnvCmdType.ME:
                                                jpd_param.pmme = PM;
                                                break;
                                            case EnvCmdType.GM:
                                                jpd_param.pmgm = PM;
                                                break;
                                            case EnvCmdType.LL:
                                                jpd_param.pmll = PM;
                                                if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                                                    Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                                {
                                                    // On NX models an LL reply starting with '1' sets
                                                    // onNULL, which later skips index 76.
                                                    if (jpd_param.pmll[0] == (byte)'1')
                                                    {
                                                        onNULL = true;
                                                    }
                                                }
                                                break;
                                            case EnvCmdType.TM:
                                                jpd_param.pmtm = PM;
                                                break;
                                            case EnvCmdType.TL:
                                                jpd_param.pmtl = PM;
                                                break;
                                            default:
                                                break;
                                        }

                                        // Set only after the reply has been stored, so the check
                                        // below ends the retries for this index.
                                        error_code = ErrorCode.SUCCESS;
                                        break;
                                    case 1:
                                        error_code = ErrorCode.GET_ERRORCODE;
                                        break;
                                    case 2:
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 3:
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                if (timeout_timer.Enabled)
                                    timeout_timer.Stop();
                                error_code = ErrorCode.NOT_SETCOMMAND;
                            }

                            // SUCCESS ends the attempts for this index. GET_ERRORCODE and TIMEOUT
                            // change nothing, so the next attempt runs. The remaining codes either
                            // reconnect and retry, or set process_type and leave getJPD.
                            if (error_code == ErrorCode.SUCCESS)
                            {
                                // Setting i to TRIALNUM puts it past the TRIALNUM - 1 bound, so
                                // the attempt loop ends after this pass.
                                i = TRIALNUM;
                                process_type = ProcessType.DO;
                            }
                            else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                            {

                            }
                            else if (error_code == ErrorCode.DISCONNECT)
                            {
                                // Up to CONNECT_TRIALNUM reconnects in REQ mode, each followed by
                                // WAIT_TIME. The first one that leaves okNetWork true ends the
                                // loop, and the same index is then retried.
                                for (int n = 0; n < CONNECT_TRIALNUM; n++)
                                {
                                    initNetwork(CommandMode.REQ);
                                    Thread.Sleep(WAIT_TIME);
                                    if (okNetWork)
                                    {
                                        break;
                                    }
                                }
                                // Without a link the read is abandoned with RE_BOOT; fields filled
                                // so far stay in jpd_param.
                                if (!okNetWork)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return;
                                }
                            }
                            else if (error_code == ErrorCode.NOT_RESPONSE)
                            {
                                // With no response the link is first shut down and given WAIT_TIME
                                // before the same reconnect loop as for DISCONNECT.
                                shutDownNetwork();
                                Thread.Sleep(WAIT_TIME);
                                for (int n = 0; n < CONNECT_TRIALNUM; n++)
                                {
                                    initNetwork(CommandMode.REQ);
                                    Thread.Sleep(WAIT_TIME);
                                    if (okNetWork)
                                    {
                                        break;
                                    }
                                }
                                if (!okNetWork)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return;
                                }
                            }
                            else if (error_code == ErrorCode.NULL)
                            {
                                // NULL ends the read with CLOSE.
                                process_type = ProcessType.CLOSE;
                                return;
                            }
                            else if (error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                // A command that could not be sent ends the read with TOP, the
                                // only outcome that gives TOP.
                                process_type = ProcessType.TOP;
                                return;
                            }
                            else
                            {
                                // Any other code also ends the read with CLOSE.
                                process_type = ProcessType.CLOSE;
                                return;
                            }
                            #endregion
                        }
                    }
                }
            }

            // Reached only when the index loop ran to its end without an early return.
            if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                //AdjustNameは設定されていると、ここでパラメータ上書きをする
                getJPD_AdjustName();
            }
        }

        /// <summary>
        /// Applies to the picture modes "0C" to "11" only. It asks the projector for that mode's
        /// adjust name and stores the name in pmux when it differs from the mode's default name
        /// bytes. It writes the member jpd_param, which getJPD's parameter of the same name hides,
        /// so the result reaches getJPD's caller only if that member is what was passed by ref.
        /// </summary>
        private void getJPD_AdjustName()
        {
            // Stays empty when pictureMode is null, and the empty string falls to the default
            // case, so the method returns without sending anything.
            string strMode = "";

            #region ---
            if (Program.mainCtrl.adjParam.pictureMode != null)
            {
                strMode = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);
            }

            // Six modes qualify; any other mode string, including a longer or lowercase one,
            // returns at once.
            switch (strMode)
            {
                case "0C":
                case "0D":
                case "0E":
                case "0F":
                case "10":
                case "11":
                    break;
                default:
                    return;
            }
            #endregion

            //OSD対象内のモードから始まるAdjust Nameの読み込み
            #region ---
            int calM = 0;
            // The switch guarantees a hex string the parse accepts, so calM ends as 0 to 5: "0C"
            // gives 0, "0E" gives 2, "11" gives 5.
            if (int.TryParse(strMode, System.Globalization.NumberStyles.AllowHexSpecifier, null, out calM))
                calM -= 0x0C;

            byte[] adjName = new byte[10] { 0x55, 0x73, 0x65, 0x72, 0x31, 0x20, 0x20, 0x20, 0x20, 0x20 };
            // The fifth byte of the default name is offset by the mode number, so each of the six
            // modes compares against its own default.
            adjName[4] += (byte)calM;

            byte[] rcvData;
            // Fills the local rcvData, which hides the member used by getJPD; a null result leaves
            // pmux unchanged.
            getPMAdjustName(calM, out rcvData);
            if (rcvData != null)
            {
                // A reply of any length other than SN_NUM is ignored.
                if (rcvData.Length != SN_NUM)
                    return;

                bool onDiff = false;
                int i;
                // Compares the first SN_NUM bytes with the default name and stops at the first
                // mismatch.
                for (i = 0; i < SN_NUM; i++)
                {
                    if (adjName[i] != rcvData[i])
                    {
                        onDiff = true;
                        break;
                    }
                }
                if (onDiff)
                {
                    // pmux is set only when the name differs from its default; an unchanged
                    // default name leaves pmux as it was.
                    jpd_param.pmux = rcvData;
                }
            }
            #endregion
        }

        #region Member_Method
     
        /// <summary>
        /// Turns the adjust pattern on (param non-zero) or off (0) with setZE0. The send runs in
        /// compatible mode, and CEDIA mode is restored only when the attempt loop ends without an
        /// early return. onDDAdjustPattern records the result of the last accepted switch, and
        /// setAdjustPatternLevel depends on it.
        /// </summary>
        public void setAdjustPattern(byte param)
        {
            // If switching to compatible mode leaves process_type other than DO, nothing is sent
            // and setToCEDIA is not called.
            setToCompatible();
            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();
            // Reset once before all attempts, not per attempt.
            rcv_status = -1;

            // This loop allows TRIALNUM attempts, one more than getJPD's read loop.
            for (int i = 0; i < TRIALNUM; i++)
            {
                bool onErea;

                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // Each attempt waits WAIT_TIME_CMP before sending.
                onErea = setZE0(param);
                if (onErea == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled == true)
                        timeout_timer.Stop();
                    // Here, unlike getJPD, status 1 is the data case and the projector's
                    // returnCode decides success; status 0 maps to NULL, which ends in CLOSE.
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            if (returnCode == 0)
                            {
                                // The flag changes only on success, so a rejected or failed
                                // command keeps the previous pattern state.
                                if (param != 0)
                                    onDDAdjustPattern = true;
                                else
                                    onDDAdjustPattern = false;
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // SUCCESS stops the loop; GET_ERRORCODE and TIMEOUT try again; the other codes
                // reconnect or leave early.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;//<---通信OK
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {

                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Pattern commands reconnect in ADJUST mode, not the REQ mode used by getJPD.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CommandMode.ADJUST);
                        Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CommandMode.ADJUST);
                        Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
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
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Also reached when every attempt ended in GET_ERRORCODE or TIMEOUT, so CEDIA mode is
            // restored even though the pattern did not change.
            setToCEDIA();
        }

        /// <summary>
        /// Sends the red, green and blue levels with setZE1 and the same retry rules as
        /// setAdjustPattern. It neither switches command sets nor changes onDDAdjustPattern.
        /// </summary>
        public void setAdjustPatternLevel(byte red, byte green, byte blue)
        {
            // Does nothing unless the last accepted setAdjustPattern had a non-zero param.
            if (onDDAdjustPattern == false)
                return;

            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                bool onErea;

                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // Sent after waiting WAIT_TIME_CMP, as in setAdjustPattern.
                onErea = setZE1(red, green, blue);
                if (onErea == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled == true)
                        timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            if (returnCode == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Same outcome handling as setAdjustPattern, with ADJUST-mode reconnects.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;//<---通信OK
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {

                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CommandMode.ADJUST);
                        Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CommandMode.ADJUST);
                        Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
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
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// Switches the SAX internal pattern (ZEUS_Z1/NX family) in the manner of setAdjustPattern:
        /// param picks the pattern geometry, on turns it on or off. onSAXPattern follows the
        /// last accepted switch.
        /// </summary>
        public void setSaxPattern(byte param, bool on)
        {
            // Unlike setAdjustPattern, the switch logic here goes through the shared helpers; an
            // early failure again skips setToCEDIA.
            setToCompatible();
            if (process_type != ProcessType.DO)
                return;

            // The order follows setAdjustPattern: compatible mode, sendN_Comp, then the command.
            Program.mainCtrl.sendN_Comp();
            // A false result means process_type is already RE_BOOT, CLOSE or TOP, so CEDIA mode is
            // not restored.
            if (!sendPatternCommand(() => setZLS(param, on)))
                return;
            // A true result can also mean all attempts ended in TIMEOUT or GET_ERRORCODE; the
            // SUCCESS check keeps onSAXPattern unchanged in that case.
            if (error_code == ErrorCode.SUCCESS)
                onSAXPattern = on;
            // Runs on every path that did not return early, whether or not the switch succeeded.
            setToCEDIA();
        }

        /// <summary>
        /// Sets the SAX pattern's red, green and blue levels (0 to 4095). Like
        /// setAdjustPatternLevel it does not switch command sets itself; the caller is in
        /// compatible mode.
        /// </summary>
        public void setSaxPatternLevel(ushort red, ushort green, ushort blue)
        {
            // The result is discarded; process_type and error_code carry the outcome. No flag
            // gates this call, unlike setAdjustPatternLevel with onDDAdjustPattern.
            sendPatternCommand(() => setUAD(red, green, blue));
        }

        /// <summary>
        /// The send-and-wait loop of setAdjustPattern for one pattern command: up to TRIALNUM
        /// attempts, each reply mapped by patternReplyCode and handled by patternRetry. Returns
        /// false when the caller must return at once with process_type set.
        /// </summary>
        private bool sendPatternCommand(Func<bool> send)
        {
            // Reset once for all attempts of this command.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // The delegate does the actual send and returns whether the command went out; only
                // then is the reply waited for.
                if (send())
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled == true)
                        timeout_timer.Stop();
                    // Mapped only after rcv_flag is false and the timer has been stopped.
                    error_code = patternReplyCode();
                }
                else
                {
                    if (timeout_timer.Enabled == true)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // On success patternRetry sets i to TRIALNUM, so the loop's i++ ends it; a false
                // result stops the loop at once.
                if (!patternRetry(ref i))
                    return false;
            }
            // Reached after success, after all TRIALNUM attempts ended in TIMEOUT or
            // GET_ERRORCODE, or after a reconnect on the last attempt; error_code tells which.
            return true;
        }

        /// <summary>
        /// The reply mapping of setAdjustPattern: a return code of 0 (status 1) is success.
        /// </summary>
        private ErrorCode patternReplyCode()
        {
            // Status 0 maps to NULL, which patternRetry turns into CLOSE.
            switch (rcv_status)
            {
                case 0: return ErrorCode.NULL;
                // Status 1 means a reply arrived; only a zero returnCode from the projector counts
                // as success.
                case 1: return (returnCode == 0) ? ErrorCode.SUCCESS : ErrorCode.GET_ERRORCODE;
                case 2: return ErrorCode.TIMEOUT;
                case 3: return ErrorCode.DISCONNECT;
                default: return ErrorCode.NOT_RESPONSE;
            }
        }

        /// <summary>
        /// The retry rules of setAdjustPattern for error_code: success ends the loop with DO,
        /// GET_ERRORCODE and TIMEOUT retry, a lost link reconnects in ADJUST mode. Returns false
        /// when the caller must return at once with process_type set.
        /// </summary>
        private bool patternRetry(ref int i)
        {
            // Sets i through the ref so the caller's for loop stops after this pass.
            if (error_code == ErrorCode.SUCCESS)
            {
                i = TRIALNUM;
                process_type = ProcessType.DO;
                return true;
            }
            if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                return true;
            // Both link failures get the same reconnect loop; only NOT_RESPONSE shuts the network
            // down first.
            if (error_code == ErrorCode.DISCONNECT || error_code == ErrorCode.NOT_RESPONSE)
            {
                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                }
                // Up to CONNECT_TRIALNUM tries, each followed by WAIT_TIME; the first one that
                // leaves okNetWork true ends the loop and the command is retried.
                for (int j = 0; j < CONNECT_TRIALNUM; j++)
                {
                    initNetwork(CommandMode.ADJUST);
                    Thread.Sleep(WAIT_TIME);

                    if (okNetWork)
                        break;
                }
                if (okNetWork)
                    return true;
                // No link after all reconnects: the caller must stop.
                process_type = ProcessType.RE_BOOT;
                return false;
            }
            // NOT_SETCOMMAND gives TOP; NULL and any other code give CLOSE.
            process_type = (error_code == ErrorCode.NOT_SETCOMMAND) ? ProcessType.TOP : ProcessType.CLOSE;
            return false;
        }
    }
}
