/*
 * Runs command-and-reply exchanges with the connected device over the network link and turns each
 * outcome into state fields on AppControl. Every exchange method follows the same path. It calls
 * setToCompatible, starts timeout_timer, sends one command, then sleeps in a loop until rcv_flag
 * clears. It maps rcv_status to an ErrorCode and then either retries, reconnects through
 * initNetwork, or sets process_type to RE_BOOT, TOP or CLOSE. Results go into shared fields such
 * as source_type, adjParam, onReonInternalPattern and enableInput. process_type is the channel
 * callers read afterwards. getInputType fills source_type, and setTestPatternZeus later reads it
 * to choose a pattern, so the order of those calls matters.
 */
using System;
using System.Text;
using System.Threading;
using Network_Library;
using FileIO_Library;
using Sensor_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Queries the current input signal with getZ05 and sorts the two-character reply code into
        /// a SourceType category stored in source_type. On a failed status it also clears
        /// enableInput. Success ends the trial loop early. Retryable errors use up another of the
        /// TRIALNUM trials. Fatal errors set process_type and return at once, without reaching
        /// setToCEDIA.
        /// </summary>
        public void getInputType()
        {
            // If setToCompatible leaves process_type at anything other than DO, the method returns
            // before any command is sent. Whatever state setToCompatible set is left in place.
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // sendN_Comp runs once before the trial loop, not again on each retry.
            Program.mainCtrl.sendN_Comp();
            // rcv_status is reset only here, before the first trial. If nothing updates it during
            // that trial, the default branch of the status switch reports NOT_RESPONSE.
            rcv_status = -1;
            bool flag_Zxx;

            // Each iteration is one trial. A trial ends in success (the loop stops), a retry (the
            // loop continues), or a return with a new process_type. If every trial fails with a
            // retryable error, the loop runs out and error_code keeps the last failure.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // The timer starts before the pause and the send, so its running time covers the
                // whole trial.
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // A false return from getZ05 skips the reply wait entirely and leads to
                // NOT_SETCOMMAND. That code sends the caller to ProcessType.TOP.
                flag_Zxx = getZ05();
                if (flag_Zxx)
                {
                    // The do-while always sleeps SN_NUM ms at least once before checking rcv_flag.
                    // It then keeps polling for as long as the flag stays true. There is no upper
                    // bound here apart from whatever eventually clears rcv_flag.
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    // If the timer is still running once the reply wait ends, it is stopped here
                    // so it does not run on into the next trial.
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    // rcv_status values: 0 means reply data is in rcvData/rcvLength, 1 means an
                    // error code came back, 2 means a timeout, 3 means a disconnect. Any other
                    // value, including the initial -1, counts as no proper reply.
                    switch (rcv_status)
                    {
                        case 0:
                            // Only the first rcvLength bytes of the shared rcvData buffer are
                            // copied. Later bytes from an earlier, longer reply are ignored.
                            byte[] rv = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                rv[j] = rcvData[j];
                            }
                            // Each byte is read as one ASCII character, so a two-byte reply of the
                            // characters '1' and 'C' becomes the string "1C".
                            String str = Encoding.ASCII.GetString(rv, 0, rcvLength);        //バイト配列-文字列変換

                            // Matching is exact and case-sensitive. Lowercase letters, extra
                            // characters such as a trailing terminator, or a code missing from
                            // this list all fall to the default case and give NOSIG. Several codes
                            // share a category; for example, "00", "04" and "A2" all give _2D60Hz.
                            switch (str)
                            {
                                case "00":
                                    source_type = SourceType._2D60Hz;       //480p 60Hz
                                    break;
                                case "02":
                                    source_type = SourceType._2D60Hz;       //576p 50Hz
                                    break;
                                case "04":
                                    source_type = SourceType._2D60Hz;       //720p 60Hz
                                    break;
                                case "05":
                                    source_type = SourceType._2D60Hz;       //720p 50Hz
                                    break;
                                case "06":
                                    source_type = SourceType._2D60Hz;       //1080i 60Hz
                                    break;
                                case "08":
                                    source_type = SourceType._2D60Hz;       //1080i 50Hz
                                    break;
                                case "0A":
                                    source_type = SourceType._2D24Hz;       //1080p 24Hz
                                    break;
                                case "0B":
                                    source_type = SourceType._2D24Hz;       //1080p 25Hz
                                    break;
                                case "10":
                                    source_type = SourceType._2D60Hz;       //1080i 59.94Hz
                                    break;
                                case "11":
                                    source_type = SourceType._2D24Hz;       //1080p 23.97Hz
                                    break;
                                case "12":
                                    source_type = SourceType._2D24Hz;       //1080p 29.97Hz
                                    break;
                                case "1A":
                                    source_type = SourceType._OTHER;        //1080p 60Hz
                                    break;
                                case "1B":
                                    source_type = SourceType._OTHER;        //1080p 50Hz
                                    break;
                                // For "1C", as with "33", "9C" and "B3", the result depends on
                                // flagA. With flagA true, "1C" gives _3D24Hz; with flagA false,
                                // the same code gives _OTHER.
                                case "1C":          //3Dあり
                                    if (flagA)
                                        source_type = SourceType._3D24Hz;   //1080p 23.97Hz(3D対応)
                                    else
                                        source_type = SourceType._OTHER;    //1080p 23.97Hz(3D非対応)
                                    break;
                                case "1D":
                                    source_type = SourceType._OTHER;        //1080p 29.97Hz
                                    break;
                                case "1E":
                                    source_type = SourceType._OTHER;        //1080p 30Hz
                                    break;
                                case "20":
                                    source_type = SourceType._2D60Hz;       //480p 59.94Hz
                                    break;
                                case "21":
                                    source_type = SourceType._2D60Hz;       //ED525p 59.94Hz
                                    break;
                                case "22":
                                    source_type = SourceType._2D60Hz;       //1440x480i(480i) 59.94Hz
                                    break;
                                case "23":
                                    source_type = SourceType._2D60Hz;       //ED525i 59.94Hz
                                    break;
                                case "24":
                                    source_type = SourceType._2D60Hz;       //2880x480i(480i) 59.94Hz
                                    break;
                                case "25":
                                    source_type = SourceType._2D60Hz;       //1440x480p(480p) 59.94Hz
                                    break;
                                case "27":
                                    source_type = SourceType._2D60Hz;       //1440x576i(576i) 50Hz
                                    break;
                                case "28":
                                    source_type = SourceType._2D60Hz;       //SDTV625i 50Hz
                                    break;
                                case "29":
                                    source_type = SourceType._2D60Hz;       //2880x576i(576i) 50Hz
                                    break;
                                case "2A":
                                    source_type = SourceType._2D60Hz;       //1440x576p(576p) 50Hz
                                    break;
                                case "2B":
                                    source_type = SourceType._2D60Hz;       //740x480i(480i) 59.94Hz
                                    break;
                                case "2C":
                                    source_type = SourceType._2D60Hz;       //1440x576i(576i) 50Hz
                                    break;
                                case "30":
                                    source_type = SourceType._OTHER;        //2880x480p(480p) 59.94Hz
                                    break;
                                case "31":
                                    source_type = SourceType._OTHER;        //2880x576p(576p) 50Hz
                                    break;
                                case "32":
                                    source_type = SourceType._OTHER;        //29781857 1080p4:2:2 10bit 50p
                                    break;
                                // "33" and "B3" use the same flagA rule as "1C", but pick the 60
                                // Hz 3D category (_3D60Hz) instead of _3D24Hz.
                                case "33":              //3Dあり
                                    if (flagA)
                                        source_type = SourceType._3D60Hz;   //720p 60Hz(3D対応)
                                    else
                                        source_type = SourceType._OTHER;    //720p 60Hz(3D非対応)
                                    break;
                                case "34":
                                    source_type = SourceType._OTHER;        //2048x1080p(24Hz DCI) 10bit(I/F:3G-SDI) 23.97Hz
                                    break;
                                case "35":
                                    source_type = SourceType._OTHER;        //2048x1080p(24Hz DCI) 10bit(I/F:3G-SDI) 24.00Hz
                                    break;
                                case "36":
                                    source_type = SourceType._OTHER;        //2048x1080i(30Hz DCI) 10bit(I/F:3G-SDI) 29.97Hz
                                    break;
                                case "40":
                                    source_type = SourceType._OTHER;        //29912169 1080p4:2:2 10bit 50PsF
                                    break;
                                case "41":
                                    source_type = SourceType._OTHER;        //simul27H7-15_simul29781810 1080p4:2:2 10bit 59.9P
                                    break;
                                case "42":
                                    source_type = SourceType._OTHER;        //simul27I7-15_simul29781834 1080p4:2:2 10bit 50P
                                    break;
                                case "50":
                                    source_type = SourceType._2D4K24Hz;     //3840x2160p(24Hz QFHD) 10bit(I/F:Single Link-SDI) 23.97Hz
                                    break;
                                case "51":
                                    source_type = SourceType._2D4K24Hz;     //3840x2160p(24Hz QFHD) 10bit(I/F:Single Link-SDI) 24.00Hz
                                    break;
                                case "52":
                                    source_type = SourceType._2D4K60Hz;     //3840x2160p(30Hz QFHD) 10bit(I/F:Single Link-SDI) 29.97Hz
                                    break;
                                case "53":
                                    source_type = SourceType._2D4K24Hz;     //4096x2160p(24Hz DCI 4K) 10bit(I/F:Single Link-SDI) 23.97Hz
                                    break;
                                case "54":
                                    source_type = SourceType._2D4K60Hz;     //4096x2160p(30Hz DCI 4K) 10bit(I/F:Single Link-SDI) 29.97Hz
                                    break;
                                case "55":
                                    source_type = SourceType._2D4K24Hz;     //4096x2160p(24Hz DCI 4K) 10bit(I/F:Single Link-SDI) 24.00Hz
                                    break;
                                case "56":
                                    source_type = SourceType._2D4K24Hz;     //3840x2160p(24Hz QFHD) 10bit(I/F:2Sample Interleave) 23.97Hz
                                    break;
                                case "57":
                                    source_type = SourceType._2D4K60Hz;     //3840x2160p(30Hz QFHD) 10bit(I/F:2Sample Interleave) 29.97Hz
                                    break;
                                case "58":
                                    source_type = SourceType._2D4K24Hz;     //4096x2160p(24Hz DCI 4K) 10bit(I/F:2Sample Interleave) 23.97Hz
                                    break;
                                case "59":
                                    source_type = SourceType._2D4K60Hz;     //4096x2160p(30Hz DCI 4K) 10bit(I/F:2Sample Interleave) 29.97Hz
                                    break;
                                case "5A":
                                    source_type = SourceType._2D4K24Hz;     //4096x2160p(24Hz DCI 4K) 10bit(I/F:2Sample Interleave) 24.00Hz
                                    break;
                                case "5B":
                                    source_type = SourceType._2D4K60Hz;     //3840x2160p(30Hz QFHD) 10bit(I/F:2Sample Interleave) 29.97Hz 
                                    break;
                                case "5C":
                                    source_type = SourceType._2D24Hz;       //1080p 23.97Hz(I/F:2Sample Interleave)
                                    break;
                                case "5D":
                                    source_type = SourceType._2D60Hz;       //1080p 59.94Hz(I/F:2Sample Interleave)
                                    break;
                                case "60":
                                    source_type = SourceType._2D24Hz;       //1080p 24Hz
                                    break;
                                case "61":
                                    source_type = SourceType._2D24Hz;       //1080p 23.97Hz
                                    break;
                                case "62":
                                    source_type = SourceType._2D60Hz;       //1080p 60.00Hz
                                    break;
                                case "63":
                                    source_type = SourceType._2D24Hz;       //1080p 24.00Hz
                                    break;
                                case "64":
                                    source_type = SourceType._2D60Hz;       //1080p 60.00Hz
                                    break;
                                case "80":
                                    source_type = SourceType._2D60Hz;       //1024x768p 60Hz
                                    break;
                                case "82":
                                    source_type = SourceType._2D60Hz;       //1280x1024p 60Hz
                                    break;
                                case "84":
                                    source_type = SourceType._2D60Hz;       //1680x1050p 60Hz
                                    break;
                                case "85":
                                    source_type = SourceType._2D60Hz;       //1920x1080p 60Hz
                                    break;
                                case "86":
                                    source_type = SourceType._2D60Hz;       //1920x1080p 60Hz
                                    break;
                                case "88":
                                    source_type = SourceType._2D60Hz;       //1920xx120p 60Hz
                                    break;
                                case "8A":
                                    source_type = SourceType._2D24Hz;       //24P 23.97Hz
                                    break;
                                case "8B":
                                    source_type = SourceType._2D24Hz;       //24P25 24.00Hz
                                    break;
                                case "90":
                                    source_type = SourceType._2D60Hz;       //525_30.00Hz
                                    break;
                                case "91":
                                    source_type = SourceType._2D24Hz;       //1080PsF24 23.97Hz
                                    break;
                                case "92":
                                    source_type = SourceType._2D24Hz;       //1080PsF24 24.00Hz
                                    break;
                                case "9A":
                                    source_type = SourceType._OTHER;        //1080PsF29 29.97Hz
                                    break;
                                case "9B":
                                    source_type = SourceType._OTHER;        //1080PsF29 30.00Hz
                                    break;
                                // "9C" follows the same rule as "1C": _3D24Hz when flagA is true,
                                // _OTHER otherwise.
                                case "9C":      //3Dあり
                                    if (flagA)
                                        source_type = SourceType._3D24Hz;   //1080psf24 23.97Hz(3D対応)                                     
                                    else
                                        source_type = SourceType._OTHER;    //1080psf24 23.97Hz(3D非対応)
                                    
                                    break;
                                case "9D":
                                    source_type = SourceType._OTHER;        //1080p30 29.97Hz
                                    break;
                                case "9E":
                                    source_type = SourceType._OTHER;        //1080p30 30.00Hz
                                    break;
                                case "A0":
                                    source_type = SourceType._2D60Hz;       //480p 59.94Hz
                                    break;
                                case "A1":
                                    source_type = SourceType._2D60Hz;       //525p 60.00Hz
                                    break;
                                case "A2":
                                    source_type = SourceType._2D60Hz;       //480i 59.94Hz
                                    break;
                                case "A3":
                                    source_type = SourceType._2D60Hz;       //525i 60.00Hz
                                    break;
                                case "A4":
                                    source_type = SourceType._2D60Hz;       //480p 59.94Hz
                                    break;
                                case "A5":
                                    source_type = SourceType._2D60Hz;       //480i 59.94Hz
                                    break;
                                case "A7":
                                    source_type = SourceType._2D60Hz;       //480i 59.94Hz
                                    break;
                                case "A8":
                                    source_type = SourceType._2D60Hz;       //480i 59.94Hz
                                    break;
                                case "B0":
                                    source_type = SourceType._OTHER;        //480p 59.94Hz
                                    break;
                                case "B1":
                                    source_type = SourceType._OTHER;        //525p 60.00Hz
                                    break;
                                case "B2":
                                    source_type = SourceType._OTHER;        //480i 59.94Hz
                                    break;
                                case "B3":      //3Dあり
                                    if (flagA)
                                        source_type = SourceType._3D60Hz;   //720p 60Hz(3D対応)
                                    else
                                        source_type = SourceType._OTHER;    //720p 60Hz(3D非対応)

                                    break;
                                case "B4":
                                    source_type = SourceType._OTHER;        //!1010 12bit50p
                                    break;
                                case "B5":
                                    source_type = SourceType._OTHER;        //1035i60
                                    break;
                                case "B6":
                                    source_type = SourceType._OTHER;        //720p 59.94Hz
                                    break;
                                case "C0":
                                    source_type = SourceType._OTHER;        //29912180 720p4:2:2 10bit 50p
                                    break;
                                case "C1":
                                    source_type = SourceType._OTHER;        //simul27I7-2.5A_simul29912172 720p4:2:2 10bit 59.94p
                                    break;
                                case "C2":
                                    source_type = SourceType._OTHER;        //simul27H7-2.5_simul29912203 720p4:2:2 10bit 29.97P
                                    break;
                                case "F0":
                                    // "F0" gives _2D60Hz for every projector type. Compare "FF"
                                    // below, which depends on the type.
                                    source_type = SourceType._2D60Hz;      //EDID Reread complete
                                    break;
                                case "FE":
                                    // "FE" gives NOSIG, the same category the default case uses
                                    // for unknown codes.
                                    source_type = SourceType.NOSIG;         //No Signal
                                    break;
                                case "FF":
                                    // "FF" is read two ways. ZEUS_Z1, NX9, NX7 and NX5 treat it
                                    // like "F0" and get _2D60Hz. Every other PJ_Type gets NOSIG.
                                    if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                    {
                                        source_type = SourceType._2D60Hz;      //EDID Reread complete
                                    }
                                    else
                                    {
                                        source_type = SourceType.NOSIG;         //No Signal
                                    }
                                    break;
                                default:
                                    // Any unlisted code lands here. It is still treated as a good
                                    // exchange, because error_code is set to SUCCESS after the
                                    // switch.
                                    source_type = SourceType.NOSIG;
                                    break;
                            }
                            // SUCCESS follows every reply that carried data, including NOSIG
                            // results, so "no signal" still ends the trial loop as a successful
                            // exchange.
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:                                 //Get ErrorCode
                            // enableInput is only ever set false in this method, once for each
                            // failed status; a successful reply leaves it unchanged.
                            enableInput = false;
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:                                 //Timeout
                            enableInput = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:                                 //Disconnect
                            enableInput = false;
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        // This branch also covers rcv_status still being -1, meaning no handler
                        // reported a result for the trial.
                        default:                                //その他(正常に受信完了できていない)
                            enableInput = false;
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // The send was refused, so the timer started for this trial is stopped before
                    // recording NOT_SETCOMMAND.
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Assigning TRIALNUM makes the loop condition fail after the increment, so no
                // further trials run. process_type is restored to DO.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // An error-code reply or a timeout does nothing here, so the loop moves to its
                    // next trial. That trial sends the same command again after a fresh
                    // WAIT_TIME_CMP pause.
                    ;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // After a disconnect, initNetwork in SERVER mode is tried up to
                    // CONNECT_TRIALNUM times, with WAIT_TIME after each try, stopping at the first
                    // try that leaves okNetWork true. A recovered link still uses up the current
                    // trial.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
                        {
                            break;
                        }
                    }
                    // If no reconnect attempt succeeded, the method gives up with RE_BOOT and
                    // skips setToCEDIA.
                    if (okNetWork != true)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike the disconnect case, the network is shut down and given WAIT_TIME
                    // before the reconnect attempts. The rest of the recovery, including the
                    // RE_BOOT fallback, is the same.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                    // ErrorCode.NULL sends the caller to CLOSE. Any error code not named above
                    // does the same in the final else branch.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A command that could not be sent returns the flow to TOP straight away,
                    // without retrying and without setToCEDIA.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {//something error
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // setToCEDIA is reached only when the loop ends without an early return. That happens
            // either after a success or after all trials failed with retryable or recovered
            // errors.
            setToCEDIA();
            if (process_type != ProcessType.DO)
            {
                return;
            }
        }

        /// <summary>
        /// Fetches a reply with getCTM and stores its raw bytes in adjParam.gammaCalibResult, using
        /// the same trial, reconnect and process_type rules as getInputType. Two differences: it
        /// sends no sendN_Comp before the loop and makes no setToCEDIA call after it. Failed
        /// statuses change only error_code, not enableInput.
        /// </summary>
        public void getGammaCalibResult()
        {
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // As in getInputType, this reset happens once before the loop, not before each trial.
            rcv_status = -1;
            bool flag_RVUO;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // A false return from getCTM leads to NOT_SETCOMMAND and therefore to
                // ProcessType.TOP.
                flag_RVUO = getCTM();
                if (flag_RVUO)
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        case 0:
                            // The reply is copied into a new array of exactly rcvLength bytes, so
                            // it does not share storage with the receive buffer rcvData.
                            byte[] rv = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                rv[j] = rcvData[j];
                            }
                            // Each success replaces the stored array. If every trial fails,
                            // gammaCalibResult keeps whatever it held before the call.
                            adjParam.gammaCalibResult = rv;
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:                     //Get ErrorCode
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:                     //Timeout
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:                     //Disconnect
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:                    //その他(正常に受信完了できていない)
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // The retry and recovery chain here mirrors the one in getInputType. Success stops
                // the loop, GET_ERRORCODE and TIMEOUT retry, and connection loss either reconnects
                // or ends in RE_BOOT.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    ;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                {//something error
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Switches the device's internal test pattern: param 0 turns it off and any other value
        /// turns it on, as recorded in onReonInternalPattern. ZEUS_Z1, NX9, NX7 and NX5 are handed
        /// to setTestPatternZeus. The other types go through the single-command exchange below.
        /// </summary>
        public void setTestPattern(int param)
        {
            // For these four types the Zeus routine handles everything, including its own mode
            // switches, and this method does nothing more.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setTestPatternZeus(param);
                return;
            }
            // The compatible mode is set only for the non-Zeus path, after the delegation check.
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }

            Program.mainCtrl.sendN_Comp();
            rcv_status = -1;
            bool flag_UED_UEF;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);

                // The command depends on the type. X75 uses setUED. X700, X500, X750 and X550 use
                // setUEF. Any other type gets no command.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    flag_UED_UEF = setUED(param);
                }
                else if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                    flag_UED_UEF = setUEF(param);
                }
                else
                {
                    // With no command for this type, the flag stays false. That leads to
                    // NOT_SETCOMMAND and a return to TOP on the first trial.
                    flag_UED_UEF = false;
                }

                if (flag_UED_UEF)
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        case 0:
                            // A data reply is not what a set command is expected to produce. It
                            // maps to ErrorCode.NULL, which ends in CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:                                 //Get ErrorCode
                            // Success needs both status 1 and a returnCode equal to
                            // CmdProc.ErrorParam.NONE. Status 1 with any other returnCode is
                            // retried as GET_ERRORCODE.
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NONE) == 0)
                            {
                                // onReonInternalPattern changes only after a confirmed success.
                                // param 0 gives false and any other value, such as 1 or -1, gives
                                // true.
                                if (param == 0)
                                {
                                    onReonInternalPattern = false;
                                }
                                else
                                {
                                    onReonInternalPattern = true;
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:                                 //Timeout
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:                                 //Disconnect
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:                                //その他(正常に受信完了できていない)
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // The outcome chain matches getInputType, so a failed set leaves
                // onReonInternalPattern at its previous value.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    ;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                {//something error
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached only after success or after all trials are used up. Every early return above
            // skips it.
            setToCEDIA();

            if (process_type != ProcessType.DO)
            {
                return;
            }
        }

        /// <summary>
        /// Drives the test pattern on the Zeus-family types using setSaxPattern and
        /// setSaxPatternLevel, checking process_type after each step and returning at the first
        /// step that is not DO. Turning the pattern off (param 0) returns without calling
        /// setToCEDIA. Turning it on picks a pattern from source_type, which getInputType sets.
        /// </summary>
        public void setTestPatternZeus(int param)
        {
            // Only 0 means off; every other value takes the on path.
            if (param == 0)
            {
                // setSaxPattern(0, false) is the off request. onReonInternalPattern is cleared
                // only if process_type is still DO afterwards.
                setSaxPattern(0, false);
                if (process_type != ProcessType.DO)
                {
                    return;
                }
                onReonInternalPattern = false;
                return;
            }
            else
            {
                // The choice follows the current source_type. Any 2D category, HD or 4K, gives
                // setSaxPattern(1, true). _3D24Hz gives (3, true) and _3D60Hz gives (5, true).
                // Anything else, such as NOSIG or _OTHER, gives (1, false). If getInputType has
                // not run, the last stored value is used.
                if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz || source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
                {
                    //横1920 line / 縦1080 line
                    setSaxPattern(1, true);
                }
                else if (source_type == SourceType._3D24Hz)
                {
                    //横3840 line / 縦1080 line
                    setSaxPattern(3, true);
                }
                else if (source_type == SourceType._3D60Hz)
                {
                    //横1920 line / 縦2160 line
                    setSaxPattern(5, true);
                }
                else
                {
                    //横1920 line / 縦1080 line
                    setSaxPattern(1, false);
                }
                // A failed pattern command stops here, before the level command or any change to
                // onReonInternalPattern.
                if (process_type != ProcessType.DO)
                {
                    return;
                }
                // A fixed 100 ms pause separates the pattern command from the mode switch and the
                // level command that follow.
                System.Threading.Thread.Sleep(100);
                // Only the level command is preceded by setToCompatible here. The pattern command
                // above is sent in whatever mode was current when this method was entered.
                setToCompatible();
                if (process_type != ProcessType.DO)
                {
                    return;
                }

                // The same value is passed for all three level arguments, and the result is judged
                // only by process_type.
                setSaxPatternLevel(4095, 4095, 4095);
                if (process_type != ProcessType.DO)
                {
                    return;
                }

                // The flag is set true only after both the pattern command and the level command
                // have left process_type at DO.
                onReonInternalPattern = true;
            }
            // setToCEDIA runs only at the end of the on path. The off path returned earlier.
            setToCEDIA();

            if (process_type != ProcessType.DO)
            {
                return;
            }
        }

        /// <summary>
        /// Sends setZ3E with the sw value through the same trial, reconnect and process_type
        /// handling as setTestPattern. Nothing beyond error_code and process_type is stored.
        /// Success again requires status 1 with returnCode equal to CmdProc.ErrorParam.NONE.
        /// </summary>
        public void setCMSM2Copy(bool sw)
        {
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // sendN_Comp precedes the trials here as it does in getInputType and setTestPattern.
            Program.mainCtrl.sendN_Comp();
            rcv_status = -1;
            bool flag_ZE3;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
               
                // A false return leads to NOT_SETCOMMAND and a return to TOP, without setToCEDIA.
                flag_ZE3 = setZ3E(sw);
                
                if (flag_ZE3)
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    switch (rcv_status)
                    {
                        case 0:
                            // As with the pattern command, a data reply is unexpected and maps to
                            // NULL, which ends in CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:                                 //Get ErrorCode
                            // CompareTo returning 0 means returnCode matches NONE. Any other code
                            // makes this trial a GET_ERRORCODE retry.
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NONE) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:                                 //Timeout
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:                                 //Disconnect
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:                                //その他(正常に受信完了できていない)
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // Outcome handling is the same as in the other exchanges. Only SUCCESS reaches
                // setToCEDIA without first using up all TRIALNUM trials.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    ;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.SERVER);
                        Thread.Sleep(WAIT_TIME);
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
                {//something error
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            setToCEDIA();

            if (process_type != ProcessType.DO)
            {
                return;
            }
        }
        /// <summary>
        /// Collects the picture adjustment parameters into adjParam. It clears the fields, switches
        /// with setToCEDIA, and for the Zeus-family types fetches the low-latency state first. It
        /// then calls the byte overload for indices 0 through 7, stopping at the first call that
        /// leaves process_type other than DO.
        /// </summary>
        public void getPctAdjParam()
        {
            // The fields are cleared first, so after an early return any value not fetched in this
            // call reads null (or 0 for ldCurrent) instead of holding a value from an earlier
            // call.
            adjParam.pictureMode = null;
            adjParam.colorProfile = null;
            adjParam.colorTemp = null;
            adjParam.gamma = null;
            adjParam.cmdrive = null;
            adjParam.lensAperture = null;
            adjParam.lampPower = null;
            adjParam.lowLatency = null;
            adjParam.ldCurrent = 0;
            // Unlike the exchange methods above, this one switches to CEDIA at the start and does
            // not call setToCompatible.
            setToCEDIA();
            // Only ZEUS_Z1, NX9, NX7 and NX5 make this extra query. It runs before the indexed
            // queries, so if it fails, none of the eight are sent.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                //低遅延モード状態取得はUED/UEFではないので別途個別に送信
                getLowLatencyStatus();
                if (process_type != ProcessType.DO)
                {
                    return;
                }
            }
            // A byte counter covers indices 0 to 6. After each call, process_type is checked, and
            // any failure ends the method with the later indices left cleared.
            for (byte i = 0; i < 7; i++)
            {
                getPctAdjParam(i);
                if (process_type != ProcessType.DO)
                {
                    return;
                }
            }
            // Index 7 runs outside the loop, and the method makes no check after it. The caller
            // reads process_type to learn how this last query went.
            getPctAdjParam(7);
        }
    }
}
