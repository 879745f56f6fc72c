using Garbenix.DbObject;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>Company options (options table) as App.AppInitDb loads them.</summary>
    public class OptionsTests
    {
        [Fact]
        public void LoadAllOptions_then_SetValue_is_read_back_also_in_real_time()
        {
            Options options = new Options(TestDb.Open());
            Assert.True(options.LoadAllOptions());

            Assert.True(options.SetValue("테스트옵션", "값1"));
            Assert.Equal("값1", options.GetValue("테스트옵션", ""));

            // Another PC changes the row: the cached read keeps the old value, the real-time read sees the new one.
            TestDb.Open().ExecuteNonQuerySilent("UPDATE options SET optvalue = '값2' WHERE optname = '테스트옵션'");
            Assert.Equal("값1", options.GetValue("테스트옵션", ""));
            Assert.Equal("값2", options.GetValue("테스트옵션", "", true));
            Assert.Equal("기본", options.GetValue("없는옵션", "기본"));
            Assert.True(options.IsLastValueDefault());
        }
    }
}
