using System;
using System.Data;
using System.Globalization;
using System.IO;
using Garbenix.BaseClasses;
using Garbenix.Modules;
using Garbenix.Properties;
using MjLib;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>Rules of the public helpers no screen calls yet (GMod, MathUtil, modNetWork).</summary>
    public class HelperRulesTests : IDisposable
    {
        // Two tests set the culture; it is put back after each test.
        private readonly CultureInfo m_culture = CultureInfo.CurrentCulture;

        public void Dispose()
        {
            CultureInfo.CurrentCulture = m_culture;
        }

        /// <summary>The PC options (GVar.ConfigPC) with box/bowl management set, kept in a PC config file.</summary>
        private static void UseBoxAndBowl(bool _box, bool _bowl)
        {
            XmlConfig config = new XmlConfig(Path.Combine(Path.GetTempPath(), "tpack-pc-config.xml"));
            config.SetValue("박스관리여부", _box.ToString());
            config.SetValue("볼관리여부", _bowl.ToString());
            GVar.ConfigPC = config;
        }

        /// <summary>Rule: conversions give 0/empty/null for empty or invalid input, "True"/"False" as 1/0.</summary>
        [Fact]
        public void Conversions_fall_back_to_zero_on_empty_or_invalid_input()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal(-12.5, GMod.ConvertToDouble("-12.5"));
            Assert.Equal(0, GMod.ConvertToDouble("12,5x"));
            Assert.Equal(0, GMod.ConvertToDouble((string)null));
            Assert.Equal(7.25, GMod.ConvertToDouble((object)7.25m));
            Assert.Equal(0, GMod.ConvertToDouble((object)DBNull.Value));
            Assert.Equal(0, GMod.ConvertDbToDouble(DBNull.Value));
            Assert.Throws<InvalidCastException>(() => GMod.ConvertDbToDouble(1.5m));   // only a double unboxes

            Assert.Equal(1, GMod.ConvertToInt("True"));
            Assert.Equal(0, GMod.ConvertToInt("False"));
            Assert.Equal(0, GMod.ConvertToInt("1.5"));
            Assert.Equal(0, GMod.ConvertToInt((object)"3000000000"));                   // beyond int
            Assert.Equal(3000000000L, GMod.ConvertToLong((object)"3000000000"));
            Assert.Equal(1L, GMod.ConvertToLong("True"));
            Assert.Equal(-4, GMod.ConvertToInt((object)(-4)));

            Assert.Equal(0.1m, GMod.ConvertToDecimal("0.1"));
            Assert.Equal(0m, GMod.ConvertToDecimal("abc"));

            Assert.Null(GMod.ConvertToDateTime(DBNull.Value));
            Assert.Equal(new DateTime(2024, 2, 29), GMod.ConvertToDateTime(new DateTime(2024, 2, 29)));
            Assert.Equal("2024-02-29 13:05:00", GMod.ConvertToDateTimeString("2024-02-29 13:05"));
            Assert.Equal("", GMod.ConvertToDateTimeString("2023-02-29"));
            Assert.Equal("20240229", GMod.ConvertToDateTimeString("2024-02-29", "yyyyMMdd"));

            DateTime date = DateTime.MinValue;
            Assert.True(GMod.IsDate("2024-02-29", ref date));
            Assert.Equal(new DateTime(2024, 2, 29), date);
            Assert.False(GMod.IsDate("2023-02-29", ref date));
            Assert.Equal(new DateTime(2024, 2, 29), date);                              // left as it was
        }

        /// <summary>
        /// Rule: a total splits into whole boxes (then bowls) and pieces, fractions cut, and back again;
        /// a zero pack size keeps everything as pieces; negative totals split toward zero.
        /// </summary>
        [Fact]
        public void CalculateQtyToBox_splits_and_CalculateBoxToQty_joins()
        {
            GMod.CalculateQtyToBox(25.7, 12, out double box, out double piece);
            Assert.Equal((2.0, 1.0), (box, piece));
            GMod.CalculateQtyToBox(7.9, 0, out box, out piece);
            Assert.Equal((0.0, 7.0), (box, piece));
            GMod.CalculateQtyToBox(-25, 12, out box, out piece);
            Assert.Equal((-2.0, -1.0), (box, piece));

            GMod.CalculateQtyToBox(50, 12, 5, out box, out double bowl, out piece);
            Assert.Equal((4.0, 0.0, 2.0), (box, bowl, piece));
            GMod.CalculateQtyToBox(50, 0, 7, out box, out bowl, out piece);
            Assert.Equal((0.0, 7.0, 1.0), (box, bowl, piece));
            GMod.CalculateQtyToBox(50, 0, 0, out box, out bowl, out piece);
            Assert.Equal((0.0, 0.0, 50.0), (box, bowl, piece));

            GMod.CalculateBoxToQty(12, 2, 1, out double total);
            Assert.Equal(25, total);
            GMod.CalculateBoxToQty(12, 5, 4, 0, 2, out total);
            Assert.Equal(50, total);
        }

        /// <summary>
        /// Rule of ReCalculateBoxQty (box management on): zero quantity clears both fields, pack size under 1
        /// keeps all as pieces, pack 1 all as boxes, otherwise whole boxes and the rest (fraction kept);
        /// with box management off, or a negative row handle, the row is left alone.
        /// </summary>
        [Fact]
        public void ReCalculateBoxQty_splits_the_row_quantity_by_its_pack_size()
        {
            UseBoxAndBowl(true, false);
            DataTable table = new DataTable();
            table.Columns.Add("packqty", typeof(double));
            table.Columns.Add("qty", typeof(double));
            table.Columns.Add("box_qty", typeof(double));
            table.Columns.Add("piece_qty", typeof(double));
            table.Rows.Add(12, 25.5, -1, -1);
            table.Rows.Add(0, 7, -1, -1);
            table.Rows.Add(1, 7, -1, -1);
            table.Rows.Add(12, 0, -1, -1);
            for (int i = 0; i < table.Rows.Count; i++)
                GMod.ReCalculateBoxQty(table, i);

            Assert.Equal(new object[] { 2.0, 1.5 }, new[] { table.Rows[0]["box_qty"], table.Rows[0]["piece_qty"] });
            Assert.Equal(new object[] { 0.0, 7.0 }, new[] { table.Rows[1]["box_qty"], table.Rows[1]["piece_qty"] });
            Assert.Equal(new object[] { 7.0, 0.0 }, new[] { table.Rows[2]["box_qty"], table.Rows[2]["piece_qty"] });
            Assert.Equal(new object[] { 0.0, 0.0 }, new[] { table.Rows[3]["box_qty"], table.Rows[3]["piece_qty"] });

            table.Rows[0]["qty"] = 50;
            GMod.ReCalculateBoxQty(table, -1);
            UseBoxAndBowl(false, false);
            GMod.ReCalculateBoxQty(table, 0);
            Assert.Equal(2.0, table.Rows[0]["box_qty"]);
        }

        /// <summary>
        /// Rule of DivisionOrMod: 0 = whole boxes (toward zero), 1 = loose pieces (after bowls when bowls are
        /// managed), 2 = bowls inside the remainder; a zero pack size or an unknown type gives 0.
        /// </summary>
        [Fact]
        public void DivisionOrMod_gives_boxes_pieces_and_bowls()
        {
            UseBoxAndBowl(true, false);
            Assert.Equal(5, GMod.DivisionOrMod(57, 10, 0));
            Assert.Equal(-5, GMod.DivisionOrMod(-57, 10, 0));
            Assert.Equal(0, GMod.DivisionOrMod(57, 0, 0));
            Assert.Equal(7, GMod.DivisionOrMod(57, 10, 1));
            Assert.Equal(0, GMod.DivisionOrMod(57, 0, 1));
            Assert.Equal(1, GMod.DivisionOrMod(57, 10, 2, 4));
            Assert.Equal(14, GMod.DivisionOrMod(57, 0, 2, 4));
            Assert.Equal(0, GMod.DivisionOrMod(57, 10, 2, 0));
            Assert.Equal(0, GMod.DivisionOrMod(57, 10, 3, 4));

            UseBoxAndBowl(true, true);
            Assert.Equal(3, GMod.DivisionOrMod(57, 10, 1, 4));                     // 57 % 10 = 7, 7 % 4 = 3
            Assert.Equal(1, GMod.DivisionOrMod(57, 0, 1, 4));                      // bowls only: 57 % 4
            Assert.Equal(7, GMod.DivisionOrMod(57, 10, 1, 0));                     // boxes only: 57 % 10
        }

        /// <summary>
        /// Rules of the text helpers: NumberFormat (grouping, optional/fixed decimals, rounding, hidden zero),
        /// ToBase36 (0, digit roll-over, int.MaxValue, negative refused), KorPad (padding in code-page bytes,
        /// a cut Korean character blanked, not broken), CnvSQLData (quotes/backslashes doubled, cut at a NUL
        /// after the start) and SpecialCharChange (the nine characters a file name cannot hold).
        /// </summary>
        [Fact]
        public void Text_helpers_format_pad_and_escape()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal("1,234.5", GMod.NumberFormat(1234.5, 2));
            Assert.Equal("1,234.50", GMod.NumberFormat(1234.5, 2, true));
            Assert.Equal("-1,234.6", GMod.NumberFormat(-1234.56, 1));
            Assert.Equal("1,235", GMod.NumberFormat(1234.5, 0));
            Assert.Equal("0", GMod.NumberFormat(0, 2));
            Assert.Equal("", GMod.NumberFormat(0, 0, false, true));

            Assert.Equal("0", GMod.ToBase36(0));
            Assert.Equal("Z", GMod.ToBase36(35));
            Assert.Equal("10", GMod.ToBase36(36));
            Assert.Equal("1Z", GMod.ToBase36(71));
            Assert.Equal("ZIK0ZJ", GMod.ToBase36(int.MaxValue));
            Assert.Throws<IndexOutOfRangeException>(() => GMod.ToBase36(-1));

            Assert.Equal("   AB", GMod.KorPad("AB", 5, true));
            Assert.Equal("AB   ", GMod.KorPad("AB", 5, false));
            Assert.Equal("ABC", GMod.KorPad("ABCDEF", 3, false));
            Assert.Equal("    ", GMod.KorPad(null, 4, false));
            Assert.Equal("", GMod.KorPad("AB", 0, false));
            Assert.Equal(" 가나", GMod.KorPad("가나", 5, true));
            Assert.Equal("가나 ", GMod.KorPad("가나다", 5, false));
            Assert.Equal("A가", GMod.KorPad("A가나", 3, false));

            Assert.Equal(@"O''Brien \\ x", GMod.CnvSQLData(@"O'Brien \ x"));
            Assert.Equal("ab", GMod.CnvSQLData("ab\0c'd"));
            Assert.Equal("\0ab", GMod.CnvSQLData("\0ab"));

            Assert.Equal("a_b_c_d_e_f_g_h_i_j", GMod.SpecialCharChange("a\\b/c:d?e<f>g|h\"i*j", "_"));
            Assert.Equal("ab", GMod.SpecialCharChange("a:/b"));
            Assert.Equal("", GMod.SpecialCharChange(""));
        }

        /// <summary>Rule of MathUtil: round up / down at n decimals, away from / toward -infinity, no binary noise.</summary>
        [Fact]
        public void MathUtil_rounds_up_and_down_at_the_given_places()
        {
            Assert.Equal(1.24, MathUtil.RoundUp(1.231, 2));
            Assert.Equal(1.1, MathUtil.RoundUp(1.1, 1));
            Assert.Equal(-1.23, MathUtil.RoundUp(-1.239, 2));
            Assert.Equal(2, MathUtil.RoundUp(1.001, 0));
            Assert.Equal(1.23, MathUtil.RoundDown(1.239, 2));
            Assert.Equal(0.29, MathUtil.RoundDown(0.29, 2));
            Assert.Equal(-1.24, MathUtil.RoundDown(-1.231, 2));
        }

        /// <summary>
        /// Rule of modNetWork.GetServerDBPath: the network copy (drive + "\\DBS\dbMain.mdb") only when both
        /// network settings are set and the file is there; else the local copy under the program folder.
        /// GVar.ClientDBYn follows. (Paths are Windows paths; on Linux the "drive" is a folder prefix.)
        /// </summary>
        [Fact]
        public void GetServerDBPath_uses_the_network_copy_only_when_it_exists()
        {
            string local = AppDomain.CurrentDomain.BaseDirectory + @"DBS\dbMain.mdb";
            string drive = Path.Combine(Path.GetTempPath(), "tpack-drive-" + Guid.NewGuid().ToString("N"));
            string network = drive + @"\\DBS\dbMain.mdb";
            string oldPath = Settings.Default.DB_NetworkPath;
            string oldDrive = Settings.Default.DB_NetworkDrive;
            try
            {
                Settings.Default.DB_NetworkPath = "";
                Settings.Default.DB_NetworkDrive = drive;
                Assert.Equal(local, modNetWork.GetServerDBPath(out bool client));
                Assert.False(client);

                Settings.Default.DB_NetworkPath = @"\\server\share";
                Assert.Equal(local, modNetWork.GetServerDBPath(out client));
                Assert.False(client);

                File.WriteAllText(network, "");
                Assert.Equal(network, modNetWork.GetServerDBPath(out client));
                Assert.True(client);
                Assert.True(GVar.ClientDBYn);
            }
            finally
            {
                File.Delete(network);
                Settings.Default.DB_NetworkPath = oldPath;
                Settings.Default.DB_NetworkDrive = oldDrive;
                GVar.ClientDBYn = false;
            }
        }
    }
}
