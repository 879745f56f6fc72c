using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.IO;

namespace Garbenix.BaseClasses
{
	/// <summary>
	/// 네트워크 드라이브 설정
	/// </summary>
	public class modNetWork
	{
		/// <summary>
		/// Win32 API Interop WNetUseConnection WinAPI 기능
		/// MS Doc: https://msdn.microsoft.com/de-de/library/windows/desktop/aa385413(v=vs.85).aspx
		/// </summary>
		[DllImport("mpr.dll", CharSet = CharSet.Auto)]
		public static extern int WNetUseConnection(IntPtr ownerWindowHandle, [MarshalAs(UnmanagedType.Struct)] ref NetworkResource networkResource, string password, string userID, UInt32 flag, System.Text.StringBuilder accessNameStringBuilder, ref Int32 bufferSize, out UInt32 result);

		/// <summary>
		/// 네트워크 드라이버 연결.
		/// 동일 드라이버로 다른 경로로 연결시 에러 발생함.
		/// </summary>
		/// <param name="networkDrive">연결시 할당하고자 할 드라이버</param>
		/// <param name="shareFolder">연결하고자하는 경로 \\ 이렇게 시작</param>
		/// <param name="userID">아이디</param>
		/// <param name="password">비밀번호</param>
		public static int ConnectNetworkDrive(string networkDrive, string shareFolder, string userID, string password)
		{
			NetworkResource networkResource = new NetworkResource();
			// 1 is the Win32 disk resource type, so the share is mapped as a drive letter.
			networkResource.Type = 0x00000001;
			networkResource.LocalName = networkDrive;
			networkResource.RemoteName = shareFolder;
			networkResource.Provider = null;

			uint flags = 0; //Forces Win32 API to use the structure information, not a user prompt

			//We initiate the WNetUseConnection c# implementation with some basic arguments
			int bufferSize = 64;
			// Receives the access name from the call; its size is passed by reference and may be
			// updated.
			System.Text.StringBuilder accessNameStringBuilder1 = new System.Text.StringBuilder(bufferSize);
			uint result1 = 0;
			// Returns the Win32 code as is, 0 on success; a failure does not throw. No owner
			// window is given.
			return WNetUseConnection(new IntPtr(0), ref networkResource, password, userID, flags, accessNameStringBuilder1, ref bufferSize, out result1);
		}

		/// <summary>
		/// DB 파일 경로를 반환합니다. 네트워크 드라이브에 DB가 있으면 그 경로를, 없으면 로컬 경로를 사용합니다.
		/// </summary>
		public static string GetServerDBPath(out bool _bClientDBYn)
		{
			string sServerPath = string.Empty;
			string sDB_NetworkDrive = string.Empty;
			string sDB_NetworkPath = string.Empty;
			string sMsg = string.Empty;
			_bClientDBYn = false;

			sDB_NetworkPath = Garbenix.Properties.Settings.Default.DB_NetworkPath;
			sDB_NetworkDrive = Garbenix.Properties.Settings.Default.DB_NetworkDrive;

			// Both settings must be non-empty, but only the drive letter goes into the path.
			if (sDB_NetworkPath != "" && sDB_NetworkDrive != "")
			{
				sServerPath = sDB_NetworkDrive + @"\\DBS\dbMain.mdb";

				// A missing network file falls back to the local copy under the app folder, and
				// _bClientDBYn stays false.
				if (!File.Exists(sServerPath))
				{
					sServerPath = AppDomain.CurrentDomain.BaseDirectory + @"DBS\dbMain.mdb";
				}
				else
				{
					_bClientDBYn = true;
				}
			}
			else
			{
				sServerPath = AppDomain.CurrentDomain.BaseDirectory + @"DBS\dbMain.mdb";
			}

			
			// Also stored globally so other code can tell which database is in use.
			GVar.ClientDBYn = _bClientDBYn;

			return sServerPath;
		
		}
	}
}
