using System;
using Garbenix.DbObject;
using MjLib;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// Login security (LoginWindow/LoginOtherIdWindow → GMod.CheckSecurityAll) against rows in the test DB.
    /// CheckSecurityAll's refusals show a MessageBox (followed through the code): its exemption and admitting path
    /// run here, its rules through the public CheckSecurityIP/MAC/TIME that decide them.
    /// </summary>
    public class LoginSecurityTests
    {
        private static readonly string s_ip = MyPC.GetExternalIPAddress();
        private static readonly string s_mac = MyPC.GetMacAddress();

        private static Database Clean()
        {
            Database db = TestDb.Open();
            db.ExecuteNonQuerySilent("DELETE FROM security_ip WHERE ipv4 = '" + db.AddSlashes(s_ip) + "'");
            db.ExecuteNonQuerySilent("DELETE FROM security_mac WHERE mac = '" + db.AddSlashes(s_mac) + "'");
            db.ExecuteNonQuerySilent("DELETE FROM securitymac_x_employees WHERE mac = '" + db.AddSlashes(s_mac) + "'");
            db.ExecuteNonQuerySilent("DELETE FROM security_time WHERE user_code BETWEEN 9101 AND 9109");
            db.ExecuteNonQuerySilent("DELETE FROM employees WHERE code BETWEEN 9101 AND 9109");
            return db;
        }

        // Rule: security_ip is an allow-list. CheckSecurityIP is true (= refuse) unless this PC's external IP
        // has a row with isuse = 1.
        [Fact]
        public void IP_allow_list()
        {
            Database db = Clean();
            try
            {
                Assert.True(GMod.CheckSecurityIP());
                db.ExecuteNonQuerySilent("INSERT INTO security_ip (ipv4, isuse) VALUES ('" + db.AddSlashes(s_ip) + "', 0)");
                Assert.True(GMod.CheckSecurityIP());
                db.ExecuteNonQuerySilent("UPDATE security_ip SET isuse = 1 WHERE ipv4 = '" + db.AddSlashes(s_ip) + "'");
                Assert.False(GMod.CheckSecurityIP());
            }
            finally
            {
                Clean();
            }
        }

        // Rules of CheckSecurityMAC: an unknown MAC is recorded unapproved (with an unapproved row for the user)
        // and refused, the MAC handed back for the message; an unapproved MAC admits only a user whose own row
        // is approved; an approved MAC admits every user and records new users unapproved.
        [Fact]
        public void MAC_approval_for_the_PC_and_per_user()
        {
            Database db = Clean();
            string mac = string.Empty;
            string where = "mac = '" + db.AddSlashes(s_mac) + "'";
            try
            {
                Assert.False(GMod.CheckSecurityMAC(9101, ref mac));
                Assert.Equal(s_mac, mac);
                Assert.Equal(1, db.GetRowCount("security_mac", where + " AND isapproval = 0"));
                Assert.Equal(1, db.GetRowCount("securitymac_x_employees", where + " AND user_code = 9101 AND isapproval = 0"));
                Assert.False(GMod.CheckSecurityMAC(9101, ref mac));

                db.ExecuteNonQuerySilent("UPDATE securitymac_x_employees SET isapproval = 1 WHERE " + where + " AND user_code = 9101");
                Assert.True(GMod.CheckSecurityMAC(9101, ref mac));
                Assert.False(GMod.CheckSecurityMAC(9102, ref mac));

                db.ExecuteNonQuerySilent("UPDATE security_mac SET isapproval = 1 WHERE " + where);
                Assert.True(GMod.CheckSecurityMAC(9102, ref mac));
                Assert.True(GMod.CheckSecurityMAC(9103, ref mac));
                Assert.Equal(1, db.GetRowCount("securitymac_x_employees", where + " AND user_code = 9103 AND isapproval = 0"));
            }
            finally
            {
                Clean();
            }
        }

        // Rules of CheckSecurityTIME: the two spans are blocked times (now inside either → refuse); a span
        // whose start is after its end wraps past midnight; start = end blocks nothing; a row with isuse = 0
        // is ignored. Spans are built around the DB's own clock ("HH:MM:00").
        [Fact]
        public void TIME_blocked_spans_including_past_midnight()
        {
            Database db = Clean();
            try
            {
                db.ExecuteNonQuerySilent("INSERT INTO employees (code, name) VALUES (9104, 'time')");
                TimeSpan now = TimeSpan.Parse(db.ExecuteScalar("SELECT CONCAT(LEFT(CURTIME(), 6), '00')"));

                Assert.False(Blocked(db, "00:00:00", "00:00:00", -1, 2, 0));   // isuse = 0
                Assert.True(Blocked(db, T(now, -1), T(now, 2), null, null, 1));          // inside span 1
                Assert.True(Blocked(db, T(now, -1), T(now, -2), null, null, 1));         // span 1 wraps, now inside
                Assert.False(Blocked(db, T(now, 2), T(now, -1), null, null, 1));         // span 1 wraps, now outside
                Assert.True(Blocked(db, "00:00:00", "00:00:00", -1, 2, 1));              // only span 2 blocks
                Assert.False(Blocked(db, T(now, 2), T(now, 3), -3, -2, 1));              // outside both
            }
            finally
            {
                Clean();
            }
        }

        // Job: LoginWindow/LoginOtherIdWindow → GMod.CheckSecurityAll with the three options on. Rules: user 1
        // skips every check (no IP row, an unknown MAC and a time row blocking the whole day admit him, and no
        // check runs: the MAC is not recorded); a normal user is admitted when the IP is listed, the MAC approved
        // and his time row blocks nothing.
        [Fact]
        public void CheckSecurityAll_exempts_user_1_and_admits_a_user_whose_rows_allow_him()
        {
            Database db = Clean();
            GVar.ConfigDB = new Options(db);
            Assert.True(GVar.ConfigDB.LoadAllOptions());
            string[] keys = { "IP접속제한사용", "MAC접속제한사용", "접속제한시간사용" };
            try
            {
                foreach (string key in keys)
                    Assert.True(GVar.ConfigDB.SetValue(key, true.ToString()));
                db.ExecuteNonQuerySilent("INSERT INTO security_time (user_code, stime1, etime1, isuse) VALUES (1, '00:00:00', '23:59:00', 1)");
                Assert.True(GMod.CheckSecurityIP());
                Assert.False(GMod.CheckSecurityTIME(1));

                Assert.True(GMod.CheckSecurityAll(1));
                Assert.Equal(0, db.GetRowCount("security_mac", "mac = '" + db.AddSlashes(s_mac) + "'"));

                db.ExecuteNonQuerySilent("INSERT INTO employees (code, name) VALUES (9105, 'all')");
                db.ExecuteNonQuerySilent("INSERT INTO security_ip (ipv4, isuse) VALUES ('" + db.AddSlashes(s_ip) + "', 1)");
                db.ExecuteNonQuerySilent("INSERT INTO security_mac (mac, isapproval) VALUES ('" + db.AddSlashes(s_mac) + "', 1)");
                db.ExecuteNonQuerySilent("INSERT INTO security_time (user_code, isuse) VALUES (9105, 1)");
                Assert.True(GMod.CheckSecurityAll(9105));
            }
            finally
            {
                foreach (string key in keys)
                    GVar.ConfigDB.SetValue(key, false.ToString());
                db.ExecuteNonQuerySilent("DELETE FROM security_time WHERE user_code = 1");
                Clean();
            }
        }

        private static string T(TimeSpan _now, int _minutes)
        {
            TimeSpan t = _now.Add(TimeSpan.FromMinutes(_minutes + 1440));
            return new TimeSpan(t.Hours, t.Minutes, 0).ToString(@"hh\:mm\:ss");
        }

        /// <summary>Span 1 as given; span 2 as minutes around now (null → 00:00-00:00). Returns "refused".</summary>
        private static bool Blocked(Database _db, string _s1, string _e1, int? _s2, int? _e2, int _isuse)
        {
            TimeSpan now = TimeSpan.Parse(_db.ExecuteScalar("SELECT CONCAT(LEFT(CURTIME(), 6), '00')"));
            string s2 = _s2.HasValue ? T(now, _s2.Value) : "00:00:00";
            string e2 = _e2.HasValue ? T(now, _e2.Value) : "00:00:00";
            _db.ExecuteNonQuerySilent("DELETE FROM security_time WHERE user_code = 9104");
            _db.ExecuteNonQuerySilent(string.Format("INSERT INTO security_time (user_code, stime1, etime1, stime2, etime2, isuse) VALUES (9104, '{0}', '{1}', '{2}', '{3}', {4})",
                _s1, _e1, s2, e2, _isuse));
            return !GMod.CheckSecurityTIME(9104);
        }
    }
}
