/*
 * Fills a WPF ComboBox from a database query. FillComboBoxData either supplies a complete SQL
 * statement or the parts of a SELECT for a value column and a display column. Fill copies the
 * result into a local two-column DataTable, optionally headed by a "전체" row with a null value. It
 * then binds that table's default view and selects the row whose value text matches the requested
 * integer.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Controls;

namespace Garbenix.Modules
{
    /// <summary>
    /// 콤보박스를 DB 조회 결과로 채운다.
    /// </summary>
    public static class FillComboBoxUtil
    {
        /// <summary>
        /// 맨 위(인덱스 0)에 넣을 항목
        /// </summary>
        public enum TopItemType
        {
            NONE,   // 없음
            ALL     // 전체
        }

        /// <summary>
        /// 채울 데이터 정의. FullSql이 있으면 그대로 쓰고, 없으면 TableName 등으로 만든다.
        /// </summary>
        public class FillComboBoxData
        {
            public string ValueField { get; set; }
            public string DisplayField { get; set; }
            public string FullSql { get; set; }
            public string TableName { get; set; }
            public string SqlSelect { get; set; }
            public string SqlWhere { get; set; }
            public string SqlOrderBy { get; set; }

            internal string GetSql()
            {
                if (!string.IsNullOrEmpty(FullSql)) return FullSql;

                StringBuilder sb = new StringBuilder();
                // For example, ValueField "code", DisplayField "name" and TableName "t" with no
                // SqlSelect give "SELECT code, name FROM t". SqlSelect replaces only the display
                // expression, and the result must still contain a DisplayField column for Fill to
                // read.
                sb.AppendFormat("SELECT {0}, {1} FROM {2}", ValueField,
                    string.IsNullOrEmpty(SqlSelect) ? DisplayField : SqlSelect, TableName);
                if (!string.IsNullOrWhiteSpace(SqlWhere)) sb.Append(" WHERE " + SqlWhere);
                if (!string.IsNullOrWhiteSpace(SqlOrderBy)) sb.Append(" ORDER BY " + SqlOrderBy);
                return sb.ToString();
            }
        }

        private const string ALL_TEXT = "전체";

        /// <summary>
        /// 조회 결과로 콤보를 채우고 _selectedValue 항목을 선택한다 (없으면 첫 항목).
        /// TopItemType.ALL이면 인덱스 0에 "전체"(값 없음)를 넣는다.
        /// </summary>
        public static void Fill(ComboBox _cmb, FillComboBoxData _data, TopItemType _topItem, int _selectedValue)
        {
            DataTable list = new DataTable();
            // The value column is typed object so it can hold DBNull for the "전체" row and any key
            // type from the query.
            list.Columns.Add(_data.ValueField, typeof(object));
            list.Columns.Add(_data.DisplayField, typeof(string));

            if (_topItem == TopItemType.ALL)
                list.Rows.Add(DBNull.Value, ALL_TEXT);

            DataTable dt = GVar.Db.GetDataTable(_data.GetSql());
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                    list.Rows.Add(row[_data.ValueField], Convert.ToString(row[_data.DisplayField]));
            }

            _cmb.ItemsSource = null;
            _cmb.DisplayMemberPath = _data.DisplayField;
            _cmb.SelectedValuePath = _data.ValueField;
            _cmb.ItemsSource = list.DefaultView;

            // The default selection is row 0 (the "전체" row when it is added), or -1 when the list
            // is empty. Values are compared as text: _selectedValue 3 matches a value of 3 or "3",
            // and the null "전체" row never matches.
            int selIndex = list.Rows.Count > 0 ? 0 : -1;
            string sSelected = _selectedValue.ToString();
            for (int i = 0; i < list.Rows.Count; i++)
            {
                if (list.Rows[i][0] != DBNull.Value && Convert.ToString(list.Rows[i][0]) == sSelected)
                {
                    selIndex = i;
                    break;
                }
            }
            _cmb.SelectedIndex = selIndex;
        }
    }
}
