using System;
using Garbenix.DbObject;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// The two logins: the licence options LoginFirstWindow sets from the licence server's reply (the MAC activation
    /// checks refused by the VendorWeb stand-in), and the employee login LoginWindow runs after IsLoginOk.
    /// </summary>
    public class LoginTests
    {
        // Job: LoginFirstWindow → LicenseInfo.SetLicenseOptions(opt) turns the flag string into the licence
        // options (0 barcode, 1 POS in use, 2 CID, 5-6 PDA count, 7 open market, 8-9 online bank count, 10 security
        // pack, 15 accounting). Rules with the MAC activation check refused (check_act answers ret=-1):
        // PosRegYn is false and neither reads nor writes Settings.UsePosMac (only a silent server falls back to it);
        // accounting (15) keeps its DB but not the module, and the refusal is saved as IsRegistedAcntMod = false;
        // a demo user gets barcode, POS and accounting and one PDA whatever the flags say.
        // IsDemoUser is a licence field set here in the test only; no check is passed by anything else.
        [Fact]
        public void SetLicenseOptions_reads_the_flags_and_a_refused_MAC_check_licenses_nothing()
        {
            GVar.MWAS_RALNETIA_URL = StartTests.WebHost;
            GVar.ServerData = StartTests.Servers(StartTests.WebHost, StartTests.WebHost);
            string usePosMac = Settings.Default.UsePosMac;
            bool acntMod = Settings.Default.IsRegistedAcntMod;
            try
            {
                Settings.Default.UsePosMac = "1";
                Settings.Default.IsRegistedAcntMod = true;

                LicenseInfo lic = new LicenseInfo { IsDemoUser = false };
                Assert.False(lic.PosRegYn());
                Assert.Equal("1", Settings.Default.UsePosMac);

                lic.SetLicenseOptions("1110003102100001");
                Assert.True(lic.IsBarcodeLicensed && lic.IsPosUsedYn && lic.IsCidLicensed && lic.IsOpenMarketLicensed && lic.IsSecurityPackLicensed);
                Assert.False(lic.IsPosLicensed);
                Assert.Equal(3, lic.PdaLicenseNum);
                Assert.Equal(2, lic.OnlineBankLicenseNum);
                Assert.True(lic.IsAcntDbLicensed);
                Assert.False(lic.IsAcntLicensed);
                Assert.False(Settings.Default.IsRegistedAcntMod);
                Assert.Equal("1", Settings.Default.UsePosMac);

                lic.SetLicenseOptions("0000000000000000");
                Assert.False(lic.IsBarcodeLicensed || lic.IsPosLicensed || lic.IsPosUsedYn || lic.IsCidLicensed || lic.IsOpenMarketLicensed
                    || lic.IsSecurityPackLicensed || lic.IsAcntLicensed || lic.IsAcntDbLicensed);
                Assert.Equal(0, lic.PdaLicenseNum);
                Assert.Equal(0, lic.OnlineBankLicenseNum);

                // demo user (the LicenseInfo default, set as the reply's demo= would)
                Settings.Default.IsRegistedAcntMod = true;
                LicenseInfo demo = new LicenseInfo { IsDemoUser = true };
                demo.SetLicenseOptions("0000000000000000");
                Assert.True(demo.IsBarcodeLicensed && demo.IsPosLicensed && demo.IsPosUsedYn && demo.IsAcntLicensed && demo.IsAcntDbLicensed);
                Assert.False(demo.IsCidLicensed || demo.IsOpenMarketLicensed || demo.IsSecurityPackLicensed);
                Assert.Equal(1, demo.PdaLicenseNum);
                Assert.Equal(0, demo.OnlineBankLicenseNum);
                Assert.True(Settings.Default.IsRegistedAcntMod);
            }
            finally
            {
                Settings.Default.UsePosMac = usePosMac;
                Settings.Default.IsRegistedAcntMod = acntMod;
                Settings.Default.Save();
            }
        }

        // Job: LoginWindow after IsLoginOk. The seeded administrator's row answers the window's own query with
        // SHA-256(""); GMod.LoadLoginoffice(1) fills LoginUser from employees/offices, loads the admin group's
        // rights and opens the user's own AppConfig (not user 0's); an employee without an office cannot log in.
        // ConnectManager.UpdateLoginInfo writes the login into this connection's connection_list row (or adds the
        // row when this connection has none). (The seat check CheckLicenseUserCount cannot be compiled on the test
        // host: its Window parameter and dialog need WindowsBase 10. Followed through the code.)
        [Fact]
        public void Employee_login_loads_the_user_and_records_it_in_connection_list()
        {
            Database db = TestDb.Open();
            Assert.Equal("1", db.ExecuteScalar("SELECT e.code FROM employees e WHERE e.hidden=0 AND e.login_id = 'admin' AND e.login_passwd = '"
                + Crypto.GetSHA256Hash("") + "'"));

            UserConfig user0 = new UserConfig(db, 0, "AppConfig");
            UserConfig user1 = new UserConfig(db, 1, "AppConfig");
            int connId = db.GetConnectionID();
            try
            {
                user0.SetValue("tstart2_login", "user0");
                user1.SetValue("tstart2_login", "user1");

                // App.OpenMainDb registered the connection before the login (emp_code 0)
                GVar.LoginUser = null;
                db.ExecuteNonQuerySilent("DELETE FROM connection_list WHERE conn_id = " + connId);
                GVar.ConnectMng = new ConnectManager(GVar.License, db, GVar.MJ_CONNECT_EXCLUDE);
                Assert.True(GVar.ConnectMng.InsertConnectionList());
                db.ExecuteNonQuerySilent("UPDATE connection_list SET login_dttm = NOW() - INTERVAL 1 DAY WHERE conn_id = " + connId);

                Assert.False(GMod.LoadLoginoffice(999999));
                Assert.True(GMod.LoadLoginoffice(1));
                Assert.Equal(1, GVar.LoginUser.UserCode);
                Assert.Equal("admin", GVar.LoginUser.UserID);
                Assert.Equal("관리자", GVar.LoginUser.UserName);
                Assert.Equal(1, GVar.LoginUser.OfficeCode);
                Assert.Equal("본사", GVar.LoginUser.OfficeName);
                Assert.True(GVar.Auth.IsAdmin && GVar.LoginUser.IsAdmin && GVar.LoginUser.IsAdminOrOfficeAdmin);
                Assert.Equal("user1", GVar.ConfigPC.GetValue("tstart2_login", ""));

                Assert.True(GVar.ConnectMng.UpdateLoginInfo());
                Assert.Equal(1, db.GetRowCount("connection_list", "conn_id = " + connId + " AND emp_code = 1 AND login_dttm > NOW() - INTERVAL 1 MINUTE"));

                // a manager that has not registered this connection adds the row with the user
                Assert.Equal(1, GVar.ConnectMng.DeleteConnectionList(connId));
                GVar.ConnectMng = new ConnectManager(GVar.License, db, GVar.MJ_CONNECT_EXCLUDE);
                Assert.True(GVar.ConnectMng.UpdateLoginInfo());
                Assert.Equal(1, db.GetRowCount("connection_list", "conn_id = " + connId + " AND emp_code = 1"));
            }
            finally
            {
                db.ExecuteNonQuerySilent("DELETE FROM connection_list WHERE conn_id = " + connId);
                user0.DeleteKey("tstart2_login");
                user1.DeleteKey("tstart2_login");
            }
        }
    }
}
