/*
 * Holds the license state of the running program and fills it either from an options string or
 * from config-database values. SetLicenseOptions reads one-character flags and two-digit counts at
 * fixed positions, and demo users get several features switched on. POS and module registration
 * are checked against an activation web service once per MAC address, with the drive serial
 * appended. Saved settings act as the fallback when the service gives no usable answer. IsDemoUser
 * is read by both SetLicenseOptions methods, so it has to be set before either is called.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Permissions;
using System.Windows.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using System.Windows;


using Garbenix.Properties;
using Garbenix.Modules;


using MjLib;

namespace Garbenix
{
    class LicenseInfo
    {

        /// <summary>
        /// Starts as a demo user with no PDA or user licenses, an expiry far in the past and a
        /// 300-second DbSleepTimeOut.
        /// </summary>
        public LicenseInfo()
        {
            IsDemoUser = true;
            ExpirationDate = new DateTime(1900, 1, 1);
            PdaLicenseNum = 0;
            UserLicenseNum = 0;
            DbSleepTimeOut = 300;
            
        }

        public void SetLicenseOptions(string _optionsData)
        {
            // A blank string shows an error and returns before any flag is changed.
            if (_optionsData.Trim() == string.Empty)
            {
                MsgBox.ShowError(Resources.Str03898, "");
                return;
            }

            // Position 0 feeds barcode and position 1 POS use. A string too short for a position
            // gets "" from SafeSubstring, so that flag reads as off. Demo users get both flags
            // regardless.
            IsBarcodeLicensed = SafeSubstring(_optionsData, 0, 1) == "1" || IsDemoUser;
			// PosRegYn is evaluated before the IsDemoUser test, so the web service is queried even
			// for demo users.
			IsPosLicensed = PosRegYn() || IsDemoUser;
			IsPosUsedYn = SafeSubstring(_optionsData, 1, 1) == "1" || IsDemoUser;
			IsCidLicensed = SafeSubstring(_optionsData, 2, 1) == "1";

            IsOpenMarketLicensed = SafeSubstring(_optionsData, 7, 1) == "1";

            IsSecurityPackLicensed = SafeSubstring(_optionsData, 10, 1) == "1";


            // Demo users get both account flags. Otherwise a "1" at position 15 turns on the
            // database flag and asks the service about app code "048" per MAC, with the saved
            // IsRegistedAcntMod as fallback. A changed answer is saved back so the next start
            // without a reply uses it.
            if ( IsDemoUser)
            {
                IsAcntLicensed = true;
                IsAcntDbLicensed = true;
            }
            else if (SafeSubstring(_optionsData, 15, 1) == "1")
            {
                IsAcntDbLicensed = true;
                IsAcntLicensed = IsMacOptionReg("048", Resources.Str01147, Settings.Default.IsRegistedAcntMod);
                if (IsAcntLicensed != Settings.Default.IsRegistedAcntMod)
                {
                    Settings.Default.IsRegistedAcntMod = IsAcntLicensed;
                    Settings.Default.Save();
                }
            }
            else
            {
                IsAcntLicensed = false;
                IsAcntDbLicensed = false;
            }

            // Counts come from two-digit fields: positions 5-6 for PDA and 8-9 for online banking.
            // "03" gives 3, while "0x" shows an error and becomes 0. A PDA count of 0 becomes 1
            // for a demo user; banking passes -1 and stays 0.
            PdaLicenseNum     = GetLicenseNum(Resources.Str03749, SafeSubstring(_optionsData, 5, 2),1);
            OnlineBankLicenseNum = GetLicenseNum(Resources.Str03734, SafeSubstring(_optionsData, 8, 2), -1);

            // Applied after every flag is set, so a POS license always brings barcode use with it.
            if (IsPosLicensed && !IsBarcodeLicensed) IsBarcodeLicensed = true;
        }

        public void SetLicenseOptions_MDB()
        {
            // Path without an options string: barcode follows demo status, POS use copies the POS
            // license, and the PDA count comes from the config values through PdaLimitNum.
            IsBarcodeLicensed = IsDemoUser;
			IsPosLicensed = PosRegYn() || IsDemoUser;
			IsPosUsedYn = IsPosLicensed;
			
			
            PdaLicenseNum = PdaLimitNum();


            if (IsPosLicensed && !IsBarcodeLicensed) IsBarcodeLicensed = true;
        }



        public bool PosRegYn()
        {
            bool b = false;
            int iLen;

            string[] sMacAddressList = GVar.MyPC.MacAddressList.Split(',');
            if (sMacAddressList.Length <= 0)
            {
                //안전장치
                b = PosRegYn_Det(GVar.MyPC.MacAddress, true);
            }
            else
            {
                // Addresses are tried in list order until one reports registered. Only the last
                // call may write UsePosMac or show the notice, so an earlier address cannot reset
                // the setting. For the list "A,B", A is checked quietly and B with bLastYn true.
                iLen = sMacAddressList.Length - 1;
                for (int i = 0; i < sMacAddressList.Length; i++)
                {
                    if (i == iLen)
                    {
                        b = PosRegYn_Det(sMacAddressList[i], true); //마지막에는 Settings값을 처리함
                    }
                    else
                    {
                        b = PosRegYn_Det(sMacAddressList[i], false);
                    }

                    if (b == true)
                    {
                        break;
                    }
                }

            }

            return b;
        }

        private bool PosRegYn_Det(string _sMacAddress, bool bLastYn)
        {
            bool b = false;
            string ret;
            string wsUrl = "http://" + GVar.MWAS_RALNETIA_URL + "/android_login/activation/check_act.php";
            string sMacPcDriveSerial = _sMacAddress + MjLib.MyPC.GetDriveSerialNumber("");
            // The payload is the MAC with the drive serial appended, sent with app code "047"; the
            // other checks below use the same URL and payload layout.
            string sData = string.Format("&parm_user_mac={0}&parm_app_code={1}", sMacPcDriveSerial, "047");
            string wsResult = string.Empty;


            ret = NetUtil.GetWebPostResult(wsUrl, sData, Encoding.UTF8, Encoding.UTF8, false);
            // An empty reply falls back to the saved setting: UsePosMac "1" keeps POS on, anything
            // else leaves it off.
            if (ret == "")
            {
                if (Settings.Default.UsePosMac == "1")
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                return b;
            }


            // Makes the reply begin with ";" before the ret field is read, as the other checks
            // here also do.
            if (ret.Substring(0, 1) != ";")
            {
                ret = ";" + ret;
            }

            wsResult = NetUtil.WebResultParseData(ret, "ret");
            // Only ret "2" turns POS on. "0", "1" and "3" leave it off and, on the last address,
            // reset UsePosMac to "0", with "3" also showing a notice. "-1" leaves it off without
            // touching settings, and any other value falls back to the saved UsePosMac.
            switch (wsResult)
            {
                case "0":
                case "1": //액티베이션 데이타 없음
                    if (bLastYn)
                    {
                        Settings.Default.UsePosMac = "0"; //등록사용한정품여부
                        Settings.Default.Save();
                    }
                    break;
                case "2": //웹서비스 사용기간 끝(종료됨)
                    b = true;
                    break;
                case "3":
                    if (bLastYn)
                    {
                        MessageBox.Show(Resources.Str03751 + "\n\n" + Resources.Str03894 + "\n\n" + Resources.Str03753 + Resources.Str03752, Resources.Str01055);
                        Settings.Default.UsePosMac = "0"; //등록사용한정품여부
                        Settings.Default.Save();
                    }
                    break;
                case "-1":  //시스템 오류
                    break;
                default: //시스템 오류
                    if (Settings.Default.UsePosMac == "1")
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                    break;
            }


            return b;

        }






        /// <summary>
        /// Tries the primary MacAddress first, then each other address in MacAddressList, stopping
        /// at the first true result; a true can also come from the _prevRegisted fallback.
        /// </summary>
        public bool IsMacOptionReg(string app_code, string _title, bool _prevRegisted)
        {
            bool a = false;

            a = IsMacOptionReg_Det(app_code, _title, _prevRegisted, GVar.MyPC.MacAddress);
            if (a == false)
            {
                //맥 정보를 배열화 하고
                string[] sMacArr = GVar.MyPC.MacAddressList.Split(',');
                //맥 정보를 루프 돌리며 등록상태 체크.
                for (int i = 0; i < sMacArr.Length; i++)
                {
                    if (sMacArr[i] != GVar.MyPC.MacAddress)
                    {
                        a = IsMacOptionReg_Det(app_code, _title, _prevRegisted, sMacArr[i]);
                        if (a == true)
                        {
                            break;
                        }
                    }
                }

            }

            return a;
        }

        /// <summary>
        /// Unlike the POS check this never writes settings. An empty reply or an unlisted ret
        /// returns _prevRegisted and "2" returns true. "3" shows a notice titled with _title, and
        /// "0", "1", "-1" and "3" all return false.
        /// </summary>
        private bool IsMacOptionReg_Det(string app_code, string _title, bool _prevRegisted, string _macAddr)
        {
            //맥 정보 체크 받아오기
            string wsUrl = "http://" + GVar.MWAS_RALNETIA_URL + "/android_login/activation/check_act.php";
            string sMacPcDriveSerial = _macAddr + MjLib.MyPC.GetDriveSerialNumber("");
            string sData = string.Format("&parm_user_mac={0}&parm_app_code={1}", sMacPcDriveSerial, app_code);


            string resultString = NetUtil.GetWebPostResult(wsUrl, sData, Encoding.UTF8, Encoding.UTF8, true);

            if (resultString == "")
            {
                return _prevRegisted;
            }

            if (resultString.Substring(0, 1) != ";")
            {
                resultString = ";" + resultString;
            }

            switch (NetUtil.WebResultParseData(resultString, "ret"))
            {
                case "0":
                case "1": //액티베이션 데이타 없음
                case "-1": //시스템 오류
                    break;
                case "2": //웹서비스 사용기간 끝(종료됨)
                    return true;
                case "3":
                    MessageBox.Show(_title + Resources.Str03754 + "\n\n" + Resources.Str03894 + "\n\n" + Resources.Str03753 + Resources.Str03752, Resources.Str01055);
                    break;
                default:
                    return _prevRegisted;
            }

            return false;
        }

        public int GetMacRegistration(string app_code, out DateTime _endDate)
        {

            //맥어드레스  1개 체크
            int iRegistration = GetRegistration_Det(app_code, GVar.MyPC.MacAddress, out _endDate);
            if (iRegistration == -2) return iRegistration;
            if (iRegistration == -1)
            {
                //맥어드레스 여러개 체크
                string[] sMacArr = GVar.MyPC.MacAddressList.Split(',');
                //맥 정보를 루프 돌리며 등록상태 체크.
                for (int i = 0; i < sMacArr.Length; i++)
                {
                    if (sMacArr[i] != GVar.MyPC.MacAddress)
                    {
                        iRegistration = GetRegistration_Det(app_code, sMacArr[i], out _endDate); 
                        if (iRegistration >= 0)
                        {
                            break;
                        }
                    }
                }

            }

            // Still -1 after every address: the result stays -1, and the helper below is started
            // if its file is present.
            if (iRegistration == -1)
            {
                //미등록된상태에서 프로그램을 등록해본후에 등록된상태에서 재로그인시 로그인시도조차 하지 못해 재설정해야하는 문제 발생.
                //-1 은 미등록상태 . 즉 이전에 등록이 한번이라도 됬던 프로그램 인데.. 다시 미등록 상태로 변한상태.


                string sExe = AppDomain.CurrentDomain.BaseDirectory + "AppAssistNet.exe";
                if (System.IO.File.Exists(sExe) == true)
                {
                    string command = string.Format(@"/inst;p={0};e={1}", app_code, System.IO.Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName));
                    System.Diagnostics.Process.Start(sExe, command);
                }
                

            }

            return iRegistration;
        }

        private int GetRegistration_Det(string app_code,  string _macAddr,  out DateTime _endDate)
        {
            // _endDate stays MinValue unless ret parses as 0 or more and edate parses as a date.
            _endDate = DateTime.MinValue;
            int iRegistration;

            //맥 정보 체크 받아오기
            string wsUrl = "http://" + GVar.MWAS_RALNETIA_URL + "/android_login/activation/check_act.php";
            string sMacPcDriveSerial = _macAddr + MjLib.MyPC.GetDriveSerialNumber("");
            string sData = string.Format("&parm_user_mac={0}&parm_app_code={1}", sMacPcDriveSerial, app_code);


            string resultString = NetUtil.GetWebPostResult(wsUrl, sData, Encoding.UTF8, Encoding.UTF8, true);
            // An empty reply is not handled separately here; it is padded like any other, and the
            // outcome rests on parsing ret.
            if (!resultString.StartsWith(";", StringComparison.Ordinal))
            {
                resultString = ";" + resultString;
            }

            string sV = NetUtil.WebResultParseData(resultString, "ret");
            if (int.TryParse(sV, out iRegistration))
            {
                if (iRegistration >= 0)
                {
                    if (!DateTime.TryParse(NetUtil.WebResultParseData(resultString, "edate"), out _endDate))
                        _endDate = DateTime.MinValue;
                }
            }
            else
            {
                // A non-numeric ret such as "abc" becomes -2, which GetMacRegistration returns at
                // once when it comes from the primary address.
                iRegistration = -2;
            }
            return iRegistration;
        }




        

        private int PdaLimitNum()
        {
            //PDA 가능대수 체크
            int i = int.Parse(GVar.ConfigDB.GetValue("pdaregnum", "0"));
            string sU = string.Empty;
            string sR = GVar.ConfigDB.GetValue("pdaregnumsn", "0");
            string sVal = GVar.ConfigDB.GetValue("pdareg기한", ""); //유효기간 비교를 위한 값 받아오기.
            decimal dSum;
            DateTime dTrueDate;
            DateTime dToday = DateTime.Today;

            if (i > 0)
            {
                //시리얼비교
                dSum = (decimal)3172900 + (decimal)(Math.Pow(10, i + 1) * i);
                sU = dSum.ToString();
                if (sU != sR)
                {
                    MessageBox.Show(Resources.Str03895, Resources.Str01055);

                    GVar.ConfigDB.SetValue("pdaregnum", "0");
                    i = 0;
                }
                //유효기간비교
                if (sVal != "")
                {
                    //유효기간 비교시 시 fromdate.와 오늘날짜 빼기까서 그로 나온결과가 - 보다 작으면 기간경과로 알림.
                    dTrueDate = System.Convert.ToDateTime(sVal);
                    // Days from today to the stored date. Below 0 means expired; below 5 shows a
                    // warning with the date but keeps the count. A date 3 days ahead gives 3 and a
                    // warning, and yesterday gives -1.
                    TimeSpan t = dTrueDate - dToday;
                    double dCnt = t.TotalDays;

                    if (dCnt < 0)
                    {
                        // On expiry the count is 0 for this run either way; only Yes also clears
                        // the stored count and date.
                        if (MsgBox.ShowYesNo(Resources.Str03699 + "\n\n" + Resources.Str03756, Resources.Str03755, false) == MessageBoxResult.Yes)
                        {
                            GVar.ConfigDB.SetValue("pdaregnum", "0");
                            GVar.ConfigDB.SetValue("pdareg기한", "");
                        }

                        i = 0;
                    }
                    else if (dCnt < 5)
                    {
                        MessageBox.Show(Resources.Str03897 + "\n\n" + Resources.Str03219 + " " + sVal, Resources.Str01055);
                    }
                }
            }

            
            return i;

        }



        private string SafeSubstring(string _text, int _startIndex, int _length)
        {
            // Returns "" when the range runs past the end, e.g. start 10 and length 1 on a
            // 10-character string, so missing positions read as unset.
            if (_text.Length < _startIndex + _length) return string.Empty;
            return _text.Substring(_startIndex, _length);
        }

        private int GetLicenseNum(string _title, string _data, int _demoUserDefault = -1)
        {
            int result;
            if (!int.TryParse(_data, out result))
            {
                MsgBox.ShowError(string.Format(Resources.Str03896, _title, _data), "");
                result = 0;
            }

            // The demo default replaces only a 0 result, and only for a demo user when a value
            // other than -1 was passed.
            if (result == 0 && _demoUserDefault != -1 && IsDemoUser)
            {
                result = _demoUserDefault;
            }
            return result;
        }


        public bool IsDemoUser { get; set; }            //임시 사용자
        public string RegisterID { get; set; }          //등록ID
        public string RegisterName { get; set; }        //등록사명
        public DateTime ExpirationDate { get; set; }    //사용만료일
        public int PdaLicenseNum { get; set; }          //PDA Client 사용허가수
        public int UserLicenseNum { get; set; }         //AgwnetClient 사용허가수
        public int MaxDbSize { get; set; }              //DB 허용최대 크기
        public int CurDbSize { get; set; }              //DB 현재 크기

        /// <summary>
        /// Forced to true when IsPosLicensed is true at the end of either SetLicenseOptions method.
        /// </summary>
        public bool IsBarcodeLicensed { get; set; }     //바코드 인식기 사용
        public bool IsPosLicensed { get; set; }         //POS 사용
        public bool IsCidLicensed { get; set; }         //발신자번호표시기 사용
        public bool IsOpenMarketLicensed { get; set; }  //오픈마켓연동 사용
        /// <summary>
        /// Set from option positions 8-9 by SetLicenseOptions; SetLicenseOptions_MDB does not set
        /// it.
        /// </summary>
        public int OnlineBankLicenseNum { get; set; }
        public bool IsSecurityPackLicensed { get; set; }
		public int SmartOrderLicenseNum { get; set; }   // 스마트오더 사용 대수 v15 
        /// <summary>
        /// SetLicenseOptions sets both account flags; SetLicenseOptions_MDB leaves both untouched.
        /// </summary>
        public bool IsAcntLicensed { get; set; }
        public bool IsAcntDbLicensed { get; set; }

        public string RegisterDbIp { get; set; }        //DB Server Ip
        public string RegisterDbName { get; set; }        //DB Name


        public int MaxImageSize { get; set; }		    //이미지 최대 사이즈
        public string ImageFtpServerIP { get; set; }	//서버 IP   
        public string ImageFtpUserID { get; set; }	    //on-line image ID
        public string ImageFtpPassword { get; set; }   //on-line image Password	
        public string ImageFtpPort { get; set; }		//on-line image Port	
        public string ImageFtpRemot { get; set; }	    //on-line image Remote dir name
        public bool IsUsbKeyLogin { get; set; }    // usb Key 로그인 유무

        public string sLoginPass { get; set; }    // usb Key 로그인일시 sLoginPass 사용위해 추가함.
        public bool bSgfAgencyYn { get; set; }          //대행사 여부 (otp 확인용)
        public string RegisterID_Image { get; set; }	//등록번호, on-line 상 image 경로에서 사용함
        public int DbSleepTimeOut { get; set; }		    //초단위 timeout    사용자가 주어진 시간 이상 작업을 하지 않을때, 재로그인
        
		/// <summary>
		/// Taken from option position 1 or demo status in SetLicenseOptions, but copied from
		/// IsPosLicensed in SetLicenseOptions_MDB.
		/// </summary>
		public bool IsPosUsedYn { get; set; }			//포스 설치 가능 유무 v15
		public bool IsCmsAutoYn { get; set; }			//자동전송 == 임시 사용안함
		public bool IsPackingYn { get; set; }			//입수지 출력 여부 	

    }
}
