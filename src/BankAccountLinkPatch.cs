/*
 * Brings the database's "bank" schema up to the newest patch number and records who applied it.
 * CheckPatch reads the current number from db_version, creating a row at 0 when none exists, and
 * returns at once if the schema is already current. Otherwise it refuses to run while a 'bank_'
 * row in db_version_history names another PC. If no PC is named, it inserts its own 'bank_' row as
 * a lock and runs PatchStart, which applies each numbered step above the current number in order.
 * It then stores the new number and renames the lock row to 'bank'.
 */
using MjLib;

namespace Garbenix
{
    /// <summary>
    /// 계좌번호 연결을 위한 패치
    /// </summary>
    class BankAccountLinkPatch
    {
        /// <summary>
        /// Highest patch number. CheckPatch compares db_version.ver with it, and PatchStart needs a
        /// step for every number up to it, so raising it requires a matching Patch_vN and call.
        /// </summary>
        private const int LAST_BANK_DB_VER_NO = 1; // ★★★★★ <<< 최종 Ver No(Patch_v1부터 시작)
        /// <summary>
        /// Stored as ver_name in the lock row that CheckPatch inserts into db_version_history.
        /// </summary>
        private const string LAST_BANK_DB_VER_NAME = "22.01.26"; // ★★★★★ <<< 최종 Ver Name(Patch_v1부터 시작)

        /// <summary>
        /// Connection used for every query here. It is supplied by the caller, not opened by this
        /// class.
        /// </summary>
        private MjLib.DB.Database m_db;

        public BankAccountLinkPatch(MjLib.DB.Database _db)
        {
            this.m_db = _db;
        }

        /// <summary>
        /// Returns true when the schema is already current or the patch finished. Returns false
        /// when the version row can't be created, another PC holds the lock, the lock insert fails,
        /// or a step fails. A failing step returns before the lock row is renamed, so the 'bank_'
        /// row stays.
        /// </summary>
        public bool CheckPatch()
        {
            string sql;
            int curVer = 0;

            // 1. DB마지막버전 가져오기
            sql = string.Format("SELECT ver FROM db_version WHERE code='{0}'", "bank");
            System.Data.DataRow dr = m_db.GetDataRow(sql);
            // No row means a first run. Inserting ver 0 leaves curVer at 0, so every step runs.
            if (dr == null)
            {
                // 패치테이블에 한건이 없을 때 한건 생성
                sql = string.Format("INSERT INTO db_version (code, ver) VALUES ('{0}', {1})", "bank", 0);
                if (m_db.ExecuteNonQuery(sql) <= 0)
                {
                    return false;
                }
            }
            else
            {
                curVer = (int)dr["ver"];
            }

            // 2. 패치
            if (curVer >= LAST_BANK_DB_VER_NO)
            {   // 패치할 것이 없다면 패스
                return true; // Already updated
            }
            else
            {
                // DB업데이터 사용중인지 체크
                string worker_pc_name = this.m_db.ExecuteScalar("SELECT worker_pc_name FROM db_version_history WHERE code='bank_'", false);
                // Any result other than an empty string is taken as another PC holding the lock,
                // and its name is shown in the message.
                if (worker_pc_name != string.Empty)
                {
                    System.Windows.MessageBox.Show(string.Format(Properties.Resources.Str06681, worker_pc_name));
                    return false;
                }

                // 패치 사용중 등록 및 locking
                string pc = MyPC.GetMyComputerName();
                // Example: a 60-character computer name is stored as its first 50 characters.
                if (pc.Length > 50) pc = pc.Substring(0, 50);

                // DB를 업데이트 중이라 다른 사용자가 접근하지 못하게 하기 위해 ver_code='~_'로 업데이트해 놓고,
                // 패치가 모두 종료 시 'bank'로 Update한다.(20150729 임시로 이렇게 해봄)
                sql = string.Format("INSERT INTO db_version_history (code, ver, ver_name, worker_pc_name, data_created) VALUES ('{0}', {1}, '{2}', '{3}', {4})",
                    "bank_", LAST_BANK_DB_VER_NO, LAST_BANK_DB_VER_NAME, this.m_db.AddSlashes(pc), "NOW()");
                // This insert is the lock. It goes in before any step runs, so a second PC calling
                // CheckPatch meanwhile stops at the check above.
                if (m_db.ExecuteNonQuery(sql) <= 0)
                {
                    System.Windows.MessageBox.Show(Properties.Resources.Str06672);
                    return false;
                }


                // 순차적으로 패치 시작
                if (!PatchStart(curVer)) return false;


                // Patch 완료 updating
                sql = "UPDATE db_version SET ver = " + LAST_BANK_DB_VER_NO.ToString() + " WHERE code = 'bank'";
                // The row counts from these two updates are not checked, so CheckPatch returns
                // true once PatchStart succeeds.
                this.m_db.ExecuteNonQuery(sql);
                // 'bank_' 으로 되어있는 부분을 'bank'로 Update해준다(패치종료)
                sql = "UPDATE db_version_history SET code = 'bank' WHERE code = 'bank_'";
                // Renaming the row releases the lock and leaves it behind as the history record of
                // this patch.
                this.m_db.ExecuteNonQuery(sql);

                return true;
            }
        }

        /// <summary>
        /// Each step runs only when _curVer is below its number, and &amp;&amp; stops at the first
        /// step that fails. Example: curVer 0 runs Patch_v1, while curVer 1 runs nothing and
        /// returns true.
        /// </summary>
        private bool PatchStart(int _curVer)
        {
            if (_curVer < 1 && !Patch_v1()) return false;

            return true;
        }

        /// <summary>
        /// Creates the link table. The ExecuteNonQuery result is not checked, so this step returns
        /// true whatever it reports.
        /// </summary>
        private bool Patch_v1()
        {
            string sql_do = string.Empty;
                        
            sql_do = "CREATE TABLE `link` ("; 
            sql_do += "`midx` INT(11) NOT NULL AUTO_INCREMENT, ";
            sql_do += "`gubun` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '의뢰인/수취인' COLLATE 'utf8_general_ci',";
            sql_do += "`linkccode` INT(11) NOT NULL DEFAULT '0' COMMENT '연결된 거래처', ";
            sql_do += "`data_created` DATETIME NOT NULL COMMENT '자료등록일시', ";
            sql_do += "`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자', ";
            sql_do += "`data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시', ";
            sql_do += "`data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자', ";
            sql_do += "PRIMARY KEY (`midx`)) ";
            sql_do += "COLLATE='utf8_general_ci' ";
            sql_do += "ENGINE=InnoDB ";

            m_db.ExecuteNonQuery(sql_do);

            return true;
        }
    }
}
