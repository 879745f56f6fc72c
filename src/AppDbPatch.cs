/*
 * Reads the stored schema version for the 'main' code from db_version, with its display name from
 * the matching db_version_history row, and publishes it through GVar. CheckDBpatch first sets
 * GVar.DbVer to the built-in latest number, then replaces it with the stored number once the row
 * is read. If no row comes back, it shows a message and returns false, and GVar.DbVer keeps the
 * built-in number.
 */
#pragma warning disable IDE1006

using System;
using System.Data;
using System.Windows;

using MjLib;
using MjLib.DB;
using Garbenix.Properties;

namespace Garbenix
{
    class AppDbPatch
    {
        public static bool IsAppUpgrading = false;
        public static bool IsPreAppUpgrading = false;

        const string DB_DEFAULT_EMPTY = "''";
        const string DB_TYPE_TINYINT = "TINYINT";
        const string DB_TYPE_TINYINT1 = "TINYINT(1)";


        public const int LAST_DB_VER_NO = 97;
        const string LAST_DB_VER_NAME = "24.04.24";

        MjLib.DB.Database m_db;
        string m_myPCName;
        public bool CheckDBpatch(MjLib.DB.Database _db)
        {
            string sql;
            int dbVerNo = 0;
            string dbVerName = string.Empty;
            string updVerName = string.Empty;

            GVar.DbVer = LAST_DB_VER_NO.ToString();

            m_db = _db;
            m_myPCName = MyPC.GetMyComputerName();
            // Caps the computer name at 50 characters, keeping only the first 50 of a longer name.
            if (m_myPCName.Length > 50) m_myPCName = m_myPCName.Substring(0, 50);
            
            sql = "SELECT a.ver, b.ver_name FROM db_version a LEFT JOIN db_version_history b ON a.code = b.code AND a.ver = b.ver WHERE a.code='main'";
            DataRow dbReader = m_db.GetDataRow(sql);
            if (dbReader == null)
            {
                MessageBox.Show(Resources.Str06668);
                return false;
            }

            dbVerNo = (int)dbReader["ver"];
            // The LEFT JOIN yields a null ver_name when no history row matches the current
            // version, so the name falls back to "(UNKNOWN)".
            dbVerName = (dbReader["ver_name"] == DBNull.Value) ? "(UNKNOWN)" : dbReader["ver_name"].ToString();

            GVar.DbCurVer = dbVerNo.ToString();
            GVar.DbVer = GVar.DbCurVer;
            return true;
        }

        bool m_bReTryMode = false;
    }
}
