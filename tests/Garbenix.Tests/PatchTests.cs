using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>
    /// The database patches App.AppInitDb runs after AppDbPatch: each brings a fresh database
    /// to its version once, holding a lock row in db_version_history while it works, and is a no-op after.
    /// (A lock row left by another PC stops the patch with a MessageBox: followed through the code.)
    /// </summary>
    public class PatchTests
    {
        [Fact]
        public void AuthorityPatch_and_BankAccountLinkPatch_upgrade_a_fresh_database_once()
        {
            Database db = TestDb.OpenFresh("garbenix_tdata_patch");
            try
            {
                Assert.False(db.IsExistRow("information_schema.tables", "table_schema = DATABASE() AND table_name = 'link'"));

                for (int run = 1; run <= 2; run++)
                {
                    // As App.AppInitDb calls them, on GVar.Db.
                    Assert.True(new AuthorityPatch(GVar.Db).CheckPatch());
                    Assert.True(new BankAccountLinkPatch(GVar.Db).CheckPatch());

                    Assert.Equal("1", db.ExecuteScalar("SELECT ver FROM db_version WHERE code = 'auth'", false));
                    Assert.Equal("1", db.ExecuteScalar("SELECT ver FROM db_version WHERE code = 'bank'", false));
                    // One finished history row each, the lock rows released; the second run adds none.
                    Assert.Equal(1, db.GetRowCount("db_version_history", "code = 'auth'"));
                    Assert.Equal(1, db.GetRowCount("db_version_history", "code = 'bank'"));
                    Assert.Equal(0, db.GetRowCount("db_version_history", "code IN ('auth_', 'bank_')"));
                    Assert.True(db.IsExistRow("information_schema.tables", "table_schema = DATABASE() AND table_name = 'link'"));
                }
            }
            finally
            {
                TestDb.Open().ExecuteNonQuerySilent("DROP DATABASE IF EXISTS garbenix_tdata_patch");
            }
        }
    }
}
