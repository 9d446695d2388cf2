/*
 * Drives command exchanges with a projector over the LAN link and moves calibration and picture
 * data between this controller's arrays and files. Each command follows one pattern. It starts
 * timeout_timer, sends through a helper, and polls rcv_flag until a receive handler (RecieveData,
 * ProcessErrorCode, ProcessTimeout or ProcessDisConnect) stores rcv_status 0 to 3 and lowers the
 * flag. The status is then mapped to error_code, and error_code to process_type, with initNetwork
 * rebuilding a dropped link. writeEachL2IPToSPIROM_ZEUS uses this pattern to write one 256-byte
 * block of an L2IP table to SPI ROM and optionally read it back for comparison, while
 * calcEnvParam, the header byte converters and the FileIO save/open wrappers work on the same
 * shared fields. Because rcv_flag, rcv_status, rcvData and error_code are shared by every
 * exchange, exchanges must not overlap.
 */
using System;
using System.Text;
using Network_Library;
using FileIO_Library;
using System.Windows.Forms;
using System.Threading;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Writes one 256-byte block of an L2IP colour table to the SPI ROM and, when check is set,
        /// reads it back and compares it. color 0, 1 and 2 select l2ipRed, l2ipGreen and l2ipBlue,
        /// and offset selects the block within the table and is also added to the colour's base
        /// address. Returns true when the block was written and either verified or check was false.
        /// Returns false when a step fails, with process_type (DO, TOP, CLOSE or RE_BOOT) telling
        /// the caller what to do next, or when three write-and-verify rounds end without a matching
        /// read-back.
        /// </summary>
        public bool writeEachL2IPToSPIROM_ZEUS(int color, ushort offset, bool check, byte profile_type)
        {
            ushort addr, red, green, blue;

            byte[] data = new byte[256];
            int sendLength = 256;
            ushort sendValue;
            bool re_check = true;

            // Each listed profile has its own three base addresses, one per colour, each 0x20
            // above the last, and an unlisted profile_type uses the ZEUS_WXGA_VELROMEX bases.
            // Because the bases are 0x20 apart, an offset of 0x20 or more gives the address of the
            // next colour's, or the next profile's, first block.
            switch (profile_type)
            {
                case (byte)PROFILETYPE.ZEUS_WXGA_VELROMEX:
                    red = 0x2830;
                    green = 0x2850;
                    blue = 0x2870;
                    break;
                case (byte)PROFILETYPE.ZEUS_WUXGA_BRIROREX:
                    red = 0x2890;
                    green = 0x28B0;
                    blue = 0x28D0;
                    break;
                case (byte)PROFILETYPE.ZEUS_WXGA_VELROMEX_3D:
                    red = 0x28F0;
                    green = 0x2910;
                    blue = 0x2930;
                    break;
                case (byte)PROFILETYPE.ZEUS_WUXGA_BRIROREX_3D:
                    red = 0x2950;
                    green = 0x2970;
                    blue = 0x2990;
                    break;
                case (byte)PROFILETYPE.ZEUS_WUXGA_SOLVIMEX_3D:
                    red = 0x29B0;
                    green = 0x29D0;
                    blue = 0x29F0;
                    break;
                case (byte)PROFILETYPE.ZEUS_WXGA_belrevel_3D:
                    red = 0x2A10;
                    green = 0x2A30;
                    blue = 0x2A50;
                    break;
                default:
                    red = 0x2830;
                    green = 0x2850;
                    blue = 0x2870;
                    break;
            }

            // Packs 128 ushort samples into the buffer high byte first: for even i, bytes i and
            // i+1 both come from sample (offset*256 + i)/2. For offset 1, data[0] and data[1] are
            // the high and low bytes of sample 128, and data[255] is the low byte of sample 255.
            // So the chosen table must hold at least offset*128 + 128 entries. A color outside
            // 0..2 leaves the buffer all zero.
            for (int i = 0; i < sendLength; i++)
            {
                switch (color)
                {
                    case 0:
                        sendValue = l2ipRed[(offset * 256 + i) / 2];
                        break;
                    case 1:
                        sendValue = l2ipGreen[(offset * 256 + i) / 2];
                        break;
                    case 2:
                        sendValue = l2ipBlue[(offset * 256 + i) / 2];
                        break;
                    default:
                        sendValue = 0;
                        break;
                }
                if (i % 2 == 0)
                {//偶数
                    data[i] = (byte)((sendValue & 0xFF00) >> 8);
                }
                else
                {//奇数
                    data[i] = (byte)(sendValue & 0x00FF);
                }
            }

            //write to spi_rom
            switch (color)
            {
                // The ROM address is the colour's base plus the block offset; for example, red
                // under ZEUS_WXGA_VELROMEX with offset 3 gives 0x2830 + 3 = 0x2833. An unknown
                // color gives address 0.
                case 0:
                    addr = (ushort)(red + offset);
                    break;
                case 1:
                    addr = (ushort)(green + offset);
                    break;
                case 2:
                    addr = (ushort)(blue + offset);
                    break;
                default:
                    addr = 0;
                    break;
            }

            // Up to three rounds of write then verify. A round ends the loop early only when
            // re_check is true, which happens at once when check is false and otherwise only when
            // the read-back matched. A round whose verify did not match rewrites the same block
            // from the start.
            for (int re_method = 0; re_method < 3; re_method++)//re_methodを使用しないと通信が成立しない場合がある
            {
                //GetError(1) , Set(0) + SetData(256)
                rcv_status = -1;
                // Each trial sends the address command and waits. On an accepted reply it sends
                // the 256 data bytes and waits again, and the disposal below then decides whether
                // to retry, reconnect or leave.
                for (int i = 0; i < TRIALNUM; i++)
                {
                    timeout_timer.Start();
                    Thread.Sleep(WAIT_TIME_CMP);//idle-running
                    bool rcv = setSE1(addr);
                    if (rcv)
                    {
                        // Polls until rcv_flag drops. RecieveData, ProcessErrorCode,
                        // ProcessTimeout and ProcessDisConnect each lower it only after storing
                        // status 0, 1, 2 or 3, so the switch below reads the status of the reply
                        // that ended the wait.
                        do
                        {
                            Thread.Sleep(SN_NUM);//idle-running
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        Thread.Sleep(300);

                        // The address step is expected to answer with an error-code reply. A data
                        // reply (status 0) maps to ErrorCode.NULL, which the disposal treats as a
                        // reason to stop with CLOSE, and a status still at -1 falls to
                        // NOT_RESPONSE.
                        switch (rcv_status)
                        {
                            case 0:// received
                                error_code = ErrorCode.NULL;
                                break;
                            case 1://received error code
                                // BUSY, ACK and NONE all count as a go-ahead for the data step;
                                // any other code ends this trial as GET_ERRORCODE without sending
                                // data.
                                if (returnCode == CmdProc.ErrorParam.BUSY || returnCode == CmdProc.ErrorParam.ACK || returnCode == CmdProc.ErrorParam.NONE)
                                {
                                    timeout_timer.Start();
                                    Thread.Sleep(WAIT_TIME_CMP);//idle-running
                                    // setData resets rcv_status to -1 and raises rcv_flag, so the
                                    // wait below and the switch after it reflect only the reply to
                                    // the data bytes.
                                    setData(data, 256);

                                    do
                                    {
                                        Thread.Sleep(SN_NUM);//idle-running
                                    } while (rcv_flag);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0:// received
                                            error_code = ErrorCode.NULL;
                                            break;
                                        case 1://received error code
                                            // Unlike the address step, BUSY is not accepted here:
                                            // only ACK or NONE marks the write as SUCCESS, and
                                            // every other code becomes GET_ERRORCODE.
                                            if (returnCode == CmdProc.ErrorParam.ACK || returnCode == CmdProc.ErrorParam.NONE)
                                            {
                                                error_code = ErrorCode.SUCCESS;
                                                break;
                                            }
                                            else//other errorcode
                                            {
                                                error_code = ErrorCode.GET_ERRORCODE;
                                                break;
                                            }
                                        case 2://timeout
                                            error_code = ErrorCode.TIMEOUT;
                                            break;
                                        case 3://disconnect
                                            error_code = ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else//other errorcode
                                {
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;
                                }
                                break;
                            case 2://timeout
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3://disconnect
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

                    //Disposal
                    if (error_code == ErrorCode.SUCCESS)
                    {
                        // Setting i to TRIALNUM ends the trial loop after this pass, since the
                        // loop increment then pushes i past the limit.
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT are retried, and only when they occur on the
                        // final trial does the method give up with TOP.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.TIMEOUT)
                    {
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // A lost link is rebuilt in compatible command mode, with up to
                        // CONNECT_TRIALNUM attempts and a WAIT_TIME pause after each. okNetWork,
                        // which ProcessDisConnect cleared, tells whether initNetwork succeeded. On
                        // success the trial loop continues with its next trial and resends the
                        // whole block.
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }

                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // With no response the link is shut down first and then rebuilt the same
                        // way as after a disconnect; if no reconnect succeeds, the caller is told
                        // to RE_BOOT.
                        shutDownNetwork();
                        Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }

                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // ErrorCode.NULL is reached here only when one of the two steps answered
                        // with data instead of an error code.
                        process_type = ProcessType.CLOSE;
                        return false;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        // NOT_SETCOMMAND means the command helper returned false, so the command
                        // was not sent; this case is not retried.
                        process_type = ProcessType.TOP;
                        return false;
                    }
                    else
                    {
                        process_type = ProcessType.CLOSE;
                        return false;
                    }
                }

                // A write that no attempt completed ends the method with TOP.
                if (error_code != ErrorCode.SUCCESS)
                {
                    process_type = ProcessType.TOP;
                    return false;
                }

                //Verify
                if (check)
                {
                    // re_check starts false for the verify. If the verify trials run out without a
                    // successful read, the round stays unverified and the outer loop writes the
                    // block again.
                    re_check = false;
                    //GetError(1) , Get(2) + RcvData(256)
                    rcv_status = -1;
                    // The verify reads the block back from the same address. Here GET_ERRORCODE
                    // and TIMEOUT are retried without leaving the method, and if the trials run
                    // out that way, the round ends with re_check false.
                    for (int i = 0; i < TRIALNUM; i++)
                    {
                        timeout_timer.Start();
                        Thread.Sleep(WAIT_TIME_CMP);//idle-running
                        bool rcv = getSE1(addr);
                        if (rcv)
                        {
                            do
                            {
                                Thread.Sleep(SN_NUM);//idle-running
                            } while (rcv_flag);
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            Thread.Sleep(300);

                            switch (rcv_status)
                            {
                                case 0:// received
                                    // The reply is copied out of rcvData, using the length that
                                    // RecieveData stored in rcvLength.
                                    byte[] recieve_data = new byte[rcvLength];

                                    for (int j = 0; j < rcvLength; j++)
                                    {
                                        recieve_data[j] = rcvData[j];

                                    }
                                    // A reply of any length other than 256 fails the check
                                    // outright. Otherwise re_check is ANDed with each byte's
                                    // match, so once a byte differs it stays false; a mismatch at
                                    // byte 10 gives false even if bytes 11 to 255 match.
                                    re_check = (rcvLength == 256);
                                    if (rcvLength == 256)
                                    {
                                        for (int j = 0; j < 256; j++)
                                        {
                                            if (recieve_data[j] == data[j] && re_check)
                                            {
                                                re_check = true;
                                            }
                                            else
                                            {
                                                re_check = false;
                                            }
                                        }
                                    }

                                    // SUCCESS here means only that the read completed. Whether the
                                    // bytes matched is carried by re_check, which decides at the
                                    // end of the round whether to write again.
                                    error_code = ErrorCode.SUCCESS;
                                    break;
                                case 1://received error code
                                    // During the verify a data reply is expected, so any
                                    // error-code reply, even ACK, counts as GET_ERRORCODE and
                                    // leads to another trial.
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;
                                case 2://timeout
                                    error_code = ErrorCode.TIMEOUT;
                                    break;
                                case 3://disconnect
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

                        //Disposal
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)
                        {
                            //none
                        }
                        else if (error_code == ErrorCode.TIMEOUT)
                        {
                            //none
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }

                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            shutDownNetwork();
                            Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }

                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = ProcessType.TOP;
                            return false;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                    }
                }
                else
                {
                    // With no verify requested, the round counts as good and the loop ends after
                    // the first successful write.
                    re_check = true;
                }

                if (re_check)
                {
                    break;
                }
            }
            // Reached after a matching round, or after three rounds without one; in the second
            // case process_type keeps whatever the last disposal set.
            return re_check;
        }

        /// <summary>
        /// Turns the measured room brightness (env_bright, env_dark) and the screen_size and
        /// viewing_distance values into four correction offsets, returned through the out
        /// parameters, and returns the dark-to-bright ratio Rd. Each offset is zero when its
        /// condition is not met, and the clamps at the end bound the results.
        /// </summary>
        public double calcEnvParam(out short offset_pt, out short offset_dl, out short offset_bl, out short offset_color)
        {
            /*
             * 変数labelの略語をメモっておく
             *
             * screen_size          -> S
             * viewing_distance     -> D
             * bright               -> Rb
             * dark                 -> Rd
             * offset_pt            -> Sc
             * offset_dl            -> Cc
             * offset_bl            -> Cb
             * offset_color         -> Color
             * offset_frame         -> NaN
             */

            //明るい状態と暗い状態の輝度比を計算
            double env_rd;      // dark / bright = Rd
            // A bright reading of zero gives Rd = 0, which later also keeps the colour offset at
            // zero.
            if (env_bright != 0)
            {
                env_rd = env_dark / env_bright;
            }
            else
            {
                env_rd = 0;
            }

            //視距離：画面の高さの式はS/D={0～100}/{74～21}から算出
            double dSdD;
            // Non-positive size or distance leaves dSdD at 0, so no viewing offsets are applied.
            // Otherwise dSdD falls by 3 for every 3.74 of viewing_distance / screen_size * 100,
            // and it is exactly 0 where that quantity equals 3.74.
            if (screen_size > 0 && viewing_distance > 0)
            {
                dSdD = 3.0 - 3.0 * (viewing_distance / screen_size * 100 / 3.74);
            }
            else
            {
                dSdD = 0;
            }

            //Sc計算
            if (Math.Abs(dSdD) > 0.25)
            {
                // A dead band of ±0.25 keeps small geometry differences at zero. Outside it, the
                // three offsets scale dSdD/0.6 by 1, -1 and -4 and round the result. For example,
                // dSdD = 0.995 gives 1.658, so Sc = 2, Cc = -2 and Cb = round(-6.63) = -7.
                offset_pt = (short)Math.Round(((dSdD) / 0.6) * 1, 0);
                //Cc計算
                offset_dl = (short)Math.Round(((dSdD) / 0.6) * -1, 0);
                //Cb計算
                offset_bl = (short)Math.Round(((dSdD) / 0.6) * -4, 0);

            }
            else
            {
                offset_pt = 0;
                offset_dl = 0;
                offset_bl = 0;
            }

            // The colour offset applies only when env_dark is at least 2 and Rd exceeds 0.005.
            // From Rd 0.005 to 0.015 it is (100*(Rd-0.005))^2*16, rising from 0 to 16. From 0.015
            // to 0.045 it is 32 - 16/9*(100*(Rd-0.045))^2, rising from 16 to 32. Above that it
            // stays at 32. The pieces meet, and the cast truncates; for example, Rd 0.01 gives 4
            // and Rd 0.03 gives 32 - 4 = 28.
            if (env_dark >= 2 && env_rd > 0.005)
            {
                //Cc計算
                offset_dl -= (short)-1.0;//NaN計算
                //Color計算 2014/11/5 論理式計算結果の値をそのまま入れる
                //Rdを心配したコードが無かったのでコードを追加
                if (env_rd < 0.015)
                {
                    //12ビリ
                    offset_color = (short)(Math.Pow(100 * (env_rd - 0.005), 2) * 16.0);
                }
                else if (env_rd < 0.045)
                {
                    //35ビリ
                    offset_color = (short)(Math.Pow(100 * (env_rd - 0.045), 2) * 16.0 / -9.0 + 32.0);
                }
                else
                {
                    //20ビリ
                    offset_color = (short)32.0;
                }
            }
            else
            {
                offset_color = (short)0;
            }


            //10ビリ+改変  Prtochroのみなので10ビリ
            if (offset_pt > 16) { offset_pt = 16; }
            if (offset_pt < MIN_PT) { offset_pt = -16; } //원본

            //16ビリ  Cc
            if (offset_dl > 7) { offset_dl = 7; }
            // Together with the upper bound on the line before it, this keeps Cc within -7..7, and
            // Cb below gets the same range.
            if (offset_dl < -7) { offset_dl = -7; }

            //16ビリ
            if (offset_bl > 7) { offset_bl = 7; }
            if (offset_bl < -7) { offset_bl = -7; }

            //MK6는 key유닛의 가산으로 하기 때문에 범위 밖이면 이상하게 명암비가 조정된다. 지식계 결정으로 가산 않하기로한다.
            if (offset_color > MAX_CL) { offset_color = WAIT_TIME_CMP; } //원본
            if (offset_color < MIN_CL) { offset_color = -50; }

            // Rd is 0 both when the bright reading was zero and when env_dark is zero, so the
            // caller cannot tell these cases apart from the return value alone.
            return env_rd;
        }


        /// <summary>
        /// Packs a colour-profile header into an existing buffer at fixed offsets: year, month and
        /// day as two bytes each at 0, 2 and 4, author from 6, model name from 36, major and minor
        /// version at 80 and 82, and filter type at 84. Nothing is allocated, so file_header and
        /// every source array must already be long enough or Array.Copy throws ArgumentException.
        /// </summary>
        public void changeHeaderToBytes(h_ColorProf h_cp, ref byte[] file_header)
        {
            Array.Copy(h_cp.year, 0, file_header, 0, 2);
            Array.Copy(h_cp.month, 0, file_header, 2, 2);
            Array.Copy(h_cp.day, 0, file_header, 4, 2);
            Array.Copy(h_cp.author, 0, file_header, 6, AUTHOR_LENGTH);
            Array.Copy(h_cp.model_name, 0, file_header, 36, NAME_LENGTH);
            Array.Copy(h_cp.profile_name, 0, file_header, WAIT_TIME_CMP, SN_NUM);
            Array.Copy(h_cp.major_ver, 0, file_header, 80, 2);
            Array.Copy(h_cp.minor_ver, 0, file_header, 82, 2);
            Array.Copy(h_cp.filter_type, 0, file_header, 84, 1);
        }

        /// <summary>
        /// Reverses the packing above by filling h_cp's own arrays in place from the same offsets,
        /// plus 42 description bytes from 85. file_header therefore needs at least 127 bytes, and
        /// each target array must already exist with room for its field.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_ColorProf h_cp)
        {
            Array.Copy(file_header, 0, h_cp.year, 0, 2);
            Array.Copy(file_header, 2, h_cp.month, 0, 2);
            Array.Copy(file_header, 4, h_cp.day, 0, 2);
            Array.Copy(file_header, 6, h_cp.author, 0, AUTHOR_LENGTH);
            Array.Copy(file_header, 36, h_cp.model_name, 0, NAME_LENGTH);
            Array.Copy(file_header, WAIT_TIME_CMP, h_cp.profile_name, 0, SN_NUM);
            Array.Copy(file_header, 80, h_cp.major_ver, 0, 2);
            Array.Copy(file_header, 82, h_cp.minor_ver, 0, 2);
            Array.Copy(file_header, 84, h_cp.filter_type, 0, 1);
            Array.Copy(file_header, 85, h_cp.description, 0, 42);
        }

        /// <summary>
        /// Calibration-log header layout: date fields at 0, 2 and 4, model name from 6, an 8-byte
        /// serial number, then single bytes for m2_bank at 28, p1_bank at 29, the gamma step, and
        /// color_level at 31. Buffers are filled in place, as for the colour profile.
        /// </summary>
        public void changeHeaderToBytes(h_CalibLog h_cl, ref byte[] file_header)
        {
            Array.Copy(h_cl.year, 0, file_header, 0, 2);
            Array.Copy(h_cl.month, 0, file_header, 2, 2);
            Array.Copy(h_cl.day, 0, file_header, 4, 2);
            Array.Copy(h_cl.model_name, 0, file_header, 6, NAME_LENGTH);
            Array.Copy(h_cl.serial_num, 0, file_header, GSTEP_ORIGIN, 8);
            Array.Copy(h_cl.m2_bank, 0, file_header, 28, 1);
            Array.Copy(h_cl.p1_bank, 0, file_header, 29, 1);
            Array.Copy(h_cl.gamma_step, 0, file_header, AUTHOR_LENGTH, 1);
            Array.Copy(h_cl.color_level, 0, file_header, 31, 1);
        }

        /// <summary>
        /// Reads each calibration-log field back from the same offset it is written to, into h_cl's
        /// existing arrays.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_CalibLog h_cl)
        {
            Array.Copy(file_header, 0, h_cl.year, 0, 2);
            Array.Copy(file_header, 2, h_cl.month, 0, 2);
            Array.Copy(file_header, 4, h_cl.day, 0, 2);
            Array.Copy(file_header, 6, h_cl.model_name, 0, NAME_LENGTH);
            Array.Copy(file_header, GSTEP_ORIGIN, h_cl.serial_num, 0, 8);
            Array.Copy(file_header, 28, h_cl.m2_bank, 0, 1);
            Array.Copy(file_header, 29, h_cl.p1_bank, 0, 1);
            Array.Copy(file_header, AUTHOR_LENGTH, h_cl.gamma_step, 0, 1);
            Array.Copy(file_header, 31, h_cl.color_level, 0, 1);
        }

        /// <summary>
        /// The calibration-data header shares its fields and offsets with the calibration log up to
        /// p1_bank, then holds a 4-byte m2_bank_flag instead of the gamma step and colour level.
        /// </summary>
        public void changeHeaderToBytes(h_CalibData h_cd, ref byte[] file_header)
        {
            Array.Copy(h_cd.year, 0, file_header, 0, 2);
            Array.Copy(h_cd.month, 0, file_header, 2, 2);
            Array.Copy(h_cd.day, 0, file_header, 4, 2);
            Array.Copy(h_cd.model_name, 0, file_header, 6, NAME_LENGTH);
            Array.Copy(h_cd.serial_num, 0, file_header, GSTEP_ORIGIN, 8);
            Array.Copy(h_cd.m2_bank, 0, file_header, 28, 1);
            Array.Copy(h_cd.p1_bank, 0, file_header, 29, 1);
            Array.Copy(h_cd.m2_bank_flag, 0, file_header, AUTHOR_LENGTH, 4);
        }

        /// <summary>
        /// Reads the calibration-data header back into h_cd's arrays. The m2_bank byte of the
        /// shared h_calibData is what saveCalibData inspects to choose which M2 array to save.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_CalibData h_cd)
        {
            Array.Copy(file_header, 0, h_cd.year, 0, 2);
            Array.Copy(file_header, 2, h_cd.month, 0, 2);
            Array.Copy(file_header, 4, h_cd.day, 0, 2);
            Array.Copy(file_header, 6, h_cd.model_name, 0, NAME_LENGTH);
            Array.Copy(file_header, GSTEP_ORIGIN, h_cd.serial_num, 0, 8);
            Array.Copy(file_header, 28, h_cd.m2_bank, 0, 1);
            Array.Copy(file_header, 29, h_cd.p1_bank, 0, 1);
            Array.Copy(file_header, AUTHOR_LENGTH, h_cd.m2_bank_flag, 0, 4);
        }

        /// <summary>
        /// The profile file holds the L2PRO and L2IP tables for all three colours; the L2IP tables
        /// are the ones writeEachL2IPToSPIROM_ZEUS sends block by block.
        /// </summary>
        public bool saveColorProfile(String path, byte[] header)
        {
            bool ret = FileIO.SaveColorProfileData(path, header, l2proRed, l2proGreen, l2proBlue, l2ipRed, l2ipGreen, l2ipBlue);
            return ret;
        }

        public bool openColorProfile(String path, ref byte[] header)
        {
            // The six tables are passed by ref, so the loader may replace the arrays this object
            // holds, and header receives the file's header bytes for changeBytesToHeader.
            bool ret = FileIO.OpenColorProfileData(path, ref header, ref l2proRed, ref l2proGreen, ref l2proBlue, ref l2ipRed, ref l2ipGreen, ref l2ipBlue);
            return ret;
        }

        public bool savePictureData(String path)
        {
            bool ret;
            // The file layout follows the shared controller's projector type: X75 uses the MK5
            // layout and every other type uses the MK6 layout.
            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
            {
                ret = FileIO.SavePictureAdjustData_MK5(path, jpd_param);
            }
            else
            {
                ret = FileIO.SavePictureAdjustData_MK6(path, jpd_param);
            }
            return ret;
        }

        public bool openPictureData(String path)
        {
            // jpd_param is cleared first, so that no array from an earlier load is left in it when
            // the reader runs.
            initJPDParam();
            bool ret;
            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
            {
                ret = FileIO.OpenPictureAdjustData_MK5(path, ref jpd_param);
            }
            else
            {
                ret = FileIO.OpenPictureAdjustData_MK6(path, ref jpd_param);
            }
            return ret;
        }

        public bool saveGammaData(String path, ref ushort[] red, ref ushort[] green, ref ushort[] blue)
        {
            bool ret = false;
            // st_jgd_parame is a struct, and the language requires all of its fields to be
            // assigned before it is passed by ref, as done here. The ref parameters themselves are
            // not reassigned.
            FileIO.st_jgd_parame data;
            data.red = red;
            data.green = green;
            data.blue = blue;
            ret = FileIO.SaveGammaData(path, ref data);
            return ret;
        }

        public bool openGammaData(String path)
        {
            bool ret = false;        
            // Clears the three channel arrays before loading, in the same way openPictureData
            // clears picture data.
            initJGDParam();
            ret = FileIO.OpenGammaData(path, ref jgd_param);
            return ret;
        }

        public bool saveCalibLog(String path, byte[] header)
        {
            // Writes the given header together with the six measureVal arrays held on this object.
            bool ret = FileIO.SaveCaribLog(path, header,
                measureVal_GR, measureVal_GG, measureVal_GB,
                measureVal_CX, measureVal_CY, measureVal_CZ);
            return ret;
        }

        public bool saveCalibData(String path, byte[] header)
        {
            bool ret;
            // Which M2 set is written depends on the first m2_bank byte of the shared h_calibData
            // header: a value equal to HEADER_LENGTH selects dataM2_result, and anything else
            // selects dataM2. The P1 tables are saved either way.
            if (Program.mainCtrl.h_calibData.m2_bank[0] == HEADER_LENGTH)
            {
                ret = FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2_result);
            }
            else
            {
                ret = FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2);
            }
            return ret;
        }

        public bool saveInitCalibData(String path, byte[] header)
        {
            // Saves the M2 set held in dataM2_init, which is kept apart from dataM2 and
            // dataM2_result, together with the current P1 tables.
            bool ret = FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2_init);
            return ret;
        }

        public bool openCalibData(String path, ref byte[] header)
        {
            bool ret = FileIO.OpenCaribData(path, ref header, ref p1Red, ref p1Green, ref p1Blue, ref dataM2_result);
            // After the load into dataM2_result, its first nine values are copied into dataM2, so
            // both arrays must hold at least nine entries.
            for (int i = 0; i < 9; i++)
            {
                dataM2[i] = dataM2_result[i];
            }
            return ret;
        }

        public bool openInitCalibData(String path, ref byte[] header)
        {
            // Loads the M2 set into dataM2_init; the P1 tables are overwritten just as in
            // openCalibData.
            bool ret = FileIO.OpenCaribData(path, ref header, ref p1Red, ref p1Green, ref p1Blue, ref dataM2_init);
            return ret;
        }

        public void initJPDParam()
        {
            jpd_param.pmpm = null;
            jpd_param.pman = null;
            jpd_param.pmdi = null;
            jpd_param.pmpr = null;
            jpd_param.pmcl = null;
            jpd_param.pmcc = null;
            jpd_param.pmgr = null;
            jpd_param.pmgg = null;
            jpd_param.pmgb = null;
            jpd_param.pmor = null;
            jpd_param.pmog = null;
            jpd_param.pmob = null;
            jpd_param.pmgt = null;
            jpd_param.pmfw = null;
            jpd_param.pmfr = null;
            jpd_param.pmfg = null;
            jpd_param.pmfb = null;
            jpd_param.pmcn = null;
            jpd_param.pmbr = null;
            jpd_param.pmco = null;
            jpd_param.pmti = null;
            jpd_param.pmrn = null;
            jpd_param.pmmn = null;
            jpd_param.pmbn = null;
            jpd_param.pmgc = null;
            jpd_param.pmgf = null;
            jpd_param.pmdr = null;
            jpd_param.pmdg = null;
            jpd_param.pmdb = null;
            jpd_param.pmrw = null;
            jpd_param.pmrr = null;
            jpd_param.pmrg = null;
            jpd_param.pmrb = null;
            jpd_param.pmkw = null;
            jpd_param.pmkr = null;
            jpd_param.pmkg = null;
            jpd_param.pmkb = null;
            jpd_param.pmcb = null;
            jpd_param.pmar = null;
            jpd_param.pmao = null;
            jpd_param.pmay = null;
            jpd_param.pmag = null;
            jpd_param.pmac = null;
            jpd_param.pmab = null;
            jpd_param.pmam = null;
            jpd_param.pmhr = null;
            jpd_param.pmho = null;
            jpd_param.pmhy = null;
            jpd_param.pmhg = null;
            jpd_param.pmhc = null;
            jpd_param.pmhb = null;
            jpd_param.pmhm = null;
            jpd_param.pmsr = null;
            jpd_param.pmso = null;
            jpd_param.pmsy = null;
            jpd_param.pmsg = null;
            jpd_param.pmsc = null;
            jpd_param.pmsb = null;
            jpd_param.pmsm = null;
            jpd_param.pmlr = null;
            jpd_param.pmlo = null;
            jpd_param.pmly = null;
            jpd_param.pmlg = null;
            jpd_param.pmlc = null;
            jpd_param.pmlb = null;
            jpd_param.pmlm = null;
            jpd_param.pmcm = null;
            jpd_param.pmcd = null;
            jpd_param.pmla = null;
            jpd_param.pmlp = null;
            jpd_param.pmma = null;
            jpd_param.pmus = null;
            jpd_param.pmrp = null;
            jpd_param.pmen = null;
            jpd_param.pmdy = null;
            jpd_param.pmst = null;
            jpd_param.pmme = null;
            jpd_param.pmgm = null;
            jpd_param.pmll = null;
            jpd_param.pmtm = null;
            jpd_param.pmtl = null;
        }

        public void initJGDParam()
        {
            jgd_param.red = null;
            jgd_param.blue = null;
            jgd_param.green = null;
        }

        /// <summary>
        /// Asks the projector for its model name using the same send, wait and dispose retry loop
        /// as the ROM write, and stores the name in the three file headers. GET_ERRORCODE and
        /// TIMEOUT are retried without leaving the loop. If the trials run out that way, the method
        /// returns with error_code holding the last failure and process_type not changed by this
        /// call.
        /// </summary>
        public void getModelName_Comp()
        {
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);//idle-running
                bool rcv = getZ0A();
                if (rcv)
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);//idle-running
                    } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0:// received

                            // The name is normalised to exactly NAME_LENGTH bytes: a shorter reply
                            // is padded with spaces (0x20) and a longer one is truncated. With a
                            // 5-byte reply, bytes 0 to 4 are copied and the rest become spaces.
                            modelName = new byte[NAME_LENGTH];
                            if (rcvLength <= NAME_LENGTH)
                            {
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    if (j < rcvLength)
                                    {
                                        modelName[j] = rcvData[j];
                                    }
                                    else
                                    {
                                        modelName[j] = (byte)0x20;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    modelName[j] = rcvData[j];
                                }
                            }
                            // All three headers receive the same array object, so a later change
                            // to one header's model_name bytes also appears in the other two.
                            h_colorProf.model_name = modelName;
                            h_calibData.model_name = modelName;
                            h_calibLog.model_name = modelName;
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1://received error code
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://timeout
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3://disconnect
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

                //Disposal
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    //none
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    //none
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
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
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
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

        /// <summary>
        /// Sends the command issued by sendN and waits for the reply the same way as the other
        /// commands. The reply status is not inspected here, and error_code is set only when sendN
        /// reports that the command could not be sent.
        /// </summary>
        public void sendN_Comp()
        {
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);//idle-running
                bool rcv = sendN();
                if (rcv)
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);//idle-running
                    } while (rcv_flag);
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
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
            }
        }

        /// <summary>
        /// Refreshes the lens aperture status, then decodes adjParam.dynamicIris as ASCII. Only the
        /// exact string "0" returns true, so a reply with padding or an extra byte, such as "0 " or
        /// "00", gives false.
        /// </summary>
        public bool checkDynamicIris()
        {
            getLensApertureStatus();
            string response = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.dynamicIris);
            switch (response)
            {
                case "0":
                    return true;                // 사용
                default:
                    return false;               // 미사용
            }
        }

        /// <summary>
        /// Refreshes the colour profile, then returns false only when its ASCII code is exactly
        /// "09", and true for every other value, including an empty reply.
        /// </summary>
        public bool checkColorProfile()
        {
            getColorProfile();
            bool ret;
            string response = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
            switch (response)
            {
                case "09":
                    //　画質微調整モード 液晶テレビの輝度ビリ補正
                    ret = false;
                    break;
                default:
                    ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Has the System.Timers elapsed-event signature and only lowers rcv_flag. A wait ended
        /// this way stores no status, so the waiting code reads whatever rcv_status already held,
        /// which becomes NOT_RESPONSE while that is still -1.
        /// </summary>
        private void offRcvFlag(Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (rcv_flag)
            {
                rcv_flag = false;
            }
        }

        /// <summary>
        /// Stores a data reply: its length becomes rcvLength and the status becomes 0. rcv_flag is
        /// lowered last, after the data and status are set, so the polling loop wakes to a complete
        /// reply.
        /// </summary>
        private void RecieveData(int length)
        {
            rcvData = new byte[length];
            rcvData = LANCtrl.GetData(length);
            rcvLength = length;
            rcv_status = 0;
            rcv_flag = false;
        }

        /// <summary>
        /// Stores an error-code reply as status 1; the waiting code then checks returnCode against
        /// ACK, NONE or BUSY.
        /// </summary>
        private void ProcessErrorCode(CmdProc.ErrorParam code)
        {
            returnCode = code;
            rcv_status = 1;
            rcv_flag = false;
        }

        /// <summary>
        /// Status 2 makes the waiting code record TIMEOUT, which the command loops retry.
        /// </summary>
        private void ProcessTimeout()
        {
            rcv_status = 2;
            rcv_flag = false;
        }

        /// <summary>
        /// Closes the LAN link and clears okNetWork before signalling status 3; the reconnect loops
        /// depend on okNetWork staying false until initNetwork brings the link back.
        /// </summary>
        private void ProcessDisConnect()
        {
            LANCtrl.DisConnect();
            okNetWork = false;
            rcv_status = 3;
            rcv_flag = false;
        }

        /// <summary>
        /// Changes the command mode only when it differs. rcv_flag is raised in that case, so a
        /// caller's wait loop blocks until a reply handler lowers it, and it is lowered otherwise,
        /// so such a wait ends at once.
        /// </summary>
        public void setCompatible()
        {
            if (LANCtrl.GetCommandMode() != CmdProc.CommandMode.COMPATIBLE)
            {
                LANCtrl.SetCommandMode(CmdProc.CommandMode.COMPATIBLE);
                rcv_flag = true;
            }
            else
            {
                rcv_flag = false;
            }
        }

        /// <summary>
        /// Works the same way as setCompatible, but for CEDIA mode.
        /// </summary>
        public void setCEDIA()
        {
            if (LANCtrl.GetCommandMode() != CmdProc.CommandMode.CEDIA)
            {
                LANCtrl.SetCommandMode(CmdProc.CommandMode.CEDIA);
                rcv_flag = true;
            }
            else
            {
                rcv_flag = false;
            }
        }

        public void setData(byte[] data, int length)
        {
            // The status left by the address step is cleared, so a wait that the timer ends is
            // not taken for the data step's reply.
            rcv_status = -1;
            // rcv_flag is raised after the bytes are handed to LANCtrl, and the caller then polls
            // it, as writeEachL2IPToSPIROM_ZEUS does after its data step.
            LANCtrl.SetData(data, length);
            rcv_flag = true;
        }
    }
}
