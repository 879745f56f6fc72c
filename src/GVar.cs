/*
 * Holds application-wide state as static members: database handles, license, login and
 * configuration objects, version strings, facts about this PC, form colors, code-to-name maps and
 * server host names. The static constructor fills the mode titles, creates the license object,
 * reads the product version and network server type, and clears the first-run flag, all before any
 * GVar member is first used. The box and bowl flags are read from the PC configuration on every
 * access rather than cached. Server host names start from built-in defaults and are overwritten by
 * UpdateServerURL from entries in ServerData. The nested MyPC class gathers machine facts once on
 * first use and resolves the external address on a background worker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.ComponentModel;
using MjLib;
using Garbenix.DbObject;
using Garbenix.Modules;

namespace Garbenix
{
    /// <summary>
    /// 전역변수 및 함수
    /// </summary>
    internal static class GVar
    {
        public static readonly string CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";
        public const int APP_CODE = 53;
        public const AppKinds APP_KIND = AppKinds.CS;

        /// <summary>
        /// 운영모드에 따른 타입명
        /// </summary>
        public static string[] BizModeTitle;

        /// <summary>
        /// Runs once, before the first access to any GVar member, so everything set here is ready
        /// for App startup code that reads these members.
        /// </summary>
        static GVar()
        {
            // BizModeTitle has no initializer, so this call is what allocates the array before
            // anything can index it.
            LoadBizModeTitle();

            License = new LicenseInfo();

            AppVer = ApplicationDetails.ProductVersion;

            // Copied from settings once at type initialization, so a later change to the setting
            // is not seen here unless the property is assigned again.
            NetworkSvType = Properties.Settings.Default.DB_NetworkSvType;

            // App.xaml.cs의 OnStartup, OnSessionEnding에서 참조한다 
            IsFirstRunThisApp = false;
        }

        #region 매직넘버, 매직문자들을 정의

        public static MjLib.DB.Database Db { get; set; }
        public static MjLib.DB.Database Db2 { get; set; }

        public static Garbenix.LicenseInfo License { get; set; }

        public static Garbenix.Modules.ConnectManager ConnectMng { get; set; }
        public static LoginOffice      LoginUser  { get; set; }
        public static string           ExcelFileName;

        public static DbObject.Options      ConfigDB     { get; set; }
        public static IConfigManager        ConfigPC     { get; set; }
        public static IConfigManager        ConfigEmail  { get; set; }
        public static Garbenix.DbObject.Authority      Auth     { get; set; }

        public static string AppVer { get; set; }
        public static string DbVer { get; set; }
        public static string DbCurVer { get; set; }

        ///64비트 여부
        public static bool is64Bit { get; set; }

        /// <summary>
        /// 박스 관리 여부
        /// </summary>
        public static bool IsBoxUse
        {
            // The stored text must be "True" or "False" in any letter case, because Boolean.Parse
            // throws a FormatException for values such as "Y" or "1". A missing key falls back to
            // "False".
            get { return Boolean.Parse(GVar.ConfigPC.GetValue("박스관리여부", "False")); }
        }

        /// <summary>
        /// 볼(주류) 관리 여부
        /// </summary>
        public static bool IsBowlUse
        {
            // Same parsing rule as IsBoxUse, so a malformed stored value throws here too.
            get { return Boolean.Parse(GVar.ConfigPC.GetValue("볼관리여부", "False")); }
        }

        /// <summary>
        /// App.config의 ClientDBYn
        /// </summary>
        public static bool ClientDBYn { get; set; }
        public static int NetworkSvType { get; set; }

        public static bool IsFirstRunThisApp { get; set; }

        static public void LoadBizModeTitle()
        {
            // The array is created only when absent, so a repeated call keeps the same array and
            // just reloads its three entries from the resources.
            if (BizModeTitle == null) BizModeTitle = new string[3];
            BizModeTitle[0] = Properties.Resources.Str01035;
            BizModeTitle[1] = Properties.Resources.Str01036;
            BizModeTitle[2] = Properties.Resources.Str06442;    //제조사
        }

        /// <summary>
        /// 색상정보
        /// </summary>
        public static class AppColor
        {
            /// <summary>
            /// The default and sale colors have identical RGB values, so sale forms look the same
            /// as default forms.
            /// </summary>
            public static readonly Color FORM_DEFAULT_COLOR     = Color.FromRgb(0xCC, 0xE2, 0xF4);
            public static readonly Color FORM_SALE_COLOR        = Color.FromRgb(0xCC, 0xE2, 0xF4);
            public static readonly Color FORM_BUY_COLOR         = Color.FromRgb(0xFA, 0xE6, 0xC6);
            public static readonly Color FORM_BUYSALE_COLOR     = Color.FromRgb(0xD8, 0xED, 0xD8);
        }

        /// <summary>
        /// 현재 사용중인 PC에 대한 정보
        /// </summary>
        public static class MyPC
        {
            // 얻는 데 시간이 걸리므로 
            private static string m_externalIPAddress;

            /// <summary>
            /// All of these are filled once by the static constructor below and cannot be changed
            /// from outside MyPC.
            /// </summary>
            public static MjLib.MyPC.OsKind OS { get; private set; }
            public static bool Is64bitOS { get; private set; }
            public static string MacAddress { get; private set; }
            public static string MyComputerName { get; private set; }
            public static string LocalIPAddress { get; private set; }
            public static string MacAddressList { get; private set; }
            public static string ExternalIPAddress 
            { 
                get
                {
                    // An empty string means "not resolved yet". If the background lookup has not
                    // finished, or it stored an empty result, the getter does a blocking lookup
                    // itself.
                    if( m_externalIPAddress == string.Empty)
                    {
                        m_externalIPAddress = MjLib.MyPC.GetExternalIPAddress();

                        //정말 못 얻으면 로컬로 설정
                        if (m_externalIPAddress == string.Empty)
                        {
                            // Falls back to the loopback address, so this path never hands back an
                            // empty string.
                            m_externalIPAddress = "127.0.0.1";
                        }
                    }

                    return m_externalIPAddress;
                }

                private set
                {
                    m_externalIPAddress = value;
                }
                
            }

            static MyPC()
            {
                // Must be set before the worker starts, so the getter treats the address as
                // unresolved until the worker's result arrives.
                m_externalIPAddress = string.Empty;

                OS = MjLib.MyPC.GetOS();
                Is64bitOS = MjLib.MyPC.Is64BitOperatingSystem();
                MacAddress = MjLib.MyPC.GetMacAddress();
                MyComputerName = MjLib.MyPC.GetMyComputerName();
                LocalIPAddress = MjLib.MyPC.GetLocalIPAddress();
                MacAddressList = MjLib.MyPC.GetMacAddressList();

                // The slow external-address lookup runs on a worker so that first use of MyPC does
                // not wait for it. The result is stored through the private setter.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (o, args) =>
                    {
                        ExternalIPAddress = MjLib.MyPC.GetExternalIPAddress();
                    };

                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 코드와 스트링의 매핑들
        /// </summary>
        public static class CodeName
        {
            public enum CodeType
            {
                TAX_MODE
            }

            /// <summary>
            /// The array index is the tax mode code, so code 0 maps to the first entry and code 1
            /// to the second.
            /// </summary>
            private static string[] m_taxModeNames = new string[]
            {
                Properties.Resources.Str00911, 
                Properties.Resources.Str00918,
            };

            // 코드별 이름 
            public static string GetName( CodeType _type, int _code )
            {
                string[] arr = null;

                // Only TAX_MODE has a table. An integer cast to CodeType that matches no member
                // leaves arr null, and the method returns null.
                switch( _type )
                {
                    case CodeType.TAX_MODE: arr = m_taxModeNames; break;
                }

                if (arr == null)
                {
                    return null;
                }
                else
                {
                    return GetNameSafe(arr, _code);
                }
            }

            // 안전한(?) 코드명칭
            private static string GetNameSafe(string[] _arr, int _code)
            {
                // Out-of-range codes give a placeholder text rather than an exception: code 1
                // returns the second name, while code 5 or -1 returns "(UNKNOWN:5)" or
                // "(UNKNOWN:-1)".
                if ( _code >= 0 && _code < _arr.Length )
                {
                    return _arr[_code];
                }
                else
                {
                    return string.Format("(UNKNOWN:{0})", _code);
                }
            }
        }

        //mj서버 주소
        public static bool MJ_CONNECT_EXCLUDE = true;
        /// <summary>
        /// These host defaults stay in effect until UpdateServerURL finds a usable entry for them.
        /// </summary>
        public static string DB_WWW_RALNETIA_URL { get; set; } = "www.vendorsite.example";
        public static string WEB_WWW_RALNETIA_URL { get; set; } = "www.vendorsite.example";        
        public static string WAS_RALNETIA_URL { get; set; } = "was.vendorsite.example";
        public static string RALNETIA_URL { get; set; } = "vendorsite.example";
        public static string WAS_TEST_RALNETIA_URL { get; set; } = "was.test.vendorsite.example";

        public static string IMAGE_VELMETOR_URL { get; set; } = "image.vendorimages.example";
        public static string IMAGE2_VELMETOR_URL { get; set; } = "image2.vendorimages.example";
        public static string MWAS_RALNETIA_URL { get; set; } = "mwas.vendorsite.example";

        public static string DAEGU_OFFICE { get; set; } = "203.0.113.10";
        public static string SEOUL_OFFICE { get; set; } = "203.0.113.20";

        public static ServerDataInfo ServerData { get; set; }

        /// <summary>
        /// Looks up ten named entries in ServerData. A built-in host is replaced only when its
        /// entry exists and has a non-empty host, so a missing or blank entry keeps the earlier
        /// value.
        /// </summary>
        public static void UpdateServerURL()
        {
            ServerInfo serverInfo = null;

            serverInfo = ServerData.GetServerByName("DB_www.ralnetia.co");
            // Every lookup below repeats this pattern, each with its own entry name and target
            // property.
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) DB_WWW_RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("WEB_www.ralnetia.co");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) WEB_WWW_RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("was.ralnetia.co");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) WAS_RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("ralnetia.co");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("was.test.ralnetia.co");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) WAS_TEST_RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("image.velmetor.co.kr");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) IMAGE_VELMETOR_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("image2.velmetor.co.kr");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) IMAGE2_VELMETOR_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("mwas.ralnetia.co");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) MWAS_RALNETIA_URL = serverInfo.host;

            serverInfo = ServerData.GetServerByName("대구사무실");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) DAEGU_OFFICE = serverInfo.host;

            serverInfo = ServerData.GetServerByName("서울사무실");
            if (serverInfo != null && !string.IsNullOrEmpty(serverInfo.host)) SEOUL_OFFICE = serverInfo.host;
        }

        /// <summary>
        /// Each key is a business code from 1 to 4, not an array index: position 0 holds code 1, so
        /// look entries up by Key rather than by position.
        /// </summary>
        public static readonly KeyValuePair<int, string>[] TermSettingItems = new KeyValuePair<int, string>[] 
        {
            new KeyValuePair<int, string>(1 /*판매*/, Properties.Resources.Str00994), 
            new KeyValuePair<int, string>(2 /*구매*/, Properties.Resources.Str06435), 
            new KeyValuePair<int, string>(3 /*생산*/, Properties.Resources.Str06436),
			new KeyValuePair<int, string>(4 /*수발주*/, Properties.Resources.Str06443)
        };
        #endregion
	}
}
