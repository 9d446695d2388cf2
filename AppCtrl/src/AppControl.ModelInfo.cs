/*
 * Queries a projector over the LAN link for its model name, model type, input-enable flag and eco
 * mode, and switches the link between command modes, storing each result in fields of the shared
 * AppControl instance. Each method follows one pattern: start timeout_timer, send a command, sleep
 * until rcv_flag goes false, then map rcv_status into error_code. error_code then picks the next
 * step: end the retry loop, try again, rebuild the network, or set process_type to RE_BOOT, CLOSE
 * or TOP and return. Callers read process_type afterwards to decide the flow. getModelType and
 * getModelName wrap their query in setToCompatible before and setToCEDIA after, and getEcoMode
 * calls setToCEDIA first.
 */
using System;
using System.Text;
using System.Threading;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        // 通信モードをCEDIAモードに切り替える(D10-11)
        public void setToCEDIA()
        {
            // 受信ステータスをクリアする
            rcv_status = -1;

            
            // Up to TRIALNUM attempts; rcv_status is cleared only once, before the loop. If every
            // attempt ends in a retryable code, the loop just runs out and process_type keeps
            // whatever value it had on entry; for example with TRIALNUM of 2, two timeouts in a
            // row leave it unchanged.
            for (int i = 0; i < TRIALNUM; i++)
            {
                this.timeout_timer.Start();
                // WAIT_TIME_CMP is a pause between starting the timer and sending, applied on
                // every attempt.
                Thread.Sleep(WAIT_TIME_CMP);

                // The return value of setCEDIA is not checked; success is judged afterwards from
                // the command mode LANCtrl reports.
                setCEDIA();

                // Waits in 300 ms steps until rcv_flag reads false; nothing in this method changes
                // the flag, so the wait depends on it being cleared outside this method.
                do
                {
                    System.Threading.Thread.Sleep(300);
                } while (rcv_flag);

                // The timer may already have stopped by the time the wait ends, so it is stopped
                // only if still running.
                if (timeout_timer.Enabled) timeout_timer.Stop();

	            // A mode of CEDIA counts as success regardless of rcv_status; the status is
	            // consulted only when the mode did not change.
	            if (this.LANCtrl.GetCommandMode() == CEDIA)
	            {
	                error_code = ErrorCode.SUCCESS;
	            }
	            else
	            {
					// Here status 0 maps to ErrorCode.NULL, which ends the sequence with CLOSE,
					// unlike the query methods below where 0 is success.
					switch (rcv_status)
					{
					case 0:
						error_code = ErrorCode.NULL;
	                    break;
					case 1:
						// Status 1 is a success only when returnCode equals E00000; any other code
						// becomes GET_ERRORCODE and is retried.
						if (returnCode.CompareTo( CmdProc.ErrorParam.E00000 ) == 0)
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
						// Any other status, including the -1 set before the loop if nothing
						// replaced it, is treated as no response.
						error_code = ErrorCode.NOT_RESPONSE;
	                    break;
					}
	            }

                // Assigning TRIALNUM to i ends the for loop after this pass, the same as a break.
                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // 応答NGや通信タイムアウト、
                    // エラーコード返ってきた時
                    // もういちどだけ送る
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // 通信切れたので通信張り直してさいトライ
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnects in READY mode, up to CONNECT_TRIALNUM times with WAIT_TIME
                        // after each; after a successful reconnect the outer loop moves to its
                        // next attempt, which uses up one of the TRIALNUM trials.
                        initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    // If no reconnect worked the method stops with RE_BOOT, leaving the restart to
                    // the caller.
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // たまに
                    // PCのネットワークスタック破壊＋プロジェクタが壊れる
                    // 電文送っても応答が返ってくることはないのでネットワーク設定し直す、
                    // Bridge Bootになったり
                    // Power on自体がやり直しになると面倒くさいので

                    shutDownNetwork();
                    // Unlike the DISCONNECT branch, the network is first shut down and given
                    // WAIT_TIME before being rebuilt.
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // ErrorCode.NULL comes from rcv_status 0 on the path where the mode did not
                    // change, and ends the sequence with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // エラーが発生したらとりあえず
                    // SetCommandに戻る
                    // SetCommand以降のエラーは無視して
                    // 応答返ってくるまで設定し続けるか
                    // 設定ファイル探しなおさせる。
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any other code ends the sequence with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
	    }

        //(新)コマンドで機種判定
        // zero A0で拡張版を取得
        // 拡張版に基づいて機種判定
        public void getModelType()
        {
			// okModelType becomes true only after a reply matched one of the three known model
			// codes, so a recognised projector is queried once and later calls return DO at once;
			// an OTHER result leaves it false and the query repeats on the next call.
			if (okModelType)
			{
				process_type = ProcessType.DO;
				return;
			}

			// 互換モードへ変更
			setToCompatible();
			// The outcome of setToCompatible is read from process_type; anything but DO returns at
			// once, leaving that value for the caller.
			if( process_type != ProcessType.DO )
			{
				return;
			}

			//１ビート入ったらコマンド送信へ
			Program.mainCtrl.sendN_Comp();

			bool ret;

			// 受信ステータスをクリアする
            rcv_status = -1;

            // Same retry scheme as setToCEDIA, with reconnection in READY mode. Success or running
            // out of trials falls out of the loop into setToCEDIA, whose outcome then overwrites
            // process_type; the early returns skip that mode switch.
            for (int i = 0; i < TRIALNUM; i++)
            {
                this.timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);

                // getZ0A returning false means no reply is awaited, so the timer is stopped and
                // the sequence is sent back to TOP without retrying.
                ret = getZ0A();
                if (ret == true)
                {
                    do
                    {
                        // SN_NUM serves as the poll interval in milliseconds.
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled) timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // --------- model_name -----------
                            // 一旦rcvdataの配列にコピー
                            byte[] tmp_rcvdata = new byte[rcvLength];
                            // tmp_rcvdata holds a copy of the reply's rcvLength bytes; its first
                            // four bytes are what the model check below compares.
                            for (int k = 0; k < rcvLength; k++)
                            {
                                tmp_rcvdata[k] = rcvData[k];
                            }
                            modelName = new byte[NAME_LENGTH];
                            // modelName always ends up NAME_LENGTH bytes: a shorter reply is
                            // right-padded with spaces (0x20), a longer one is cut. With
                            // NAME_LENGTH 16, a 10-byte reply gives those 10 bytes plus 6 spaces,
                            // and a 20-byte reply keeps only its first 16.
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
                                        // スペースで埋める
                                        modelName[j] = 0x20;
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

                            // h_fileにmodel_name書込み
                            this.h_colorProf.model_name = this.modelName;
                            // The three headers receive modelName before the type check, so they
                            // are filled even when the model turns out to be OTHER.
                            this.h_calibData.model_name = this.modelName;
                            this.h_calibLog.model_name = this.modelName;

                            // 拡張版取得
                            // PJ機種判定
                            string s_XHH4 = System.Text.Encoding.ASCII.GetString(XHH4, 0, 4);
                            string s_XHK1 = System.Text.Encoding.ASCII.GetString(XHK1, 0, 4);
                            string s_XHK3 = System.Text.Encoding.ASCII.GetString(XHK3, 0, 4);
                            string s_XHK2 = System.Text.Encoding.ASCII.GetString(XHK2, 0, 4);
                            string s_XHP1 = System.Text.Encoding.ASCII.GetString(XHP1, 0, 4);
                            string s_XHP2 = System.Text.Encoding.ASCII.GetString(XHP2, 0, 4);
                            string s_XHP3 = System.Text.Encoding.ASCII.GetString(XHP3, 0, 4);

                            string s_A0A1 = System.Text.Encoding.ASCII.GetString(A0A1, 0, 4);
                            string s_B2A1 = System.Text.Encoding.ASCII.GetString(B2A1, 0, 4);
                            string s_B2A2 = System.Text.Encoding.ASCII.GetString(B2A2, 0, 4);
                            string s_B2A3 = System.Text.Encoding.ASCII.GetString(B2A3, 0, 4);
                            // Only the first four reply bytes are decoded as ASCII for the
                            // comparison, so the reply must be at least four bytes long.
                            string s_getrcv = System.Text.Encoding.ASCII.GetString(tmp_rcvdata, 0, 4);

                            // The first match among B2A1, B2A2 and B2A3 sets the projector type to
                            // NX9, NX7 or NX5 and sets okModelType; only these three codes are
                            // compared.
                            if (s_getrcv.CompareTo(s_B2A1) == 0)
                            { // NX9
                                this.okModelType = true;
                                this.pj_type = ProjectorType.NX9;
                            }
                            else if (s_getrcv.CompareTo(s_B2A2) == 0)
                            { // NX7
                                this.okModelType = true;
                                this.pj_type = ProjectorType.NX7;
                            }
                            else if (s_getrcv.CompareTo(s_B2A3) == 0)
                            { // NX5
                                this.okModelType = true;
                                this.pj_type = ProjectorType.NX5;
                            }
                            else
                            {
                                // An unknown code still counts as SUCCESS so the sequence goes on,
                                // but as OTHER with okModelType false.
                                this.okModelType = false;
                                this.pj_type = ProjectorType.OTHER;
                            }
                            error_code = ErrorCode.SUCCESS;
                            break;

                        case 1:
                            // リターンコード 非0時
                            okModelType = false;
                            // Every failure status clears okModelType, so a later call runs the
                            // query again instead of taking the early return.
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            // タイムアウト
                            okModelType = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            okModelType = false;
                            // 通信切断
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        // Any other status, including a leftover -1, is treated as a hang and
                        // leads to a network rebuild.
                        default:
                            okModelType = false;
                            // ハング
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // 応答NGや通信タイムアウト、
                    // エラーコード返ってきた時
                    // もういちどだけ送る
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // 通信切れたので通信張り直してさいトライ
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // たまに
                    // PCのネットワークスタック破壊＋プロジェクタが壊れる
                    // 電文送っても応答が返ってくることはないのでネットワーク設定し直す、
                    // Bridge Bootになったり
                    // Power on自体がやり直しになると面倒くさいので

                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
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
                    // エラーが発生したらとりあえず
                    // SetCommandに戻る
                    // SetCommand以降のエラーは無視して
                    // 応答返ってくるまで設定し続けるか
                    // 設定ファイル探しなおさせる。
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

			// CEDIAに切り替え
			setToCEDIA();
        }

		// 機種名取得
		public void getModelName()
	    {
			// 互換モードへ変更
			setToCompatible();
			// Same sequence as getModelType through the same getZ0A query, but without the
			// okModelType shortcut; it stores only the name and leaves pj_type and okModelType
			// untouched.
			if( process_type != ProcessType.DO )
			{
				return;
			}

			//１ビート入ったらコマンド送信へ
			Program.mainCtrl.sendN_Comp();

			bool ret;

			// 受信ステータスをクリアする
			rcv_status = -1;

			for (int i = 0; i < TRIALNUM; i++)
			{
				this.timeout_timer.Start();
				Thread.Sleep(WAIT_TIME_CMP);

				ret = getZ0A();
				if (ret == true)
				{
					do
					{
						System.Threading.Thread.Sleep(SN_NUM);
					} while (rcv_flag);

					if (timeout_timer.Enabled) timeout_timer.Stop();

					switch (rcv_status)
					{
					case 0:
						// Same pad-or-cut rule as in getModelType: the result is exactly
						// NAME_LENGTH bytes, space-filled past the end of the reply.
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
									// スペースで埋める
									modelName[j] = 0x20;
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
						// h_fileにmodel_name書込み
						this.h_colorProf.model_name = this.modelName;
						this.h_calibData.model_name = this.modelName;
						this.h_calibLog.model_name = this.modelName;
						// Any reply with status 0 counts as success; its content is not checked
						// here.
						error_code = ErrorCode.SUCCESS;
						break;

					case 1:
						// リターンコード 非0時
						error_code = ErrorCode.GET_ERRORCODE;
						break;
					case 2:
						// タイムアウト
						error_code = ErrorCode.TIMEOUT;
						break;
					case 3:
						// 通信切断
						error_code = ErrorCode.DISCONNECT;
						break;
					default:
						// ハング
						error_code = ErrorCode.NOT_RESPONSE;
						break;
					}
				}
				else
				{
					if (timeout_timer.Enabled) timeout_timer.Stop();
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// Success ends the loop; so does running out of trials, and both paths then reach
				// setToCEDIA.
				if (error_code == ErrorCode.SUCCESS)
				{
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
					// 応答NGや通信タイムアウト、
					// エラーコード返ってきた時
					// もういちどだけ送る
					continue;
				}
				else if (error_code == ErrorCode.DISCONNECT)
				{
					// 通信切れたので通信張り直してさいトライ
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
						if (okNetWork) break;
					}
					if (okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					// A hang is handled by shutting the network down, waiting WAIT_TIME and
					// reconnecting in READY mode.
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.READY);
						Thread.Sleep(WAIT_TIME);
						if (okNetWork) break;
					}
					if (okNetWork == false)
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

			// CEDIAに切り替え
			setToCEDIA();
		}

        // 入力系統の設定　SignalSource構造体
        public void getEnableInput()
        {
            // 受信ステータスをクリアする
            rcv_status = -1;

            // Queries the input setting with getSC in the current command mode, without switching
            // to compatible or CEDIA mode first, and keeps enableInput false on every failure
            // status.
            for (int i = 0; i < TRIALNUM; i++)
            {
                this.timeout_timer.Start();
	            // A fixed 100 ms pause takes the place of WAIT_TIME_CMP here.
	            Thread.Sleep(100);

                // A false return from getSC skips the wait and sends the sequence to TOP.
                if(getSC())
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled) timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // broadcast_ipaddr holds only a copy of the reply here; the whole
                            // reply is decoded, not a fixed four bytes.
                            byte[] broadcast_ipaddr = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                broadcast_ipaddr[j] = rcvData[j];
                            }

                            string s_enginput = System.Text.Encoding.ASCII.GetString(EN_SC, 0, 1);
                            string s_getrcv = System.Text.Encoding.ASCII.GetString(broadcast_ipaddr, 0, rcvLength);

                            // enableInput is set true when the reply text compares equal to the
                            // single character taken from EN_SC; a reply of one different
                            // character gives false.
                            if (s_getrcv.CompareTo(s_enginput) == 0)
                            {
                                this.enableInput = true;
                            }
                            else
                            {
                                this.enableInput = false;
                            }
				            // A reply that does not match EN_SC is still a successful read; only
				            // the flag differs.
				            error_code = ErrorCode.SUCCESS;
                            break;

                        case 1:
			                // リターンコード 非0時
                            this.enableInput = false;
				            error_code = ErrorCode.GET_ERRORCODE;
					        break;
                        case 2:
			                // タイムアウト
                            this.enableInput = false;
				            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.enableInput = false;
				            // 通信切断
				            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.enableInput = false;
				            // ハング
				            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // 応答NGや通信タイムアウト、
                    // エラーコード返ってきた時
                    // もういちどだけ送る
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // 通信切れたので通信張り直してさいトライ
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnection here uses NORMAL mode rather than READY as in the model
                        // queries.
                        initNetwork(CmdProc.CommandMode.NORMAL);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // たまに
                    // PCのネットワークスタック破壊＋プロジェクタが壊れる
                    // 電文送っても応答が返ってくることはないのでネットワーク設定し直す、
                    // Bridge Bootになったり
                    // Power on自体がやり直しになると面倒くさいので

                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.NORMAL);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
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
                    // エラーが発生したらとりあえず
                    // SetCommandに戻る
                    // SetCommand以降のエラーは無視して
                    // 応答返ってくるまで設定し続けるか
                    // 設定ファイル探しなおさせる。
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
        /// Switches to CEDIA mode, then reads the eco-mode setting with getFU(0) and sets ecomode
        /// when the reply equals the first character of ON_EM. The process_type left by setToCEDIA
        /// is not checked before the query, and the retry and recovery branches match
        /// getEnableInput, reconnecting in NORMAL mode.
        /// </summary>
        public void getEcoMode()
        {
              // CEDIAに戻す
            setToCEDIA();

            // 受信ステータスをクリアする
            rcv_status = -1;
            
            for (int i = 0; i < TRIALNUM; i++)
            {
                this.timeout_timer.Start();
	            Thread.Sleep(100);

                // getFU(0) returning false means the query was not sent, so the flow goes back to
                // TOP.
                if ( this.getFU(0) == true )
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled) timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            byte[] broadcast_ipaddr = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                            {
                                broadcast_ipaddr[j] = rcvData[j];
                            }

                            string s_enginput = System.Text.Encoding.ASCII.GetString(ON_EM, 0, 1);
                            string s_getrcv = System.Text.Encoding.ASCII.GetString(broadcast_ipaddr, 0, rcvLength);

                            // Same one-character comparison as in getEnableInput, here against
                            // ON_EM.
                            if (s_getrcv.CompareTo(s_enginput) == 0)
                            {
                                this.ecomode = true;
                            }
                            else
                            {
                                this.ecomode = false;
                            }

				            // A reply that does not match is still SUCCESS, with ecomode false.
				            error_code = ErrorCode.SUCCESS;
                            break;

                        case 1:
			            // リターンコード 非0時
                            this.ecomode = false;
				            error_code = ErrorCode.GET_ERRORCODE;
					        break;
                        case 2:
			            // タイムアウト
                            this.ecomode = false;
				            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.ecomode = false;
				            // 通信切断
				            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            // Every failure status leaves ecomode false before the recovery branch
                            // below runs.
                            this.ecomode = false;
				            // ハング
				            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // 応答NGや通信タイムアウト、
                    // エラーコード返ってきた時
                    // もういちどだけ送る
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // 通信切れたので通信張り直してさいトライ
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.NORMAL);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // たまに
                    // PCのネットワークスタック破壊＋プロジェクタが壊れる
                    // 電文送っても応答が返ってくることはないのでネットワーク設定し直す、
                    // Bridge Bootになったり
                    // Power on自体がやり直しになると面倒くさいので

                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.NORMAL);
						Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (okNetWork == false)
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
                    // エラーが発生したらとりあえず
                    // SetCommandに戻る
                    // SetCommand以降のエラーは無視して
                    // 応答返ってくるまで設定し続けるか
                    // 設定ファイル探しなおさせる。
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    // Any other code ends with CLOSE; on success the loop ends with process_type
                    // DO and no further mode switch.
                    return;
                }
            }
        }
    }
}
