/*
 * Checks and writes projector picture settings over the network by polling receive state shared
 * with other code. checkJPD reads a setting back and compares the reply byte for byte with the
 * expected bytes in jpd_param. checkSSLD reads status data and compares a 16-bit value from it
 * with a number parsed from jpd_param.pmla. setJPD_Gamma sends a command and then a gamma table
 * for DR, DG or DB. Each attempt starts timeout_timer, sends, sleeps while rcv_flag is true, stops
 * the timer and maps rcv_status to an ErrorCode, which then decides whether to retry, reconnect
 * through initNetwork, or stop with process_type set to DO, TOP, RE_BOOT or CLOSE.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Network_Library;
using FileIO_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// データがプロジェクタに書き込まれたかどうかを判定する
        /// </summary>
        /// <param name="cmdType">判定するプロ環パラメータのID</param>
        public bool checkJPD(EnvCmdType cmdType)
        {
            bool status;
            // check holds the result of the latest byte comparison and is only read when the
            // exchange ended with SUCCESS.
            bool check = false;
            byte[] compVal = new byte[2];

            // rcv_status is set to -1 before the first attempt; if nothing replaces it, -1 falls
            // to the default case and counts as NOT_RESPONSE.
            rcv_status = -1;
            // The loop allows TRIALNUM - 1 attempts. A mismatch, GET_ERRORCODE, TIMEOUT or a
            // successful reconnect moves on to the next attempt, and running out of attempts
            // returns false without changing process_type.
            for (int i = 0; i < TRIALNUM - 1; i++)
            {
                // The timer starts before the request so that the wait below falls inside its
                // window; every path through the attempt stops it again if it is still enabled.
                timeout_timer.Start();
                System.Threading.Thread.Sleep(100);
                // X75 projectors are read with the MK5 request and every other projector type with
                // the MK6 request; the reply handling after this point is the same for both.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    status = getPM3_MK5(cmdType);
                }
                else
                {
                    status = getPM3_MK6(cmdType);
                }
                if (status)
                {
                    // The loop body never changes rcv_flag, so the wait ends only when other code
                    // clears the flag; it checks again every SN_NUM milliseconds.
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // Status 0 leads to the data comparison, 1 to GET_ERRORCODE, 2 to TIMEOUT and
                    // 3 to DISCONNECT; any other value, including the initial -1, becomes
                    // NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:
                            // Only the first rcvLength bytes of rcvData belong to the reply, so
                            // they are copied into an array of exactly that length, and a reply of
                            // the wrong length then fails the comparison.
                            byte[] data = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                data[j] = rcvData[j];
                            }
                            // Each command type takes its expected bytes from the jpd_param field
                            // of the same name. DR, DG, DB and any unlisted type give null, and
                            // ArrayEquals returns false for a null second array, so for those
                            // types this method can never return true.
                            switch (cmdType)
                            {
                                case EnvCmdType.PM: compVal = jpd_param.pmpm; break;
                                case EnvCmdType.AN: compVal = jpd_param.pman; break;
                                case EnvCmdType.DI: compVal = jpd_param.pmdi; break;
                                case EnvCmdType.PR: compVal = jpd_param.pmpr; break;
                                case EnvCmdType.CL: compVal = jpd_param.pmcl; break;
                                case EnvCmdType.CC: compVal = jpd_param.pmcc; break;
                                case EnvCmdType.GR: compVal = jpd_param.pmgr; break;
                                case EnvCmdType.GG: compVal = jpd_param.pmgg; break;
                                case EnvCmdType.GB: compVal = jpd_param.pmgb; break;
                                case EnvCmdType.OR: compVal = jpd_param.pmor; break;
                                case EnvCmdType.OG: compVal = jpd_param.pmog; break;
                                case EnvCmdType.OB: compVal = jpd_param.pmob; break;
                                case EnvCmdType.GT: compVal = jpd_param.pmgt; break;
                                case EnvCmdType.FW: compVal = jpd_param.pmfw; break;
                                case EnvCmdType.FR: compVal = jpd_param.pmfr; break;
                                case EnvCmdType.FG: compVal = jpd_param.pmfg; break;
                                case EnvCmdType.FB: compVal = jpd_param.pmfb; break;
                                case EnvCmdType.CN: compVal = jpd_param.pmcn; break;
                                case EnvCmdType.BR: compVal = jpd_param.pmbr; break;
                                case EnvCmdType.CO: compVal = jpd_param.pmco; break;
                                case EnvCmdType.TI: compVal = jpd_param.pmti; break;
                                case EnvCmdType.RN: compVal = jpd_param.pmrn; break;
                                case EnvCmdType.MN: compVal = jpd_param.pmmn; break;
                                case EnvCmdType.GC: compVal = jpd_param.pmgc; break;
                                case EnvCmdType.GF: compVal = jpd_param.pmgf; break;
                                case EnvCmdType.DR: compVal = null; break;
                                case EnvCmdType.DG: compVal = null; break;
                                case EnvCmdType.DB: compVal = null; break;
                                case EnvCmdType.RW: compVal = jpd_param.pmrw; break;
                                case EnvCmdType.RR: compVal = jpd_param.pmrr; break;
                                case EnvCmdType.RG: compVal = jpd_param.pmrg; break;
                                case EnvCmdType.RB: compVal = jpd_param.pmrb; break;
                                case EnvCmdType.KW: compVal = jpd_param.pmkw; break;
                                case EnvCmdType.KR: compVal = jpd_param.pmkr; break;
                                case EnvCmdType.KG: compVal = jpd_param.pmkg; break;
                                case EnvCmdType.KB: compVal = jpd_param.pmkb; break;
                                case EnvCmdType.CB: compVal = jpd_param.pmcb; break;
                                case EnvCmdType.AR: compVal = jpd_param.pmar; break;
                                case EnvCmdType.AO: compVal = jpd_param.pmao; break;
                                case EnvCmdType.AY: compVal = jpd_param.pmay; break;
                                case EnvCmdType.AG: compVal = jpd_param.pmag; break;
                                case EnvCmdType.AC: compVal = jpd_param.pmac; break;
                                case EnvCmdType.AB: compVal = jpd_param.pmab; break;
                                case EnvCmdType.AM: compVal = jpd_param.pmam; break;
                                case EnvCmdType.HR: compVal = jpd_param.pmhr; break;
                                case EnvCmdType.HO: compVal = jpd_param.pmho; break;
                                case EnvCmdType.HY: compVal = jpd_param.pmhy; break;
                                case EnvCmdType.HG: compVal = jpd_param.pmhg; break;
                                case EnvCmdType.HC: compVal = jpd_param.pmhc; break;
                                case EnvCmdType.HB: compVal = jpd_param.pmhb; break;
                                case EnvCmdType.HM: compVal = jpd_param.pmhm; break;
                                case EnvCmdType.SR: compVal = jpd_param.pmsr; break;
                                case EnvCmdType.SO: compVal = jpd_param.pmso; break;
                                case EnvCmdType.SY: compVal = jpd_param.pmsy; break;
                                case EnvCmdType.SG: compVal = jpd_param.pmsg; break;
                                case EnvCmdType.SC: compVal = jpd_param.pmsc; break;
                                case EnvCmdType.SB: compVal = jpd_param.pmsb; break;
                                case EnvCmdType.SM: compVal = jpd_param.pmsm; break;
                                case EnvCmdType.LR: compVal = jpd_param.pmlr; break;
                                case EnvCmdType.LO: compVal = jpd_param.pmlo; break;
                                case EnvCmdType.LY: compVal = jpd_param.pmly; break;
                                case EnvCmdType.LG: compVal = jpd_param.pmlg; break;
                                case EnvCmdType.LC: compVal = jpd_param.pmlc; break;
                                case EnvCmdType.LB: compVal = jpd_param.pmlb; break;
                                case EnvCmdType.LM: compVal = jpd_param.pmlm; break;
                                case EnvCmdType.CM: compVal = jpd_param.pmcm; break;
                                case EnvCmdType.LA: compVal = jpd_param.pmla; break;
                                case EnvCmdType.LP: compVal = jpd_param.pmlp; break;
                                case EnvCmdType.MA: compVal = jpd_param.pmma; break;
                                case EnvCmdType.US: compVal = jpd_param.pmus; break;
                                case EnvCmdType.RP: compVal = jpd_param.pmrp; break;
                                case EnvCmdType.EN: compVal = jpd_param.pmen; break;
                                case EnvCmdType.DY: compVal = jpd_param.pmdy; break;
                                case EnvCmdType.ST: compVal = jpd_param.pmst; break;
                                case EnvCmdType.ME: compVal = jpd_param.pmme; break;
                                case EnvCmdType.GM: compVal = jpd_param.pmgm; break;
                                case EnvCmdType.LL: compVal = jpd_param.pmll; break;
                                case EnvCmdType.TM: compVal = jpd_param.pmtm; break;
                                case EnvCmdType.TL: compVal = jpd_param.pmtl; break;
                                default: compVal = null; break;
                            }
                            // A mismatch still counts as a successful exchange; check stays false,
                            // and the outcome switch below then retries instead of returning.
                            if (ArrayEquals(data, compVal))
                            {
                                check = true;
                            }
                            else
                                check = false;

                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://ネットワーク切断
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
                    {
                        timeout_timer.Stop();
                    }
                    // A failed send stops the timer, because no reply will be awaited for this
                    // attempt.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // A confirmed match returns true with DO. GET_ERRORCODE, TIMEOUT and a mismatch
                // retry, DISCONNECT and NOT_RESPONSE reconnect and then retry, NOT_SETCOMMAND
                // returns false with TOP, and any other code returns false with CLOSE.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        if (check == true)
                        {
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                            return true;
                        }
                        break;
                    case ErrorCode.GET_ERRORCODE:
                        break;
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        // A lost connection reconnects without shutting down first. It makes up to
                        // CONNECT_TRIALNUM tries, waits WAIT_TIME after each, and stops at the
                        // first try that leaves okNetWork true.
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }

                        // If no try restored the network, the method returns false with RE_BOOT
                        // instead of using its remaining attempts.
                        if (!okNetWork)
                        { // 再接続できなかった時
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        // Unlike DISCONNECT, a missing reply first shuts the network down and
                        // waits WAIT_TIME, so the reconnect tries start from a closed connection.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }

                        if (!okNetWork)
                        { // 再接続できなかった時
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                        break;
                    // NOT_SETCOMMAND means the request could not be sent, and the check ends at
                    // once with TOP instead of retrying.
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return false;
                    default:
                        process_type = ProcessType.CLOSE;
                        return false;
                }
            }
            // Reached only when every attempt ended without a match; process_type keeps the value
            // it had before the call.
            return false;
        }

        /// <summary>
        /// Reads status data with getSSSV_MK6 and checks whether the 16-bit value in bytes 6 and 7
        /// of the reply equals the expected number for cmdType; a match returns true with
        /// process_type set to DO.
        /// </summary>
        public bool checkSSLD(EnvCmdType cmdType)
        {
            bool status;

            //変数初期化
            byte[] compVal = null;
            // strNo is the expected value. Only LA has one here, so every other type can match
            // only when both reply bytes are zero.
            int strNo = 0;
            int tempVal = 0;

            //比較する文字列によって分岐
            switch (cmdType)
            {
                // pmla is read as ASCII hexadecimal text: for example, the bytes of "1A" give 26.
                // Convert.ToInt32 with base 16 throws FormatException on text that is not valid
                // hexadecimal, and this happens before any request is sent.
                case EnvCmdType.LA:
                    //比較用文字列を返還(バイト型→数値型)/dataPMはstring型
                    string dataPM = System.Text.Encoding.ASCII.GetString(jpd_param.pmla);
                    //文字を数値に変換（16進数を10進数に変換）
                    strNo = System.Convert.ToInt32(dataPM, 16);
                    break;
                default:
                    strNo = 0;
                    break;
            }

            rcv_status = -1;
            // The same TRIALNUM - 1 attempt limit and reply handling apply as in checkJPD.
            for (int i = 0; i < TRIALNUM - 1; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(100);

                //プロジェクタのSSデータを取得
                status = getSSSV_MK6(); //流用

                if (status)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        case 0:
                            byte[] data = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                data[j] = rcvData[j];
                            }
                            // compVal holds the received reply here, not an expected value, and it
                            // is read only in the SUCCESS branch below.
                            compVal = data;                           
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://ネットワーク切断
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
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Retries, reconnects and exits follow the same rules as in checkJPD; only the
                // success test differs.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        //データをバイト型から数値型へ変換
                        //バイト型配列compVal[]から該当箇所を抜き取り（compVal[6]＝下位、compVal[7]＝上位）
                        tempVal = compVal[6] + (compVal[7] << 8);

                        // A different value is retried like a failed exchange, so true is returned
                        // only if the projector reports the expected number within the allowed
                        // attempts.
                        if (tempVal == strNo)
                        {
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                            return true;
                        }
                        break;
                    case ErrorCode.GET_ERRORCODE:
                        break;
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }

                        if (!okNetWork)
                        { // 再接続できなかった時
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.NORMAL);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }

                        if (!okNetWork)
                        { // 再接続できなかった時
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return false;
                    default:
                        process_type = ProcessType.CLOSE;
                        return false;
                }
            }
            // Every attempt ended without a matching value; false is returned and process_type is
            // left unchanged.
            return false;
        }

        /// <summary>
        /// ２つの配列の要素の値が全て一致するか判別するメソッド
        /// </summary>
        /// <param name="b1">比較する配列１</param>
        /// <param name="b2">比較する配列２</param>
        private bool ArrayEquals(System.Array b1, System.Array b2)
        {
            // A null second array or a difference in length fails at once, so two empty arrays
            // compare as equal. b1 must not be null, because its Length is read without a check.
            if (b2 == null || b1.Length != b2.Length)
            {
                return false;
            }

            for (int i = 0; i < b1.Length; i++)
            {
                // GetValue boxes each element and Equals compares the boxed values, so byte arrays
                // compare by value. For example, {0x01, 0x02} against {0x01, 0x03} fails at index
                // 1.
                if (!b1.GetValue(i).Equals(b2.GetValue(i)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ガンマデータ（DR/DG/DB）をプロジェクタに書き込む
        /// </summary>
        public void setJPD_Gamma(EnvCmdType cmdType)
        {
            // ガンマの場合
            if (cmdType == EnvCmdType.DR || cmdType == EnvCmdType.DG || cmdType == EnvCmdType.DB)
            {
                // Only DR, DG and DB reach this point; any other cmdType returns without sending
                // anything and leaves error_code and process_type untouched.
                rcv_status = -1;

                // This loop allows TRIALNUM attempts, one more than the two checks. It ends either
                // by setting i to TRIALNUM on success or by returning.
                for (int i = 0; i < TRIALNUM; i++)
                {
                    timeout_timer.Start();
                    // The 700 ms pause comes after the timer starts, so it uses up part of the
                    // timeout window before the command is even sent.
                    System.Threading.Thread.Sleep(700);
                    bool result;
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                    {
                        // The write has two stages: this command goes first, and the gamma table
                        // is sent only after the projector answers with ME_RM_COMP.
                        result = setPM3_MK5(cmdType); // コマンドの送信
                    }
                    else
                    {
                        result = setPM3_MK6(cmdType); // コマンドの送信
                    }
                    if (result)
                    {
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag == true);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        switch (rcv_status)
                        {
                            // Status 0 maps to ErrorCode.NULL here, which the outcome switch below
                            // sends to its default case, ending the method with CLOSE.
                            case 0:
                                error_code = ErrorCode.NULL;
                                break;
                            case 1:
                                // Status 1 carries a return code in returnCode. ME_RM_COMP lets
                                // the second stage go ahead; any other code becomes GET_ERRORCODE
                                // and the attempt is retried.
                                if (returnCode.CompareTo(CmdProc.ErrorParam.ME_RM_COMP) == 0)
                                {
                                    // The timer is restarted for the table transfer, which has its
                                    // own wait and its own status mapping.
                                    timeout_timer.Start();

                                    // ガンマデータを送る
                                    byte[] mode1_2;
                                    // DR sends pmdr and DG sends pmdg; DB, the only other type
                                    // that can reach this point, sends pmdb.
                                    if (cmdType == EnvCmdType.DR)
                                        mode1_2 = jpd_param.pmdr;
                                    else if (cmdType == EnvCmdType.DG)
                                        mode1_2 = jpd_param.pmdg;
                                    else
                                        mode1_2 = jpd_param.pmdb;
                                    // The outcome of the transfer is taken only from rcv_status
                                    // and returnCode after the wait below.
                                    setData(mode1_2, 0x200);

                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    } while (rcv_flag == true);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            error_code = ErrorCode.NULL;
                                            break;
                                        case 1:
                                            // Only NORMAL_COMP confirms the write as SUCCESS; any
                                            // other return code becomes GET_ERRORCODE, and the
                                            // next attempt repeats both stages.
                                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL_COMP) == 0)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                                break;
                                            }
                                            error_code = ErrorCode.GET_ERRORCODE;
                                            break;
                                        case 2:
                                            error_code = ErrorCode.TIMEOUT;
                                            break;
                                        case 3://ネットワーク切断
                                            error_code = ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                    // This break leaves the outer case 1, so the GET_ERRORCODE
                                    // assignment below does not overwrite the result of the second
                                    // stage.
                                    break;
                                }
                                error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3://ネットワーク切断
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
                        {
                            timeout_timer.Stop();
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }
                    switch (error_code)
                    {
                        case ErrorCode.SUCCESS:
                            // Setting i to TRIALNUM ends the loop, because this case does not
                            // return; the check after the loop then sees SUCCESS and keeps DO.
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        case ErrorCode.GET_ERRORCODE:
                            break;
                        case ErrorCode.TIMEOUT:
                            break;
                        // Reconnects work as in the checks. After a successful reconnect, the next
                        // attempt starts again from the first-stage command.
                        case ErrorCode.DISCONNECT:
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                initNetwork(CmdProc.CommandMode.NORMAL);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }

                            if (!okNetWork)
                            { // 再接続できなかった時
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        case ErrorCode.NOT_RESPONSE:
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);

                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                initNetwork(CmdProc.CommandMode.NORMAL);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }

                            if (!okNetWork)
                            { // 再接続できなかった時
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                            break;
                        // NOT_SETCOMMAND returns at once with TOP and makes no further attempts.
                        case ErrorCode.NOT_SETCOMMAND:
                            process_type = ProcessType.TOP;
                            return;
                        default:
                            process_type = ProcessType.CLOSE;
                            return;
                    }
                }
                // A write that no attempt completed ends the method with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                }
            }
        }
    }
}
