/*
 * Drives a serial receipt printer and cash drawer through one shared SerialPort. An open method
 * picks the port name and baud rate from application settings and stores the port in m_SerialPort;
 * the print methods then write to whatever port is stored there, so an open call must come first,
 * and the last open decides where output goes. Each command is built as a string of characters
 * from GetHexString, then encoded with code page 51949 and written as bytes. A receipt typically
 * runs PrintInit, then text and barcode calls, then PrintEnd.
 */
using System;
using System.Windows;
using System.IO.Ports;
using System.Text;

namespace Garbenix.BaseClasses
{
	public static class ModSerialPrint
	{
		/// <summary>
		/// Shared by every open and write method; each open call replaces it with a new SerialPort
		/// instance.
		/// </summary>
		public static SerialPort m_SerialPort; // 여기에 영수증 프린터 인식됨
		public static bool m_bPrintSucc1 = false;
		public static int m_iPrintCheckMidx = 0;
		public static string[] m_sTextStack = new string[200];
		/// <summary>
		/// Reset to 0 by each successful OpenPortSerial.
		/// </summary>
		private static int iTextCnt = 0;
		/// <summary>
		/// Keeps the previous port so OpenPortSerial can close it after the new settings are
		/// chosen.
		/// </summary>
		private static SerialPort m_oldSerialPort;

		/// <summary>
		/// bPosNO true selects the Receipt_ComPort settings; otherwise POS_Van 1 or 3, or
		/// POS_PrintYn false, select the POS receipt port, and any other case selects the POS_Kcp
		/// port. The int.Parse of the baud rate runs outside the try, so a non-numeric rate setting
		/// throws instead of returning false.
		/// </summary>
		public static bool OpenPortSerial(bool bPosNO = false)
		{
			if (m_SerialPort != null)
			{
				m_oldSerialPort = m_SerialPort;
			}
			m_SerialPort = null;

			m_SerialPort = new SerialPort();

			if (bPosNO)
			{
				m_SerialPort.PortName = Garbenix.Properties.Settings.Default.Receipt_ComPort;
				m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.Receipt_Rate);
			}
			else
			{
				int iPrinterIdx = Garbenix.Properties.Settings.Default.POS_Van;

				if (iPrinterIdx == 1 || iPrinterIdx == 3)
				{
					m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_ReceiptPort;
					m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_ReceiptRate);
				}
				else
				{
					if (Garbenix.Properties.Settings.Default.POS_PrintYn == false)
					{
						m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_ReceiptPort;
						m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_ReceiptRate);
					}
					else
					{
						m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_KcpPort;
						m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_KcpRate);
					}
				}
			}
			
			// The old port is closed just before the new one opens, because when both use the same
			// COM name the new Open can fail while the old handle still holds the port.
			try
			{
				if (m_oldSerialPort != null && m_oldSerialPort.IsOpen == true)
				{
					m_oldSerialPort.Close();
				}
				m_SerialPort.Open();
				iTextCnt = 0;
			}
			catch (Exception ex)
			{
				// On failure the error is shown in a message box and false is returned;
				// m_SerialPort keeps the unopened instance, and the old port may already be
				// closed.
				MessageBox.Show(ex.Message, "SerialPort Open Error!");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Always uses the POS_Kcp port settings, whatever the printer type.
		/// </summary>
		public static bool OpenKsNetPortSerial()
		{
			m_SerialPort = null;
			m_SerialPort = new SerialPort();
			m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_KcpPort;
			m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_KcpRate);

			try
			{
				m_SerialPort.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SerialPort Open Error!");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Needs an earlier open call, since m_SerialPort is null until then; it always returns
		/// true.
		/// </summary>
		public static bool ClosePortSerial()
		{
			m_SerialPort.Close();
			return true;
		}

		/// <summary>
		/// 프린터 초기화.
		/// 프린터 초기화를 통하여 올바른 프린팅 결과를 얻을 수 있음.
		/// </summary>
		public static void PrintInit()
		{
			string sOut = string.Empty;
			byte[] data = null;

			//Printer initialization: ESC @
			sOut = GetHexString("1B") + GetHexString("40");
			data = Encoding.GetEncoding(51949).GetBytes(sOut);
			m_SerialPort.Write(data, 0, data.Length);
		}

		/// <summary>
		/// 텍스트 출력  예:PrintDrawText("Page mode")
		/// </summary>
		public static void PrintDrawText(string sTxt, bool bWidth = false, bool bHeight = false, bool bBigFont = true)
		{
			string sOut = string.Empty;
			byte[] data = null;

			int iPrinterIdx = Garbenix.Properties.Settings.Default.POS_Van;
			sOut = "";
			// When POS_Van is 0 and POS_PrintYn is true, the size prefix uses the 1B 21 form;
			// otherwise bBigFont chooses the 1D 21 form, or a 1B 21 form that is sent again after
			// the text to restore the base setting.
			if (iPrinterIdx == 0 && Garbenix.Properties.Settings.Default.POS_PrintYn == true)
			{
				// The non-short-circuit & on two bools gives the same result as && here.
				if (bWidth & bHeight)
				{
					sOut += GetHexString("1B") + GetHexString("21") + GetHexString("11");
				}
				else if (!bWidth && !bHeight)
				{
					sOut += GetHexString("1B") + GetHexString("21") + GetHexString("0");
				}
				else if (bWidth)
				{
					sOut += GetHexString("1B") + GetHexString("21") + GetHexString("10");
				}
				else if (bHeight)
				{
					sOut += GetHexString("1B") + GetHexString("21") + GetHexString("10");
				}
				sOut += sTxt;
			}
			else
			{
				if (bBigFont == true)
				{
					if (bWidth & bHeight)
					{
						sOut += GetHexString("1D") + GetHexString("21") + GetHexString("11");
					}
					else if (!bWidth && !bHeight)
					{
						sOut += GetHexString("1D") + GetHexString("21") + GetHexString("0");
					}
					else if (bWidth)
					{
						sOut += GetHexString("1D") + GetHexString("21") + GetHexString("10");
					}
					else if (bHeight)
					{
						sOut += GetHexString("1D") + GetHexString("21") + GetHexString("1");
					}
					sOut += sTxt;
				}
				else
				{
					// With both flags set, the independent checks below append all three size
					// sequences, so the combined one is sent last before the text.
					sOut = GetHexString("1B") + GetHexString("21") + GetHexString("1");

					if (bWidth)
						sOut += GetHexString("1B") + GetHexString("21") + GetHexString("21");
					if (bHeight)
						sOut += GetHexString("1B") + GetHexString("21") + GetHexString("11");
					if (bWidth && bHeight)
						sOut += GetHexString("1B") + GetHexString("21") + GetHexString("31");

					sOut += sTxt;

					sOut += GetHexString("1B") + GetHexString("21") + GetHexString("1");
				}
			}
			// Every call ends with a newline, so each call prints one line.
			sOut += "\n";
			data = Encoding.GetEncoding(51949).GetBytes(sOut);
			m_SerialPort.Write(data, 0, data.Length);
		}

		/// <summary>
		/// BarCode:PrintBarCode,("12345678",8,2,60,3);
		/// </summary>
		/// <param name="sTxt">바코드 텍스트</param>
		/// <param name="iLen">바코드 개수 (-1)일 경우 Text 길이로</param>
		/// <param name="Wsize">Bar 굵기</param>
		/// <param name="Hsize">바 높이</param>
		/// <param name="iNum">바코드 Text 출력 위치</param>
		public static void PrintBarCode(string sTxt, int iLen = -1, int Wsize = 2, int Hsize = 60, int iNum = 3)
		{
			string sOut = string.Empty;

			int iPrinterIdx = Garbenix.Properties.Settings.Default.POS_Van;

			// Empty text writes nothing to the port.
			if (sTxt == "")
				return;

			int nLen;

			// With the default -1 the length is the text length, e.g. "12345678" gives 8, which is
			// appended as one character through Char.ConvertFromUtf32.
			if (iLen == -1)
			{
				nLen = sTxt.Length;
			}
			else
			{
				nLen = iLen;
			}

			byte[] data = null;

			sOut = "";
			sOut += GetHexString("1B") + GetHexString("21") + GetHexString("1");

			// POS_Van 1, 3 and 5 share one sequence; other values branch on POS_PrintYn.
			switch (iPrinterIdx)
			{
				case 1:
				case 3:
				case 5:

					// Height, width and position pass through GetHexString, so their decimal
					// digits are read in base 16: the default Hsize 60 is sent as character code
					// 96, while Wsize 2 and iNum 3 stay 2 and 3.
					sOut += GetHexString("1D") + GetHexString("68") + GetHexString(Hsize.ToString());
					sOut += GetHexString("1D") + GetHexString("77") + GetHexString(Wsize.ToString());
					sOut += GetHexString("1D") + GetHexString("48") + GetHexString(iNum.ToString());
					sOut += GetHexString("1D") + GetHexString("6B") + GetHexString("46") + Char.ConvertFromUtf32(nLen);

					sOut += sTxt + "\n";

					break;

				default:

					if (Garbenix.Properties.Settings.Default.POS_PrintYn == false)
					{
						sOut += GetHexString("1D") + GetHexString("68") + GetHexString(Hsize.ToString());
						sOut += GetHexString("1D") + GetHexString("77") + GetHexString(Wsize.ToString());
						sOut += GetHexString("1D") + GetHexString("48") + GetHexString(iNum.ToString());
						// Text longer than 12 characters selects the 49 type byte instead of 46;
						// both are still followed by the length.
						if (sTxt.Length > 12)
						{
							sOut += GetHexString("1D") + GetHexString("6B") + GetHexString("49") + Char.ConvertFromUtf32(nLen);
						}
						else
						{
							sOut += GetHexString("1D") + GetHexString("6B") + GetHexString("46") + Char.ConvertFromUtf32(nLen);
						}

						sOut += sTxt + "\n";
					}
					else
					{
						// This form sends no length: the text is followed by two zero characters,
						// and the closing 1B 61 sequence resets alignment after the barcode.
						sOut += GetHexString("1B") + GetHexString("61") + GetHexString("1"); // 가운데 정렬

						sOut += GetHexString("1D") + GetHexString("48") + GetHexString(iNum.ToString());
						sOut += GetHexString("1D") + GetHexString("68") + GetHexString(Hsize.ToString());
						sOut += GetHexString("1D") + GetHexString("77") + GetHexString(Wsize.ToString());
						sOut += GetHexString("1D") + GetHexString("6B") + GetHexString("4");
						sOut += sTxt;
						sOut += GetHexString("0") + GetHexString("0");
						sOut += "\n";
						sOut += GetHexString("1B") + GetHexString("61") + GetHexString("0");
					}
					break;
			}

			data = Encoding.GetEncoding(51949).GetBytes(sOut);
			m_SerialPort.Write(data, 0, data.Length);
		}

		/// <summary>
		/// 프린트 종료시 입력됨 .
		/// </summary>
		public static void PrintEnd()
		{
			string sOut = string.Empty;
			byte[] data = null;
			// The port stays open after this closing sequence.
			sOut = GetHexString("1B") + GetHexString("69") + "\n";
			data = Encoding.GetEncoding(51949).GetBytes(sOut);
			m_SerialPort.Write(data, 0, data.Length);
		}

		/// <summary>
		/// HEX값을 String 값으로 변환
		/// </summary>
		private static string GetHexString(string _sHex)
		{
			string sText = string.Empty;
			// The input is parsed as base-16 text and turned into one character, e.g. "1B" gives
			// 27 and "0" gives 0; non-hex input throws a FormatException.
			int iNum = Convert.ToInt32(_sHex, 16);
			sText = Char.ConvertFromUtf32(iNum);

			return sText;
		}

		/// <summary>
		/// Follows the same choice as OpenPortSerial without bPosNO, but uses the POS_Box settings
		/// where that method uses POS_Receipt.
		/// </summary>
		public static bool OpenPortCashSerial()
		{
			m_SerialPort = null;

			m_SerialPort = new SerialPort();

			int iPrinterIdx = Garbenix.Properties.Settings.Default.POS_Van;

			if (iPrinterIdx == 1 || iPrinterIdx == 3)
			{
				m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_BoxPort;
				m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_BoxRate);
			}
			else
			{
				if (Garbenix.Properties.Settings.Default.POS_PrintYn == false)
				{
					m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_BoxPort;
					m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_BoxRate);
				}
				else
				{
					m_SerialPort.PortName = Garbenix.Properties.Settings.Default.POS_KcpPort;
					m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.POS_KcpRate);
				}
				
			}

			try
			{
				m_SerialPort.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SerialPort Open Error!");
				return false;
			}

			return true;
		}

		public static void OpenCashDrawer()
		{
			string sOut = string.Empty;
			byte[] data = null;

			// The whole sequence goes out in a single write.
			sOut = GetHexString("1B") + GetHexString("40") + GetHexString("1B") + GetHexString("70") + GetHexString("30") + GetHexString("5A") + GetHexString("5A")
				+ GetHexString("1B") + GetHexString("1B") + GetHexString("21") + GetHexString("01"); // 문열기
			data = Encoding.GetEncoding(51949).GetBytes(sOut);
			m_SerialPort.Write(data, 0, data.Length);
			// The port is closed right after the write, so any print call after this needs a fresh
			// open call.
			m_SerialPort.Close();
		}

		/// <summary>
		/// SerialPort 오픈
		/// </summary>
		/// <returns>Open 여부</returns>		
		public static bool OpenPortRecipt()
		{
			// Always uses the Receipt_ComPort settings; unlike OpenPortSerial it leaves any
			// earlier port as it was and does not reset iTextCnt.
			m_SerialPort = null;

			m_SerialPort = new SerialPort();
			m_SerialPort.PortName = Garbenix.Properties.Settings.Default.Receipt_ComPort;
			m_SerialPort.BaudRate = int.Parse(Garbenix.Properties.Settings.Default.Receipt_Rate);

			try
			{
				m_SerialPort.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "SerialPort Open Error!");
				return false;
			}

			return true;
		}
	}
}
