using System;
using System.Data;
using System.Linq;
using Garbenix.DbObject;
using Garbenix.Modules;
using MjLib.DB;
using Xunit;

namespace Garbenix.Tests
{
    /// <summary>The packing window's video record and the packing report's store list.</summary>
    public class PackingTests
    {
        /// <summary>
        /// Job: PackingWindow.ProcUpdateSale records the video of a packed invoice in sale_packing_file
        /// (structure query, GetNewRow, the three values, AcceptChanges, InsertRow).
        /// </summary>
        [Fact]
        public void ProcUpdateSale_records_the_video_file_of_the_invoice()
        {
            Database db = TestDb.Open();
            GVar.LoginUser = new LoginOffice { UserCode = 7 };
            string invoice = "TPACK-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string fileName = invoice + string.Format("_Recording_{0:yyyyMMddHHmmss}.mp4", DateTime.Now);
            SalePackingFileTable table = new SalePackingFileTable(GVar.Db);

            try
            {
                DataTable dtTemp = GVar.Db.GetDataTable("SELECT * FROM sale_packing_file AS a WHERE a.invc_no = '-1'", true, false);
                table.GetNewRow(dtTemp);
                dtTemp.Rows[0]["invc_no"] = invoice;
                dtTemp.Rows[0]["filename"] = fileName;
                dtTemp.Rows[0]["data_creator"] = GVar.LoginUser.UserCode;
                dtTemp.Rows[0].AcceptChanges();
                Assert.True(table.InsertRow(dtTemp.Rows[0], true));

                DataTable saved = db.GetDataTable("SELECT filename, ftpupload, data_creator, data_created FROM sale_packing_file WHERE invc_no = '" + invoice + "'");
                Assert.Single(saved.Rows);
                Assert.Equal(fileName, saved.Rows[0]["filename"].ToString());
                Assert.Equal(0, Convert.ToInt32(saved.Rows[0]["ftpupload"]));
                Assert.Equal(7, Convert.ToInt32(saved.Rows[0]["data_creator"]));
                Assert.NotEqual(DBNull.Value, saved.Rows[0]["data_created"]);
            }
            finally
            {
                db.ExecuteNonQuerySilent("DELETE FROM sale_packing_file WHERE invc_no = '" + invoice + "'");
            }
        }

        /// <summary>
        /// Job: PackingReprotUC fills its store combo from StoreHousesTable.GetFillComboBoxData(office, "").
        /// Rules: with an office only that office's stores, without one (0) every store; hidden stores never;
        /// ordered by code; the text is "[code] name". (FillComboBoxUtil.Fill runs this SQL into a WPF
        /// ComboBox, so the SQL is run here through GVar.Db as Fill does.)
        /// </summary>
        [Fact]
        public void Store_combo_lists_the_office_stores_or_all_visible_stores()
        {
            Database db = TestDb.Open();
            const string cleanup = "DELETE FROM office_x_storehouse WHERE ocode = 93 OR scode BETWEEN 9301 AND 9303;"
                + "DELETE FROM storehouses WHERE code BETWEEN 9301 AND 9303;";
            db.ExecuteNonQuerySilent(cleanup);
            try
            {
                db.ExecuteNonQuerySilent("INSERT INTO storehouses (code, name, hidden) VALUES (9303, '사무실창고', 0), (9301, '패킹창고', 0), (9302, '숨김창고', 1);"
                    + "INSERT INTO office_x_storehouse (ocode, scode) VALUES (93, 9301), (93, 9302);");

                FillComboBoxUtil.FillComboBoxData office = StoreHousesTable.GetFillComboBoxData(93, "");
                DataTable dt = GVar.Db.GetDataTable(office.GetSql());
                Assert.Single(dt.Rows);
                Assert.Equal("9301", dt.Rows[0][office.ValueField].ToString());
                Assert.Equal("[9301] 패킹창고", dt.Rows[0][office.DisplayField].ToString());

                FillComboBoxUtil.FillComboBoxData all = StoreHousesTable.GetFillComboBoxData(0, "");
                dt = GVar.Db.GetDataTable(all.GetSql());
                string codes = string.Join(",", dt.AsEnumerable().Select(r => r["code"].ToString()));
                Assert.Contains("9301,9303", codes);
                Assert.DoesNotContain("9302", codes);
            }
            finally
            {
                db.ExecuteNonQuerySilent(cleanup);
            }
        }
    }
}
