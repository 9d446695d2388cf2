/*
 * Reads the projector's picture-adjustment and environment settings, and writes one filter
 * setting, over the network command channel. The results are stored as raw reply byte arrays in
 * the adjParam, envCalcParam and envOriginParam fields. Every method runs the same blocking retry
 * pattern: start timeout_timer, send one query, wait while rcv_flag is set, then map rcv_status to
 * error_code. Errors either trigger a reconnect and a retry, or set process_type to RE_BOOT, CLOSE
 * or TOP for the caller to act on. The colour-filter read and the filter write switch the link
 * into compatible mode for their exchange and switch it back to CEDIA mode afterwards.
 */
using static Network_Library.CmdProc;
using Sensor_Library;
using System;
using System.Text;
using System.Threading;

namespace AppCtrl
{
	public partial class AppControl
	{
		/// <summary>
		/// Reads one picture-adjustment value into adjParam, chosen by param: 0 to 6 map to the
		/// fields in the storage switch below, and 7 takes a separate compatible-mode path that
		/// fills adjParam.cineFilter. For cases 2 to 4 the choice to query depends on
		/// adjParam.colorProfile and adjParam.lowLatency, so their current contents change the
		/// outcome. On success process_type becomes DO. On a fatal error it becomes RE_BOOT, CLOSE
		/// or TOP. After TRIALNUM failed trials with only GET_ERRORCODE or TIMEOUT, process_type is
		/// left as it was.
		/// </summary>
		public void getPctAdjParam(byte param)
		{
			// When sendQuery is false, the query is skipped and the stored field keeps its previous
			// value.
			bool sendQuery;
			// Any param other than 7, including values above 6, goes through the PM query path.
			if (param != 7)
			{
				string text;
				// A null profile becomes an empty string, so the string comparisons below need no
				// null check.
				if (adjParam.colorProfile != null)
				{
					text = Encoding.ASCII.GetString(adjParam.colorProfile);
				}
				else
				{
					text = "";
				}
				switch (param)
				{
					case 0:
						sendQuery = true;
						break;
					case 1:
						sendQuery = true;
						break;
					case 2:
						// Colour temperature (case 2) and gamma (case 3) are skipped only on X75,
						// and only when the profile text equals one of the seven listed stored
						// values. Every other model, and every other profile, is queried.
						if (text == Encoding.ASCII.GetString(param00) || text == Encoding.ASCII.GetString(param0D) || text == Encoding.ASCII.GetString(param0E) || text == Encoding.ASCII.GetString(param0F) || text == Encoding.ASCII.GetString(param10) || text == Encoding.ASCII.GetString(param11) || text == Encoding.ASCII.GetString(param12))
						{
							if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
							{
								sendQuery = false;
							}
							else
							{
								sendQuery = true;
							}
						}
						else
						{
							sendQuery = true;
						}
						break;
					case 3:
						if (text == Encoding.ASCII.GetString(param00) || text == Encoding.ASCII.GetString(param0D) || text == Encoding.ASCII.GetString(param0E) || text == Encoding.ASCII.GetString(param0F) || text == Encoding.ASCII.GetString(param10) || text == Encoding.ASCII.GetString(param11) || text == Encoding.ASCII.GetString(param12))
						{
							if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
							{
								sendQuery = false;
							}
							else
							{
								sendQuery = true;
							}
						}
						else
						{
							sendQuery = true;
						}
						break;
					case 4:
						if (text == Encoding.ASCII.GetString(param0D))
						{
							sendQuery = true;
						}
						else
						{
							sendQuery = true;
						}
						// On these models, CMD is not queried while low latency reads "1". The
						// branch above leaves sendQuery true either way, so only this check can
						// turn it off.
						if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
						{
							if (adjParam.lowLatency != null && Encoding.ASCII.GetString(adjParam.lowLatency) == "1")
							{
								sendQuery = false;
							}
						}
						break;
					case 5:
						sendQuery = true;
						break;
					case 6:
						sendQuery = true;
						break;
					default:
						sendQuery = true;
						break;
				}
				if (sendQuery)
				{
					// rcv_status is reset once before the retry loop, not before each trial.
					rcv_status = -1;
					// Puts the link into CEDIA mode before the PM query is sent.
					setToCEDIA();
					// Up to TRIALNUM trials. Each trial sleeps 100 ms after starting the timer,
					// then sends the query.
					for (int i = 0; i < TRIALNUM; i++)
					{
						timeout_timer.Start();
						Thread.Sleep(100);
						// getPM returning false means the command was not sent, which is reported
						// as NOT_SETCOMMAND. When it returns true, the do-while polls every 10 ms
						// until rcv_flag clears, so each trial waits at least 10 ms for the reply.
						if (getPM(param))
						{
							do
							{
								Thread.Sleep(10);
							}
							while (rcv_flag);
							// Stop is called only while the timer is still running.
							if (timeout_timer.Enabled)
							{
								timeout_timer.Stop();
							}
							// Status 0 is a good reply, 1 an error reply, 2 a timeout and 3 a
							// disconnect. Any other value, including the -1 it was reset to,
							// counts as no response.
							switch (rcv_status)
							{
								case 0:
									{
										// The first rcvLength bytes of rcvData are copied into a
										// fresh array, so the stored field keeps its value when
										// the next exchange refills rcvData.
										byte[] array = new byte[rcvLength];
										for (int num = 0; num < rcvLength; num++)
										{
											array[num] = rcvData[num];
										}
										switch (param)
										{
											case 0:
												adjParam.pictureMode = array;
												break;
											case 1:
												adjParam.colorProfile = array;
												break;
											case 2:
												adjParam.colorTemp = array;
												break;
											case 3:
												adjParam.gamma = array;
												break;
											case 4:
												adjParam.cmdrive = array;
												break;
											case 5:
												adjParam.lensAperture = array;
												break;
											case 6:
												adjParam.lampPower = array;
												break;
										}
										error_code = ErrorCode.SUCCESS;
										break;
									}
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
							{
								timeout_timer.Stop();
							}
							error_code = ErrorCode.NOT_SETCOMMAND;
						}
						// A zero error code ends the loop with DO. GET_ERRORCODE and TIMEOUT fall
						// through to the next trial with no reconnect.
						if (error_code != 0)
						{
							if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
							{
								if (error_code != ErrorCode.DISCONNECT)
								{
									if (error_code == ErrorCode.NOT_RESPONSE)
									{
										// On no response, the network is shut down, and then up to
										// CONNECT_TRIALNUM reconnects are tried, 250 ms apart. If
										// one succeeds, the retry loop goes on. If none does, the
										// result is RE_BOOT.
										shutDownNetwork();
										Thread.Sleep(250);
										for (int j = 0; j < CONNECT_TRIALNUM; j++)
										{
											initNetwork(CommandMode.PROJECTION);
											Thread.Sleep(250);
											if (okNetWork)
											{
												break;
											}
										}
										if (!okNetWork)
										{
											process_type = ProcessType.RE_BOOT;
											// These breaks leave the outer retry loop, because the
											// reconnect loop has already ended.
											break;
										}
									}
									else
									{
										// NULL and any unlisted code end with CLOSE. A command
										// that could not be sent ends with TOP.
										if (error_code == ErrorCode.NULL)
										{
											process_type = ProcessType.CLOSE;
											break;
										}
										if (error_code == ErrorCode.NOT_SETCOMMAND)
										{
											process_type = ProcessType.TOP;
											break;
										}
										process_type = ProcessType.CLOSE;
										break;
									}
								}
								else
								{
									// On a disconnect, reconnecting is tried without shutting the
									// network down first.
									for (int k = 0; k < CONNECT_TRIALNUM; k++)
									{
										initNetwork(CommandMode.PROJECTION);
										Thread.Sleep(250);
										if (okNetWork)
										{
											break;
										}
									}
									if (!okNetWork)
									{
										process_type = ProcessType.RE_BOOT;
										break;
									}
								}
							}
						}
						else
						{
							// Setting i to TRIALNUM ends the loop after the increment, in the same
							// way as a break.
							i = TRIALNUM;
							process_type = ProcessType.DO;
						}
					}
				}
			}
			else
			{
				// These three models get param00 as the cine filter with no query sent.
				if (Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
				{
					adjParam.cineFilter = param00;
					return;
				}
				string profile;
				if (Program.mainCtrl.adjParam.colorProfile != null)
				{
					profile = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
				}
				else
				{
					profile = "";
				}
				byte b;
				// Turns the two-character hex profile text into its byte value, so "0A" gives 10
				// and "1E" gives 30. Text not listed, such as "00", "17" to "1D", or an empty
				// profile, gives 0.
				switch (profile)
				{
					default:
						b = 0;
						break;
					case "01":
						b = 1;
						break;
					case "02":
						b = 2;
						break;
					case "03":
						b = 3;
						break;
					case "04":
						b = 4;
						break;
					case "05":
						b = 5;
						break;
					case "06":
						b = 6;
						break;
					case "07":
						b = 7;
						break;
					case "08":
						b = 8;
						break;
					case "09":
						b = 9;
						break;
					case "0A":
						b = 10;
						break;
					case "0B":
						b = 11;
						break;
					case "0C":
						b = 12;
						break;
					case "0D":
						b = 13;
						break;
					case "0E":
						b = 14;
						break;
					case "0F":
						b = 15;
						break;
					case "10":
						b = 16;
						break;
					case "11":
						b = 17;
						break;
					case "12":
						b = 18;
						break;
					case "13":
						b = 19;
						break;
					case "14":
						b = 20;
						break;
					case "15":
						b = 21;
						break;
					case "16":
						b = 22;
						break;
					case "1E":
						b = 30;
						break;
					case "1F":
						b = 31;
						break;
					case "20":
						b = 32;
						break;
					case "21":
						b = 33;
						break;
					case "22":
						b = 34;
						break;
				}
				// The method returns before any query if process_type is not DO after the switch
				// to compatible mode.
				setToCompatible();
				if (process_type != ProcessType.DO)
				{
					return;
				}
				// sendN_Comp runs on Program.mainCtrl, and then compatible mode is set a second
				// time just before the Z50 retry loop.
				Program.mainCtrl.sendN_Comp();
				rcv_status = -1;
				setToCompatible();
				int l;
				for (l = 0; l < TRIALNUM; l++)
				{
					timeout_timer.Start();
					// Each compatible-mode trial waits 250 ms after starting the timer. The four
					// models checked next wait a further 2000 ms.
					Thread.Sleep(250);
					if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
					{
						Thread.Sleep(2000);
					}
					// The profile byte from the switch above is sent with the Z50 query, and the
					// reply is stored whole as adjParam.cineFilter.
					if (getZ50(b))
					{
						do
						{
							Thread.Sleep(10);
						}
						while (rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						switch (rcv_status)
						{
							case 0:
								{
									byte[] reply = new byte[rcvLength];
									for (int m = 0; m < rcvLength; m++)
									{
										reply[m] = rcvData[m];
									}
									adjParam.cineFilter = reply;
									error_code = ErrorCode.SUCCESS;
									break;
								}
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
						{
							timeout_timer.Stop();
						}
						error_code = ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code != 0)
					{
						if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
						{
							if (error_code != ErrorCode.DISCONNECT)
							{
								if (error_code == ErrorCode.NOT_RESPONSE)
								{
									shutDownNetwork();
									Thread.Sleep(250);
									for (int n = 0; n < CONNECT_TRIALNUM; n++)
									{
										// Reconnects in this path use PROJECTION_IEPORT instead of
										// PROJECTION, because the exchange is in compatible mode.
										initNetwork(CommandMode.PROJECTION_IEPORT);
										Thread.Sleep(250);
										if (okNetWork)
										{
											break;
										}
									}
									if (!okNetWork)
									{
										process_type = ProcessType.RE_BOOT;
										// A fatal error returns at once, so these exits skip the
										// final setToCEDIA.
										return;
									}
								}
								else
								{
									if (error_code == ErrorCode.NULL)
									{
										process_type = ProcessType.CLOSE;
										return;
									}
									if (error_code == ErrorCode.NOT_SETCOMMAND)
									{
										process_type = ProcessType.TOP;
										return;
									}
									process_type = ProcessType.CLOSE;
									return;
								}
							}
							else
							{
								for (int k = 0; k < CONNECT_TRIALNUM; k++)
								{
									initNetwork(CommandMode.PROJECTION_IEPORT);
									Thread.Sleep(250);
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
						}
					}
					else
					{
						l = TRIALNUM;
						process_type = ProcessType.DO;
					}
				}
				// Switches back to CEDIA mode only when the retry loop ends without an early
				// return.
				setToCEDIA();
			}
		}

		/// <summary>
		/// Reads the colour profile with PM query 1 into adjParam.colorProfile. It follows the same
		/// retry and reconnect rules as getPctAdjParam, but does not switch to CEDIA mode first.
		/// </summary>
		public void getColorProfile()
		{
			// Clearing first means that any failure leaves colorProfile null rather than holding a
			// stale value. getPctAdjParam then reads that null as an empty profile.
			adjParam.colorProfile = null;
			byte param = 1;
			rcv_status = -1;
			for (int i = 0; i < TRIALNUM; i++)
			{
				timeout_timer.Start();
				Thread.Sleep(100);
				if (getPM(param))
				{
					do
					{
						Thread.Sleep(10);
					}
					while (rcv_flag);
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					switch (rcv_status)
					{
						case 0:
							{
								byte[] array = new byte[rcvLength];
								for (int j = 0; j < rcvLength; j++)
								{
									array[j] = rcvData[j];
								}
								adjParam.colorProfile = array;
								error_code = ErrorCode.SUCCESS;
								break;
							}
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
					{
						timeout_timer.Stop();
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}
				if (error_code != 0)
				{
					if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
					{
						if (error_code != ErrorCode.DISCONNECT)
						{
							if (error_code == ErrorCode.NOT_RESPONSE)
							{
								shutDownNetwork();
								Thread.Sleep(250);
								for (int k = 0; k < CONNECT_TRIALNUM; k++)
								{
									initNetwork(CommandMode.PROJECTION);
									Thread.Sleep(250);
									if (okNetWork)
									{
										break;
									}
								}
								if (!okNetWork)
								{
									process_type = ProcessType.RE_BOOT;
									break;
								}
							}
							else
							{
								if (error_code == ErrorCode.NULL)
								{
									process_type = ProcessType.CLOSE;
									break;
								}
								if (error_code == ErrorCode.NOT_SETCOMMAND)
								{
									process_type = ProcessType.TOP;
									break;
								}
								process_type = ProcessType.CLOSE;
								break;
							}
						}
						else
						{
							for (int l = 0; l < CONNECT_TRIALNUM; l++)
							{
								initNetwork(CommandMode.PROJECTION);
								Thread.Sleep(250);
								if (okNetWork)
								{
									break;
								}
							}
							if (!okNetWork)
							{
								process_type = ProcessType.RE_BOOT;
								break;
							}
						}
					}
				}
				else
				{
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}
				// Unlike the other reads, failing on the last trial forces CLOSE. For example,
				// TRIALNUM timeouts in a row end here instead of leaving process_type as it was.
				if (error_code != 0 && i == TRIALNUM - 1)
				{
					process_type = ProcessType.CLOSE;
				}
			}
		}

		/// <summary>
		/// Reads the dynamic iris state into adjParam.dynamicIris with a DI query. Only the seven
		/// models listed are queried. Every other model gets the fixed value param0.
		/// </summary>
		public void getLensApertureStatus()
		{
			// Cleared first, so a failed query on a queried model leaves it null.
			adjParam.dynamicIris = null;
			if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
			{
				rcv_status = -1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					Thread.Sleep(100);
					if (getDI())
					{
						do
						{
							Thread.Sleep(10);
						}
						while (rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						switch (rcv_status)
						{
							case 0:
								{
									byte[] array = new byte[rcvLength];
									for (int j = 0; j < rcvLength; j++)
									{
										array[j] = rcvData[j];
									}
									adjParam.dynamicIris = array;
									error_code = ErrorCode.SUCCESS;
									break;
								}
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
						{
							timeout_timer.Stop();
						}
						error_code = ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code != 0)
					{
						if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
						{
							if (error_code != ErrorCode.DISCONNECT)
							{
								if (error_code == ErrorCode.NOT_RESPONSE)
								{
									shutDownNetwork();
									Thread.Sleep(250);
									for (int k = 0; k < CONNECT_TRIALNUM; k++)
									{
										initNetwork(CommandMode.PROJECTION);
										Thread.Sleep(250);
										if (okNetWork)
										{
											break;
										}
									}
									if (!okNetWork)
									{
										process_type = ProcessType.RE_BOOT;
										break;
									}
								}
								else
								{
									if (error_code == ErrorCode.NULL)
									{
										process_type = ProcessType.CLOSE;
										break;
									}
									if (error_code == ErrorCode.NOT_SETCOMMAND)
									{
										process_type = ProcessType.TOP;
										break;
									}
									process_type = ProcessType.CLOSE;
									break;
								}
							}
							else
							{
								for (int l = 0; l < CONNECT_TRIALNUM; l++)
								{
									initNetwork(CommandMode.PROJECTION);
									Thread.Sleep(250);
									if (okNetWork)
									{
										break;
									}
								}
								if (!okNetWork)
								{
									process_type = ProcessType.RE_BOOT;
									break;
								}
							}
						}
					}
					else
					{
						i = TRIALNUM;
						process_type = ProcessType.DO;
					}
				}
			}
			else
			{
				adjParam.dynamicIris = param0;
			}
		}

		/// <summary>
		/// Reads the picture mode, colour profile, colour temperature and gamma (PM 0 to 3) in
		/// order, each with its own TRIALNUM retry loop.
		/// </summary>
		public void getIEportOSDParam()
		{
			for (byte b = 0; b < 4; b++)
			{
				// rcv_status is reset per item, but a fatal error returns from the whole method,
				// so items after the failing one are not read.
				rcv_status = -1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					Thread.Sleep(100);
					if (getPM(b))
					{
						do
						{
							Thread.Sleep(10);
						}
						while (rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						switch (rcv_status)
						{
							case 0:
								{
									byte[] array = new byte[rcvLength];
									for (int j = 0; j < rcvLength; j++)
									{
										array[j] = rcvData[j];
									}
									switch (b)
									{
										case 0:
											adjParam.pictureMode = array;
											break;
										case 1:
											adjParam.colorProfile = array;
											break;
										case 2:
											adjParam.colorTemp = array;
											break;
										case 3:
											adjParam.gamma = array;
											// A gamma reply starting with the ASCII characters '0'
											// and 'C' sets st2084_flag on Program.mainCtrl. The
											// method only sets the flag and never clears it.
											if (adjParam.gamma[0] == 48 && adjParam.gamma[1] == 67)
											{
												Program.mainCtrl.st2084_flag = true;
											}
											break;
										case 4:
											adjParam.cmdrive = array;
											break;
										case 5:
											adjParam.lensAperture = array;
											break;
										case 6:
											adjParam.lampPower = array;
											break;
									}
									error_code = ErrorCode.SUCCESS;
									break;
								}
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
						{
							timeout_timer.Stop();
						}
						error_code = ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code != 0)
					{
						if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
						{
							if (error_code != ErrorCode.DISCONNECT)
							{
								if (error_code == ErrorCode.NOT_RESPONSE)
								{
									shutDownNetwork();
									Thread.Sleep(250);
									for (int k = 0; k < CONNECT_TRIALNUM; k++)
									{
										initNetwork(CommandMode.PROJECTION);
										Thread.Sleep(250);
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
								else
								{
									if (error_code == ErrorCode.NULL)
									{
										process_type = ProcessType.CLOSE;
										return;
									}
									if (error_code == ErrorCode.NOT_SETCOMMAND)
									{
										process_type = ProcessType.TOP;
										return;
									}
									process_type = ProcessType.CLOSE;
									return;
								}
							}
							else
							{
								for (int l = 0; l < CONNECT_TRIALNUM; l++)
								{
									initNetwork(CommandMode.PROJECTION);
									Thread.Sleep(250);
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
						}
					}
					else
					{
						// Only this success path moves on to the next item. A trial that fails
						// with only GET_ERRORCODE or TIMEOUT also moves on once its trials run
						// out.
						i = TRIALNUM;
						process_type = ProcessType.DO;
					}
				}
			}
		}

		/// <summary>
		/// Reads five environment values with PM4 queries 0 to 4. sw selects the target: true fills
		/// envCalcParam, and false fills envOriginParam.
		/// </summary>
		public void getEnvParam(bool sw)
		{
			for (byte b = 0; b < 5; b++)
			{
				rcv_status = -1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					Thread.Sleep(100);
					if (getPM4(b))
					{
						do
						{
							Thread.Sleep(10);
						}
						while (rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						switch (rcv_status)
						{
							case 0:
								{
									byte[] array = new byte[rcvLength];
									for (int j = 0; j < rcvLength; j++)
									{
										array[j] = rcvData[j];
									}
									switch (b)
									{
										case 0:
											// Each branch stores the copied reply and breaks out
											// of the inner switch. The error-code update after it
											// runs in both cases.
											if (sw == true)
											{
												envCalcParam.pictureMode = array;
												break;
											}
											else
											{
												envOriginParam.pictureMode = array;
												break;
											}
										case 1:
											if (sw == true)
											{
												envCalcParam.pictureTone = array;
												break;
											}
											else
											{
												envOriginParam.pictureTone = array;
												break;
											}
										case 2:
											if (sw == true)
											{
												envCalcParam.darkLevel = array;
												break;
											}
											else
											{
												envOriginParam.darkLevel = array;
												break;
											}
										case 3:
											if (sw == true)
											{
												envCalcParam.brightLevel = array;
												break;
											}
											else
											{
												envOriginParam.brightLevel = array;
												break;
											}
										case 4:
											if (sw == true)
											{
												envCalcParam.color = array;
												break;
											}
											else
											{
												envOriginParam.color = array;
												break;
											}
									}
									error_code = ErrorCode.SUCCESS;
									break;
								}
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
						{
							timeout_timer.Stop();
						}
						error_code = ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code != 0)
					{
						if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
						{
							if (error_code != ErrorCode.DISCONNECT)
							{
								if (error_code == ErrorCode.NOT_RESPONSE)
								{
									shutDownNetwork();
									Thread.Sleep(250);
									for (int k = 0; k < CONNECT_TRIALNUM; k++)
									{
										initNetwork(CommandMode.PROJECTION);
										Thread.Sleep(250);
										if (okNetWork)
										{
											break;
										}
									}
									if (!okNetWork)
									{
										process_type = ProcessType.RE_BOOT;
										// Returning here abandons the remaining environment items,
										// so later fields keep their previous contents.
										return;
									}
								}
								else
								{
									if (error_code == ErrorCode.NULL)
									{
										process_type = ProcessType.CLOSE;
										return;
									}
									if (error_code == ErrorCode.NOT_SETCOMMAND)
									{
										process_type = ProcessType.TOP;
										return;
									}
									process_type = ProcessType.CLOSE;
									return;
								}
							}
							else
							{
								for (int l = 0; l < CONNECT_TRIALNUM; l++)
								{
									initNetwork(CommandMode.PROJECTION);
									Thread.Sleep(250);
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
						}
					}
					else
					{
						i = TRIALNUM;
						process_type = ProcessType.DO;
					}
				}
			}
		}

		/// <summary>
		/// Writes a filter setting with a Z50 set command in compatible mode, and switches back to
		/// CEDIA mode after a normal finish.
		/// </summary>
		public void setIEportFilterType(byte profile_type)
		{
			byte param = 0;
			// Profile types 1 to 5 become 14 to 18 (hex 0E to 12), and 6 becomes 34 (hex 22). Any
			// other value, including 0, falls back to 14.
			switch (profile_type)
			{
				case 1:
					param = 14;
					break;
				case 2:
					param = 15;
					break;
				case 3:
					param = 16;
					break;
				case 4:
					param = 17;
					break;
				case 5:
					param = 18;
					break;
				case 6:
					param = 34;
					break;
				default:
					param = 14;
					break;
			}
			// Compatible mode is set once here, and the method returns before sending anything if
			// process_type is not DO afterwards.
			setToCompatible();
			if (process_type != ProcessType.DO)
			{
				return;
			}
			Program.mainCtrl.sendN_Comp();
			rcv_status = -1;
			for (int i = 0; i < TRIALNUM; i++)
			{
				timeout_timer.Start();
				// Write trials wait only 50 ms after starting the timer.
				Thread.Sleep(50);
				if (setZ50(param))
				{
					do
					{
						Thread.Sleep(10);
					}
					while (rcv_flag);
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					// The meaning of rcv_status differs from the read paths. Status 0 becomes
					// ErrorCode.NULL, which ends in CLOSE. Status 1 is the normal result for a set
					// command.
					switch (rcv_status)
					{
						case 0:
							error_code = ErrorCode.NULL;
							break;
						case 1:
							// Status 1 is a success only when returnCode compares equal to a
							// default ErrorParam. Any other return code is GET_ERRORCODE, which is
							// retried.
							if (returnCode.CompareTo(default(ErrorParam)) == 0)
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
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}
				if (error_code != 0)
				{
					if (error_code != ErrorCode.GET_ERRORCODE && error_code != ErrorCode.TIMEOUT)
					{
						if (error_code != ErrorCode.DISCONNECT)
						{
							if (error_code == ErrorCode.NOT_RESPONSE)
							{
								shutDownNetwork();
								Thread.Sleep(250);
								for (int j = 0; j < CONNECT_TRIALNUM; j++)
								{
									initNetwork(CommandMode.PROJECTION_IEPORT);
									Thread.Sleep(250);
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
							else
							{
								if (error_code == ErrorCode.NULL)
								{
									process_type = ProcessType.CLOSE;
									return;
								}
								if (error_code == ErrorCode.NOT_SETCOMMAND)
								{
									process_type = ProcessType.TOP;
									return;
								}
								process_type = ProcessType.CLOSE;
								return;
							}
						}
						else
						{
							for (int k = 0; k < CONNECT_TRIALNUM; k++)
							{
								initNetwork(CommandMode.PROJECTION_IEPORT);
								Thread.Sleep(250);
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
					}
				}
				else
				{
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}
			}
			// Reached only when no early return happened, so fatal errors leave the link in
			// compatible mode.
			setToCEDIA();
		}
	}
}
