using Garbenix.DbObject;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>The permissions cache (DbObject.Authority) as GMod.LoadLoginoffice loads it at login.</summary>
    public class PermissionsTests
    {
        const int GROUP = 9201;     // an ordinary group of this test's own

        [Fact]
        public void Authority_admin_allows_all_office_admin_all_but_office_stock_others_follow_their_rows()
        {
            Database db = TestDb.Open();
            db.ExecuteNonQuerySilent("DELETE FROM authority_set WHERE auth_group_code = " + GROUP);
            db.ExecuteNonQuerySilent("INSERT INTO authority_set (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow) VALUES ("
                + GROUP + ", '거래처등록', 1, 0, 1, 0)");
            try
            {
                // Group 1 (administrator): everything, or the caller's admin value.
                Authority admin = new Authority(db, 1);
                Assert.True(admin.LoadAllAuthority());
                Assert.True(admin.GetValue("없는항목", AuthorityType.DEL));
                Assert.False(admin.GetValue("없는항목", AuthorityType.DEL, false, false));

                // Group 2 (office administrator): everything except the all-office stock view, which needs its row.
                Authority officeAdmin = new Authority(db, 2);
                Assert.True(officeAdmin.LoadAllAuthority());
                Assert.True(officeAdmin.GetValue("거래처등록", AuthorityType.DEL));
                Assert.False(officeAdmin.AllOfficeStockView);

                // Any other group: its authority_set row per right; an item without a row gives the default.
                Authority user = new Authority(db, GROUP);
                Assert.True(user.LoadAllAuthority());
                Assert.False(user.IsAdminOrOfficeAdmin);
                Assert.True(user.GetValue("거래처등록", AuthorityType.VIEW_OR_USE));
                Assert.False(user.GetValue("거래처등록", AuthorityType.INPUT));
                Assert.True(user.GetValue("거래처등록", AuthorityType.EDIT));
                Assert.False(user.CheckAuth("거래처등록", AuthorityType.DEL, false, true, false));
                Assert.False(user.GetValue("없는항목", AuthorityType.VIEW_OR_USE));
                Assert.True(user.GetValue("없는항목", AuthorityType.VIEW_OR_USE, true));
            }
            finally
            {
                db.ExecuteNonQuerySilent("DELETE FROM authority_set WHERE auth_group_code = " + GROUP);
            }
        }
    }
}
