/*
 * Builds per-culture translation rows in six *_translation tables and records in db_version which
 * patch level a database holds for each culture. CheckPatch reads the level stored under "t_" plus
 * the culture name and returns early when nothing is due. Otherwise it claims the work by
 * inserting a db_version_history row whose code ends in an underscore, lets PatchStartLanguagePack
 * choose and run the Create_translation methods, then raises the stored level and renames the
 * claim row. Each Create method deletes the culture's old rows, inserts fixed rows taken from
 * resource strings, and advances a shared progress dialog by one step per row. ChangeDbCultureText
 * and IsExistTranslationData are separate entry points over the same database and culture.
 */
using MjLib.DB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace Garbenix
{
    /// <summary>
    /// Holds one database handle, one culture name and one owner window for its whole life. Every
    /// query splices in the same culture name, so one instance serves exactly one culture. The
    /// m_progWin field is shared between methods. PatchStartLanguagePack and ChangeDbCultureText
    /// create and show it, while the Create_translation methods only call Increase on it. Those
    /// methods therefore work only after one of the two entry points has shown a dialog; before
    /// that the field is null and the first Increase call fails.
    /// </summary>
    class TranslationPatch
    {
        /// <summary>
        /// Each count equals the number of Increase calls in the matching Create_translation
        /// method. In index order these are 110, 9, 181, 29, 245 and 35. PatchStartLanguagePack
        /// adds up the counts of the tables it marks and passes the sum to the progress dialog as
        /// its total. Adding or removing an insert in one of those methods means changing its
        /// constant too; otherwise the total given to the dialog and the steps actually taken no
        /// longer agree.
        /// </summary>
        const int CNT_CODE_DICTIONARY       = 110;  // 코드사전 언어팩님 건수
        const int CNT_AUTHORITY_CATEGORY    = 9;    // 권한관리 카테고리 언어팩 건수
        const int CNT_AUTHORITY_ITEM        = 181;  // 권한관리 항목 언어팩 건수
        const int CNT_ACCOUNT_CATEGORY      = 29;   // 계정 카테고리 언어팩님 건수
        /// <summary>
        /// Covers only the 245 single-row inserts. The closing INSERT ... SELECT in
        /// Create_translation_4_accounts, which copies the extra accounts, adds rows without a
        /// progress step, so those rows are not part of this count.
        /// </summary>
        const int CNT_ACCOUNTS              = 245;  // 계정코드 언어팩 건수
        const int CNT_RECEIPT_BASE          = 35;   // 인쇄 항목 언어팩 건수

        // 새 버전을 추가했다면, 언어별 LAST_VER_NO를 변경 need to change while a new version was added.
        const int LAST_EN_US_VER_NO = 1;
        /// <summary>
        /// Written into the ver_name column of the claim row. Together with LAST_EN_US_VER_NO it is
        /// the only per-culture target data, so every culture other than en-US keeps a target level
        /// of 0 in CheckPatch.
        /// </summary>
        const string LAST_EN_US_VER_NAME = "00.00.00";

        /// <summary>
        /// Supplied by the caller and used for every read and write here. Nothing in this class
        /// opens, closes or disposes it.
        /// </summary>
        private MjLib.DB.Database m_db;
        /// <summary>
        /// A culture code such as "en-US" or "ko-KR". It chooses the patch path, forms the
        /// db_version code "t_" + culture, and is stored as lang_code on every translation row, so
        /// each culture's rows sit side by side in the same tables.
        /// </summary>
        private string m_cultureName;
        /// <summary>
        /// Owner passed to each progress dialog. It can be null when the caller passed none and no
        /// window was active at construction.
        /// </summary>
        private System.Windows.Window m_owner;
        /// <summary>
        /// Dialog of the batch that is running. Each batch entry point creates a new one and closes
        /// it at the end of the batch.
        /// </summary>
        private MjWpfForms.ProgressDialog m_progWin;

        public TranslationPatch( MjLib.DB.Database _db, string _m_cultureName, System.Windows.Window _owner )
        {
            m_db = _db;
            m_cultureName = _m_cultureName;
            // A window passed in is always kept as is; the lookup of the active window runs only
            // when the argument is null.
            if (_owner == null)
            {
                // SingleOrDefault gives null when no window is active and throws
                // InvalidOperationException when more than one window reports IsActive.
                // Constructing this class while the application has no focused window therefore
                // leaves m_owner null. WPF also lets Application.Current.Windows be read only on
                // the UI thread, so the constructor has to run there when no owner is passed.
                m_owner = System.Windows.Application.Current.Windows.OfType<System.Windows.Window>().SingleOrDefault(x => x.IsActive);
            }
            else
            {
                m_owner = _owner;
            }
        }

        /// <summary>
        /// 해외 언어팩 패치정보와 번역 자료를 확인, 번역 자료를 만들기 시작 Checked the foreign language pack and translation data, starting to create translation data
        /// </summary>
        /// <returns>번역 자료가 만들어짐(true), 번역자료가 만들어지지 않음(false) Created the translation data (true), do not create the translation data (false)</returns>
        public bool CheckPatch()
        {
            // Returns true when the culture is ko-KR, when the stored level already reaches the
            // culture's target, or after a patch run. Returns false when the version row can't be
            // created, when another machine's claim row exists, when the claim row can't be
            // inserted, or when the patch step reports failure. Worked case for a fresh en-US
            // database: no t_en-US row exists, so one is inserted at level 0. The target is 1, so
            // the full rebuild of all six tables runs, 609 progress steps in total. FN_MT only
            // labels the debug trace.
            const string FN_MT = "CheckPatch";

            // 한국어(한국)인 경우 패스 Pass if Korean
            if (m_cultureName == "ko-KR") return true;

            // 기본 번역 자료 패치 작성 Create the basic translation
            string vName = "t_" + m_cultureName; // Version Name

            // 첫 버전 확인 체크 Check if the version exists in the database
            string sQ = string.Format("SELECT ver FROM db_version WHERE code='{0}'", vName);
            // GetDataRow is relied on to return null when no db_version row has the code
            // t_<culture>. That null is how a first run for this culture is detected, as opposed
            // to a database that already holds a row at some level.
            System.Data.DataRow dr = m_db.GetDataRow(sQ);
            int curver = 0;

            // On a first run the row is created at level 0 before any patching. Later runs and
            // IsExistTranslationData therefore find a row even if this run stops early. Level 0
            // also makes PatchStartLanguagePack mark all six tables.
            if ( dr == null )
            {
                // 기초 버전 0 로 등록 Saved the basic version 0
                curver = 0;
                sQ = string.Format("INSERT INTO db_version (code, ver) VALUES ('{0}', {1})", vName, curver);
                // If the insert reports no affected rows, the method gives up before taking the
                // claim, so nothing else has been written yet.
                if (m_db.ExecuteNonQuery(sQ) <= 0) return false;
            } else
            {
                // 기존 버전 
                curver = (int)dr["ver"];
            }
            // Debug.WriteLine is conditional on the DEBUG symbol, so this trace is dropped from
            // builds that don't define it.
            Debug.WriteLine(FN_MT + " 현재 패치된 버전 : " + curver.ToString() );

            // Target level and name start at 0 and empty, and only en-US assigns them. For any
            // other culture the check that follows becomes curver >= 0. That is true for any
            // non-negative stored level, so the method returns true right after making sure the
            // version row exists, without patching.
            int lastVerNo = 0;
            string lastVerName = string.Empty;
            // Adding a culture with its own target takes a pair of constants, a branch like this
            // one, and a matching CheckUpdateTables method called from PatchStartLanguagePack.
            // Without them the culture never gets past the level check.
            if (m_cultureName == "en-US")
            {
                lastVerNo = LAST_EN_US_VER_NO;
                lastVerName = LAST_EN_US_VER_NAME;
            }
            // Example: en-US stored at level 1 against target 1 returns true here and nothing is
            // rewritten, while level 0 goes on to claim and patch. A stored level above the target
            // also returns true, so lowering the target constant never removes existing rows.
            if (curver >= lastVerNo) return true;

            // 이렇게 해도 동시에 실행할 수 없게 될 것이라고 알고 있지만, 일단 해둠
            string wpcName = m_db.ExecuteScalar(string.Format("SELECT worker_pc_name FROM db_version_history WHERE code='{0}_'", vName), false);
            // The claim row's code is the version code plus a trailing underscore, for example
            // t_en-US_. While such a row exists, its worker_pc_name is shown through the Str07016
            // format and the run stops with false, leaving the stored level untouched. Any
            // non-empty result counts as a claim, so the check depends on ExecuteScalar returning
            // an empty string when no row matches.
            if (wpcName != string.Empty)
            {
                MessageBox.Show(string.Format( Properties.Resources.Str07016, wpcName) );
                return false;
            }

            // 현재 작업중임을 표시함 과 동시에 작업공간 생성
            string workerPCName = MjLib.MyPC.GetMyComputerName();
            // Only the first 50 characters of the computer name are kept; a 60-character name, for
            // example, loses its last 10. AddSlashes then escapes the shortened name for the
            // quoted literal.
            if (workerPCName.Length > 50) workerPCName = workerPCName.Substring(0, 50);
            // The claim row records the target level and name, not the current ones, together with
            // the machine name. The fifth placeholder is filled with NOW() and left unquoted, so
            // the database evaluates it as its own clock function. From now until the row is
            // renamed at the end, every other CheckPatch call for this culture stops at the claim
            // check.
            sQ = string.Format(
                "INSERT INTO db_version_history (code, ver, ver_name, worker_pc_name, data_created) " +
                "VALUES ('{0}_', {1}, '{2}', '{3}', {4})",
                vName, lastVerNo, lastVerName, m_db.AddSlashes(workerPCName), "NOW()");

            // A failed claim insert shows Str06672 and returns false. No translation table has
            // been touched at this point.
            if( m_db.ExecuteNonQuery(sQ) <= 0)
            {
                MessageBox.Show( Properties.Resources.Str06672 );
                return false;
            }

            bool bRslt = false;

            // 테이블 변환 작업
            bRslt = this.PatchStartLanguagePack( curver );
            // Both return paths of PatchStartLanguagePack give true, including the one that finds
            // nothing to rebuild, so a patch run that does not throw reaches the level update. An
            // exception raised inside it would propagate out of CheckPatch past the two updates,
            // leaving the underscore row and the old level in place.
            if (!bRslt) return false;

            #region 모든 테이블을 검사할 수 있을 때 막자 Block when you can select all of the tables

            // 이행 플래그 작성
            sQ = string.Format("UPDATE db_version SET ver = {0} WHERE code = '{1}'", lastVerNo, vName);
            // The level is written before the claim is released. After a completed en-US run, ver
            // goes from 0 to 1, and IsExistTranslationData starts returning true because the level
            // is now above 0.
            m_db.ExecuteNonQuery(sQ);

            // 작업 공간 플래그 = 해제
            sQ = string.Format("UPDATE db_version_history SET code = '{0}' WHERE code = '{0}_'", vName);
            // Renaming t_<culture>_ to t_<culture> keeps the row as a history entry for the
            // finished version. It also removes the underscore form that the claim check looks
            // for. The same string fills both {0} placeholders.
            m_db.ExecuteNonQuery(sQ);

            #endregion

            // Reached after both updates, whatever their affected-row counts were.
            return true;

        }

        /// <summary>
        /// 언어팩 패치 작업 Language pack patching work
        /// </summary>
        /// <param name="_curVer">현재버전 current version</param>
        /// <returns></returns>
        private bool PatchStartLanguagePack(int _curVer)
        {
            // Decides which of the six tables to rebuild from the stored level and sums their row
            // counts into the progress total. It then shows the dialog, runs the marked
            // Create_translation methods in index order and closes the dialog. The caller gets
            // true on both paths, including when no table is marked.
            string FN_MT = "PatchStartLanguagePack";

            // Index i means the same table in both arrays and in the calls further down: 0 code
            // dictionary, 1 authority category, 2 authority item, 3 account category, 4 accounts,
            // 5 receipt base. A new table needs a slot at the same index in both arrays and a new
            // guarded call.
            bool[] bUpdates = new bool[6] {false, false, false, false, false, false };
            int[] allCnt = new int[6] { CNT_CODE_DICTIONARY, CNT_AUTHORITY_CATEGORY, CNT_AUTHORITY_ITEM, CNT_ACCOUNT_CATEGORY, CNT_ACCOUNTS, CNT_RECEIPT_BASE};

            // 갯수를 더한다 Add Count
            double totalSum = 0;

            // Worked total at level 0: 110 + 9 + 181 + 29 + 245 + 35 = 609 progress steps.
            if (_curVer == 0)
            {
                // 어떤 경우든 업데이트는 당연이 함 Of course an update will anyway
                for (int i = 0; i < bUpdates.Length; i++)
                {
                    // Any other starting version is marked table by table by the culture's
                    // CheckUpdateTables method below.
                    bUpdates[i] = true;
                }
            }
            else if (m_cultureName == "en-US")
            {
                // Levels above 0 are mapped to tables only for en-US. For any other culture with a
                // non-zero level, every flag stays false and the method ends in the empty-patch
                // branch.
                CheckUpdateTables_en_US(_curVer, bUpdates);
            }

            // 각 테이블 당 업데이트 개소 
            for (int i = 0; i < bUpdates.Length; i++)
            {
                // Only marked tables add to the sum. A level 3 en-US database, for example, marks
                // tables 0, 2 and 4 and gets 110 + 181 + 245 = 536 steps.
                if (bUpdates[i]) totalSum += allCnt[i];
            }

            // 패치할 내용이 없다면
            if (totalSum == 0)
            {
                // After the message the method still returns true, so CheckPatch goes on to raise
                // the stored level even though no table was rebuilt.
                MessageBox.Show("[개발자] 번역자료 패치에 업데이트 할 내용이 없습니다. CheckUpdateTables_en_US() 메서드에 패치 할 작업 누락!");
                return true;
            }

            // 프로그래스바 표시
            m_progWin = new MjWpfForms.ProgressDialog();
            // The dialog has to exist before any Create method runs, because each of them calls
            // Increase on m_progWin after every row. The total passed here is the sum worked out
            // above.
            m_progWin.Show(m_owner, Properties.Resources.Str06774, totalSum);
            // 표시된 테이블만 작성 Create the marked tables
            if (bUpdates[0]) Create_translation_0_code_dictionary();
            if (bUpdates[1]) Create_translation_1_authority_category();
            if (bUpdates[2]) Create_translation_2_authority_item();
            if (bUpdates[3]) Create_translation_3_account_category();
            if (bUpdates[4]) Create_translation_4_accounts();
            if (bUpdates[5]) Create_translation_5_receipt_base();
            // 프로그래스 윈도우 닫기
            m_progWin.Close();

            return true;
        }

        /// <summary>
        /// en-US 대한 체크테이블 Check the Table for en-US -> Need update
        /// </summary>
        /// <param name="_curVer"></param>
        /// <param name="bUpdates"></param>
        private void CheckUpdateTables_en_US(int _curVer, bool[] bUpdates)
        {
            // 버전 1 수정내역 -> 코드사전 영향 없이 계정과목 설정 언어팩 번역 변경 Version 1 Changes-> No influence of Code Dictionary without changing the Account Settings language pack translation
            if (_curVer < 2)
            {
                // Each test adds the tables changed by versions newer than _curVer, and the sets
                // accumulate. At level 1, for example, this test marks 4 and 5, the next marks 0,
                // the one after marks 2, and the last marks 0, 2 and 4 again, so tables 0, 2, 4
                // and 5 are rebuilt: 110 + 181 + 245 + 35 = 571 steps.
                bUpdates[4] = true;
                bUpdates[5] = true;
            }
            if (_curVer < 3)
            {
                // Marks the code dictionary for every level below 3.
                bUpdates[0] = true;
            }
            if (_curVer < 4)
            {
                // Marks the authority item table for every level below 4.
                bUpdates[2] = true;
            }
            if (_curVer < 5)
            {
                // Setting a flag that is already true has no further effect, so overlapping
                // version ranges can repeat the same table. A newer version is added as one more
                // test with the next bound, listing the tables it changed.
                bUpdates[0] = bUpdates[2] = bUpdates[4] = true;
            }
        }
        /// <summary>
        /// vi-VN에 대한 체크테이블 Check the Table for vi-VN
        /// </summary>
        /// <param name="_curVer"></param>
        /// <param name="bUpdates"></param>
        private void CheckUpdateTables_vi_VN(int _curVer, bool[] bUpdates)
        {
            // 베트남은 추가사항이 없으므로 일단 비워둠
        }


        /// <summary>
        /// 기존 DB에 잠재적으로 저장된 영문명을 국가언어 버전으로 변경 need to change language base on country code.
        /// </summary>
        public void ChangeDbCultureText()
        {
            // Rewrites the names of fixed seed rows, mostly code 0 with some codes 1 and 2, in
            // several master tables to the current culture's resource strings. It runs one UPDATE
            // per row, each followed by one progress step. It does not read or change db_version,
            // so running it again writes the same names again.
            string s;
            // 프로그래스바 표시
            m_progWin = new MjWpfForms.ProgressDialog();
            // 17 is the number of UPDATE and Increase pairs in this method; adding or removing a
            // row means changing it.
            m_progWin.Show(m_owner, Properties.Resources.Str06774, 17);

            // Assigning data_updated to itself keeps its stored value. Under MySQL this also stops
            // a column defined with ON UPDATE CURRENT_TIMESTAMP from being refreshed by the
            // rename, if the column is defined that way.
            s = "UPDATE authority_user_group SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // Codes 0, 1 and 2 of authority_user_group each get their own resource. Code 0 shares
            // Str03961 with the code-0 rows of the other tables.
            s = "UPDATE authority_user_group SET name = '" + Properties.Resources.DB_AUG_1 + "', data_updated = data_updated WHERE code = 1";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE authority_user_group SET name = '" + Properties.Resources.DB_AUG_2 + "', data_updated = data_updated WHERE code = 2";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // From here on, code 0 of office_category, depart, employees, the customer and product
            // tables and constrt all receive the same resource, Str03961.
            s = "UPDATE office_category SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE depart SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE employees SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // employees code 1 is renamed with Str03609, the only non-zero employee row this
            // method touches.
            s = "UPDATE employees SET name = '" + Properties.Resources.Str03609 + "', data_updated = data_updated WHERE code = 1";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE customer_category SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE customer_category2 SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE customer_category3 SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE product_maker SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE product_unit SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE product_category2 SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE product_category3 SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // constrt keeps its name in const_name rather than name, so this statement differs
            // from its neighbours in the column it sets.
            s = "UPDATE constrt SET const_name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 0";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // cashbook_accounts is addressed from code 1: code 1 takes Str03961 like the code-0
            // rows elsewhere, and code 2 takes DB_CA_2.
            s = "UPDATE cashbook_accounts SET name = '" + Properties.Resources.Str03961 + "', data_updated = data_updated WHERE code = 1";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            s = "UPDATE cashbook_accounts SET name = '" + Properties.Resources.DB_CA_2 + "', data_updated = data_updated WHERE code = 2";
            m_db.ExecuteNonQuery(s);
            m_progWin.Increase();

            // 프로그래스 윈도우 닫기
            m_progWin.Close();
        }

        /// <summary>
        /// 등록된 번역자료가 있는가? Check the database if it already have translation data.
        /// </summary>
        /// <returns></returns>
        public bool IsExistTranslationData()
        {
            // 한국어(한국)인 경우 무조건 참
            if (m_cultureName == "ko-KR") return true;

            // 기본 번역 자료 패치 작성
            string vName = "t_" + m_cultureName;

            // 번역데이터가 하나라도 있으면 참임을 반환
            if (m_db.IsExistRow("db_version", String.Format("code = '{0}' AND ver > 0", vName))) return true;
            // Returns true for ko-KR, and otherwise only when t_<culture> has reached a level
            // above 0. The level-0 row that CheckPatch inserts before patching does not count.
            // Since only en-US has a target above 0, any other culture gives false here even after
            // CheckPatch has run.
            return false;
        }

        /// <summary>
        /// 코드사전 국가언어 번역 자료 작성 Create translation data for the Code Library
        /// </summary>
        private void Create_translation_0_code_dictionary()
        {
            // Rebuilds this culture's code_dictionary_translation rows. The DELETE first removes
            // every row with this lang_code, so running the method twice leaves one set of 110
            // rows, not two. Each insert pairs a category (cate_code) and a code inside it with
            // one resource string.
            m_db.ExecuteNonQuery("DELETE FROM `code_dictionary_translation` WHERE `lang_code` = '" + m_cultureName + "'");

            // The template takes the culture, the text, cate_code and code in that order. The two
            // numbers go in without quotes, so a negative code such as -1 is written as a plain
            // signed number.
            string sQ = "INSERT INTO code_dictionary_translation (`lang_code`, `name`, `cate_code`, `code`) VALUES ('{0}', '{1}', {2}, {3})";

            // Category 0 holds codes 0 to 2. Categories are inserted in ascending order, though
            // the table does not depend on that order.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01035, 0, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01036, 0, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str06442, 0, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0100, 1, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00042, 1, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00043, 1, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00038, 1, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00133, 2, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01749, 2, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01747, 2, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0300, 3, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0301, 3, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0302, 3, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0400, 4, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0401, 4, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0402, 4, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00911, 5, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00918, 5, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00958, 5, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00245, 6, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00894, 6, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01223, 6, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00247, 6, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str06204, 6, 4));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00282, 7, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02218, 7, 1));
            m_progWin.Increase();
            // Codes in category 7 are not consecutive. After 0 and 1 they jump to 20, 21, 30, 39,
            // 40 and on up to 80, so each row states its code explicitly rather than taking it
            // from its position.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0720, 7, 20));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0721, 7, 21));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00015, 7, 30));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0739, 7, 39));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00014, 7, 40));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0741, 7, 41));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0742, 7, 42));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0743, 7, 43));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0745, 7, 45));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0746, 7, 46));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00059, 7, 47));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0750, 7, 50));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00771, 7, 51));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00542, 7, 52));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00804, 7, 53));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00803, 7, 54));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03738, 7, 55));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03744, 7, 56));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str07059, 7, 57));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0760, 7, 60));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0761, 7, 61));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str05878, 7, 70));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02358, 7, 80));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_0800, 8, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00472, 8, 1));
            m_progWin.Increase();
            // Category 9 starts at code -1, the only negative code inserted in this table.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str07052, 9, -1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00475, 9, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00470, 9, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00477, 9, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00474, 9, 3));
            m_progWin.Increase();
            // Str02218 is reused for several pairs: (7,1), (10,0), (21,1) and (23,0) all get this
            // same text.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02218, 10, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03237, 10, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02477, 11, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02479, 11, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str06606, 12, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str06622, 12, 1));
            m_progWin.Increase();
            // Category 13 begins at code 1 and gets no code 0 row. Categories 18 and 20 do the
            // same.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00247, 13, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1302, 13, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1303, 13, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03156, 13, 4));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02292, 14, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1401, 14, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1402, 14, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1403, 14, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1404, 14, 4));
            m_progWin.Increase();
            // Str00282 likewise serves (7,0), (15,0) and (16,0).
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00282, 15, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03305, 15, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1502, 15, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00282, 16, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1601, 16, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1602, 16, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00490, 17, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00488, 17, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02292, 17, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02291, 17, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01201, 18, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01192, 18, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01189, 18, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1804, 18, 4));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_1805, 18, 5));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00715, 19, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00714, 19, 1));
            m_progWin.Increase();
            // Category 20 reuses the texts already given to (7,53), (7,54), (19,0) and (19,1) for
            // its codes 1 to 4.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00804, 20, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00803, 20, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00715, 20, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00714, 20, 4));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str07060, 20, 5));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str07061, 20, 6));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03237, 21, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02218, 21, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str03740, 21, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00894, 21, 3));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01877, 22, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01883, 22, 1));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str01882, 22, 2));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str02218, 23, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_2310, 23, 10));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str04920, 23, 11));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_2320, 23, 20));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_2321, 23, 21));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.DB_CD_2322, 23, 22));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str00101, 24, 0));
            m_progWin.Increase();
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str04313, 24, 1));
            m_progWin.Increase();
            // Last of the 110 steps counted by CNT_CODE_DICTIONARY.
            m_db.ExecuteNonQuery(String.Format(sQ, m_cultureName, Properties.Resources.Str04314, 24, 2));
            m_progWin.Increase();
        }
        /// <summary>
        /// 권한관리 카테고리 국가언어 번역 자료 작성 Create translation data for the Permission Management Category
        /// </summary>
        private void Create_translation_1_authority_category()
        {
            // Rebuilds authority_category_translation for this culture. After the delete come nine
            // inserts whose codes step by 10 from 0 to 70 and then jump to 90, matching
            // CNT_AUTHORITY_CATEGORY.
            m_db.ExecuteNonQuery("DELETE FROM `authority_category_translation` WHERE `lang_code` = '" + m_cultureName + "'");
                
            // Here the culture is concatenated into the template, so String.Format fills only the
            // text {0} and the unquoted numeric code {1}.
            string sQ = "INSERT INTO authority_category_translation (`lang_code`, `name`, `code`) VALUES ('" + m_cultureName + "', '{0}', {1})";
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.DB_AC_00, 0));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.DB_AC_10, 10));
            m_progWin.Increase();

            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str03907, 20));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str00005, 30));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.DB_AC_40, 40));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str02953, 50));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01147, 60));
            m_progWin.Increase();

            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.DB_AC_70, 70));
            m_progWin.Increase();

            // There is no code 80 row; 90 follows 70 directly.
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str00763, 90));
            m_progWin.Increase();
        }
        
        /// <summary>
        /// 권한관리 항목 국가언어 번역 자료 작성 Create translation data for the Permission Management Item
        /// </summary>
        private void Create_translation_2_authority_item()
        {
            // Rebuilds authority_item_translation. After the delete come 181 inserts, each joining
            // the shared prefix with a quoted resource text and a quoted string key. Keys are
            // identifiers such as AcntManageUC or SaleSaveUC_BUY, where a _BUY or _SALE suffix
            // gives the same base name two separate rows with their own texts.
            m_db.ExecuteNonQuery("DELETE FROM `authority_item_translation` WHERE `lang_code` = '" + m_cultureName + "'");

            // The prefix stops after the culture and a comma. Every statement has to supply the
            // quoted text, the quoted key and the closing parenthesis itself, or it is not a
            // complete INSERT.
            string sQ = "INSERT INTO authority_item_translation (`lang_code`, `name`, `code`) VALUES ('" + m_cultureName + "',";
            
            // Keys are written as quoted strings, so their spelling, case and bracketed prefixes
            // such as (3S), (GV) or (PDA) are all part of the stored value.
            m_db.ExecuteNonQuery(sQ + "'"+ Properties.Resources.DB_AI_001 + "', '(3S)BuySaleChangeDate')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_002 + "', '(GV)AllOfficeStockView')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00864 + "', '(GV)BuyPriceShow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str04134 + "', '(GV)ExcelExp')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_005 + "', '(GV)OtherCustCharge')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_006 + "', '(PDA)BuySalePriceModify')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_007 + "', '(PDA)CashReceiptIssued')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01094 + "', 'AcntAccountLedgerUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01101 + "', 'AcntBalanceSheetUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01108 + "', 'AcntBoltUpWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01129 + "', 'AcntBookManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01145 + "', 'AcntBookSaveUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01622 + "', 'AcntCashTellerUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01152 + "', 'AcntCustomerLedgerUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01161 + "', 'AcntDailyBalanceSheetUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01176 + "', 'AcntGeneralLedgerUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01184 + "', 'AcntIncomeStatementUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03598 + "', 'AcntManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01162 + "', 'AcntMonthlyBalanceSheetUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01182 + "', 'AcntTotalTrialBalanceUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01190 + "', 'AcntYearlyBsUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01216 + "', 'AcntYearlyCustUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01219 + "', 'AcntYearlyIsUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_024 + "', 'AcntYearlySaleCostWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01464 + "', 'ASListSaveUC')");
            m_progWin.Increase();
            
            // Keys ending in Window and keys ending in UC share the one key column; nothing
            // separates them apart from their text.
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00576 + "', 'AuthorityUserGroupManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01477 + "', 'BankAccountLinkUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02350 + "', 'BankbookManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03575 + "', 'BankStatementReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00225 + "', 'BarCodePrintManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_031 + "', 'BillnoteBudoManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_032 + "', 'BillnoteDcManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_033 + "', 'BillnoteDueManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_034 + "', 'BillnoteManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str05642 + "', 'BillnoteReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str05643 + "', 'BillnoteReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03559 + "', 'BillPrintReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02136 + "', 'BuySaleCombineReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03547 + "', 'BuySaleTypeReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02174 + "', 'BuySaleTypeReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_041 + "', 'BuyTaxManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01239 + "', 'CashBookAccountsManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01232 + "', 'CashBookReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01277 + "', 'CashBookSaveUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03576 + "', 'CashTellerReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00186 + "', 'ClosingBooksWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_047 + "', 'CreditCardManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01621 + "', 'CustLastPriceReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03548 + "', 'CustomerBalanceReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02190 + "', 'CustomerBalanceReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01627 + "', 'CustomerCategoryManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03544 + "', 'CustomerLedgerInformalityWindow_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03566 + "', 'CustomerLedgerInformalityWindow_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03546 + "', 'CustomerLedgerReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03565 + "', 'CustomerLedgerReportUC_SALE')");
            m_progWin.Increase();
            
            // Str01647 is used twice in this table, here and for PointReportUC, so the two keys
            // show the same text.
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01647 + "', 'CustomersBeginPointManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01660 + "', 'CustomersImportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03523 + "', 'CustomersManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01809 + "', 'CustomerXProductCategoryUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01805 + "', 'CustomerXProductUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02514 + "', 'CustPriceConditionUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00676 + "', 'DailySumReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01839 + "', 'DailyWeeklyReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_064 + "', 'DataBackUpWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_065 + "', 'DataBoltUpWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03603 + "', 'DataClearPartWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01283 + "', 'DataClearWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_068 + "', 'DataRepairWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03545 + "', 'DealAnalysisGraphUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03567 + "', 'DealAnalysisGraphUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_071 + "', 'DepartManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00750 + "', 'EditedLogManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00751 + "', 'EmployeesImportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00777 + "', 'EmployeesManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00252 + "', 'EstimateSaveUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03560 + "', 'ETaxV3ManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02587 + "', 'EventPriceManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03552 + "', 'MonthTermReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02250 + "', 'MonthTermReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01869 + "', 'MultiPriceManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01900 + "', 'MultiPriceNameWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02264 + "', 'NonDealCustomerReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02255 + "', 'NonDealProductReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00274 + "', 'OfficeCategoryManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00309 + "', 'OfficesManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01909 + "', 'OfficeXProductCategoryUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_087 + "', 'OfficeXProductUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01302 + "', 'Office_X_storehouseWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_089 + "', 'OptionsWindow_DB')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_090 + "', 'OptionsWindow_PC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03584 + "', 'OrderBalanceReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02287 + "', 'OrderBuyReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03583 + "', 'OrderDailyReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03579 + "', 'OrderDailyReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03577 + "', 'OrderImportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03581 + "', 'OrderImportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03585 + "', 'OrderLIstReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03586 + "', 'OrderLIstReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01922 + "', 'OrderNoticeManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03587 + "', 'OrderProductBalanceReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03578 + "', 'OrderProductBalanceReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03541 + "', 'PdaDataSendReceiveWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01647 + "', 'PointReportUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str06350 + "', 'PosReportUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_105 + "', 'PosWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_106 + "', 'PriceFluctuationWindow_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_107 + "', 'PriceFluctuationWindow_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01933 + "', 'ProductCategoryDcManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_109 + "', 'ProductCategoryGroupManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02906 + "', 'ProductCategoryManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02319 + "', 'ProductCustomerReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01303 + "', 'ProductIOReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_113 + "', 'ProductMakerManageWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03522 + "', 'ProductManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02304 + "', 'ProductReleaseReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03550 + "', 'ProductSetReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02320 + "', 'ProductSetReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01934 + "', 'ProductWasteManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03112 + "', 'ProfitCalcWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_120 + "', 'ProfitReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02339 + "', 'ProjectManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01950 + "', 'ReceiptManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_123 + "', 'ReceiptManageUC_PastDay_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01131 + "', 'RecvPayManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01130 + "', 'RecvPayManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_126 + "', 'RecvPayPastDay_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_127 + "', 'RecvPayPastDay_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str06148 + "', 'RecvPayReportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str06147 + "', 'RecvPayReportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03201 + "', 'RecvPaySlipManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03533 + "', 'SaleChangePriceWindow_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00371 + "', 'SaleChangePriceWindow_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03538 + "', 'SaleImmdTaxManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03561 + "', 'SaleImmdTaxManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03536 + "', 'SaleImportUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03558 + "', 'SaleImportUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03534 + "', 'SaleManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03556 + "', 'SaleManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str02340 + "', 'SaleOrderRemainingReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03582 + "', 'SaleOrderSaveUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03574 + "', 'SaleOrderSaveUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_142 + "', 'SaleOrder_ExpAll_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_143 + "', 'SaleOrder_ExpAll_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03537 + "', 'SaleSaveUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_145 + "', 'SaleSaveUC_CLOSED_EDIT')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_146 + "', 'SaleSaveUC_PastDay_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03554 + "', 'SaleSaveUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_148 + "', 'SaleSaveUC_ShowSum_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_149 + "', 'SaleSaveUC_ShowSum_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_150 + "', 'SaleSaveUC_TAXED_EDIT_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_151 + "', 'SaleTaxManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03601 + "', 'ScheduleManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01012 + "', 'SecuritySetManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str00045 + "', 'SmsSendWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03529 + "', 'SpecialDcManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03527 + "', 'SpecialDcManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03531 + "', 'SpecialDcProductManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03539 + "', 'SpecialDcProductManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03524 + "', 'SpecialpriceManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03525 + "', 'SpecialpriceManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03532 + "', 'SpecialpriceProductManageUC_BUY')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03530 + "', 'SpecialpriceProductManageUC_SALE')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_163 + "', 'StockBeginManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03593 + "', 'StockCheckManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_165 + "', 'StockDailyEditListReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_166 + "', 'StockDailyEditWindow')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01425 + "', 'StockDailyReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01385 + "', 'StockFinalReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_169 + "', 'StockMoveImportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03588 + "', 'StockMoveManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03591 + "', 'StockMovePlanManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03595 + "', 'StockSafeManageUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str01451 + "', 'StockTodayReportUC')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03325 + "', 'StoreHouseManageUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03339 + "', 'TaxReportTotalUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03542 + "', 'TaxReportUC_BUY')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str03562 + "', 'TaxReportUC_SALE')");
            m_progWin.Increase();

            // The last four rows are appended after the tax reports and are not in alphabetical
            // order, so insert order is not key order.
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.DB_AI_170 + "', 'ReceiveTaxManageUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str07058 + "', 'AcntYearlyReUC')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str07057 + "', 'AcntEarningsUC')");
            m_progWin.Increase();

            // Row 181, the last step counted by CNT_AUTHORITY_ITEM.
            m_db.ExecuteNonQuery(sQ + "'" + Properties.Resources.Str07054 + "', 'AcntClosingUC')");
            m_progWin.Increase();
        }
        
        /// <summary>
        /// 계정 카테고리 국가언어 번역 자료 작성
        /// </summary>
        private void Create_translation_3_account_category()
        {
            // Rebuilds account_category_translation with 29 rows. The codes are three-digit
            // strings grouped by hundreds: 100, 110 to 112, 120 to 124, 200 to 220, 300 to 350,
            // 400 to 460 and 500 to 530.
            m_db.ExecuteNonQuery("DELETE FROM `account_category_translation` WHERE `lang_code` = '" + m_cultureName + "'");
                
            // Here the {1} placeholder sits inside quotes, so the code is written as a string
            // literal such as '110', unlike the unquoted numeric codes of the earlier tables.
            string sQ = "INSERT INTO `account_category_translation` (`lang_code`, `name`, `code`) VALUES ('" + m_cultureName + "', '{0}', '{1}')";
            
            // Str01201, Str01192 and Str01189 name codes 100, 200 and 300 here and also appear in
            // the code dictionary as (18,1), (18,2) and (18,3).
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01201, "100"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01203, "110"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01205, "111"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01204, "112"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01206, "120"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01208, "121"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01207, "122"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01210, "123"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01209, "124"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01192, "200"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01194, "210"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01187, "220"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01189, "300"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01202, "310"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01196, "320"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01198, "330"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01195, "340"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01199, "350"));
            m_progWin.Increase();
            
            // DB_CD_1804 also serves code dictionary entry (18,4) and account 40000, so one text
            // appears in three tables.
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.DB_CD_1804, "400"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Acc00005, "410"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Acc00004, "420"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01270, "430"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01212, "440"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str01231, "450"));
            m_progWin.Increase();

            // Acc00001 names category 460 here and account 99800 in accounts_translation.
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Acc00001, "460"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str06884, "500"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Acc00002, "510"));
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Acc00003, "520"));
            m_progWin.Increase();

            // Last of the 29 steps counted by CNT_ACCOUNT_CATEGORY.
            m_db.ExecuteNonQuery(String.Format(sQ, Properties.Resources.Str05742, "530"));
            m_progWin.Increase();
        }
        
        /// <summary>
        /// 계정코드 국가언어 번역 자료 작성
        /// </summary>
        private void Create_translation_4_accounts()
        {
            // Rebuilds accounts_translation in three stages. The culture's rows are deleted, 245
            // fixed rows keyed by five-digit code strings from 10100 to 99900 are added, and
            // finally every accounts row flagged is_extra = 1 is copied with its own code and
            // name.
            m_db.ExecuteNonQuery("DELETE FROM `accounts_translation` WHERE `lang_code` = '" + m_cultureName + "'");
                
            // Column order here is code before name, and the prefix ends in an opening quote. Each
            // statement therefore starts with the bare code, closes it with a quote and comma, and
            // then adds the quoted text.
            string sQ = "INSERT INTO `accounts_translation` (`lang_code`, `code`, `name`) VALUES ('" + m_cultureName + "', '";
            
            // Codes rise in steps of 100 but skip many values, for example 11100 is followed by
            // 11400, so the list is not a complete range.
            m_db.ExecuteNonQuery(sQ + "10100'," + "'" + Properties.Resources.Str00245 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10200'," + "'" + Properties.Resources.Acc00006 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10300'," + "'" + Properties.Resources.Acc00007 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10400'," + "'" + Properties.Resources.Acc00010 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10500'," + "'" + Properties.Resources.Acc00011 + "')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "10600'," + "'" + Properties.Resources.Acc00012 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10700'," + "'" + Properties.Resources.Acc00013 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "10800'," + "'" + Properties.Resources.Str05221 + "')");
            m_progWin.Increase();
            
            // Acc00014 is reused for 10900, 11100, 11500, 11700, 11900, 12100, 13200 and 18000,
            // which all get identical text.
            m_db.ExecuteNonQuery(sQ + "10900'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11000'," + "'" + Properties.Resources.Str06622 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11100'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11400'," + "'" + Properties.Resources.Acc00015 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11500'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11600'," + "'" + Properties.Resources.Acc00016 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11700'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11800'," + "'" + Properties.Resources.Acc00017 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "11900'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "12000'," + "'" + Properties.Resources.Str01049 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "12100'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13100'," + "'" + Properties.Resources.Acc00018 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13200'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13300'," + "'" + Properties.Resources.Acc00019 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13400'," + "'" + Properties.Resources.Acc00020 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13500'," + "'" + Properties.Resources.Acc00021 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13600'," + "'" + Properties.Resources.Acc00022 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13700'," + "'" + Properties.Resources.Acc00023 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "13800'," + "'" + Properties.Resources.Acc00024 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "14600'," + "'" + Properties.Resources.Str01433 + "')");
            m_progWin.Increase();
            
            // Three resources repeat across 14700 to 15500: 14700 and 15400 share Str06886, 14800
            // and 15500 share Str06887, and 14900 and 15100 share Str06888.
            m_db.ExecuteNonQuery(sQ + "14700'," + "'" + Properties.Resources.Str06886 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "14800'," + "'" + Properties.Resources.Str06887 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "14900'," + "'" + Properties.Resources.Str06888 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "15000'," + "'" + Properties.Resources.Str06879 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "15100'," + "'" + Properties.Resources.Str06888 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "15300'," + "'" + Properties.Resources.Acc00025 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "15400'," + "'" + Properties.Resources.Str06886 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "15500'," + "'" + Properties.Resources.Str06887 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "16500'," + "'" + Properties.Resources.Acc00026 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "16600'," + "'" + Properties.Resources.Acc00027 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "16700'," + "'" + Properties.Resources.Acc00028 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "16800'," + "'" + Properties.Resources.Acc00029 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "16900'," + "'" + Properties.Resources.Acc00030 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "17600'," + "'" + Properties.Resources.Acc00031 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "17700'," + "'" + Properties.Resources.Acc00032 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "17900'," + "'" + Properties.Resources.Acc00033 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "18000'," + "'" + Properties.Resources.Acc00014 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "18100'," + "'" + Properties.Resources.Acc00034 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "18200'," + "'" + Properties.Resources.Acc00035 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "18600'," + "'" + Properties.Resources.Acc00036 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "18900'," + "'" + Properties.Resources.Acc00037 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "19200'," + "'" + Properties.Resources.Acc00038 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "19300'," + "'" + Properties.Resources.Acc00039 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "19400'," + "'" + Properties.Resources.Acc00040 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "19500'," + "'" + Properties.Resources.Acc00041 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "19600'," + "'" + Properties.Resources.Acc00042 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20100'," + "'" + Properties.Resources.Acc00043 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20200'," + "'" + Properties.Resources.Acc00044 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20300'," + "'" + Properties.Resources.Acc00045 + "')");
            m_progWin.Increase();
            
            // Acc00046 fills 20400, 20500, 20700, 20900, 21100, 21300, 21600 and 22000,
            // interleaved with codes that have their own resources.
            m_db.ExecuteNonQuery(sQ + "20400'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20500'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20600'," + "'" + Properties.Resources.Acc00047 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20700'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20800'," + "'" + Properties.Resources.Acc00048 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "20900'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21000'," + "'" + Properties.Resources.Acc00049 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21100'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21200'," + "'" + Properties.Resources.Acc00050 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21300'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21400'," + "'" + Properties.Resources.Acc00051 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21500'," + "'" + Properties.Resources.Acc00052 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21600'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "21900'," + "'" + Properties.Resources.Acc00053 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "22000'," + "'" + Properties.Resources.Acc00046 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23100'," + "'" + Properties.Resources.Acc00054 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23200'," + "'" + Properties.Resources.Acc00055 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23300'," + "'" + Properties.Resources.Acc00056 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23400'," + "'" + Properties.Resources.Acc00057 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23500'," + "'" + Properties.Resources.Acc00058 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23600'," + "'" + Properties.Resources.Acc00059 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23800'," + "'" + Properties.Resources.Acc00060 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "23900'," + "'" + Properties.Resources.Acc00061 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "24000'," + "'" + Properties.Resources.Acc00062 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25100'," + "'" + Properties.Resources.Str05220 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25200'," + "'" + Properties.Resources.Str06606 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25300'," + "'" + Properties.Resources.Acc00063 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25400'," + "'" + Properties.Resources.Acc00064 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25500'," + "'" + Properties.Resources.Acc00065 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25600'," + "'" + Properties.Resources.Acc00066 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25700'," + "'" + Properties.Resources.Acc00067 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25800'," + "'" + Properties.Resources.Acc00068 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "25900'," + "'" + Properties.Resources.Acc00069 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26000'," + "'" + Properties.Resources.Acc00070 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26100'," + "'" + Properties.Resources.Acc00071 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26200'," + "'" + Properties.Resources.Acc00072 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26300'," + "'" + Properties.Resources.Acc00073 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26400'," + "'" + Properties.Resources.Acc00074 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "26500'," + "'" + Properties.Resources.Acc00075 + "')");
            m_progWin.Increase();
            
            // Some names come from resources other tables also use; Str02436 here is also the text
            // of receipt item 26.
            m_db.ExecuteNonQuery(sQ + "27300'," + "'" + Properties.Resources.Str02436 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "29100'," + "'" + Properties.Resources.Acc00077 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "29300'," + "'" + Properties.Resources.Acc00078 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "29500'," + "'" + Properties.Resources.Acc00079 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "29600'," + "'" + Properties.Resources.Acc00080 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "30300'," + "'" + Properties.Resources.Acc00081 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "30400'," + "'" + Properties.Resources.Acc00082 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "30500'," + "'" + Properties.Resources.Acc00083 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "30700'," + "'" + Properties.Resources.Acc00084 + "')");
            m_progWin.Increase();
            
            // Str01202 and Str01196 give 33100 and 34100 the same texts as account categories 310
            // and 320.
            m_db.ExecuteNonQuery(sQ + "33100'," + "'" + Properties.Resources.Str01202 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "33200'," + "'" + Properties.Resources.Acc00086 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "33700'," + "'" + Properties.Resources.Acc00087 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "33800'," + "'" + Properties.Resources.Acc00088 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "34100'," + "'" + Properties.Resources.Str01196 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "34200'," + "'" + Properties.Resources.Acc00090 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "35100'," + "'" + Properties.Resources.Acc00091 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "35200'," + "'" + Properties.Resources.Acc00092 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "35300'," + "'" + Properties.Resources.Acc00093 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "35400'," + "'" + Properties.Resources.Acc00094 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "35500'," + "'" + Properties.Resources.Acc00095 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "37500'," + "'" + Properties.Resources.Acc00096 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "37700'," + "'" + Properties.Resources.Str07062 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "38100'," + "'" + Properties.Resources.Acc00097 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "38200'," + "'" + Properties.Resources.Acc00098 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "38700'," + "'" + Properties.Resources.Acc00099 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "38800'," + "'" + Properties.Resources.Acc00100 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "38900'," + "'" + Properties.Resources.Acc00101 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "39000'," + "'" + Properties.Resources.Acc00102 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "39100'," + "'" + Properties.Resources.Acc00103 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "39200'," + "'" + Properties.Resources.Acc00104 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "39300'," + "'" + Properties.Resources.Acc00105 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40000'," + "'" + Properties.Resources.DB_CD_1804 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40100'," + "'" + Properties.Resources.Acc00106 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40200'," + "'" + Properties.Resources.Acc00107 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40300'," + "'" + Properties.Resources.Acc00108 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40400'," + "'" + Properties.Resources.Acc00109 + "')");
            m_progWin.Increase();
            
            // Acc00107 and Acc00108 repeat: 40200 and 40500 share one, 40300 and 40600 the other.
            m_db.ExecuteNonQuery(sQ + "40500'," + "'" + Properties.Resources.Acc00107 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "40600'," + "'" + Properties.Resources.Acc00108 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "45100'," + "'" + Properties.Resources.Acc00112 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "45500'," + "'" + Properties.Resources.Acc00113 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50000'," + "'" + Properties.Resources.Acc00114 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50100'," + "'" + Properties.Resources.Acc00115 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50200'," + "'" + Properties.Resources.Acc00116 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50300'," + "'" + Properties.Resources.Acc00117 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50400'," + "'" + Properties.Resources.Acc00118 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50500'," + "'" + Properties.Resources.Acc00119 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50600'," + "'" + Properties.Resources.Acc00120 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "50700'," + "'" + Properties.Resources.Acc00121 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51000'," + "'" + Properties.Resources.Acc00122 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51100'," + "'" + Properties.Resources.Acc00123 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51200'," + "'" + Properties.Resources.Acc00124 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51300'," + "'" + Properties.Resources.Acc00125 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51400'," + "'" + Properties.Resources.Acc00126 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51500'," + "'" + Properties.Resources.Acc00127 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51600'," + "'" + Properties.Resources.Acc00128 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51700'," + "'" + Properties.Resources.Acc00129 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51800'," + "'" + Properties.Resources.Acc00130 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "51900'," + "'" + Properties.Resources.Acc00131 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52000'," + "'" + Properties.Resources.Acc00132 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52100'," + "'" + Properties.Resources.Acc00133 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52200'," + "'" + Properties.Resources.Acc00134 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52300'," + "'" + Properties.Resources.Acc00135 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52400'," + "'" + Properties.Resources.Acc00136 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52500'," + "'" + Properties.Resources.Acc00137 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52600'," + "'" + Properties.Resources.Acc00138 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52700'," + "'" + Properties.Resources.Acc00139 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52800'," + "'" + Properties.Resources.Acc00140 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "52900'," + "'" + Properties.Resources.Acc00141 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53000'," + "'" + Properties.Resources.Acc00142 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53100'," + "'" + Properties.Resources.Acc00143 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53200'," + "'" + Properties.Resources.Acc00144 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53300'," + "'" + Properties.Resources.Acc00145 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53400'," + "'" + Properties.Resources.Acc00146 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53500'," + "'" + Properties.Resources.Acc00147 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53600'," + "'" + Properties.Resources.Acc00148 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "53700'," + "'" + Properties.Resources.Acc00149 + "')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "53800'," + "'" + Properties.Resources.Acc00150 + "')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "53900'," + "'" + Properties.Resources.Acc00151 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "80100'," + "'" + Properties.Resources.Acc00152 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "80200'," + "'" + Properties.Resources.Acc00153 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "80300'," + "'" + Properties.Resources.Acc00154 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "80400'," + "'" + Properties.Resources.Acc00155 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "80500'," + "'" + Properties.Resources.Acc00156 + "')");
            m_progWin.Increase();
           
            m_db.ExecuteNonQuery(sQ + "80800'," + "'" + Properties.Resources.Acc00157 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81100'," + "'" + Properties.Resources.Acc00158 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81200'," + "'" + Properties.Resources.Acc00159 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81300'," + "'" + Properties.Resources.Acc00160 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81400'," + "'" + Properties.Resources.Acc00161 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81500'," + "'" + Properties.Resources.Acc00162 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81700'," + "'" + Properties.Resources.Acc00163 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81800'," + "'" + Properties.Resources.Acc00164 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "81900'," + "'" + Properties.Resources.Acc00165 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82000'," + "'" + Properties.Resources.Acc00166 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82100'," + "'" + Properties.Resources.Acc00167 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82200'," + "'" + Properties.Resources.Acc00168 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82300'," + "'" + Properties.Resources.Acc00169 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82400'," + "'" + Properties.Resources.Acc00170 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82500'," + "'" + Properties.Resources.Acc00171 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82600'," + "'" + Properties.Resources.Acc00172 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82700'," + "'" + Properties.Resources.Acc00173 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "82800'," + "'" + Properties.Resources.Acc00174 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83000'," + "'" + Properties.Resources.Acc00175 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83100'," + "'" + Properties.Resources.Acc00176 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83200'," + "'" + Properties.Resources.Acc00177 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83300'," + "'" + Properties.Resources.Acc00178 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83400'," + "'" + Properties.Resources.Acc00179 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83500'," + "'" + Properties.Resources.Acc00180 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83600'," + "'" + Properties.Resources.Acc00181 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83800'," + "'" + Properties.Resources.Acc00182 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "83900'," + "'" + Properties.Resources.Acc00183 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "84000'," + "'" + Properties.Resources.Acc00184 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "84100'," + "'" + Properties.Resources.Acc00185 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "84200'," + "'" + Properties.Resources.Acc00186 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "84800'," + "'" + Properties.Resources.Acc00187 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "84900'," + "'" + Properties.Resources.Acc00188 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "85000'," + "'" + Properties.Resources.Acc00189 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90100'," + "'" + Properties.Resources.Acc00190 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90200'," + "'" + Properties.Resources.Acc00191 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90300'," + "'" + Properties.Resources.Acc00192 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90400'," + "'" + Properties.Resources.Acc00193 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90600'," + "'" + Properties.Resources.Acc00194 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90700'," + "'" + Properties.Resources.Acc00195 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90800'," + "'" + Properties.Resources.Acc00196 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "90900'," + "'" + Properties.Resources.Acc00197 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "91000'," + "'" + Properties.Resources.Acc00198 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "91400'," + "'" + Properties.Resources.Acc00199 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "91500'," + "'" + Properties.Resources.Acc00200 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "91600'," + "'" + Properties.Resources.Acc00201 + "')");
            m_progWin.Increase();

            m_db.ExecuteNonQuery(sQ + "93000'," + "'" + Properties.Resources.Acc00202 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93100'," + "'" + Properties.Resources.Acc00203 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93200'," + "'" + Properties.Resources.Acc00204 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93300'," + "'" + Properties.Resources.Acc00205 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93400'," + "'" + Properties.Resources.Acc00206 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93500'," + "'" + Properties.Resources.Acc00207 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93800'," + "'" + Properties.Resources.Acc00208 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "93900'," + "'" + Properties.Resources.Acc00209 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "94000'," + "'" + Properties.Resources.Acc00210 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "94700'," + "'" + Properties.Resources.Acc00211 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "95000'," + "'" + Properties.Resources.Acc00212 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "95100'," + "'" + Properties.Resources.Acc00213 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96000'," + "'" + Properties.Resources.Acc00214 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96100'," + "'" + Properties.Resources.Acc00215 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96200'," + "'" + Properties.Resources.Acc00216 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96300'," + "'" + Properties.Resources.Acc00217 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96800'," + "'" + Properties.Resources.Acc00218 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "96900'," + "'" + Properties.Resources.Acc00219 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "98100'," + "'" + Properties.Resources.Acc00220 + "')");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery(sQ + "99800'," + "'" + Properties.Resources.Acc00001 + "')");
            m_progWin.Increase();
            
            // Code 99900 is the 245th and last counted row.
            m_db.ExecuteNonQuery(sQ + "99900'," + "'" + Properties.Resources.Acc00222 + "')");
            m_progWin.Increase();
            
            // The copied extra accounts keep their names exactly as stored in accounts,
            // untranslated, and take no progress step. The DELETE at the top also removes rows
            // copied by an earlier run, so each rebuild copies the current extra accounts once.
            m_db.ExecuteNonQuery("INSERT INTO `accounts_translation` (`lang_code`, `code`, `name`) SELECT '" + m_cultureName + "', code, name FROM accounts WHERE is_extra = 1");
        }
        
        /// <summary>
        /// 프린트 출력항목 국가언어 번역 자료 작성
        /// </summary>
        private void Create_translation_5_receipt_base()
        {
            // Rebuilds receipt_base_translation with 35 rows, codes 1 to 35 as plain numbers. Each
            // row gives rep_name and rep_alias texts, a rep_col value, a rep_type and a data_type,
            // and data_created is set by the server's NOW().
            m_db.ExecuteNonQuery("DELETE FROM `receipt_base_translation` WHERE `lang_code` = '" + m_cultureName + "'");


            // Every statement repeats the full column list and is built by concatenation. The
            // culture, both texts and the fixed values must stay in the order of that list.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 1, '" + Properties.Resources.Str09021 + "', '" + Properties.Resources.Str09056 + "', 'o_comp_name', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 2, '" + Properties.Resources.Str09022 + "', '" + Properties.Resources.Str09057 + "', 'ceo_name', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 3, '" + Properties.Resources.Str09023 + "', '" + Properties.Resources.Str09058 + "', 'comp_sn', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 4, '" + Properties.Resources.Str09024 + "', '" + Properties.Resources.Str09059 + "', 'o_addr', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 5, '" + Properties.Resources.Str09025 + "', '" + Properties.Resources.Str09060 + "', 'o_telno', 0, 0, NOW())");
            m_progWin.Increase();
            // Each row with an empty rep_col, such as code 6, has rep_type 1 to 4, while every
            // rep_type 0 or 5 row names a column.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 6, '" + Properties.Resources.Str09026 + "', '" + Properties.Resources.Str09061 + "', '', 2, 0, NOW())");
            m_progWin.Increase();
            
            // Codes 7 to 9 reuse the alias resources of codes 1, 4 and 5 (Str09056, Str09059,
            // Str09060), while their rep_name texts differ.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 7, '" + Properties.Resources.Str09027 + "', '" + Properties.Resources.Str09056 + "', 'c_comp_name', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 8, '" + Properties.Resources.Str09028 + "', '" + Properties.Resources.Str09059 + "', 'c_addr', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 9, '" + Properties.Resources.Str09029 + "', '" + Properties.Resources.Str09060 + "', 'c_telno', 0, 0, NOW())");
            m_progWin.Increase();
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 10,'" + Properties.Resources.Str04328 + "', '" + Properties.Resources.Str09065 + "', '', 2, 0, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 11,'" + Properties.Resources.Str00421 + "', '" + Properties.Resources.Str09066 + "', 'dealnum', 0, 0, NOW())");
            m_progWin.Increase();

            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 12,'" + Properties.Resources.Str09032 + "', '" + Properties.Resources.Str09032 + "', '', 1, 0, NOW())");
            m_progWin.Increase();

            // data_type becomes 1 at code 13 and stays 1 through 27. It returns to 0 for 28 to 31,
            // is 1 again for 32 to 34 and is 0 for 35.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 13,'" + Properties.Resources.Str01419 + "', '" + Properties.Resources.Str09068 + "', 'tot_amt', 0, 1, NOW())");
            m_progWin.Increase();

            // From here on, every row passes one resource as both rep_name and rep_alias. Code 13
            // is the last with a separate alias.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 14,'" + Properties.Resources.Str02135 + "', '" + Properties.Resources.Str02135 + "', '',2, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 15,'" + Properties.Resources.Str09035 + "', '" + Properties.Resources.Str09035 + "', 'sup_notax', 0, 1, NOW())");
            m_progWin.Increase();

            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 16,'" + Properties.Resources.Str09036 + "', '" + Properties.Resources.Str09036 + "', 'sup_tax', 0, 1, NOW())");
            m_progWin.Increase();

            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 17,'" + Properties.Resources.Str00113 + "', '" + Properties.Resources.Str00113 + "', 'vat', 0, 1, NOW())");
            m_progWin.Increase();
            
            // DB_CD_1403 is also the code dictionary text of (14,3).
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 18,'" + Properties.Resources.DB_CD_1403 + "', '" + Properties.Resources.DB_CD_1403 + "', 'dc', 0, 1, NOW())");
            m_progWin.Increase();

            // tot_amt is the rep_col of codes 13, 19 and 22, so three items share one column value
            // under different names.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 19,'" + Properties.Resources.Str09039 + "', '" + Properties.Resources.Str09039 + "', 'tot_amt', 0, 1, NOW())");
            m_progWin.Increase();

            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 20,'" + Properties.Resources.Str09040 + "', '" + Properties.Resources.Str09040 + "', 'receive_money', 0, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 21,'" + Properties.Resources.Str09041 + "', '" + Properties.Resources.Str09041 + "', 'changemoney', 0, 1, NOW())");
            m_progWin.Increase();

            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 22,'" + Properties.Resources.Str09042 + "', '" + Properties.Resources.Str09042 + "', 'tot_amt', 0, 1, NOW())");
            m_progWin.Increase();
            
            // Str00803 is also used for code dictionary entries (7,54) and (20,2).
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 23,'" + Properties.Resources.Str00803 + "', '" + Properties.Resources.Str00803 + "', 'receive_total', 0, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 24,'" + Properties.Resources.Str09044 + "', '" + Properties.Resources.Str09044 + "', '', 2, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 25,'" + Properties.Resources.Str08028 + "', '" + Properties.Resources.Str08028 + "', 'cash_amount', 0, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 26,'" + Properties.Resources.Str02436 + "', '" + Properties.Resources.Str02436 + "', 'card_amount', 0, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 27,'" + Properties.Resources.Str00896 + "', '" + Properties.Resources.Str00896 + "', 'u_point', 0, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 28,'" + Properties.Resources.Str00747 + "', '" + Properties.Resources.Str00747 + "', '', 3, 0, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 29,'" + Properties.Resources.Str09049 + "', '" + Properties.Resources.Str09049 + "', '', 3, 0, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 30,'" + Properties.Resources.Str09050 + "', '" + Properties.Resources.Str09050 + "', '', 3, 0, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 31,'" + Properties.Resources.Str02649 + "', '" + Properties.Resources.Str02649 + "', '', 4, 0, NOW())");
            m_progWin.Increase();
            
            // Codes 32 to 34 are the only rows with rep_type 5, and all three name a column.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 32,'" + Properties.Resources.Str09052 + "', '" + Properties.Resources.Str09052 + "', 'bf_point', 5, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 33,'" + Properties.Resources.Str00923 + "', '" + Properties.Resources.Str00923 + "', 's_point', 5, 1, NOW())");
            m_progWin.Increase();
            
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 34,'" + Properties.Resources.Str01638 + "', '" + Properties.Resources.Str01638 + "', 'cur_pt', 5, 1, NOW())");
            m_progWin.Increase();
            
            // Code 35 is the last of the 35 steps counted by CNT_RECEIPT_BASE. Like codes 1 to 5
            // it has rep_type 0 and data_type 0.
            m_db.ExecuteNonQuery("INSERT INTO `receipt_base_translation` (`lang_code`, `code`, `rep_name`, `rep_alias`, `rep_col`, `rep_type`, `data_type`, `data_created`) VALUES ('" + m_cultureName + "', 35,'" + Properties.Resources.Str00440 + "', '" + Properties.Resources.Str00440 + "', 'remarks', 0, 0, NOW())");
            m_progWin.Increase();
        }        
    }
}
