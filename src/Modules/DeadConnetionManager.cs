/*
 * Records the MySQL connection the program holds so that, if the program ends without logging out,
 * a later run can find and kill the leftover server session. SaveConnectionInfo writes the
 * connection's time, id, user, database and host to a last-connection file and appends a LOGIN
 * line to a monthly log. RemoveConnectionInfo empties that file on a normal logout.
 * KillDeadConnection reads the file, lets IsKilledDeadConnect check and kill the session, logs a
 * KILL line and empties the file.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using MjLib;
using MjLib.DB;
using Garbenix.Properties;
namespace Garbenix.Modules
{
internal static class DeadConnetionManager
{
    private static readonly string DIR_PATH;
    private static readonly string LAST_CONN_PATH;
    private static readonly string CONNL_LOG_PATH;
    /// <summary>
    /// Governs reading as well as writing: IsKilledDeadConnect decrypts only while this is true, so
    /// a file written under one setting cannot be parsed under the other.
    /// </summary>
    private static bool m_isEncrypt = true;
        
    static DeadConnetionManager()
    {
        DIR_PATH = AppDomain.CurrentDomain.BaseDirectory + @"Log\ConnectionLog";
        LAST_CONN_PATH = DIR_PATH + @"\LastConnection.dat";
        // The month in the log name is taken once, when the class is first used, so a process that
        // runs past a month's end keeps appending to the earlier month's file.
        CONNL_LOG_PATH = DIR_PATH + string.Format(@"\{0}_ConnectionLog.dat", DateTime.Now.ToString("yyyy-MM"));
    }

    public static int SaveConnectionInfo()
    {
        // The explicit cast throws unless GVar.Db is a DbMySQL.
        var db = (MjLib.DB.DbMySQL)GVar.Db;
        int conn_id = db.GetConnectionID();
        
        // The semicolon record must keep exactly these five fields in this order, because
        // IsKilledDeadConnect splits on ';' and rejects any other count; a user, database or host
        // name containing ';' therefore makes the record unusable.
        string s = string.Format("{0};{1};{2};{3};{4}",
            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            conn_id,
            GVar.Db.DbUser,
            GVar.Db.DbName,
            GVar.Db.DbHost);
        
        // The tab-separated line only goes to the log and is never parsed here.
        string s2 = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            "LOGIN",
            conn_id,
            GVar.Db.DbUser,
            GVar.Db.DbName,
            GVar.Db.DbHost);

        if (m_isEncrypt)
        {
            s = Crypto.EncryptDES(s, "<DES_KEY>");
            s2 = Crypto.EncryptDES(s2, "<DES_KEY>");
        }
        
        if (!Directory.Exists(DIR_PATH))
            Directory.CreateDirectory(DIR_PATH);

        // File errors are swallowed, so the connection id is returned even when nothing was
        // recorded.
        try
        {
            // Overwriting keeps only the latest connection; the monthly log keeps the history.
            File.WriteAllText(LAST_CONN_PATH, s, Encoding.UTF8);
            File.AppendAllText(CONNL_LOG_PATH, s2 + Environment.NewLine, Encoding.UTF8);
        }
        catch (Exception) { }

        return conn_id;
    }

    public static void RemoveConnectionInfo()
    {
        // Without a last-connection file nothing was recorded, so no LOGOUT line is written
        // either.
        if (File.Exists(LAST_CONN_PATH))
        {
            string s = string.Format("{0}\t{1}",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                "LOGOUT");

            if (m_isEncrypt)
            {
                s = Crypto.EncryptDES(s, "<DES_KEY>");
            }
            
            try
            {
                // Emptying rather than deleting the file makes KillDeadConnection stop at its
                // empty-content check.
                File.WriteAllText(LAST_CONN_PATH, string.Empty, Encoding.UTF8);
                File.AppendAllText(CONNL_LOG_PATH, s + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception) { }
        }
    }

    public static void KillDeadConnection()
    {
        if (!File.Exists(LAST_CONN_PATH))
            return;

        var conn_info = File.ReadAllText(LAST_CONN_PATH);
        if (conn_info == string.Empty)
            return;

        string resultDesc;
        // The boolean result is ignored; resultDesc is logged whether the check succeeded or not.
        IsKilledDeadConnect(conn_info, out resultDesc);

        string s = string.Format("{0}\t{1}\t{2}",
            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            "KILL",
            resultDesc);
        
        if (m_isEncrypt)
        {
            s = Crypto.EncryptDES(s, "<DES_KEY>");
        }
        // These writes are not inside a try block, so an IO error here reaches the caller and the
        // file is left with its old content.
        File.AppendAllText(CONNL_LOG_PATH, s + Environment.NewLine, Encoding.UTF8);
        
        // Emptied after every outcome, so a record that failed to parse or was too old is not
        // tried again.
        File.WriteAllText(LAST_CONN_PATH, string.Empty, Encoding.UTF8);
    }
    
    /// <summary>
    /// Returns false with a reason when the record cannot be decrypted or parsed, is more than two
    /// days old, or the database cannot be opened. Returns true once the process-list check has
    /// run, whether or not a session was killed. Each resultDesc is a resource text followed by the
    /// record; on a decryption failure that record is still the encrypted text.
    /// </summary>
    static bool IsKilledDeadConnect(string connInfoSrc, out string resultDesc)
    {
        resultDesc = string.Empty;

        try
        {
            if (m_isEncrypt)
            {
                connInfoSrc = Crypto.DecryptDES(connInfoSrc, "<DES_KEY>");
            }
        }
        catch (Exception)
        {
            resultDesc = Resources.Str06310 + connInfoSrc;
            return false;
        }
        
        var ss = connInfoSrc.Split(';');
        if (ss.Length != 5)
        {
            resultDesc = Resources.Str06311 + connInfoSrc;
            return false;
        }
        
        DateTime dt;
        if (!DateTime.TryParse(ss[0], out dt))
        {
            resultDesc = Resources.Str06313 + connInfoSrc;
            return false;
        }

        // Example: a record saved 49 hours ago gives 2.04 days and is skipped; one saved 47 hours
        // ago gives 1.96 and goes on.
        if (DateTime.Now.Subtract(dt).TotalDays > 2)
        {
            resultDesc = Resources.Str06314 + connInfoSrc;
            return false;
        }
        
        int conn_id;
        if (!int.TryParse(ss[1], out conn_id))
        {
            resultDesc = Resources.Str06315 + connInfoSrc;
            return false;
        }
        
        var db_user = ss[2];
        var db_name = ss[3];
        var db_host = ss[4];

        // An empty setting falls back to the built-in encrypted password; either way it is
        // AES-decrypted with GVar.CRYPT_KEY.
        var db_pass = Settings.Default.DB_PASSWD;
        if (db_pass == string.Empty)
            db_pass = "<ENCRYPTED_DB_PASSWORD>";
        db_pass = Crypto.DecryptAES128(db_pass, GVar.CRYPT_KEY);

        // The shared GVar.Db is reused or created, then opened against the host, database and user
        // from the record rather than the current settings. It is closed again at the end of this
        // method.
        if (GVar.Db == null)
            GVar.Db = new DbMySQL();

        if (!GVar.Db.OpenDB(db_host, db_name, db_user, db_pass))
        {
            resultDesc = Resources.Str06312 + connInfoSrc;
            return false;
        }

        // Counts a session only when its id, database and user all match the record and it is idle
        // (Sleep). An id since given to another user or database, or a busy session, is left
        // alone.
        StringBuilder sbSql = new StringBuilder();
        sbSql.Append("SELECT COUNT(*) FROM information_schema.PROCESSLIST");
        sbSql.AppendFormat(" WHERE `id` = {0}", conn_id);
        sbSql.AppendFormat(" AND `DB` = '{0}'", GVar.Db.AddSlashes(db_name));
        sbSql.AppendFormat(" AND `User` = '{0}'", GVar.Db.AddSlashes(db_user));
        sbSql.AppendFormat(" AND `COMMAND` = 'Sleep'");
        
        int dead_conn_count = 0;
        try
        {
            // A failed query leaves the count at 0, which ends in the not-found branch instead of
            // a KILL.
            dead_conn_count = Convert.ToInt32(GVar.Db.ExecuteScalarObject(sbSql.ToString()));
        }
        catch (Exception) { }
        
        if (dead_conn_count > 0)
        {
            GVar.Db.ExecuteNonQuery(@"KILL " + conn_id);
            resultDesc = Resources.Str06317 + connInfoSrc;
        }
        else
        {
            resultDesc = Resources.Str06316 + connInfoSrc;
        }

        GVar.Db.CloseDB(true);
        Thread.Sleep(100);

        return true;
    }
}
}
