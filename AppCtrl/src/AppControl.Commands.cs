/*
 * Builds single device commands, sends them through LANCtrl, and reads back manual gamma data with
 * retries and reconnects. Each command method first checks LANCtrl's command mode (COMPATIBLE or
 * CEDIA). In the right mode it fills every field of the shared ctrlCmd, sets LANCtrl.ParamNum,
 * sends, sets rcv_flag to true and returns true. In any other mode it sends nothing, clears
 * rcv_flag and returns false. getManualGammaData wraps getMG0 in a retry loop: it polls rcv_flag
 * until it goes false, turns rcv_status and the received bytes into error_code and data, and sets
 * process_type to tell the caller what to do next.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace AppCtrl
{
	public partial class AppControl
	{
		#region Single Command

		/// <summary>
		/// Builds a 4-byte parameter from two lookups. param picks one of the paramNN arrays: 0–22,
		/// 30 and 32–34 are mapped, and any other value falls back to param00. The ASCII text of
		/// adjParam.cineFilter picks the second part: "0" gives param00, "1" gives param01,
		/// anything else gives param00.
		/// </summary>
		private bool setZ50(byte param)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				byte[] option;
				string cineFilter;
				byte[] cineFilter_byte;

				switch (param)
				{
					case 0: option = param00;
						break;
					case 1: option = param01;
						break;
					case 2: option = param02;
						break;
					case 3: option = param03;
						break;
					case 4: option = param04;
						break;
					case 5: option = param05;
						break;
					case 6: option = param06;
						break;
					case 7: option = param07;
						break;
					case 8: option = param08;
						break;
					case 9: option = param09;
						break;
					case 10: option = param0A;
						break;
					case 11: option = param0B;
						break;
					case 12: option = param0C;
						break;
					case 13: option = param0D;
						break;
					case 14: option = param0E;
						break;
					case 15: option = param0F;
						break;
					case 16: option = param10;
						break;
					case 17: option = param11;
						break;
					case 18: option = param12;
						break;
					case 19: option = param13;
						break;
					case 20: option = param14;
						break;
					case 21: option = param15;
						break;
					case 22: option = param16;
						break;
					case 30: option = param1E;
						break;
					case 32: option = param20;
						break;
					case 33: option = param21;
						break;
					case 34: option = param22;
						break;
					default: option = param00;
						break;
				}
				// The whole decoded string must equal "0" or "1". Any extra byte in cineFilter,
				// such as a trailing zero, makes it fall to the default param00.
				cineFilter = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
				switch (cineFilter)
				{
					case "0": cineFilter_byte = param00;
						break;
					case "1": cineFilter_byte = param01;
						break;
					default: cineFilter_byte = param00;
						break;
				}

				// option fills the start and cineFilter_byte follows it directly. Their lengths
				// together must not exceed 4 or Array.Copy throws. Any bytes left unfilled stay
				// zero.
				System.Array.Copy(option, 0, parameter, 0, option.Length);
				System.Array.Copy(cineFilter_byte, 0, parameter, option.Length, cineFilter_byte.Length);
				byte[] param_ = null;
				// Every ctrlCmd field is reassigned here, as in each command method in this
				// region, so nothing from the previous command carries over into this send.
				ctrlCmd.cmd = Z50;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				// rcv_flag true marks a response as pending. getManualGammaData polls this flag
				// and waits until it reads false.
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		/// <summary>
		/// param values 0–2 map to param00–param02. Any other value is still sent, but with a null
		/// param1 rather than being refused.
		/// </summary>
		private bool setZE0(byte param)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter;
				switch (param)
				{
					case 0: parameter = param00;
						break;
					case 1: parameter = param01;
						break;
					case 2: parameter = param02;
						break;
					default: parameter = null;
						break;
				}

				byte[] param_ = null;
				ctrlCmd.cmd = ZE0;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}
		private bool setZE1(byte red, byte green, byte blue)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter;
				string temp;
				// Alignment 0 has no effect here. X2 gives two uppercase hex digits per channel,
				// so (255, 128, 0) becomes "FF8000", which is 6 ASCII bytes.
				temp = String.Format("{0, 0:X2}{1, 0:X2}{2, 0:X2}", red, green, blue);
				parameter = Encoding.ASCII.GetBytes(temp);

				byte[] param_ = null;
				ctrlCmd.cmd = ZE1;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// SAX pattern switch: the geometry as two hex digits, then "1" on or "0" off. For
		/// example, (3, true) sends "03" "1".
		/// </summary>
		private bool setZLS(byte param, bool on)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				ctrlCmd.cmd = ZLS;
				ctrlCmd.param1 = Encoding.ASCII.GetBytes(String.Format("{0:X2}", param));
				ctrlCmd.param2 = on ? param1 : param0;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		/// <summary>
		/// SAX pattern level: each channel (0 to 4095) as three uppercase hex digits, giving 9
		/// ASCII bytes. For example, (4095, 0, 512) becomes "FFF000200".
		/// </summary>
		private bool setUAD(ushort red, ushort green, ushort blue)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				ctrlCmd.cmd = UAD;
				// A value above 4095 formats to four digits (4096 gives "1000"), which makes the
				// parameter longer than 9 bytes.
				ctrlCmd.param1 = Encoding.ASCII.GetBytes(String.Format("{0:X3}{1:X3}{2:X3}", red, green, blue));
				ctrlCmd.param2 = null;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Works only in CEDIA mode. Like every get method here, it sends with b_set false.
		/// paramType 0 sends IS as the parameter; any other value sends IF with no parameter.
		/// </summary>
		private bool getIF(byte paramType)
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter;
				switch (paramType)
				{
					case 0: parameter = IS;
						break;
					default: parameter = null;
						break;
				}

				byte[] param_ = null;
				ctrlCmd.cmd = IF;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		/// <summary>
		/// Sends IS in CEDIA mode with the fixed parameter HD and b_set false.
		/// </summary>
		private bool getISHD()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = HD;
				byte[] param_ = null;
				ctrlCmd.cmd = IS;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		/// <summary>
		/// Same sequence as getISHD, but with the parameter HL.
		/// </summary>
		private bool getISHL()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = HL;
				byte[] param_ = null;
				ctrlCmd.cmd = IS;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}
		/// <summary>
		/// Sends IF in CEDIA mode with the fixed parameter HR. getIFMC and getIFMF below differ
		/// only in the parameter: MC and MF.
		/// </summary>
		private bool getIFHR()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = HR;
				byte[] param_ = null;
				ctrlCmd.cmd = IF;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}
		private bool getIFMC()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = MC;
				byte[] param_ = null;
				ctrlCmd.cmd = IF;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}
		private bool getIFMF()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = MF;
				byte[] param_ = null;
				ctrlCmd.cmd = IF;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}
		/// <summary>
		/// paramType 0 sends FU with EM. Any other value sends FU with a null parameter.
		/// </summary>
		private bool getFU(byte paramType)
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter;
				switch (paramType)
				{
					case 0: parameter = EM;
						break;
					default: parameter = null;
						break;
				}

				byte[] param_ = null;
				ctrlCmd.cmd = FU;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		/// <summary>
		/// Sends SC in CEDIA mode with both parameters null.
		/// </summary>
		private bool getSC()
		{
			if (LANCtrl.GetCommandMode().CompareTo(CEDIA) == 0)
			{
				byte[] parameter = null;
				byte[] param_ = null;
				ctrlCmd.cmd = SC;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		
		/// <summary>
		/// COMPATIBLE-mode query with no parameters. getCTM below follows the same pattern with
		/// CTM.
		/// </summary>
		private bool getZ05()
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = null;
				byte[] param_ = null;
				ctrlCmd.cmd = Z05;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}

		private bool getCTM()
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = null;
				byte[] param_ = null;
				ctrlCmd.cmd = CTM;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}

		/// <summary>
		/// Both checks must pass before anything is sent: the mode must be COMPATIBLE and the name
		/// must fit. A profnum outside 1–6 does not stop the send; param1 simply goes out as null.
		/// </summary>
		private bool setZ3B(byte profnum, byte[] name)//(profnum : 1-6)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter;
				switch (profnum)
				{
					case 1: parameter = param01;
						break;
					case 2: parameter = param02;
						break;
					case 3: parameter = param03;
						break;
					case 4: parameter = param04;
						break;
					case 5: parameter = param05;
						break;
					case 6: parameter = param06;
						break;
					default: parameter = null;
						break;
				}

				int num;
				// For a one-dimensional array, GetLength(0) is its length. A null name throws
				// here.
				num = name.GetLength(0);//nameの文字数
				// A name longer than SN_NUM bytes is refused with rcv_flag cleared, exactly like a
				// wrong command mode.
				if (num <= SN_NUM)//10
				{
					// The caller's array is passed as param2 as it stands, with no padding to
					// SN_NUM.
					byte[] option = name;
					ctrlCmd.cmd = Z3B;
					ctrlCmd.param1 = parameter;
					ctrlCmd.param2 = option;
					ctrlCmd.b_set = true;
					ctrlCmd.data_transmit_times = 0;
					ctrlCmd.receive_data_length = 0;
					ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
					LANCtrl.ParamNum = 1;
					LANCtrl.SendCommand(ctrlCmd);
					rcv_flag = true;
					return true;
				}
				else
				{
					rcv_flag = false;
					return false;
				}
			}
			else
			{
				rcv_flag = false;
				return false;
			}

		}

		/// <summary>
		/// Queries Z3B with the same profnum mapping as setZ3B; values outside 1–6 send a null
		/// param1.
		/// </summary>
		private bool getZ3B(byte profnum)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter;
				switch (profnum)
				{
					case 1: parameter = param01;
						break;
					case 2: parameter = param02;
						break;
					case 3: parameter = param03;
						break;
					case 4: parameter = param04;
						break;
					case 5: parameter = param05;
						break;
					case 6: parameter = param06;
						break;
					default: parameter = null;
						break;
				}

				byte[] param_ = null;
				ctrlCmd.cmd = Z3B;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// true sends param01 and false sends param00.
		/// </summary>
		private bool setZ3E(bool sw)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter;
				if (sw)
					parameter = param01;
				else
					parameter = param00;
				byte[] param_ = null;
				ctrlCmd.cmd = Z3E;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Sends C01 with the ASCII text "AAAA DDDD": the address and the data, each as four
		/// uppercase hex digits, separated by one space.
		/// </summary>
		private bool setC01(ushort adrs, ushort data)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[9];

				string strAdrs = string.Format("{0,0:X4}", adrs);
				string strData = string.Format("{0,0:X4}", data);
				string spase = " ";

				// The built string has no placeholders, so Format returns it unchanged. For
				// example, adrs 0x12 and data 0xABCD give "0012 ABCD", which is 9 ASCII bytes.
				string temp = string.Format(strAdrs + spase + strData, new object[] { });

				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = C01;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Queries C01 with only the four-digit hex address. For example, 0x1A0 becomes "01A0".
		/// </summary>
		private bool getC01(ushort adrs)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				string temp = string.Format("{0,0:X4}", adrs);
				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = C01;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}



		/// <summary>
		/// Unlike the short commands, this one sets data_transmit_times to 1, receive_data_length
		/// to 256 and uses the OPTION_30000 timeout. The address is sent as four hex digits.
		/// </summary>
		private bool setC11(ushort adrs)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				string temp = string.Format("{0,0:X4}", adrs);
				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = C11;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = 256;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Same framing as setC11, with b_set false.
		/// </summary>
		private bool getC11(ushort adrs)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				string temp = string.Format("{0,0:X4}", adrs);
				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = C11;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = 256;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Same framing as setC11, including the 256-byte receive length and the longer timeout,
		/// but using SE1.
		/// </summary>
		private bool setSE1(ushort adrs)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				string temp = string.Format("{0,0:X4}", adrs);
				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = SE1;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = 256;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Same as setSE1, with b_set false.
		/// </summary>
		private bool getSE1(ushort adrs)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = new byte[4];
				string temp = string.Format("{0,0:X4}", adrs);
				parameter = Encoding.ASCII.GetBytes(temp);
				byte[] param_ = null;
				ctrlCmd.cmd = SE1;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = 256;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Sends N with no parameters. It is the only method here that goes through
		/// LANCtrl.SendCommand_N instead of SendCommand.
		/// </summary>
		private bool sendN()
		{

			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = null;
				byte[] param_ = null;
				ctrlCmd.cmd = N;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param_;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_6000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand_N(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}


		}
		/// <summary>
		/// target and channel each accept 0–2 here, mapped to param00–param02. Any other value is
		/// still sent, but as a null parameter.
		/// </summary>
		private bool setMG0(byte target, byte channel)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter, param;
				switch (target)
				{
					case 0: parameter = param00;
						break;
					case 1: parameter = param01;
						break;
					case 2: parameter = param02;
						break;
					default: parameter = null;
						break;
				}
				switch (channel)
				{
					case 0: param = param00;
						break;
					case 1: param = param01;
						break;
					case 2: param = param02;
						break;
					default: param = null;
						break;
				}

				ctrlCmd.cmd = MG0;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 1;
				// getManualGammaData requires a response of exactly MG0_DATA_LENGTH bytes.
				ctrlCmd.receive_data_length = MG0_DATA_LENGTH;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Unlike setMG0, both target and channel also accept 3 (param03). Values above 3 send a
		/// null parameter.
		/// </summary>
		private bool getMG0(byte target, byte channel)
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter, param;
				switch (target)
				{
					case 0: parameter = param00;
						break;
					case 1: parameter = param01;
						break;
					case 2: parameter = param02;
						break;
					case 3: parameter = param03;
						break;
					default: parameter = null;
						break;
				}
				switch (channel)
				{
					case 0: param = param00;
						break;
					case 1: param = param01;
						break;
					case 2: param = param02;
						break;
					case 3: param = param03;
						break;
					default: param = null;
						break;
				}

				ctrlCmd.cmd = MG0;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = MG0_DATA_LENGTH;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 1;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		/// Sends MG1 with no parameters and the long timeout. It is the only method here that sets
		/// ParamNum to 0.
		/// </summary>
		private bool setMG1()
		{
			if (LANCtrl.GetCommandMode().CompareTo(COMPATIBLE) == 0)
			{
				byte[] parameter = null;
				byte[] param = null;

				ctrlCmd.cmd = MG1;
				ctrlCmd.param1 = parameter;
				ctrlCmd.param2 = param;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.OPTION_30000;
				LANCtrl.ParamNum = 0;
				LANCtrl.SendCommand(ctrlCmd);
				rcv_flag = true;
				return true;
			}
			else
			{
				rcv_flag = false;
				return false;
			}
		}
		#endregion


		#region Command Set Process

			/// <summary>
			/// Tries up to TRIALNUM times to read 12 ushort gamma values for target and channel.
			/// target and channel are cast to byte, so 256 becomes 0. The outcome lands in data,
			/// error_code and process_type: DO on success, RE_BOOT if a reconnect fails, TOP if the
			/// command could not be sent, and CLOSE otherwise.
			/// </summary>
			public void getManualGammaData(ushort target, ushort channel, out ushort[] data)
			{
				// data stays null unless some attempt succeeds, so callers must check it before
				// use.
				data = null;
				// If rcv_status is still -1 when read, it falls to the default case and counts as
				// NOT_RESPONSE.
				rcv_status = -1;
				bool res;
				for (int i = 0; i < TRIALNUM; i++)
				{
					// The timer is started before the WAIT_TIME_CMP pause, so its window also
					// covers that pause.
					timeout_timer.Start();
					System.Threading.Thread.Sleep(WAIT_TIME_CMP);
					res = getMG0((byte)target, (byte)channel);
					if (res)
					{
						//データ待機
						do
						{
							// Sleeps SN_NUM milliseconds per poll. The loop has no exit of its
							// own; it ends only once rcv_flag reads false.
							System.Threading.Thread.Sleep(AppCtrl.AppControl.SN_NUM);
						} while (rcv_flag);

						//レスポンスが来たのでタイマー止める
						if (timeout_timer.Enabled)
							timeout_timer.Stop();

              // 0 is a response, 1 an error code from the device, 2 a timeout and 3 a disconnect.
              // Any other value, including the initial -1, counts as no response.
              switch (rcv_status)
              {
                // レスポンス
                case 0:
                  // A response of any other length counts as no response, which leads to a full
                  // disconnect and reconnect below.
                  if (rcvLength == MG0_DATA_LENGTH)
                  {
                    data = new ushort[12];
                    for (int j = 0; j < 12; j++)
                    {
                      // rcvData must hold at least 24 bytes. BitConverter uses the machine's byte
                      // order, so on a little-endian machine bytes 0x34, 0x12 at offset 0 give
                      // data[0] = 0x1234.
                      data[j] = BitConverter.ToUInt16(rcvData, j * 2);
                    }
                    error_code = ErrorCode.SUCCESS;
                  }
                  else
                  {
                    error_code = ErrorCode.NOT_RESPONSE;
                  }
                  break;
                // エラー
                case 1:
                  error_code = ErrorCode.GET_ERRORCODE;
                  break;
                // タイムアウト
                case 2:
                  error_code = ErrorCode.TIMEOUT;
                  break;
                // 切断
                case 3:
                  error_code = ErrorCode.DISCONNECT;
                  break;
                // 該当しない
                default:
                  error_code = ErrorCode.NOT_RESPONSE;
                  break;
              }
            }
						else
						{
							//タイムアウトタイマー止める
							if (timeout_timer.Enabled)
								timeout_timer.Stop();

							// getMG0 returns false only outside COMPATIBLE mode, and this leads to
							// ProcessType.TOP below.
							error_code = ErrorCode.NOT_SETCOMMAND;
						}

            // On success, i is set to TRIALNUM, which ends the loop after this pass and also skips
            // the final CLOSE check. GET_ERRORCODE and TIMEOUT do nothing here, so the loop simply
            // tries again.
            if (error_code == ErrorCode.SUCCESS)
            {
              // 処理終了
              i = TRIALNUM;
              process_type = ProcessType.DO;
						}
						else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
						{
							//エラー・タイムアウトの場合は再試行する
						}
						else if (error_code == ErrorCode.DISCONNECT)
						{
							//切断検出してたら再接続
							for (int j = 0; j < CONNECT_TRIALNUM; j++)
							{
								// Tries up to CONNECT_TRIALNUM times, waiting WAIT_TIME after each
								// try before reading okNetWork. The first successful try stops the
								// loop.
								initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);//接続
								System.Threading.Thread.Sleep(WAIT_TIME);
								if (okNetWork)
								{
									break;
								}
							}
							// If every reconnect failed, it returns at once with RE_BOOT, leaving
							// data null and skipping any remaining attempts.
							if (!okNetWork)//断念！
							{
								process_type = ProcessType.RE_BOOT;
								return;
							}
						}
						else if (error_code == ErrorCode.NOT_RESPONSE)
						{
							//応答無かった場合は接続切断してから再接続
							shutDownNetwork();

							// Here the connection is shut down and given WAIT_TIME before
							// reconnecting, which the DISCONNECT branch does not do.
							System.Threading.Thread.Sleep(WAIT_TIME);

							for (int j = 0; j < CONNECT_TRIALNUM; j++)
							{
								initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);//接続
								System.Threading.Thread.Sleep(WAIT_TIME);
								if (okNetWork)
								{
									break;
								}
							}
							if (!okNetWork)//断念！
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
							// A command that could not be sent is not retried; the caller is sent
							// to TOP.
							process_type = ProcessType.TOP;
							return;
						}
						else
						{
							process_type = ProcessType.CLOSE;
							return;
						}
          // エラーによる処理の分岐はここまで

					if(error_code!=ErrorCode.SUCCESS && i==TRIALNUM-1)
					{
						// If the last attempt fails, process_type is CLOSE, even when that attempt
						// ended with a successful reconnect.
						process_type = ProcessType.CLOSE;					
					} 
				}
			}

		#endregion
	}
}
