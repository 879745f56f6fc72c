/*
 * Records which file belongs to a sale invoice. InsertRow stores the invoice number, file name,
 * creation time and creator as one row. UpdateRow and DeleteRow report success without touching
 * the database.
 */
using System.Data;
using System.Text;
using System.Windows;
using MjLib;
using MjLib.DB;

using Garbenix.Properties;
using Garbenix.Modules;

namespace Garbenix.DbObject
{
    class SalePackingFileTable : TableBase
    {
        public const string TABLE_NAME = "sale_packing_file";
        public const string CODE_FIELD = "invc_no";
        public SalePackingFileTable(Database _db)
            : base(_db, TABLE_NAME, CODE_FIELD, true) {}


        /// <summary>
        /// _isCheckedValidity is not read and no validation runs; success means the insert affected
        /// at least one row.
        /// </summary>
        public override bool InsertRow(DataRow _dtRow, bool _isCheckedValidity = false)
        {
            string sql = string.Empty;

            StringBuilder sb = new StringBuilder();

            sql = "INSERT INTO " + TABLE_NAME + " (invc_no, filename, data_created, data_creator) VALUES (";

            // invc_no goes through the A helper, the one the other tables use for text fields,
            // rather than the N helper used for their numeric keys.
            m_db.InsertAppendA(sb, _dtRow[CODE_FIELD]);
            m_db.InsertAppendA(sb, _dtRow["filename"]);
            m_db.InsertAppendN(sb, "NOW()");
            m_db.InsertAppendN(sb, _dtRow["data_creator"]);
            sb.Append(")"); sql += sb.ToString();

            if (!(m_db.ExecuteNonQuery(sql) > 0)) return false;


            return true;
        }

        public override bool UpdateRow(DataRow _dtRow, bool _isCheckedValidity = false)
        {
            return true;
        }

        public override bool DeleteRow(string _code, bool _isCheckedValidity = false)
        {
            return true;
        }
    }
}
