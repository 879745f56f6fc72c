using System;
using System.Runtime.Caching;
using Garbenix.DbObject;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// Per-user settings in the database (UserConfig, UserGridConfig), the user.config backup
    /// (SettingsBackupManager) and the user log (GMod.WriteUserLog).
    /// </summary>
    public class UserSettingsTests
    {
        // Each test has its own user code, so its rows never meet another test's.

        const int CONFIG_USER = 9101;
        const int GRID_USER = 9102;
        const int BACKUP_USER = 9103;
        const int LOG_USER = 9104;

        /// <summary>A program restart: the per-process memory cache of both config classes is gone.</summary>
        static void ForgetCache(string _className, int _userCode, string _menuName)
        {
            MemoryCache.Default.Remove(string.Format("{0}.{1}.{2}", _className, _userCode, _menuName));
            MemoryCache.Default.Remove(string.Format("{0}.{1}", _className, _userCode));
        }

        [Fact]
        public void UserConfig_written_by_one_window_is_read_by_the_next_and_after_a_restart()
        {
            Database db = TestDb.Open();
            GVar.LoginUser = new LoginOffice { UserCode = CONFIG_USER };
            db.ExecuteNonQuerySilent("DELETE FROM user_config WHERE user_code = " + CONFIG_USER);
            ForgetCache("UserConfig", CONFIG_USER, "테스트창");

            // Quote and backslash must survive the SQL the class builds.
            string value = "폭 '1200' \\ 높이";
            IConfigManager cfg = GMod.GetUserConfig("테스트창");
            Assert.Equal("800", cfg.GetValue("WindowWidth", "800"));
            Assert.True(cfg.IsLastValueDefault());
            Assert.True(cfg.SetValue("WindowWidth", value));
            Assert.True(cfg.SetValue("삭제키", "x"));
            ((UserConfig)cfg).DeleteKey("삭제키");

            // The next window of the same run (memory cache) and a new run (database) both read it back.
            Assert.Equal(value, GMod.GetUserConfig("테스트창").GetValue("WindowWidth", "800"));
            ForgetCache("UserConfig", CONFIG_USER, "테스트창");
            IConfigManager reloaded = GMod.GetUserConfig("테스트창");
            Assert.Equal(value, reloaded.GetValue("WindowWidth", "800"));
            Assert.False(reloaded.IsLastValueDefault());
            Assert.Equal("기본", reloaded.GetValue("삭제키", "기본"));
            Assert.Equal(1, db.GetRowCount("user_config", "user_code = " + CONFIG_USER));
        }

        [Fact]
        public void UserGridConfig_stores_the_layout_compressed_and_drops_an_over_size_one()
        {
            Database db = TestDb.Open();
            GVar.LoginUser = new LoginOffice { UserCode = GRID_USER };
            db.ExecuteNonQuerySilent("DELETE FROM user_grid_config WHERE user_code = " + GRID_USER);
            ForgetCache("UserGridConfig", GRID_USER, "그리드창");

            string layout = "<XtraSerializer version=\"1.0\"><property name=\"Columns\">" + new string('c', 5000) + "</property></XtraSerializer>";
            // Random text does not compress: its zip + Base64 form is longer than the 65535-char limit.
            byte[] noise = new byte[90000];
            new Random(7).NextBytes(noise);
            string huge = Convert.ToBase64String(noise);

            IConfigManager grid = GMod.GetUserGridConfig("그리드창");
            Assert.True(grid.SetValue("gridMain", layout));
            Assert.True(grid.SetValue("gridHuge", huge));

            // Stored zipped (shorter than the XML), and the over-size layout stored as empty.
            string stored = db.ExecuteScalar("SELECT layout_xml FROM user_grid_config WHERE user_code = " + GRID_USER + " AND grid_name = 'gridMain'", false);
            Assert.True(stored.Length > 0 && stored.Length < layout.Length);
            Assert.Equal(layout, CompressUtil.UnZipFromBase64String(stored));
            Assert.Equal("", db.ExecuteScalar("SELECT layout_xml FROM user_grid_config WHERE user_code = " + GRID_USER + " AND grid_name = 'gridHuge'", false));

            // A row that is already too long in the database (another version wrote it) loads as empty.
            db.ExecuteNonQuerySilent("INSERT INTO user_grid_config (user_code, menu_name, grid_name, layout_xml) VALUES ("
                + GRID_USER + ", '그리드창', 'gridOld', REPEAT('A', 70000))");

            ForgetCache("UserGridConfig", GRID_USER, "그리드창");
            IConfigManager reloaded = GMod.GetUserGridConfig("그리드창");
            Assert.Equal(layout, reloaded.GetValue("gridMain", ""));
            Assert.Equal("", reloaded.GetValue("gridHuge", "기본"));
            Assert.Equal("", reloaded.GetValue("gridOld", "기본"));
        }

        [Fact]
        public void Backup_writes_a_first_row_replaces_it_only_after_a_change_and_keeps_three_per_pc()
        {
            Database db = TestDb.Open();
            Assert.NotEqual("mj", db.DbUser);   // the development account skips backups
            GVar.LoginUser = new LoginOffice { UserCode = BACKUP_USER };
            string where = "app_code = '053' AND user_code = " + BACKUP_USER;
            string mac = db.AddSlashes(GVar.MyPC.MacAddress);
            string todayRow = where + " AND wifi_mac = '" + mac + "-" + DateTime.Today.ToString("yyMMdd") + "'";
            db.ExecuteNonQuerySilent("DELETE FROM androidsettings WHERE " + where);
            // The backup reads this user's user.config file: the login windows have assigned and saved theirs by then.
            string login1 = Settings.Default.Login1ID;
            Settings.Default.Login1ID = login1;
            Settings.Default.Save();

            SettingsBackupManager mgr = new SettingsBackupManager(db);
            string color = Settings.Default.MainWindowBackgroundColor;
            try
            {
                // No backup yet: one is written though nothing changed; it holds the zipped user.config.
                mgr.StartObserver();
                mgr.Backup();
                Assert.Equal(1, mgr.BackupCount());
                string first = db.ExecuteScalar("SELECT settings FROM androidsettings WHERE " + todayRow, false);
                Assert.Contains("<configuration", CompressUtil.UnZipFromBase64String(first));

                // Unchanged, or only a login setting changed: the row is left alone.
                db.ExecuteNonQuerySilent("UPDATE androidsettings SET settings = 'old' WHERE " + todayRow);
                Settings.Default.Login1ID = login1 + "x";
                mgr.Backup();
                Assert.Equal("old", db.ExecuteScalar("SELECT settings FROM androidsettings WHERE " + todayRow, false));

                // A real setting changed: today's row of this PC is replaced, no second row.
                Settings.Default.MainWindowBackgroundColor = color + "#FFEEEEEE";
                mgr.Backup();
                Assert.Equal(first, db.ExecuteScalar("SELECT settings FROM androidsettings WHERE " + todayRow, false));
                Assert.Equal(1, mgr.BackupCount());

                // Three dated rows of this PC already: the oldest goes before today's is written.
                db.ExecuteNonQuerySilent("DELETE FROM androidsettings WHERE " + where);
                foreach (string day in new[] { "000101", "000102", "000103" })
                    db.ExecuteNonQuerySilent("INSERT INTO androidsettings (app_code, user_code, wifi_mac, settings) VALUES ('053', "
                        + BACKUP_USER + ", '" + mac + "-" + day + "', 'x')");
                mgr.Backup();
                Assert.Equal(3, mgr.BackupCount());
                Assert.False(db.IsExistRow("androidsettings", where + " AND wifi_mac = '" + mac + "-000101'"));
                Assert.True(db.IsExistRow("androidsettings", todayRow));
            }
            finally
            {
                mgr.StopObserver();
                Settings.Default.MainWindowBackgroundColor = color;
                Settings.Default.Login1ID = login1;
            }
        }

        [Fact]
        public void WriteUserLog_writes_only_with_the_addon_and_not_for_an_administrator()
        {
            Database db = TestDb.Open();
            GVar.ConfigDB = new Options(db);
            GVar.LoginUser = new LoginOffice { UserCode = LOG_USER };
            db.ExecuteNonQuerySilent("DELETE FROM userlog WHERE ecode = " + LOG_USER);

            // Without the purchased user-log add-on nothing is written.
            GVar.ConfigDB.AddonUserLog = false;
            GMod.WriteUserLog("화면 열기");
            Assert.Equal(0, db.GetRowCount("userlog", "ecode = " + LOG_USER));

            // The add-on flag is a purchase flag: set here for the test only.
            GVar.ConfigDB.AddonUserLog = true;
            GMod.WriteUserLog("거래처 '등록'");
            Assert.Equal("거래처 '등록'", db.ExecuteScalar("SELECT remarks FROM userlog WHERE ecode = " + LOG_USER, false));

            // Administrators are never logged.
            GVar.LoginUser.IsAdmin = true;
            GMod.WriteUserLog("관리자 화면");
            Assert.Equal(1, db.GetRowCount("userlog", "ecode = " + LOG_USER));
        }
    }
}
