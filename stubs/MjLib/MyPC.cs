// Stand-in for MjLib.MyPC and MjLib.OS, the vendor's machine-information helpers (see README).
// Everything is read from this machine: no internet service and no fixed address is asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace MjLib
{
    public static class MyPC
    {
        /// <summary>
        /// 운영체제 종류 (출시 순서대로: 비교 연산에 쓴다)
        /// </summary>
        public enum OsKind
        {
            Unknown = 0,
            WinXP,
            Vista,
            Win7,
            Win8,
            Win10,
            Win11
        }

        public static string GetMyComputerName()
        {
            return Environment.MachineName;
        }

        public static OsKind GetOS()
        {
            if (!OperatingSystem.IsWindows()) return OsKind.Unknown;

            Version v = Environment.OSVersion.Version;
            if (v.Major < 6) return OsKind.WinXP;
            if (v.Major == 6 && v.Minor == 0) return OsKind.Vista;
            if (v.Major == 6 && v.Minor == 1) return OsKind.Win7;
            if (v.Major == 6) return OsKind.Win8;
            return v.Build >= 22000 ? OsKind.Win11 : OsKind.Win10;
        }

        public static string GetOSName(OsKind _os)
        {
            switch (_os)
            {
                case OsKind.WinXP: return "Windows XP";
                case OsKind.Vista: return "Windows Vista";
                case OsKind.Win7: return "Windows 7";
                case OsKind.Win8: return "Windows 8";
                case OsKind.Win10: return "Windows 10";
                case OsKind.Win11: return "Windows 11";
                default: return RuntimeInformation.OSDescription;
            }
        }

        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// 사용 중(Up)인 실제 네트워크 카드들 (루프백, 터널 제외)
        /// </summary>
        private static List<NetworkInterface> ActiveInterfaces()
        {
            List<NetworkInterface> list = new List<NetworkInterface>();
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up) continue;
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback || ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel) continue;
                    list.Add(ni);
                }
            }
            catch (NetworkInformationException)
            {
            }
            return list;
        }

        /// <summary>
        /// MAC 주소 목록 (대문자 16진 12자리, 쉼표로 구분). 없으면 "".
        /// </summary>
        public static string GetMacAddressList()
        {
            List<string> macs = new List<string>();
            foreach (NetworkInterface ni in ActiveInterfaces())
            {
                string mac = ni.GetPhysicalAddress().ToString();
                if (mac.Length == 12 && mac != "000000000000" && !macs.Contains(mac)) macs.Add(mac);
            }
            return string.Join(",", macs);
        }

        /// <summary>
        /// 첫 MAC 주소. 없으면 "".
        /// </summary>
        public static string GetMacAddress()
        {
            string list = GetMacAddressList();
            int i = list.IndexOf(',');
            return i < 0 ? list : list.Substring(0, i);
        }

        private static List<IPAddress> LocalIPv4()
        {
            List<IPAddress> list = new List<IPAddress>();
            foreach (NetworkInterface ni in ActiveInterfaces())
            {
                try
                {
                    foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (ua.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ua.Address)) list.Add(ua.Address);
                    }
                }
                catch (NetworkInformationException)
                {
                }
            }
            return list;
        }

        /// <summary>
        /// 이 PC 의 IPv4 주소. 없으면 "".
        /// </summary>
        public static string GetLocalIPAddress()
        {
            List<IPAddress> list = LocalIPv4();
            return list.Count > 0 ? list[0].ToString() : string.Empty;
        }

        private static bool IsNotPublic(IPAddress _ip)
        {
            byte[] b = _ip.GetAddressBytes();
            return b[0] == 10
                || (b[0] == 172 && b[1] >= 16 && b[1] <= 31)
                || (b[0] == 192 && b[1] == 168)
                || (b[0] == 169 && b[1] == 254)
                || (b[0] == 100 && b[1] >= 64 && b[1] <= 127)
                // 문서용/시험용 대역 (인터넷에서 쓰이지 않음)
                || (b[0] == 192 && b[1] == 0 && b[2] == 2)
                || (b[0] == 198 && b[1] == 51 && b[2] == 100)
                || (b[0] == 203 && b[1] == 0 && b[2] == 113)
                || (b[0] == 198 && (b[1] == 18 || b[1] == 19));
        }

        /// <summary>
        /// 공인 IP. 이 PC 의 카드에 공인 주소가 붙어 있을 때만 그 주소, 아니면 "" (외부 서비스에 묻지 않는다).
        /// </summary>
        public static string GetExternalIPAddress()
        {
            foreach (IPAddress ip in LocalIPv4())
            {
                if (!IsNotPublic(ip)) return ip.ToString();
            }
            return string.Empty;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeInformationW(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize,
            out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer, int nFileSystemNameSize);

        /// <summary>
        /// 드라이브 볼륨 일련번호 (16진 8자리). _drive 가 "" 이면 시스템 드라이브. 알 수 없으면 "".
        /// </summary>
        public static string GetDriveSerialNumber(string _drive)
        {
            if (!OperatingSystem.IsWindows()) return string.Empty;
            try
            {
                string root = string.IsNullOrEmpty(_drive) ? Path.GetPathRoot(Environment.SystemDirectory) : _drive;
                if (root.Length == 1) root += ":";
                if (!root.EndsWith("\\")) root += "\\";

                uint serial, maxLen, flags;
                if (!GetVolumeInformationW(root, null, 0, out serial, out maxLen, out flags, null, 0)) return string.Empty;
                return serial.ToString("X8");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 운영체제 비교용 상수 (GVar.MyPC.OS &lt; OS.Vista)
    /// </summary>
    public static class OS
    {
        public const MyPC.OsKind Vista = MyPC.OsKind.Vista;
    }
}
