/*
 * Keeps the authority tables at the schema version given by LAST_AUTH_DB_VER_NO, using db_version
 * (code 'auth') as the stored version. CheckPatch reads that version, inserting a version-0 row
 * when none exists, and returns at once if it is already current. Otherwise a db_version_history
 * row with code 'auth_' acts as a lock naming the PC doing the patch. If that row already exists,
 * its PC name is shown and the patch is refused. If not, this PC inserts it, PatchStart runs, the
 * version is raised, and the row is renamed to 'auth' to release the lock. UpdateAuthorityItem
 * inserts or updates one authority_item row.
 */
using System.Text;
using MjLib.DB;
using System.Data;
using System.Windows;
using Garbenix.Properties;
using MjLib;

namespace Garbenix
{
    class AuthorityPatch
    {
        /// <summary>
        /// Target version: CheckPatch compares db_version.ver against it, writes it into the
        /// history row and stores it as the new version after patching.
        /// </summary>
        const int LAST_AUTH_DB_VER_NO = 1;
        const string LAST_AUTH_DB_VER_NAME = "00.00.00";
        /// <summary>
        /// Connection passed to the constructor and used by every query in the class.
        /// </summary>
        Database m_db;
        

        public AuthorityPatch(Database _db)
        {
            m_db = _db;
        }

        public bool CheckPatch()
        {
            // Stays 0 when no 'auth' row exists, so a new database is treated as version 0 and
            // goes through the whole patch path.
            int curAuthDBVer = 0;
            string sql="SELECT ver FROM db_version WHERE code='auth'";
            DataRow row = m_db.GetDataRow(sql);
            if (row == null)
            {
                sql = $"INSERT INTO db_version (code, ver) VALUES ('{"auth"}', {0})";
                if (m_db.ExecuteNonQuery(sql) <= 0)
                {
                    return false;
                }
            }
            else
            {
                curAuthDBVer = (int)row["ver"];
            }

            // Example: a stored ver of 1 against a constant of 1 returns true here, and nothing
            // below runs.
            if (curAuthDBVer >= LAST_AUTH_DB_VER_NO) return true;

            // The code 'auth_' is renamed to 'auth' only after a successful patch, so a non-empty
            // result means some run claimed the patch and has not finished it.
            string lastPatchedPC = m_db.ExecuteScalar("SELECT worker_pc_name FROM db_version_history WHERE code='auth_'", false);
            if(lastPatchedPC != string.Empty)
            {
                MessageBox.Show(string.Format(Resources.Str06681, lastPatchedPC));
                return false;
            }

            string myPcName = MyPC.GetMyComputerName();
            // Capped at 50 characters, so a 60-character name keeps only its first 50.
            if (myPcName.Length > 50) myPcName = myPcName.Substring(0, 50);
            // Inserting this row claims the patch for this PC before any patch step runs; if it
            // fails, a message is shown and nothing is changed.
            sql = $"INSERT INTO db_version_history (code, ver, ver_name, worker_pc_name, data_created) VALUES ('{"auth_"}', {LAST_AUTH_DB_VER_NO}, '{LAST_AUTH_DB_VER_NAME}', '{m_db.AddSlashes(myPcName)}', {"NOW()"})";
            if (m_db.ExecuteNonQuery(sql) <= 0)
            {
                MessageBox.Show(Resources.Str06672);
                return false;
            }

            // If this fails, CheckPatch returns with the 'auth_' row still present, so later runs
            // stop at the lock check above.
            if (!PatchStart(curAuthDBVer)) return false;

            // The version is raised first and the lock row renamed second; once renamed, the
            // 'auth_' lookup finds nothing.
            sql = $"UPDATE db_version SET ver = {LAST_AUTH_DB_VER_NO} WHERE code = 'auth'";
            m_db.ExecuteNonQuery(sql);
            sql = $"UPDATE db_version_history SET code = 'auth' WHERE code = 'auth_'";
            m_db.ExecuteNonQuery(sql);
            return true;
        }



        /// <summary>
        /// Returns -1 when the insert fails and 2 when a new row is inserted. An update of an
        /// existing row returns its affected count, capped as below. View permission is always
        /// written as 1. _expressionExistUsers controls grants to existing groups: empty grants
        /// nothing, "ALL_USERS" grants to every group in authority_set, and any other text becomes
        /// the WHERE condition.
        /// </summary>
        private int UpdateAuthorityItem(string _authItemCode, string _authName, int _category, bool _inputEnabled, bool _editEnabled, bool _deleteEnabled, bool _usePda, bool _useAndroid, string _remarks, string _expressionExistUsers="")
        {
            string sql;
            if (m_db.IsExistRow("authority_item", $"code='{m_db.AddSlashes(_authItemCode)}'"))
            {
                StringBuilder sb = new StringBuilder();
                sql = "UPDATE authority_item SET ";
                m_db.UpdateAppendA(sb, "name", _authName);
                m_db.UpdateAppendN(sb, "auth_cate_code", _category);
                m_db.UpdateAppendN(sb, "view_auth_able", 1);
                m_db.UpdateAppendN(sb, "input_auth_able", _inputEnabled ? 1 : 0);
                m_db.UpdateAppendN(sb, "edit_auth_able", _editEnabled ? 1 : 0);
                m_db.UpdateAppendN(sb, "del_auth_able", _deleteEnabled ? 1 : 0);
                m_db.UpdateAppendN(sb, "use_pda", _usePda ? 1 : 0);
                m_db.UpdateAppendN(sb, "use_android", _useAndroid ? 1 : 0);
                m_db.UpdateAppendA(sb, "remarks", _remarks);
                sb.AppendFormat(" WHERE code = '{0}'", m_db.AddSlashes(_authItemCode));
                sql += sb.ToString();
                int res = m_db.ExecuteNonQuery(sql);
                // Counts of 1 or less pass through unchanged and any larger count is reported as
                // 1, so an update never returns 2 and can be told apart from an insert.
                if (res <= 1)
                {
                    return res;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sql = "INSERT INTO authority_item (code, name, auth_cate_code, view_auth_able, input_auth_able, edit_auth_able, del_auth_able, use_pda, use_android, remarks, data_created) VALUES (";
                m_db.InsertAppendA(sb, _authItemCode);
                m_db.InsertAppendA(sb, _authName);
                m_db.InsertAppendN(sb, _category);
                m_db.InsertAppendN(sb, 1);
                m_db.InsertAppendN(sb, _inputEnabled ? 1 : 0);
                m_db.InsertAppendN(sb, _editEnabled ? 1 : 0);
                m_db.InsertAppendN(sb, _deleteEnabled ? 1 : 0);
                m_db.InsertAppendN(sb, _usePda ? 1 : 0);
                m_db.InsertAppendN(sb, _useAndroid ? 1 : 0);
                m_db.InsertAppendA(sb, _remarks);
                m_db.InsertAppendN(sb, "NOW()");
                sb.Append(")");
                sql += sb.ToString();
                if (m_db.ExecuteNonQuery(sql) <= 0)
                {
                    return -1;
                }

                ///현재 등록하고자 하는 권한정보를 기존사용자에게(authority_set와 같이) 부여 시작
                if (_expressionExistUsers == "ALL_USERS")
                {
                    sb.Clear();
                    sb.Append("INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)");
                    // DISTINCT collapses repeated auth_group_code values, so each group already
                    // present in authority_set gets one row for the new item.
                    sb.AppendFormat("SELECT DISTINCT auth_group_code, '{0}'", m_db.AddSlashes(_authItemCode));
                    sb.Append(", 1");
                    sb.AppendFormat(", {0}", _inputEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _editEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _deleteEnabled ? 1 : 0);
                    sb.Append(", NOW()");
                    sb.Append(" FROM authority_set");
                    m_db.ExecuteNonQuery(sb.ToString());
                }
                else if (_expressionExistUsers != string.Empty)
                {
                    sb.Clear();
                    sb.Append("INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)");
                    // Without DISTINCT, one row is inserted for each authority_set row that
                    // matches the condition.
                    sb.AppendFormat("SELECT auth_group_code, '{0}'", m_db.AddSlashes(_authItemCode));
                    sb.Append(", 1");
                    sb.AppendFormat(", {0}", _inputEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _editEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _deleteEnabled ? 1 : 0);
                    sb.Append(", NOW()");
                    sb.Append(" FROM authority_set");
                    // The expression is appended verbatim, so the caller must pass a complete SQL
                    // condition over authority_set columns.
                    sb.AppendFormat(" WHERE {0}", _expressionExistUsers);

                    m_db.ExecuteNonQuery(sb.ToString());
                }
                //이상 기존사용자에게 권한 부여 -끝-

                return 2;
            }
        }

        /// <summary>
        /// Receives the version read before patching. A false result makes CheckPatch stop before
        /// the version update; it returns true here with no steps run.
        /// </summary>
        private bool PatchStart(int _curVer)
        {
            return true;
        }

        /// <summary>
        /// Adds or updates one item that is enabled for Android only, with input, edit and delete
        /// disabled and no grants to existing groups. It then sets use_android to 1 on the
        /// SaleTaxManageUC item.
        /// </summary>
        bool Patch_v2()
        {
            UpdateAuthorityItem("(GV)OtherCustCharge", "[천년3S] 다른 담당자의 거래처 검색", 0, false, false, false, false, true, string.Empty, "");

            m_db.ExecuteNonQuery("UPDATE authority_item SET use_android = 1 WHERE code = 'SaleTaxManageUC'");

            return true;
        }//private bool Patch_v2() -End-



    }
}
