/*
 * Saves authority user groups through the TableBase pattern. InsertRow and UpdateRow validate
 * unless told the row was already checked, then build SQL text from the row with the m_db append
 * helpers. DeleteRow validates, removes linked authority_set rows, then removes the group itself.
 * Edits of code 0 and deletes of codes 0 to 3 are refused. The authority_limit_yn column is
 * written only while GVar.ConfigDB.AddonWeblink is on. Static helpers read a group name by code
 * and describe the combo-box fill.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Garbenix.Properties;

using System.Windows;

using MjLib;
using MjLib.DB;

namespace Garbenix.DbObject
{
        internal class AuthorityUserGroupTable : TableBase
        {
            private const string TABLE_NAME = "authority_user_group";
            private const string CODE_FIELD = "code";
            /// <summary>
            /// Inclusive range a caller-supplied code must fall in on insert; CODE_MAX is also
            /// handed to GetNewCode when a new key is drawn.
            /// </summary>
            private const int CODE_MIN = 1;
            private const int CODE_MAX = 9999;


            public AuthorityUserGroupTable(Database _db)
                : base(_db, TABLE_NAME, CODE_FIELD, true)
            {
            }


            public override bool InsertRow(DataRow _dtRow, bool _isCheckedValidity = false)
            {
                // Passing true skips the validation, for callers that already ran IsValidInput on
                // this row.
                if (!_isCheckedValidity && !IsValidInput(SaveMode.ADDNEW, _dtRow)) return false;

                // A key of zero or below from GetNewCode stops the insert before any SQL runs.
                int iNewKey = GetNewCode(_dtRow, CODE_MAX);
                if (iNewKey <= 0) return false;



                string sql = string.Empty;

                StringBuilder sb = new StringBuilder();

                // The column list must match the order of the Append calls below. Both
                // AddonWeblink branches test the same flag, so one adds a column exactly when the
                // other adds its value.
                sql = "INSERT INTO " + TABLE_NAME + " (" + CODE_FIELD + ", name, remarks, data_created, data_creator, data_updater";
                if (GVar.ConfigDB.AddonWeblink)
                {
                    sql += " , authority_limit_yn";
                }
                sql +=  " ) VALUES (";
                m_db.InsertAppendN(sb, iNewKey);
                m_db.InsertAppendA(sb, _dtRow["name"]);
                m_db.InsertAppendA(sb, _dtRow["remarks"]);
                m_db.InsertAppendN(sb, "NOW()");
                m_db.InsertAppendN(sb, _dtRow["data_creator"]);
                m_db.InsertAppendN(sb, _dtRow["data_updater"]);

                if (GVar.ConfigDB.AddonWeblink )
                {
                    m_db.InsertAppendN(sb, _dtRow["authority_limit_yn"]);
                }

                // The parenthesis closes the VALUES list; the insert only counts as saved when at
                // least one row is reported affected.
                sb.Append(")"); sql += sb.ToString();

                if (!(m_db.ExecuteNonQuery(sql) > 0)) return false;

                return true;
            }

            public override bool UpdateRow(DataRow _dtRow, bool _isCheckedValidity = false)
            {
                if (!_isCheckedValidity && !IsValidInput(SaveMode.EDIT, _dtRow)) return false;

                string sql = string.Empty;

                StringBuilder sb = new StringBuilder();

                // The key column is never in the SET list, so a group's code cannot change through
                // UpdateRow; it only selects the row in the WHERE clause.
                sql = "UPDATE authority_user_group SET ";
                m_db.UpdateAppendA(sb, _dtRow, "name");
                m_db.UpdateAppendA(sb, _dtRow, "remarks");
                m_db.UpdateAppendN(sb, _dtRow, "data_updater");
                if (GVar.ConfigDB.AddonWeblink)
                {
                    m_db.UpdateAppendN(sb, _dtRow, "authority_limit_yn");
                }
                
                // The key is placed unquoted into the WHERE text, so the row must hold a numeric
                // code; zero affected rows makes UpdateRow return false.
                sb.AppendFormat(" WHERE {0} = {1} ", KeyField, _dtRow[KeyField]);

                sql += sb.ToString();

                if (!(m_db.ExecuteNonQuery(sql) > 0)) return false;

                return true;
            }

            public override bool DeleteRow(string _code, bool _isCheckedValidity = false)
            {
                if (!_isCheckedValidity && !IsValidDelete(_code)) return false;

                // Linked authority_set rows go first and their count is ignored, so a group with
                // no settings still deletes; only the group row's own delete decides success and
                // shows the failure message.
                m_db.ExecuteDeleteN("authority_set", "auth_group_code", _code);
                if (!(m_db.ExecuteDeleteN(TableName, KeyField, _code) > 0))
                {
                    MessageBox.Show(Resources.MSG_DEL_FAIL);
                    return false;
                }

                return true;
            }


            public override bool IsValidInput(SaveMode _saveMode, DataRow _dtRow)
            {
                // Checks run in order and the first failure returns false. The name must be
                // present, at most 50 long and unique; remarks may be up to 100 long.
                if (!base.IsValidInput(_saveMode, _dtRow)) return false;
                if (!IsValidCaseRequired(Resources.Str00772, "name", _dtRow)) return false;
                if (!IsValidCaseMaxLength(Resources.Str00772, "name", _dtRow, 50)) return false;
                if (!IsValidCaseMaxLength(Resources.Str00126, "remarks", _dtRow, 100)) return false;
                if (!IsValidCaseUniq(Resources.Str00772, "name", _dtRow, false, true, _saveMode)) return false;

                if (_saveMode == SaveMode.ADDNEW)
                {
                    // A null code on insert skips the range and uniqueness checks and leaves the
                    // key to GetNewCode; a supplied code such as 10000 fails the 1 to 9999 range.
                    if (_dtRow[KeyField] != DBNull.Value)
                    {
                        if (!IsValidCaseRange(Resources.Str00270, KeyField, _dtRow, CODE_MIN, CODE_MAX)) return false;
                        if (!IsValidCaseUniq(Resources.Str00270, KeyField, _dtRow, false, false, _saveMode, string.Empty, false)) return false;
                    }
                }
                else if (_saveMode == SaveMode.EDIT)
                {
                    // On edit, code 0 is refused by comparing its text form. The reason goes into
                    // the LastInvalid fields rather than a message box, for the caller to report.
                    if (_dtRow[KeyField].ToString().Equals("0"))
                    {
                        LastInvalidErrCode = InvalidErrorType.SYSTEM_DATA;
                        LastInvalidErrMessage = Resources.MSG_DONT_EDIT_DEF_DATA;
                        LastInvalidErrField = KeyField;
                        return false;
                    }
                }

                return true;
            }

            public override bool IsValidDelete(string _code)
            {
                if (!base.IsValidDelete(_code)) return false;

                // Deletes are refused by exact text match. Code 0 and codes 1, 2 and 3 each show
                // their own information box and return false before anything is removed.
                if (_code.Equals("0"))
                {
                    MsgBox.ShowInformation(Resources.MSG_DONT_DEL_DEF_DATA, Resources.Str03758);
                    return false;
                }


                if (_code.Equals("1") || _code.Equals("2"))
                {
                    MsgBox.ShowInformation(Resources.Str03763, Resources.Str03758);
                    return false;
                }

                if (_code.Equals("3"))
                {
                    MsgBox.ShowInformation(Resources.Str03764, Resources.Str03758);
                    return false;
                }

                return true;
            }

            public override DataRow GetNewRow(DataTable _dtTable)
            {
                DataRow dr = base.GetNewRow(_dtTable);

                return dr;
            }


            public static string GetName(string _code, Database _db)
            {
                int code;
                // A non-numeric code returns an empty string without a query, and parsing to int
                // means only a number reaches the SQL text.
                if (!int.TryParse(_code, out code)) return string.Empty;
                string sql = string.Format("SELECT name FROM {0} WHERE code = {1}", TABLE_NAME, code);
                return _db.ExecuteScalar(sql, false);
            }


            public static Garbenix.Modules.FillComboBoxUtil.FillComboBoxData GetFillComboBoxData(string _where = "")
            {
                Garbenix.Modules.FillComboBoxUtil.FillComboBoxData fcbci = new Garbenix.Modules.FillComboBoxUtil.FillComboBoxData();

                fcbci.TableName = TABLE_NAME;
                fcbci.ValueField = CODE_FIELD;
                fcbci.DisplayField = "name";
                fcbci.SqlSelect = "CONCAT('[', code, '] ', name) AS name";
                fcbci.SqlOrderBy = CODE_FIELD;
                // _where becomes the whole filter text; the default empty string adds no
                // condition.
                fcbci.SqlWhere = _where;

                return fcbci;
            }
        }

}
