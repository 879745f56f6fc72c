/*
 * Drives a lookup window backed by a DevExpress grid. It loads query results into m_dtTable and
 * binds them to the grid. After the window is shown, it decides whether to auto-select a row,
 * offer to add a new record, close, or stay open. It copies the chosen rows into SelectedDataTable
 * and closes the window with a true DialogResult. A RefreshSheetCommon overload must run first so
 * that m_dtTable exists with the key field as its primary key, and FormShownCommon stores the
 * parameters that DataSelectCommon later reads. After a record is saved, RefreshSheetRowCommon
 * pulls that single row back into the same table.
 */
using DevExpress.Xpf.Grid;
using Garbenix.DbObject;
using Garbenix.Properties;
using Garbenix.UserControls;
using MjLib;
using MjWpfControls;
using MjWpfForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 조회 창 Helper 클래스
    /// </summary>
    class FindWindowHelper
    {
        // #### 멤버 ####
        readonly FindSetupWindow m_FindSetupWindow;
        /// <summary>
        /// Supplies KeyField and KeyField2. KeyField becomes the table's primary key and identifies
        /// rows during selection.
        /// </summary>
        readonly TableBase m_dbObject;
        readonly IConfigManager m_cfgForm;
        readonly Window m_window;
        readonly MjDataGrid m_dataGrid;
        readonly string m_caption;
        /// <summary>
        /// Table alias written before "code" in the default WHERE and ORDER BY clauses; it defaults
        /// to "a".
        /// </summary>
        readonly string m_tblAlias;
        /// <summary>
        /// Assigned only by FormShownCommon, and DataSelectCommon reads it, so FormShownCommon must
        /// be called first.
        /// </summary>
        private FindWindowParamsBase m_parms;
        private DataTable m_dtStoreHouses;

        //다중단가리스트
        private static DataTable m_dtMutilPrice;

        /// <summary>
        /// Called on each freshly loaded DataTable, so the extra client-side columns exist before
        /// the table is bound or rows are imported into it.
        /// </summary>
        readonly AddLocalColumnsHandler m_addLocalColumnsHandler;

        public FindWindowHelper(Window _win,
            MjDataGrid _mjDataGrid,
            string _caption,
            TableBase _dbObject,
            FindSetupWindow _setupWindow,
            IConfigManager _config,
            string _tblAlias = "a",
            AddLocalColumnsHandler _addLocalColumnsHandler = null)
        {
            m_window = _win;
            m_dataGrid = _mjDataGrid;
            m_caption = _caption;
            m_dbObject = _dbObject;
            m_FindSetupWindow = _setupWindow;
            m_cfgForm = _config;
            m_tblAlias = _tblAlias;
            m_addLocalColumnsHandler = _addLocalColumnsHandler;
        }

        /// <summary>
        /// Holds copies of the picked rows with m_dtTable's schema; GetResultRowCommon returns its
        /// first row.
        /// </summary>
        public DataTable SelectedDataTable { get; set; }
        public string CallType { get; set; }
        /// <summary>
        /// Current grid source. Each RefreshSheetCommon overload disposes the old table and
        /// replaces it.
        /// </summary>
        public DataTable m_dtTable { get; set; }

        /// <summary>
        /// FormShown 이벤트 처리 공통 메서드
        /// </summary>
        public FindResult FormShownCommon(FindWindowParamsBase _parms, string _sErrorMessage = "")
        {
            // Chooses the next step from the row count. Exactly one row, together with a search
            // text or the customer-code filter, auto-selects. No rows shows a message and then
            // keeps the dialog, offers an add, or closes. Any other case shows the dialog.
            // Example: FindText "abc", zero rows, IsAllowAddNew set, user answers Yes gives
            // SHOW_ADDNEW.
            m_parms = _parms;
            // 단일 건 찾기일 경우 Shown 때 처리
            if (m_dtTable.Rows.Count == 1 && (!string.IsNullOrEmpty(_parms.FindText) || _parms.IsFilterCCode))
            {
                return FindResult.SELECTED;
            }
            else if (m_dtTable.Rows.Count == 0)
            {
                // With no search text, an empty result just means there is nothing to list. The
                // caller's message, or a default resource message, is shown and the dialog stays
                // open.
                if (string.IsNullOrEmpty(_parms.FindText))
                {
                    if (_sErrorMessage == "")
                        MessageBox.Show(Resources.Str03665);
                    else
                        MessageBox.Show(_sErrorMessage);

                    return FindResult.SHOW_DIALOG;
                }
                else
                {
                    // IsAllowAddNew is tested before IsAllowProdAddNew, so when both are set only
                    // the Yes/No add prompt appears.
                    if (_parms.IsAllowAddNew)
                    {
                        string sMsg = string.Format(Resources.Str03664 + "\n" + Resources.Str03700, _parms.FindText, m_caption);
                        if (MsgBox.ShowYesNo(sMsg, m_caption + " " + Resources.Str01260,false) == MessageBoxResult.Yes)
                        {
                            return FindResult.SHOW_ADDNEW;
                        }
                        else
                        {
                            return FindResult.CLOSE;
                        }
                    }
                    else if (_parms.IsAllowProdAddNew)
                    {
                        string sMsg = string.Format(Resources.Str03664 + "\n\n" + Resources.Str03701, _parms.FindText, m_caption);
                        // Three-way prompt: Yes adds a new record, No opens the product-add path,
                        // and any other answer closes the window.
                        MessageBoxResult result = MsgBox.ShowYesNoCancel(
                            sMsg, m_caption + " " + Resources.Str01260, 1);
                        if (result == MessageBoxResult.Yes)
                        {
                            return FindResult.SHOW_ADDNEW;
                        }
                        else if (result == MessageBoxResult.No)
                        {
                            return FindResult.SHOW_PRODADDNEW;
                        }
                        else
                        {
                            return FindResult.CLOSE;
                        }
                        
                    }
                    else
                    {
                        // Neither add option is allowed, so the not-found message is shown and the
                        // window closes.
                        string sMsg = string.Format(Resources.Str03664, _parms.FindText, m_caption);
                        MessageBox.Show(sMsg);
                        return FindResult.CLOSE;
                    }
                }
            }
            // Reached with more than one row, or with one row but no search text or filter; the
            // user then chooses.
            return FindResult.SHOW_DIALOG;
        }

        /// <summary>
        /// 데이터 선택 기능 공통 메서드
        /// </summary>
        /// <returns>찾기 조회 성공 여부</returns>
        public bool DataSelectCommon()
        {
            // The single-select path takes the focused row and the multi-select path takes every
            // selected row. Both rebuild SelectedDataTable by looking up matching rows of
            // m_dtTable through its primary key.
            if (!m_parms.IsAllowMultiSelect)
            {
                // 포커스 행 핸들이 잘못되어 있을 수 있으므로 체크한다. 
                int hitHandle = m_dataGrid.View.FocusedRowHandle;
                // A negative handle means no data row is focused, so selection stops with a
                // message and the window stays open.
                if (hitHandle < 0)
                {
                    MessageBox.Show(Resources.MSG_NOT_SELECT);
                    return false;
                }

                // Clone copies the columns and constraints but no rows, giving an empty table to
                // import into.
                SelectedDataTable = m_dtTable.Clone();
                string code = GetRowKey(hitHandle);
                if (code == null)
                {
                    MessageBox.Show(Resources.MSG_NOT_SELECT);
                    return false;
                }
                // Rows.Find depends on the primary key set during refresh. ImportRow copies the
                // found row's values into SelectedDataTable.
                SelectedDataTable.ImportRow(m_dtTable.Rows.Find(code));
            }
            else
            {
                if (m_dataGrid.SelectedItems.Count == 0)
                {
                    // DataGrid 에서 Multi 타입일 시 CheckBox를 체크해야만 SelectedItems 에 등록됨. 현재 포커스 되어 있는 로우가 선택 되어져 있지 않으므로 수동으로 체크되게 한다.
                    int hitHandle = m_dataGrid.View.FocusedRowHandle;
                    if (hitHandle < 0)
                    {
                        MessageBox.Show(Resources.MSG_NOT_SELECT);
                        return false;
                    }
                    m_dataGrid.SelectItem(m_dataGrid.View.FocusedRowHandle);
                }
                // Rows are imported in the order SelectedItems yields them.
                SelectedDataTable = m_dtTable.Clone();
                foreach (DataRowView rowView in m_dataGrid.SelectedItems)
                {
                    string code = rowView.Row[m_dbObject.KeyField].ToString();
                    if (code == null)
                    {
                        MessageBox.Show(Resources.MSG_NOT_SELECT);
                        return false;
                    }

                    SelectedDataTable.ImportRow(m_dtTable.Rows.Find(code));
                }
            }

            // DialogResult is set before Close so the caller of ShowDialog sees true and can read
            // SelectedDataTable.
            m_window.DialogResult = true;
            m_window.Close();

            return true;
        }

        /// <summary>
        /// 해당 행번호의 유니크 기본키 값을 간단하게 얻는 방법
        /// </summary>
        public string GetRowKey(int _rowHandle)
        {
            // Negative handles do not address a data row, so null is returned, which
            // DataSelectCommon treats as no selection.
            if (_rowHandle < 0)
                return null;
            DataRowView rowView = m_dataGrid.GetRow(_rowHandle) as DataRowView;
            // Reads the key column through the bound DataRowView and returns it as text, the form
            // that Rows.Find is later given.
            return rowView.Row[m_dbObject.KeyField].ToString();
        }

        /// <summary>
        /// Same as GetRowKey but reads KeyField2.
        /// </summary>
        public string GetRowKey2(int _rowHandle)
        {
            if (_rowHandle < 0)
                return null;
            DataRowView rowView = m_dataGrid.GetRow(_rowHandle) as DataRowView;
            return rowView.Row[m_dbObject.KeyField2].ToString();
        }

        /// <summary>
        /// DB 저장후 시트 행 갱신 공통 메서드
        /// </summary>
        public void RefreshSheetRowCommon(string _sqlSelect, string _code, SaveMode _savemode, string _columnname = "",bool _bAddProdctCol = false)
        {
            string sql;

            // Without a column name, the filter is on the alias's code column. Example: alias "a"
            // and code "15" give "<select> WHERE a.code = 15". _code is placed into the text as
            // is, without quotes.
            if (_columnname == string.Empty)
            {
                sql = string.Format("{0} WHERE {1}.code = {2}", _sqlSelect, m_tblAlias, _code);
            }
            else
            {
                sql = string.Format("{0} WHERE {1} = {2}", _sqlSelect, _columnname, _code);
            }
            DataTable dt = GVar.Db.GetDataTable(sql);
            // Nothing found leaves the grid and table unchanged.
            if (dt == null || dt.Rows.Count < 1)
            {
                return;
            }

            // Adds a qty column defaulting to 0, so the fetched row carries the same extra column
            // as a grid that has one.
            if (_bAddProdctCol)
            {  
                DataColumn col = new DataColumn("qty", typeof(double));
                col.DefaultValue = 0;
                dt.Columns.Add(col);
            }

            if (m_addLocalColumnsHandler != null)
            {
                m_addLocalColumnsHandler(dt);
            }

            // Only the first fetched row is used.
            DataRow row = dt.Rows[0];
            switch (_savemode)
            {
                case SaveMode.ADDNEW:
                case SaveMode.COPY:
                    // New and copied records are appended; when the appended row is the table's
                    // only row, it becomes the grid's selected item.
                    m_dtTable.ImportRow(row);

                    if (m_dtTable.Rows.Count == 1)
                    {
                        m_dataGrid.SelectedItem = m_dataGrid.GetRowByListIndex(m_dtTable.Rows.Count - 1);
                    }
                    break;
                case SaveMode.EDIT:
                    // Edited records replace the existing row's values through DataRowOverwrite.
                    // Other save modes change nothing.
                    GVar.Db.DataRowOverwrite(row, m_dtTable);
                    break;
            }
        }

        public void RefreshSheetCommon(string _sqlSelect, string _sqlWhere, string _findWord, SearchLimitBox _searchLimitBox,
           bool isFirstQuery = false, string _orderBy = "", bool _IsAllowProdAddNew = false, string _FindSetupAdd = "",
           string sOldCodeKey = "", List<string> sOldCodeList = null, bool bOnlyCheckItem = false, bool _isIgnoreSpace = false,bool _isNoAliasUse = false, bool _isSpaceCut = false)
        {
            // Builds the SQL in steps: the select text, then a WHERE clause (from the find-setup
            // condition plus _sqlWhere, or from the kept-code list in check-only mode), then ORDER
            // BY and an optional row limit. It then loads the table, binds it, and re-checks
            // previously checked codes.
            string sql;
            string sCodeWhere = string.Empty;
            string sOldCodes = string.Empty;
            // Joins the kept codes with commas for an IN list; for example, "3" and "7" give
            // "3,7".
            if (sOldCodeList != null)
            {
                foreach (string sTempCode in sOldCodeList)
                {
                    if (sOldCodes != string.Empty)
                    {
                        sOldCodes += ",";
                    }
                    sOldCodes += sTempCode;
                }
            }
            // 기본 select query
            sql = _sqlSelect;

            // sqlWhere이 있으면 SELECT 절 뒤에 붙인다.
            if (_IsAllowProdAddNew == false)
            {
                // 검색어를 SQL WHERE절에 붙일 때
                if (_findWord != string.Empty && m_FindSetupWindow.SelCount() > 0)
                {
                    // Every fragment begins with " AND" and the leading one is cut later. The
                    // find-setup condition is added only when there is a search word, at least one
                    // setup field is chosen, and product-add mode is off.
                    sCodeWhere = sCodeWhere + " AND (" + m_FindSetupWindow.GetSQL(_findWord, _isIgnoreSpace, _isSpaceCut);

                    if (_FindSetupAdd != string.Empty)
                    {
                        sCodeWhere += _FindSetupAdd;
                    }

                    sCodeWhere += ")";
                }
            }


            // _sqlWhere must be empty or begin with " AND": when the find condition is absent, its
            // first four characters are the ones removed below.
            sCodeWhere += _sqlWhere;

            // Check-only mode ignores the search and _sqlWhere and filters on the kept codes
            // alone; with an empty list, it filters on a key of -1 instead.
            if (bOnlyCheckItem)
            {
                if (sOldCodes != "")
                {
                    sql += string.Format(" WHERE {0} in ({1})", sOldCodeKey, sOldCodes);
                }
                else
                {
                    sql += string.Format(" WHERE {0} = -1", sOldCodeKey);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(sCodeWhere))
                {
                    // Example: " AND (cond1) AND cond2" becomes " WHERE (cond1) AND cond2".
                    sql = sql + " WHERE" + sCodeWhere.Substring(4); // 최초의 AND를 삭제해주기 위해 4자 뒤에서부터 시작
                }
            }


           
            // The default order is the alias's code column, or the first select column when no
            // alias is used.
            if (_orderBy == string.Empty)
            {
                if (_isNoAliasUse)
                {
                    sql += " ORDER BY 1";
                }
                else
                {
                    sql = sql + " ORDER BY " + m_tblAlias + ".code";
                }
            }
            else
            {
                sql = sql + " ORDER BY " + _orderBy;
            }


            // 건수 조회 제한 체크
            if (_searchLimitBox != null && _searchLimitBox.IsChecked)
            {
                // The limit wraps the finished statement, including its ORDER BY.
                sql = GVar.Db.MakeSqlLimit(sql, _searchLimitBox.GetIntValue());
            }

            // 조회 및 그리드 연결
            if (m_dtTable != null) m_dtTable.Dispose();
            // Local columns and the primary key are added before binding; Rows.Find in the
            // selection methods depends on that key.
            m_dtTable = GVar.Db.GetDataTable(sql);
            if (m_addLocalColumnsHandler != null)
            {
                m_addLocalColumnsHandler(m_dtTable);
            }

            GVar.Db.CreateTablePrimaryKey(m_dtTable, m_dbObject.KeyField);
            m_dataGrid.ItemsSource = m_dtTable;
            // Re-checks rows whose "code" column matches a kept code. Each matched code is removed
            // from the caller's list, and the inner loop breaks at once because that list was just
            // changed during its enumeration.
            if (sOldCodes != string.Empty)
            {
                for (int r = 0; r < m_dtTable.Rows.Count; r++)
                {
                    // 기존에 체크된값이있을시 체크
                    foreach (string sTempOldCode in sOldCodeList)
                    {
                        if (m_dtTable.Rows[r]["code"].ToString().Equals(sTempOldCode))
                        {
                            // The table row index r is passed as the grid row handle.
                            m_dataGrid.SelectItem(r);
                            sOldCodeList.Remove(sTempOldCode);
                            break;
                        }
                    }
                }
            }
            // An empty result shows a short floating message, except on the first query; otherwise
            // focus moves to the grid.
            if (m_dtTable.Rows.Count == 0)
            {
                if (isFirstQuery == false)
                {
                    FloatMsg.Show(Resources.MSG_FIND_FAIL, false, 1000);
                }
            }
            else
            {
                m_dataGrid.View.Focus();
            }
            
        }
        public void RefreshSheetCommon_Prod(string _sqlSelect, string _sqlWhere, string _findWord, SearchLimitBox _searchLimitBox,
           bool isFirstQuery = false, string _orderBy = "", bool _IsAllowProdAddNew = false, string _FindSetupAdd = "",
           string sOldCodeKey = "", List<string> sOldCodeList = null, bool bOnlyCheckItem = false, bool _isIgnoreSpace = false, bool _isNoAliasUse = false, bool _isSpaceCut = false)
        {
           
        }
        /// <summary>
        /// UI 스레드가 아닌 쓰레드에서 호출해서는 안됨.
        /// </summary>
        public void RefreshSheetCommon(string _sql, bool isFirstQuery = false)
        {
            // 조회 및 그리드 연결
            if (m_dtTable != null) m_dtTable.Dispose();

            // Runs _sql exactly as given, with no WHERE, ORDER BY or limit added; the remaining
            // steps match the other overload.
            m_dtTable = GVar.Db.GetDataTable(_sql);
            if (m_addLocalColumnsHandler != null)
            {
                m_addLocalColumnsHandler(m_dtTable);
            }
            GVar.Db.CreateTablePrimaryKey(m_dtTable, m_dbObject.KeyField);
            m_dataGrid.ItemsSource = m_dtTable;

            #region 조회 결과가 없으면 간이메세지 출력
            if (m_dtTable.Rows.Count == 0)
            {
                if (isFirstQuery == false)
                {
                    FloatMsg.Show(Resources.MSG_FIND_FAIL, false, 1000);
                }
            }
            else
            {
                m_dataGrid.View.Focus();
            }
            #endregion
        }

        public void RefreshSheetCommon(DataTable _dtTable, bool isFirstQuery = false)
        {
            // 조회 및 그리드 연결
            if (m_dtTable != null) m_dtTable.Dispose();
            // Works on a copy, so the caller's table is neither altered by the local columns nor
            // disposed at the next refresh.
            m_dtTable = _dtTable.Copy();
            if (m_addLocalColumnsHandler != null)
            {
                m_addLocalColumnsHandler(m_dtTable);
            }
            GVar.Db.CreateTablePrimaryKey(m_dtTable, m_dbObject.KeyField);
            m_dataGrid.ItemsSource = m_dtTable;

            #region 조회 결과가 없으면 간이메세지 출력
            if (m_dtTable.Rows.Count == 0)
            {
                if (isFirstQuery == false)
                {
                    FloatMsg.Show(Resources.MSG_FIND_FAIL, false, 1000);
                }
            }
            else
            {
                m_dataGrid.View.Focus();
            }
            #endregion
        }

        public DataRow GetResultRowCommon()
        {
            // Returns the first selected row, or null when nothing was selected; in multi-select
            // only that first row comes back.
            if (SelectedDataTable != null && SelectedDataTable.Rows.Count > 0)
            {
                return SelectedDataTable.Rows[0];
            }
            else
            {
                return null;
            }
        }


        public void InitMultiSelectGrid()
        {
            // Multiple-row mode with a check-box column; DataSelectCommon's multi path reads the
            // checked rows through SelectedItems.
            m_dataGrid.SelectionMode = MultiSelectMode.MultipleRow;

            // DataGrid 에서 Multi 타입일 시 CheckBox들이 따로 만들어지지 않으므로 수동으로 따로 만들어서 출력해준다. 
            ((TableView)m_dataGrid.View).ShowCheckBoxSelectorColumn = true;

        }

        public void InitOneSelectGrid()
        {
            // Single-select mode with the check-box column hidden.
            m_dataGrid.SelectionMode = MultiSelectMode.None;
            ((TableView)m_dataGrid.View).RetainSelectionOnClickOutsideCheckBoxSelector = true;
            ((TableView)m_dataGrid.View).ShowCheckBoxSelectorColumn = false;
        }

        /// <summary>
        /// 창고정보
        /// </summary>
        private void InitStoreHouses()
        {
            string sql;
            sql = "";
            // Lists the storehouses linked to the logged-in user's office, ordered by code.
            sql = "SELECT b.code, b.name";
            sql += " FROM office_x_storehouse AS a";
            sql += " INNER JOIN storehouses AS b ON a.scode = b.code";
            sql += " WHERE";
            sql += " a.ocode = " + GVar.LoginUser.OfficeCode.ToString();
            sql += " ORDER BY b.code";
            m_dtStoreHouses = GVar.Db.GetDataTable(sql);
        }

        /// <summary>
        /// 다중단가리스트
        /// </summary>
        /// <param name="_BizMode"></param>
        private static void InitMutilPrice(int _BizMode)
        {
            // Loads price levels for the logged-in office. The inner query groups multi_price rows
            // per level with their optional name, and the outer query keeps levels whose viewyn is
            // 1, ordered by seq. A blank name is shown as a fixed label followed by the seq.
            string sql;
            sql = "";
            sql += "SELECT a.seq,";
            sql += " CASE a.pricename WHEN '' THEN CONCAT('다중단가', CAST(a.seq AS CHAR)) ELSE a.pricename END AS pricename";
            sql += " FROM";
            sql += " (SELECT a.ocode, a.biztype, IFNULL(b.pricename, '') AS pricename, a.seq, IFNULL(b.viewyn, 0) AS viewyn";
            sql += " FROM multi_price AS a";
            sql += " LEFT JOIN multi_price_name AS b ON a.biztype = b.biztype AND a.seq = b.seq";
            sql += " WHERE";
            sql += " a.ocode = " + GVar.LoginUser.OfficeCode.ToString();
            // Maker mode reads biztype 1; other modes use their own numeric value.
            if (_BizMode == (int)BizMode.MAKER)
            {
                sql += " AND a.biztype = 1";
            }
            else
            {
                sql += " AND a.biztype = " + _BizMode.ToString();
            }
            sql += " GROUP BY a.ocode, a.biztype, IFNULL(b.pricename, ''), a.seq, IFNULL(b.viewyn, 1)) AS a";
            sql += " WHERE";
            sql += " a.viewyn = 1";
            sql += " ORDER BY a.seq ASC";
            m_dtMutilPrice = GVar.Db.GetDataTable(sql);
        }

        /// <summary>
        /// A separate type from FindWindowParamsBase.FindResult even though the members match, so
        /// values move between the two only by cast.
        /// </summary>
        public enum FindResult
        {
            NONE, CLOSE, SELECTED, SHOW_DIALOG, SHOW_ADDNEW, SHOW_PRODADDNEW
        }
    }
}
