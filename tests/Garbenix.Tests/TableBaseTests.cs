/*
 * Tests TableBase's code numbering, input validation and row saving through
 * AuthorityUserGroupTable on the shared test database. Each test opens GVar.Db through TestDb and
 * gives GVar.ConfigDB a new Options that is never loaded. It then drives rows as an edit window
 * would: GetNewRow on an empty table, fill the fields, save, and read the result back. Rows the
 * tests add with fixed codes (9998, 9999) are deleted again, so a later run starts from the same
 * group set.
 */
using System;
using System.Data;
using Garbenix.DbObject;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// TableBase numbering, validation and row saving, through AuthorityUserGroupTable (user groups:
    /// 0 default, 1 administrator, 2 office administrator, 3 ordinary, seeded by schema.sql).
    /// </summary>
    public class TableBaseTests
    {
        /// <summary>
        /// Eight hex digits of a new GUID make each name unique across runs, so the name-uniqueness
        /// check never trips on rows left by earlier runs.
        /// </summary>
        static string UniqueName()
        {
            return "테스트그룹 " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static AuthorityUserGroupTable NewTable(Database _db)
        {
            GVar.ConfigDB = new Options(_db);   // AddonWeblink off: authority_limit_yn is not written
            return new AuthorityUserGroupTable(_db);
        }

        [Fact]
        public void New_group_takes_the_next_code_and_is_saved_edited_and_deleted_as_a_window_does()
        {
            Database db = TestDb.Open();
            AuthorityUserGroupTable table = NewTable(db);
            // The expected code is read before the insert: with codes up to 5 it is 6, and
            // InsertRow must draw that same value.
            int next = int.Parse(db.ExecuteScalar("SELECT MAX(code) + 1 FROM authority_user_group", false));

            DataRow row = table.GetNewRow(table.GetEmptyDataTable());
            row["name"] = UniqueName();
            Assert.True(table.InsertRow(row));
            // InsertRow writes the drawn code back into the row, which is how the test learns it.
            Assert.Equal(next, (int)row["code"]);
            string code = row["code"].ToString();

            // Saving a loaded row with no change is refused; a changed one is written.
            DataRow edit = table.GetDataTable(code).Rows[0];
            Assert.False(table.UpdateRow(edit));
            // The refusal is reported through LastInvalidErrCode and a false return, not an
            // exception.
            Assert.Equal(TableBase.InvalidErrorType.NOT_MODIFIED, table.LastInvalidErrCode);
            // The embedded quotes make sure the value is saved and read back unchanged.
            edit["remarks"] = "비고 '수정'";
            Assert.True(table.UpdateRow(edit));
            Assert.Equal("비고 '수정'", table.GetDataRow(code)["remarks"].ToString());

            // Deleting the group also deletes its rights.
            db.ExecuteNonQuerySilent("INSERT INTO authority_set (auth_group_code, auth_item_code) VALUES (" + code + ", '거래처등록')");
            Assert.True(table.DeleteRow(code));
            // GetDataRow gives null once the code no longer exists.
            Assert.Null(table.GetDataRow(code));
            Assert.Equal(0, db.GetRowCount("authority_set", "auth_group_code = " + code));

            // Once code 9999 (the maximum) is taken, no new code can be drawn.
            db.ExecuteNonQuerySilent("INSERT INTO authority_user_group (code, name) VALUES (9999, '" + UniqueName() + "')");
            // The finally removes 9999 even if the assertion fails; while it stays, every later
            // test that draws a new code would be refused.
            try
            {
                DataRow full = table.GetNewRow(table.GetEmptyDataTable());
                full["name"] = UniqueName();
                Assert.False(table.InsertRow(full));
            }
            finally
            {
                db.ExecuteNonQuerySilent("DELETE FROM authority_user_group WHERE code = 9999");
            }
        }

        [Fact]
        public void Validation_checks_name_and_remarks_length_uniqueness_code_range_and_the_default_group()
        {
            Database db = TestDb.Open();
            AuthorityUserGroupTable table = NewTable(db);
            DataRow row = table.GetNewRow(table.GetEmptyDataTable());

            // Each refusal is checked three ways: the false result, the error type, and the field
            // it names.
            void Refused(SaveMode _mode, DataRow _row, TableBase.InvalidErrorType _err, string _field)
            {
                Assert.False(table.IsValidInput(_mode, _row));
                Assert.Equal(_err, table.LastInvalidErrCode);
                Assert.Equal(_field, table.LastInvalidErrField);
            }

            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.IS_EMPTY, "name");
            row["name"] = new string('가', 51);
            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.OVER_MAXLENGTH, "name");
            row["name"] = UniqueName();
            row["remarks"] = new string('x', 101);
            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.OVER_MAXLENGTH, "remarks");
            row["remarks"] = "";
            row["name"] = "관리자";
            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.NOT_UNIQ, "name");

            // A code typed in by hand must be within 1..9999 and free, and is then kept as given.
            row["name"] = UniqueName();
            // 10000 is one past the top of the 1..9999 range.
            row["code"] = 10000;
            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.OVER_RANGE, "code");
            row["code"] = 1;
            Refused(SaveMode.ADDNEW, row, TableBase.InvalidErrorType.NOT_UNIQ, "code");
            row["code"] = 9998;
            // Any 9998 left by an earlier failed run is removed first, so the hand-typed code is
            // free.
            db.ExecuteNonQuerySilent("DELETE FROM authority_user_group WHERE code = 9998");
            Assert.True(table.InsertRow(row));
            Assert.True(table.DeleteRow("9998"));

            // Editing: the row's own name is no duplicate, another group's is; the default group 0 is not editable.
            DataRow ordinary = table.GetDataTable("3").Rows[0];
            ordinary["remarks"] = "x";
            Assert.True(table.IsValidInput(SaveMode.EDIT, ordinary));
            ordinary["name"] = "관리자";
            Refused(SaveMode.EDIT, ordinary, TableBase.InvalidErrorType.NOT_UNIQ, "name");
            // Group 0 is the default group seeded by schema.sql.
            DataRow def = table.GetDataTable("0").Rows[0];
            def["remarks"] = "x";
            Refused(SaveMode.EDIT, def, TableBase.InvalidErrorType.SYSTEM_DATA, "code");
        }
    }
}
