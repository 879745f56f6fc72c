/*
 * Supplies storehouse lookups for combo boxes; its insert, update and delete overrides return true
 * without doing anything. GetFillComboBoxData writes a full SELECT listing non-hidden storehouses
 * as "[code] name", optionally limited to those linked to one office.
 */
using System.Data;
using MjLib;
using MjLib.DB;
using System.Windows;

using Garbenix.Properties;

namespace Garbenix.DbObject
{
    class StoreHousesTable : TableBase
    {
        private const string TABLE_NAME = "storehouses";
        private const string CODE_FIELD = "code";
        private const int CODE_MIN = 1;
        private const int CODE_MAX = 9999;
        
        public int Office_code = -1;

        public StoreHousesTable(Database _db)
            : base(_db, TABLE_NAME, CODE_FIELD, true)
        {
        }

        public override bool InsertRow(DataRow _dtRow, bool _isCheckedValidity = false)
        {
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


        public static Garbenix.Modules.FillComboBoxUtil.FillComboBoxData GetFillComboBoxData(int _officeCode, string _sOrder = "")
        {
            Garbenix.Modules.FillComboBoxUtil.FillComboBoxData fill = new Garbenix.Modules.FillComboBoxUtil.FillComboBoxData();

            fill.ValueField = CODE_FIELD;
            fill.DisplayField = "name";
            string sql = "SELECT s.code, CONCAT('[', s.code, '] ', s.name) as name FROM storehouses s";
            // Only a positive office code adds the join, so 0 or -1 lists every visible
            // storehouse; 5 keeps only storehouses with an office_x_storehouse row whose ocode is
            // 5.
            if (_officeCode > 0)
            {
                sql += string.Format(" INNER JOIN office_x_storehouse os ON (os.scode = s.code AND os.ocode = {0})", _officeCode);
            }

            sql += " WHERE s.hidden = 0";


            // A non-empty _sOrder replaces the default ORDER BY s.code and is inserted as written,
            // so it must be valid for this query, e.g. "s.name".
            if (_sOrder != "")
            {
                sql += " ORDER BY " + _sOrder;
            }
            else
            {
                sql += " ORDER BY s.code";
            }
            // FullSql carries the whole statement, so TableName, SqlSelect and SqlWhere are left
            // unset here.
            fill.FullSql = sql;


            return fill;
        }


    }
 }
