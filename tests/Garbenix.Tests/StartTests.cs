using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Garbenix.DbObject;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// The start before the DB: the server-list refresh (App.Application_Startup_Common) and NetUtil's
    /// backup hosts, against the VendorWeb stand-in on 127.0.0.1 (GARBENIX_WEB_PORT).
    /// </summary>
    public class StartTests
    {
        /// <summary>The stand-in; a loopback port where nothing listens answers nothing.</summary>
        internal static readonly string WebHost = "127.0.0.1" + (TestDb.Env("GARBENIX_WEB_PORT", "80") == "80" ? "" : ":" + TestDb.Env("GARBENIX_WEB_PORT", "80"));
        internal const string DeadHost = "127.0.0.1:1";

        /// <summary>A server list that names only the given backup entries (nothing falls to the fixed IPs in NetUtil).</summary>
        internal static ServerDataInfo Servers(string _host, string _hostBack)
        {
            ServerDataInfo data = new ServerDataInfo();
            foreach (string name in new string[] { "정품확인_2차", "백업확인_2차", "버그버전확인_2차", "MDB_정품확인_2차", "인증확인_2차", "정품확인_2차_테스트" })
                data.servers.Add(new ServerInfo { name = name, host = _host, host_back = _hostBack, host_back2 = _hostBack });
            return data;
        }

        // Job: App.Application_Startup_Common refreshes server_address_setting.json from the server list,
        // loads it and points GVar's hosts at it. Rule: the installed version is sent as ver=, and the file is
        // rewritten only when the list's version differs (success=true); an unchanged version leaves it alone.
        [Fact]
        public void ServerList_refresh_writes_the_file_once_and_points_the_hosts_at_it()
        {
            Settings.Default.ServerListURL = "http://" + WebHost + "/serverinfo/server-address-checker.php";
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server_address_setting.json");
            File.Delete(file);

            // First start: no file, no ver= → the list is written
            Assert.True(ServerAddressUtil.UpdateSettingFile(""));
            GVar.ServerData = ServerAddressUtil.LoadServerData();
            Assert.Equal("1", GVar.ServerData.ver);
            GVar.MWAS_RALNETIA_URL = "mwas.vendorsite.example";
            GVar.WAS_RALNETIA_URL = "was.vendorsite.example";
            GVar.UpdateServerURL();
            Assert.Equal("127.0.0.1", GVar.MWAS_RALNETIA_URL);
            Assert.Equal("127.0.0.1", GVar.WAS_RALNETIA_URL);
            Assert.Equal("127.0.0.1", GVar.ServerData.GetServerByName("인증확인_2차").host);

            // Same version (ver=1 sent, with user=): the server says success=false and the local file stays as it is
            File.WriteAllText(file, "{\"ver\":\"1\",\"servers\":[{\"name\":\"was.ralnetia.co\",\"host\":\"127.0.0.2\"}]}", Encoding.UTF8);
            Assert.False(ServerAddressUtil.UpdateSettingFile("tester"));
            Assert.Equal("127.0.0.2", ServerAddressUtil.LoadServerData().GetServerByName("was.ralnetia.co").host);

            // An older version is replaced by the server's list
            File.WriteAllText(file, "{\"ver\":\"0\",\"servers\":[]}", Encoding.UTF8);
            Assert.True(ServerAddressUtil.UpdateSettingFile("tester"));
            Assert.Equal("127.0.0.1", ServerAddressUtil.LoadServerData().GetServerByName("was.ralnetia.co").host);
        }

        // Job: NetUtil.GetWebPostResult turns to the server list's backup hosts when the first host does not
        // answer. Rules: check_act (인증확인_2차) → host; cs_login_v3 (정품확인_2차) → host_back (…_back.php), then
        // host; a refused reply is never cached as the saved success (CSLogin_SuccKey); a URL without backups
        // gives "" when its host does not answer.
        [Fact]
        public void GetWebPostResult_falls_back_to_the_backup_hosts()
        {
            GVar.MWAS_RALNETIA_URL = DeadHost;
            GVar.WAS_RALNETIA_URL = DeadHost;
            GVar.ServerData = Servers(WebHost, DeadHost);
            Settings.Default.CSLogin_SuccKey = string.Empty;
            Settings.Default.CSLogin_SuccCnt = 0;

            // the MAC activation check (LicenseInfo.PosRegYn_Det/IsMacOptionReg_Det) reads ret=-1: "not registered"
            string reply = NetUtil.GetWebPostResult("http://" + DeadHost + "/android_login/activation/check_act.php",
                "&parm_user_mac=X&parm_app_code=047", Encoding.UTF8, Encoding.UTF8, false);
            Assert.Equal("-1", NetUtil.WebResultParseData(reply, "ret"));

            // first host and host_back dead: the third try (host) answers
            reply = NetUtil.GetWebPostResult("http://" + DeadHost + "/login/cs_login_v3.php", "&id=tester&passwd=x",
                Encoding.UTF8, Encoding.UTF8, true, "tester");
            Assert.StartsWith("[fail]", reply);
            Assert.Equal(string.Empty, Settings.Default.CSLogin_SuccKey);
            Assert.Equal(0, Settings.Default.CSLogin_SuccCnt);

            Assert.Equal(string.Empty, NetUtil.GetWebPostResult("http://" + DeadHost + "/api/other.php", "&a=1",
                Encoding.UTF8, Encoding.UTF8, false));
        }
            // Job: App.OpenMainDb after the DB opens: ConnectManager (drops connection_list rows older than 10 days)
        // registers this connection, DeadConnetionManager records it in the DES file KillDeadConnection reads
        // back ("time;conn_id;user;db;host") and logs LOGIN; App.AppDbClose removes the row and empties the file
        // (LOGOUT), after which KillDeadConnection has nothing to do.
        [Fact]
        public void OpenMainDb_registers_the_connection_and_AppDbClose_removes_it()
        {
            Database db = TestDb.Open();
            GVar.LoginUser = null;
            db.ExecuteNonQuerySilent("DELETE FROM connection_list WHERE conn_id = 2000000001");
            db.ExecuteNonQuerySilent("INSERT INTO connection_list (conn_id, login_dttm) VALUES (2000000001, NOW() - INTERVAL 11 DAY)");

            GVar.ConnectMng = new ConnectManager(GVar.License, db, GVar.MJ_CONNECT_EXCLUDE);
            Assert.Equal(0, db.GetRowCount("connection_list", "conn_id = 2000000001"));
            Assert.True(GVar.ConnectMng.InsertConnectionList());
            int connId = db.GetConnectionID();
            Assert.Equal(connId, GVar.ConnectMng.LastInsertedConnectionID);
            Assert.Equal(1, db.GetRowCount("connection_list", "conn_id = " + connId + " AND emp_code = 0 AND pc_name <> ''"));

            string dir = AppDomain.CurrentDomain.BaseDirectory + @"Log\ConnectionLog";
            string lastConn = dir + @"\LastConnection.dat";
            string connLog = dir + string.Format(@"\{0}_ConnectionLog.dat", DateTime.Now.ToString("yyyy-MM"));
            Assert.Equal(connId, DeadConnetionManager.SaveConnectionInfo());
            string[] info = Crypto.DecryptDES(File.ReadAllText(lastConn), "<DES_KEY>").Split(';');
            Assert.Equal(5, info.Length);
            Assert.True((DateTime.Now - DateTime.Parse(info[0])).TotalMinutes < 1);
            Assert.Equal(new string[] { connId.ToString(), db.DbUser, db.DbName, db.DbHost }, info[1..]);

            // App.AppDbClose order (without closing the shared connection)
            Assert.Equal(1, GVar.ConnectMng.DeleteConnectionList(connId));
            Assert.Equal(0, db.GetRowCount("connection_list", "conn_id = " + connId));
            DeadConnetionManager.RemoveConnectionInfo();
            Assert.Equal(string.Empty, File.ReadAllText(lastConn));
            string[] log = File.ReadAllLines(connLog);
            Assert.Equal("LOGIN", Crypto.DecryptDES(log[log.Length - 2], "<DES_KEY>").Split('\t')[1]);
            Assert.EndsWith("\tLOGOUT", Crypto.DecryptDES(log[log.Length - 1], "<DES_KEY>"));
            DeadConnetionManager.KillDeadConnection();
            Assert.True(db.IsOpenedDB);
            Assert.Equal(log.Length, File.ReadAllLines(connLog).Length);
        }

        // Job: App.AppInitDb loads the company options, and GMod.SystemLock (App.AppBlockYn's release) sets the
        // block reason, this PC's name and the time, and 0 clears the reason.
        [Fact]
        public void LoadAllOptions_and_SystemLock_set_and_clear_the_block_rows()
        {
            GVar.ConfigDB = new Options(TestDb.Open());
            Assert.True(GVar.ConfigDB.LoadAllOptions());
            try
            {
                Assert.True(GMod.SystemLock(2));
                Assert.Equal("2", GVar.ConfigDB.GetValue("시스템차단사유", "0", true));
                Assert.Equal(MyPC.GetMyComputerName(), GVar.ConfigDB.GetValue("시스템차단자리", "", true));
                Assert.True((DateTime.Now - DateTime.Parse(GVar.ConfigDB.GetValue("시스템차단시간", "", true))).TotalMinutes < 1);
            }
            finally
            {
                Assert.True(GMod.SystemLock(0));
            }
            Assert.Equal("0", GVar.ConfigDB.GetValue("시스템차단사유", "", true));
        }

        // Job: App.AppInitDb → AppDbPatch.CheckDBpatch reads the schema's 'main' version row: a database at the
        // current version passes, GVar.DbVer/DbCurVer become its version, and the row and its history stay as
        // they are. (A database without the row shows a MessageBox and fails: followed through the code.)
        [Fact]
        public void CheckDBpatch_passes_a_database_at_the_current_version_and_leaves_it_alone()
        {
            Database db = TestDb.Open();
            string history = db.ExecuteScalar("SELECT COUNT(*) FROM db_version_history WHERE code = 'main'");
            GVar.DbVer = null;
            GVar.DbCurVer = null;

            Assert.True(new AppDbPatch().CheckDBpatch(db));
            Assert.Equal(AppDbPatch.LAST_DB_VER_NO.ToString(), GVar.DbCurVer);
            Assert.Equal(GVar.DbCurVer, GVar.DbVer);
            Assert.Equal(AppDbPatch.LAST_DB_VER_NO.ToString(), db.ExecuteScalar("SELECT ver FROM db_version WHERE code = 'main'"));
            Assert.Equal(history, db.ExecuteScalar("SELECT COUNT(*) FROM db_version_history WHERE code = 'main'"));
        }
    }
}
