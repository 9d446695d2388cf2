/*
 * Sends picture-adjustment commands to the projector and confirms each one, reporting the outcome
 * through the shared process_type field rather than a return value: DO on success, TOP when a
 * command could not be sent, CLOSE on an unexpected reply, and RE_BOOT when reconnection fails.
 * Every write method follows the same pattern: reset rcv_status, then for up to TRIALNUM attempts
 * start timeout_timer, send, poll rcv_flag every SN_NUM ms, and turn rcv_status plus returnCode
 * into an error_code that decides whether to stop, retry or reconnect. setEnvParam and setJPD also
 * read the value back (checkENV, checkJPD) before counting a write as done. Methods that need
 * compatible mode call setToCompatible first and continue only if process_type is DO afterwards.
 */
#define CALIB_ADJ
#define MONO_OPT_ADJ
#define _0x07
#define MIX_COLOR_MODE_CHANGE

using System;
using System.Text;

using System.Net.Sockets;


using Network_Library;

using AppSetingInfoFile;
using System.Reflection;//_LAHD追加
using System.Collections;//_LAHD追加
using System.Text.RegularExpressions;// TEST追加
using System.Globalization;

using System.Threading;

using System.Timers;

namespace AppCtrl
{
	/// <summary>
	/// コントロール用クラス
	/// </summary>
	public partial class AppControl
	{
		#region 全体のPM処理(ヘッダ)

		#region 全体のPM(PM)
		/// <summary>
		/// 調整アプリ起動時に行う設定コマンド。
		/// $PMを送信し、5秒以内に$C、または$D1が帰ってくるかどうかを処理する
		/// </summary>
		/// <param name="param">設定したい最終階調数をByte型で格納しておく</param>
		public void setPctAdjParam(byte param)
		{
			//ここで、自動でCEIAに変更するようにする
			setToCEDIA();//比較設定→色味設定変更（CEIAに差し替える）
			// rcv_status starts at -1 so that, if nothing updates it while rcv_flag is polled, the
			// switch falls to its default branch and the attempt counts as NOT_RESPONSE. It is set
			// here, before the retry loop, and not again between attempts inside the loop.
			rcv_status = -1;

			Boolean result;
			// Any value other than 7 sends one PM command and returns. Only 7 takes the
			// colour-profile path below, which ends by switching back to CEDIA.
			if (param != 7)
			{
				// SUCCESS ends the loop by pushing i to TRIALNUM. GET_ERRORCODE and TIMEOUT simply
				// try again, while DISCONNECT and NOT_RESPONSE reconnect and then try again. NULL,
				// NOT_SETCOMMAND and any other code return at once. If every attempt ends in a
				// retryable code, the method returns with process_type as setToCEDIA left it.
				for (int i = 0; i < this.TRIALNUM; i++)
				{
					//遷移ロックタイマー
					timeout_timer.Start();

					Thread.Sleep(100);//いらないかもしれないが、一応グラフが崩れないための待ち時間

					//PM設定を実施
					result = setPM(param);
					//送信したならば處理
					if (result)//_MK4修正
					{
						// Blocks this thread until rcv_flag clears, checking every SN_NUM ms. No
						// limit of its own is applied here, so the wait lasts until something
						// clears rcv_flag.
						do
						{
							Thread.Sleep(SN_NUM);
						} while (rcv_flag);//準正常、正常、TimeOut(準正常処理もコミット34以上の必要あり)
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}

						// Case 0 maps to NULL, which the checks below treat as an unexpected
						// finish and close on. Case 1 also needs returnCode: zero gives SUCCESS,
						// and any other value gives GET_ERRORCODE, which is retried.
						switch (rcv_status)
						{
							case 0://正常終了
								error_code = ErrorCode.NULL;
								break;

							case 1://$D1Cを受信　正常でありながら、Result判定が必要
								if (returnCode == 0)
								{
									error_code = ErrorCode.SUCCESS;
								}
								else
								{
									error_code = ErrorCode.GET_ERRORCODE;
								}
								break;

							case 2://TimeOut
								error_code = ErrorCode.TIMEOUT;
								break;

							case 3://切断E
								error_code = ErrorCode.DISCONNECT;
								break;

							default://タイマーが発動しないとき＝応答が返ってきていない			
								error_code = ErrorCode.NOT_RESPONSE;
								break;
						}
					}
					//送信失敗ならば処理
					else
					{
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						// A command that could not be sent is not retried; the NOT_SETCOMMAND
						// branch below returns the flow to TOP.
						error_code = ErrorCode.NOT_SETCOMMAND;
					}

					//設定コマンド送信後の処理確認
					if (error_code == ErrorCode.SUCCESS)//$D1Cを受信できていたならば、返信電文内容判定
					{
						//D1,C=正常、D1,Xxx=異常、
						i = TRIALNUM; //ループ終了

						// DO is what callers read as success, and error_code stays SUCCESS after
						// the loop ends.
						process_type = ProcessType.DO;//返信電文確認済み
					}
					else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
					{
						//TIMEOUTのときの再送
					}
					else if (error_code == ErrorCode.DISCONNECT)//切断状態から$D1…のコマンド受信
					{
						// Reconnects in OTHER mode up to CONNECT_TRIALNUM times, waiting WAIT_TIME
						// after each try. If okNetWork is still false after all tries, the method
						// gives up with RE_BOOT. Otherwise the outer loop resends on its next
						// attempt, so a reconnection uses up one of the TRIALNUM attempts.
						for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
						{
							initNetwork(CmdProc.CommandMode.OTHER);
							Thread.Sleep(WAIT_TIME);
							if (this.okNetWork)
							{
								break;
							}
						}
						if (this.okNetWork == false)
						{
							process_type = ProcessType.RE_BOOT;
							return;
						}
					}
					else if (error_code == ErrorCode.NOT_RESPONSE)
					{
						//通信が途絶えたと思われるので、接続を切り、再度受信開始処理を行う
						shutDownNetwork();
						Thread.Sleep(WAIT_TIME);

						// Unlike DISCONNECT, a missing reply first shuts the connection down and
						// waits WAIT_TIME before running the same reconnect loop.
						for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
						{
							initNetwork(CmdProc.CommandMode.OTHER);
							Thread.Sleep(WAIT_TIME);
							if (this.okNetWork)
							{
								break;
							}
						}
						if (this.okNetWork == false)
						{
							process_type = ProcessType.RE_BOOT;
							return;
						}
					}
					else if (error_code == ErrorCode.NULL)
					{
						//問題なく終了した場合は発生しないはず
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
				return;
			}

			//カラープロファイルから比較設定値を決定する
			string colorProfile = "";
			// A null colorProfile leaves the string empty, which no case matches, so profileNum
			// becomes the default 14.
			if (Program.mainCtrl.adjParam.colorProfile != null)
			{
				// ASCII-decodes the stored bytes into the code string matched below. Any string
				// not listed, including a lower-case form such as "0a", falls to the default of
				// 14.
				colorProfile = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
			}

			byte profileNum;
			// The six listed models take the code's hex value directly, so "0A" gives 10 and "1E"
			// gives 30, while "17" to "1D" fall to the default 14. Other models use a reordered
			// table in which, for example, "00" gives 14, "03" gives 5 and "0A" gives 8.
			if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
				Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
				Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
				Program.mainCtrl.PJ_Type == ProjectorType.NX5)
			{
				switch (colorProfile)
				{
					case "00": profileNum = 0; break;
					case "01": profileNum = 1; break;
					case "02": profileNum = 2; break;
					case "03": profileNum = 3; break;
					case "04": profileNum = 4; break;
					case "05": profileNum = 5; break;
					case "06": profileNum = 6; break;
					case "07": profileNum = 7; break;
					case "08": profileNum = 8; break;
					case "09": profileNum = 9; break;
					case "0A": profileNum = 10; break;
					case "0B": profileNum = 11; break;
					case "0C": profileNum = 12; break;
					case "0D": profileNum = 13; break;
					case "0E": profileNum = 14; break;
					case "0F": profileNum = 15; break;
					case "10": profileNum = 16; break;
					case "11": profileNum = 17; break;
					case "12": profileNum = 18; break;
					case "13": profileNum = 19; break;
					case "14": profileNum = 20; break;
					case "15": profileNum = 21; break;
					case "16": profileNum = 22; break;
					case "1E": profileNum = 30; break;
					case "1F": profileNum = 31; break;
					case "20": profileNum = 32; break;
					case "21": profileNum = 33; break;
					case "22": profileNum = 34; break;
					default: profileNum = 14; break;
				}
			}
			else
			{
				switch (colorProfile)
				{
					case "00": profileNum = 14; break;
					case "01": profileNum = 1; break;
					case "02": profileNum = 2; break;
					case "03": profileNum = 5; break;
					case "04": profileNum = 3; break;
					case "05": profileNum = 4; break;
					case "06": profileNum = 6; break;
					case "07": profileNum = 7; break;
					case "08": profileNum = 9; break;
					case "09": profileNum = 10; break;
					case "0A": profileNum = 8; break;
					case "0B": profileNum = 11; break;
					case "0C": profileNum = 12; break;
					case "0D": profileNum = 13; break;
					case "0E": profileNum = 16; break;
					case "0F": profileNum = 17; break;
					case "10": profileNum = 18; break;
					case "11": profileNum = 19; break;
					case "12": profileNum = 20; break;
					default: profileNum = 14; break;
				}
			}

			//ここで、自動でCompatibleに変更するようにする
			setToCompatible();
			// Any process_type other than DO after setToCompatible stops the method here, before
			// sendN_Comp and the Z50 send, and also skips the closing setToCEDIA.
			if (process_type != ProcessType.DO)
			{
				return;
			}
			// sendN_Comp runs once compatible mode has been confirmed and before any Z50 attempt.
			Program.mainCtrl.sendN_Comp();

			rcv_status = -1;

			// Uses the same retry rules as the PM loop, except that reconnection is done in ADJUST
			// mode and each attempt waits WAIT_TIME_CMP before sending. Only leaving this loop
			// normally, after success or after all attempts, reaches the final switch back to
			// CEDIA; every return inside the loop skips that switch.
			for (int i = 0; i < this.TRIALNUM; i++)
			{
				//遷移ロックタイマー
				timeout_timer.Start();
				Thread.Sleep(WAIT_TIME_CMP);

				//Z50設定を実施
				result = setZ50(profileNum);
				if (result)
				{
					do
					{
						Thread.Sleep(SN_NUM);
					} while (rcv_flag);
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch (rcv_status)
					{
						case 0://正常終了
							error_code = ErrorCode.NULL;
							break;

						case 1://$D1Cを受信　正常でありながら、Result判定が必要
							if (returnCode == 0)
							{
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;

						case 2://TimeOut
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3://切断
							error_code = ErrorCode.DISCONNECT;
							break;

						default://タイマーが発動しないとき＝応答返ってきていない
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
					//設定コマンド送信後の処理確認
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				if (error_code == ErrorCode.SUCCESS)//$D1Cを受信できていたならば、返信電文内容判定
				{
					i = TRIALNUM; //ループ終了
					process_type = ProcessType.DO;//返信電文確認済み
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
					//TIMEOUTのときの再送
				}
				else if (error_code == ErrorCode.DISCONNECT)//切断状態から$D1…のコマンド受信
				{
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.ADJUST);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					//通信が途絶えたと思われるので、接続を切り、再度受信開始処理を行う
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);

					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.ADJUST);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NULL)
				{
					//問題なく終了した場合は発生しないはず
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

			//CEIAに戻す
			setToCEDIA();
		}
		#endregion

		#region Gamma調整データの送信(DENAC)
		/// <summary>
		/// ガンマ調整データ送信&CTM設定送信
		/// </summary>
		public void setGammaCalibResult()
		{
			// rcv_status is cleared both before and after setToCompatible, so the CTM loop starts
			// from -1 whatever the mode switch left behind.
			rcv_status = -1;
			//ここで、自動でCompatibleに変更するようにする
			setToCompatible();
			// As in the profile path, the CTM data is sent only when setToCompatible leaves
			// process_type at DO. This method does not switch back to CEDIA afterwards.
			if (process_type != ProcessType.DO)
			{
				return;
			}

			rcv_status = -1;

			Boolean result;
			// Retry rules match the other loops, with ADJUST-mode reconnection and a WAIT_TIME_CMP
			// pause before each send. After TRIALNUM retryable failures the method returns with
			// process_type still at the DO that setToCompatible left.
			for (int i = 0; i < this.TRIALNUM; i++)
			{
				//遷移ロックタイマー
				timeout_timer.Start();
				Thread.Sleep(WAIT_TIME_CMP);

				//$D2CTMを送信
				result = setCTM();
				if (result)
				{
					do
					{
						Thread.Sleep(SN_NUM);
					} while (rcv_flag);//準正常、正常、TimeOut(準正常処理もコミット34以上の必要あり)
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch (rcv_status)
					{
						case 0://正常終了
							error_code = ErrorCode.NULL;
							break;

						case 1://$D1Cを受信　正常でありながら、Result判定が必要
							if (returnCode == 0)
							{
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;

						case 2://TimeOut
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3://切断
							error_code = ErrorCode.DISCONNECT;
							break;

						default://タイマーが発動しないとき＝応答返ってきていない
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
					//設定コマンド送信後の処理確認
					error_code = ErrorCode.NOT_SETCOMMAND;

				}

				if (error_code == ErrorCode.SUCCESS)//$D1Cを受信できていたならば、返信電文内容判定
				{
					//D1,C=正常、D1,Xxx=異常、
					i = TRIALNUM; //ループ終了

					process_type = ProcessType.DO;//返信電文確認済み
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
					//TIMEOUTのときの再送
				}
				else if (error_code == ErrorCode.DISCONNECT)//切断状態から$D1…のコマンド受信
				{
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.ADJUST);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					//通信が途絶えたと思われるので、接続を切り、再度受信開始処理を行う
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);

					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.ADJUST);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NULL)
				{
					//問題なく終了した場合は発生しないはず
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
		
		#endregion

		#region 全体のPM処理3(PK)

		#region 全体のPM4(5 or 6)
		/// <summary>
		/// CAILBプロジェクタ用PM処理、通信部
		/// 設定をPCから送信し、同じ値をプロジェクタから返信してもらう
		/// </summary>
		/// <param name="param">設定タイプ(PictureMode、PictureTone、Dark、Bright、Color_Temp)</param>
		public void setEnvParam(byte param, Boolean sw)
		{
			#region NG4K対策(測定値が特殊、MPC設定値送信後、500msぐらい待ったほうが良い)
            // The wait before the write depends on the model. The X700/X500 pair and the six-model
            // group both wait 3500 ms when param is 1 and 350 ms otherwise. Any other model sends
            // with no extra wait.
            if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                Program.mainCtrl.PJ_Type == ProjectorType.X500)
			{
				if (param == 1)
				{
					System.Threading.Thread.Sleep(3500);
				}
				else
				{
					System.Threading.Thread.Sleep(350);
				}
			}
            else if (Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                     Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                     Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||//_ZEUS_Z1追加(画面暗)
                     Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                     Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                     Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {


                if (param == 1)
                {
                    System.Threading.Thread.Sleep(3500);
                }
                else
                {
                    System.Threading.Thread.Sleep(350);//NG4Kを安定させるためのウエイト
                }
            }
            #endregion

			rcv_status = -1;

			Boolean result;
			// Each attempt writes with setPM4 and, on a SUCCESS reply, reads the value back
			// through checkENV. Only a matching read-back sets DO and ends the loop.
			for (int i = 0; i < TRIALNUM; i++)
			{
				//遷移ロックタイマー
				timeout_timer.Start();

				Thread.Sleep(100);//いらないかもしれないが、一応グラフが崩れないための待ち時間

				//MPC設定を実施
				result = setPM4(param, sw);

				//送信できたならば、
				if (result)
				{
					do { Thread.Sleep(SN_NUM); } while (rcv_flag);
					if (timeout_timer.Enabled) { timeout_timer.Stop(); }

					//通信エラー判定 
					switch (rcv_status)
					{
						case 0://正常終了
							error_code = ErrorCode.NULL;
							break;

						case 1://$D1Cを受信　正常でありながら、Result判定が必要
							if (returnCode == 0)
							{
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;

						case 2://Timeout
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3://切断
							error_code = ErrorCode.DISCONNECT;
							break;

						default://タイマーが発動しないとき＝応答返ってきていない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}//送信できなかったならば、
				else
				{
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					//設定コマンド送信後の処理確認
					error_code = ErrorCode.NOT_SETCOMMAND;
				}



				#region エラー読み込んだら、再試行する
				//エラーだった場合処理
				if (error_code == ErrorCode.SUCCESS)
				{
					// checkENV runs its own retry loop and may change process_type. Only RE_BOOT
					// from it ends this method. A false result with TOP or CLOSE still lets the
					// next write attempt run, and a later success there sets DO again.
					Boolean ret = checkENV(param, sw);
					if (ret)
					{
						i = TRIALNUM; //Loop終了
						process_type = ProcessType.DO;
					}
					else if (process_type == ProcessType.RE_BOOT)
					{
						return;
					}
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == ErrorCode.DISCONNECT)
				{
					// Reconnection here uses OTHER mode, as in the PM path of setPctAdjParam.
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					//通信が途絶えたと思われるので、接続を切り、再度受信開始処理を行う
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);

					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{

						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NULL)
				{
					//問題なく終了した場合は発生しないはず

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
				#endregion

			}

		}
		#endregion

		#region PM3(MK6)
		#region PM3_5 or 6(set)
		/// <summary>
		/// 調整コマンド、JPD送信処理(送信)
		/// </summary>
		public void setJPD(EnvCmdType cmdType)
		{
            //何もしない
            if (cmdType == EnvCmdType.DR
                 || cmdType == EnvCmdType.DG
                 || cmdType == EnvCmdType.DB)
            {
                // DR, DG and DB are accepted but never sent. The method returns with process_type,
                // rcv_status and error_code untouched.
                return;
            }

			rcv_status = -1;
			Boolean result;
			for (int i = 0; i < TRIALNUM; i++)
			{
				//遷移ロックタイマー
				timeout_timer.Start();

				// Settling waits before each send: LA, CL and EN wait 2800 ms, CM waits 350 ms
				// only on the listed models, and every other type sends with no extra wait. These
				// waits run after timeout_timer has been started.
				if (cmdType == EnvCmdType.LA)
				{
					Thread.Sleep(2800);//_2800変更
				}
				else if (cmdType == EnvCmdType.CL)
				{
					Thread.Sleep(2800);//_2800変更
				}
                else if (cmdType == EnvCmdType.EN)
                {
                    Thread.Sleep(2800);
                }
                else if (cmdType == EnvCmdType.CM)
                {
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X500 ||                        
                        Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||//_ZEUS_Z1追加(暗)
                        Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                        Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        System.Threading.Thread.Sleep(350);
                    }
				}

                // Only the X75 model sends through setPM3_MK5; every other model, including ones
                // missing from the lists above, goes through setPM3_MK6.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    result = setPM3_MK5(cmdType);
                }
                else
                {
                    result = setPM3_MK6(cmdType);
                }
				//送信できたならば、
				if (result)
				{
					do { Thread.Sleep(SN_NUM); } while (rcv_flag);
					if (timeout_timer.Enabled) { timeout_timer.Stop(); }

					switch (rcv_status)
					{
						case 0://正常終了
							error_code = ErrorCode.NULL;
							break;

						case 1://$D1Cを受信　正常でありながら、Result判定が必要
							if (returnCode == 0)
							{
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;

						case 2://Timeout
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3://切断
							error_code = ErrorCode.DISCONNECT;
							break;

						default://タイマーが発動しないとき＝応答返ってきていない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				//送信できなかったならば
				else
				{
					if (timeout_timer.Enabled) { timeout_timer.Stop(); }
					//設定コマンド送信後の処理確認
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				#region エラー読み込んだら、再試行する
				if (error_code == ErrorCode.SUCCESS)
				{
					//返りの値と、現状の状態を確認し、判定する
					Boolean ret = checkJPD(cmdType);
					// checkJPD judges the reply against the current state. A false result with
					// RE_BOOT ends the method, and any other false result moves on to the next
					// attempt.
					if (ret)
					{
						i = TRIALNUM; //Loop終了
						process_type = ProcessType.DO;
					}
					else if (process_type == ProcessType.RE_BOOT)
					{
						return;
					}
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == ErrorCode.DISCONNECT)//切断状態から$D1…のコマンド受信
				{
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NULL)
				{
					//問題なく終了した場合は発生しないはず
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

				#endregion
			}
			// A write that no attempt completed ends the method with TOP.
			if (error_code != ErrorCode.SUCCESS)
			{
				// A final attempt that got SUCCESS but failed checkJPD keeps error_code at
				// SUCCESS, so this assignment is skipped and process_type stays as it was after
				// that attempt.
				process_type = ProcessType.TOP;
			}
		}
		#endregion

        /// <summary>
        /// PM3送信処理(モード名称格納部のみ送信)
        /// </summary>
        public void setJPD_AdjustName()
        {
            // The code defaults to empty, which matches no case below and returns without sending.
            string code = "";
            // Nothing is sent when pmux is null.
            if (jpd_param.pmux != null)
            {
                #region 送信順領域(検索しやすい順)
                //モード名称を格納する.
                if (Program.mainCtrl.adjParam.pictureMode != null)
                {
                    code = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);//Byte[]配列をStringに変換したい
                }
                int num;
                // Only picture-mode codes 0C to 11 get a name sent. Any other code, including an
                // empty one from a null pictureMode, returns without a send.
                switch (code)
                {
                    case "0C":
                    case "0D":
                    case "0E":
                    case "0F":
                    case "10":
                    case "11":
                        break;

                    default:
                        return;//上記以外は変更しない
                }

                #region 変換＆送信
                num = 0;
                // Parses the code as hex and subtracts 12, giving indexes 0 to 5; for example,
                // "0E" is 14 and becomes 2. All six accepted codes parse, so the num = 0 fallback
                // is not reached for them.
                if (Int32.TryParse(code, NumberStyles.AllowHexSpecifier, null, out num))
                {
                    num = num - 12;
                }

                // No retry loop, timer or reply check surrounds this call, unlike the other sends
                // in this class.
                setPMAdjustName(num, this.jpd_param.pmux);
                #endregion
                #endregion
            }
        }

		#region JPD_checkENV (set)
		/// <summary>
		/// 送られてきた値と一致するかチェックする
		/// </summary>
		/// <param name="cmdType"></param>
		/// <returns></returns>
		public Boolean checkENV(Byte cmdType, Boolean sw)
		{
			// Returns true only when a read-back matches. Every other exit returns false, with
			// process_type set to RE_BOOT, CLOSE or TOP, or left unchanged when all attempts end
			// without a match.
			Boolean ret = false;
			Byte[] tmp_byte_check = new byte[2] { 0x00, 0x00 };

			rcv_status = -1;
			Boolean result;
			// Runs TRIALNUM - 1 read attempts, one fewer than the write loops, so a TRIALNUM of 1
			// gives no read at all and returns false at once.
			for (int i = 0; i < TRIALNUM - 1; i++)
			{
				//遷移ロックタイマー
				timeout_timer.Start();

				Thread.Sleep(100);//いらないかもしれないが、一応グラフが崩れないための待ち時間//_480変更_150変更

				// getPM4 requests the current value for cmdType; the value is compared below
				// rather than written.
				result = getPM4(cmdType);//いまの状態読み込む
				//送信したならば處理
				if (result)//送信したならば、返信が帰ってくるまで(SN_NUMms置きに送信しているかの確認)Loop
				{
					do { Thread.Sleep(SN_NUM); } while (rcv_flag);
					if (timeout_timer.Enabled) { timeout_timer.Stop(); }

					switch (rcv_status)
					{
						// Unlike in the write loops, status 0 is the expected reply here: it
						// carries the value to compare and leads to SUCCESS.
						case 0://正常終了
							#region 送られてきた値と比較
							#region チェックする値決定
							// Copies the first rcvLength bytes of rcvData, so the comparison uses
							// only this reply's length.
							Byte[] tmp_byte = new Byte[this.rcvLength];
							for (int j = 0; j < this.rcvLength; j++)
							{
								tmp_byte[j] = rcvData[j];
							}

							//状態に応じて比較値決定
							switch (cmdType)
							{
								case (Byte)EnvCmdType.PM:
									if (sw == true)
									{
										tmp_byte_check = this.envCalcParam.pictureMode;
									}
									else
									{
										tmp_byte_check = this.envOriginParam.pictureMode;
									}
									break;

								case 1: // PT (FW), getPM4's code
									if (sw == true)
									{
										tmp_byte_check = this.envCalcParam.pictureTone;
									}
									else
									{
										tmp_byte_check = this.envOriginParam.pictureTone;
									}
									break;

								case 2: // DA (KW)
									if (sw == true)
									{
										tmp_byte_check = this.envCalcParam.darkLevel;
									}
									else
									{
										tmp_byte_check = this.envOriginParam.darkLevel;
									}
									break;

								case 3: // BR (RW)
									if (sw == true)
									{
										tmp_byte_check = this.envCalcParam.brightLevel;
									}
									else
									{
										tmp_byte_check = this.envOriginParam.brightLevel;
									}
									break;

								case 4: // CO
									if (sw == true)
									{
										tmp_byte_check = this.envCalcParam.color;
									}
									else
									{
										tmp_byte_check = this.envOriginParam.color;
									}
									break;

								default:
									tmp_byte_check = null;
									break;
							}
							#endregion

							//送られてきた値と、比較する値が一緒かどうか判定する
							if (ArrayEquals(tmp_byte, tmp_byte_check))
							{
								ret = true;
							}
							else
							{
								ret = false;
							}
							#endregion
							// error_code is SUCCESS even when the values differ; only ret carries
							// the result of the comparison.
							error_code = ErrorCode.SUCCESS;
							break;

						// Status 1 counts as an error here without looking at returnCode, and the
						// read is retried.
						case 1://$D1Cを受信　正常でありながら、Result判定が必要
							error_code = ErrorCode.GET_ERRORCODE;
							break;

						case 2://Timeout
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3://切断
							error_code = ErrorCode.DISCONNECT;
							break;

						default://タイマーが発動しないとき＝応答返ってきていない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				//送信できなかったならば
				else
				{
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					//設定コマンド送信後の処理確認
					error_code = ErrorCode.NOT_SETCOMMAND;
				}


				//设置命令发送后，对错误的信息进行处理－－－－－－－－－－－－－－－－－－－－－ ①设置命令发送后，确认错误发生后－－－－－－－－－－－－
				//エラーが返ってきていなく、比較し同じだったならばREADループを抜ける
				//返ってきていなかった場合処理
				if (error_code == ErrorCode.SUCCESS)
				{
					// A SUCCESS whose value differs leaves ret false and falls through to the next
					// read attempt.
					if (ret)
					{
						//设置命令－－－－－－－－－－－－－－－－－－－－－－->对应 ①
						i = TRIALNUM; //ループ終了(READループ)
						process_type = ProcessType.DO;
						return true;
					}
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == ErrorCode.DISCONNECT)//切断状態から$D1…のコマンド受信
				{
					// Reconnects in OTHER mode up to CONNECT_TRIALNUM times. A successful
					// reconnection uses up the current read attempt.
					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)//设置命令－－－－－－－－－－－－－－－－－－－－－－－－－－－－>对应 ①-1
					{
						process_type = ProcessType.RE_BOOT;
						return false;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					//通信が途絶えたと思われるので、接続を切り、再度受信開始処理を行う
					shutDownNetwork();
					Thread.Sleep(WAIT_TIME);

					for (int j = 0; j < this.CONNECT_TRIALNUM; j++)
					{
						initNetwork(CmdProc.CommandMode.OTHER);
						Thread.Sleep(WAIT_TIME);
						if (this.okNetWork)
						{
							break;
						}
					}
					if (this.okNetWork == false)//设置命令－－－－－－－－－－－－－－－－－－－－－－－－－－－－>对应 ①-1
					{
						process_type = ProcessType.RE_BOOT;
						return false;
					}
				}
				else if (error_code == ErrorCode.NULL)
				{
					//問題なく終了した場合は発生しないはず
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
			// Reached when every read attempt ends in a mismatch, an error code, a timeout or a
			// successful reconnection. process_type is left as it was.
			return false;
		}
		#endregion

		#endregion

		#endregion
	}
    
}
