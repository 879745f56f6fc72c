// Stand-in for DevExpress.Xpf.Grid.GridControl (DevExpress WPF suite): holds the ItemsSource, the
// columns by FieldName and the view; rows are read by row handle (position on screen) or list index
// (position in the data source), and the selection is the shown WPF DataGrid's selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DevExpress.Xpf.Grid
{
    public class GridControl : ContentControl
    {
        private object m_itemsSource;
        private DataViewBase m_view;
        private MultiSelectMode m_selectionMode = MultiSelectMode.None;

        public GridControl()
        {
            IsTabStop = false;
            Columns = new GridColumnCollection();
            View = new TableView();
        }

        private CustomColumnDisplayTextEventHandler m_customColumnDisplayText;

        /// <summary>셀 표시 글자를 바꿀 때. 구독하면 열을 표시 글자로 다시 만든다.</summary>
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText
        {
            // Subscribing also makes every shown column read-only (see RebuildColumns), whereas in
            // DevExpress this event only changes the shown text.
            add { m_customColumnDisplayText += value; OnColumnsChanged(); }
            remove { m_customColumnDisplayText -= value; OnColumnsChanged(); }
        }
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        public event CopyingToClipboardEventHandler CopyingToClipboard;

        private GridColumnCollection m_columns;

        /// <summary>열 목록. XAML 은 기존 목록에 열을 더한다.</summary>
        public GridColumnCollection Columns
        {
            get { return m_columns; }
            set
            {
                if (m_columns != null)
                {
                    m_columns.CollectionChanged -= Columns_CollectionChanged;
                    foreach (GridColumn col in m_columns) col.Owner = null;
                }
                m_columns = value ?? new GridColumnCollection();
                m_columns.CollectionChanged += Columns_CollectionChanged;
                foreach (GridColumn col in m_columns) col.Owner = this;
                OnColumnsChanged();
            }
        }

        public DataViewBase View
        {
            get { return m_view; }
            set
            {
                if (m_view != null) m_view.Detach();
                m_view = value;
                Content = m_view;
                if (m_view != null) m_view.Attach(this);
            }
        }

        public object ItemsSource
        {
            get { return m_itemsSource; }
            set
            {
                m_itemsSource = value;
                if (m_view != null) m_view.SetItemsSource(value);
                ApplyGrouping();
            }
        }

        public MultiSelectMode SelectionMode
        {
            get { return m_selectionMode; }
            set
            {
                m_selectionMode = value;
                if (m_view != null) m_view.ApplySelectionMode();
            }
        }

        internal DataGrid Presenter
        {
            get { return m_view == null ? null : m_view.Presenter; }
        }

        // ---- 행 ----

        /// <summary>화면에 보이는 (묶음을 뺀) 자료 행 수.</summary>
        public int VisibleRowCount
        {
            get { return Presenter == null ? 0 : Presenter.Items.Count; }
        }

        public object GetRow(int _rowHandle)
        {
            if (Presenter == null || _rowHandle < 0 || _rowHandle >= Presenter.Items.Count) return null;
            return Presenter.Items[_rowHandle];
        }

        public int GetListIndexByRowHandle(int _rowHandle)
        {
            object row = GetRow(_rowHandle);
            return row == null ? -1 : GetListIndex(row);
        }

        public int GetRowHandleByListIndex(int _listIndex)
        {
            if (Presenter == null) return -1;
            for (int i = 0; i < Presenter.Items.Count; i++)
            {
                if (GetListIndex(Presenter.Items[i]) == _listIndex) return i;
            }
            return -1;
        }

        public object GetRowByListIndex(int _listIndex)
        {
            return GetRow(GetRowHandleByListIndex(_listIndex));
        }

        internal int GetRowHandle(object _row)
        {
            return (_row == null || Presenter == null) ? -1 : Presenter.Items.IndexOf(_row);
        }

        /// <summary>원본 목록에서의 위치. DataTable 이면 Rows 의 위치.</summary>
        private int GetListIndex(object _row)
        {
            DataRowView drv = _row as DataRowView;
            if (drv != null) return drv.Row.Table.Rows.IndexOf(drv.Row);
            IList list = m_itemsSource as IList;
            if (list == null && m_itemsSource is IListSource) list = ((IListSource)m_itemsSource).GetList();
            return list == null ? -1 : list.IndexOf(_row);
        }

        // ---- 셀 값 ----

        public object GetCellValue(int _rowHandle, GridColumn _column)
        {
            object row = GetRow(_rowHandle);
            if (row == null || _column == null) return null;
            return GetColumnValue(row, _column);
        }

        public object GetCellValue(int _rowHandle, string _fieldName)
        {
            GridColumn col = Columns.GetColumnByFieldName(_fieldName);
            if (col != null) return GetCellValue(_rowHandle, col);
            return GetFieldValue(GetRow(_rowHandle), _fieldName);
        }

        internal object GetColumnValue(object _row, GridColumn _column)
        {
            if (!_column.IsUnbound) return GetFieldValue(_row, _column.FieldName);
            GridColumnDataEventArgs e = new GridColumnDataEventArgs(this, _column, _row, true, null);
            if (CustomUnboundColumnData != null) CustomUnboundColumnData(this, e);
            return e.Value;
        }

        internal string GetDisplayText(object _row, GridColumn _column)
        {
            object value = GetColumnValue(_row, _column);
            string text;
            if (value == null || value == DBNull.Value) text = string.Empty;
            else if (!string.IsNullOrEmpty(_column.DisplayFormat)) text = string.Format(_column.DisplayFormat, value);
            else text = value.ToString();
            if (m_customColumnDisplayText != null)
            {
                CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(_column, _row, text);
                m_customColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        internal bool HasCustomDisplayText
        {
            get { return m_customColumnDisplayText != null; }
        }

        internal static object GetFieldValue(object _row, string _fieldName)
        {
            if (_row == null || string.IsNullOrEmpty(_fieldName)) return null;
            DataRowView drv = _row as DataRowView;
            if (drv != null)
            {
                return drv.Row.Table.Columns.Contains(_fieldName) ? drv[_fieldName] : null;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(_row)[_fieldName];
            return pd == null ? null : pd.GetValue(_row);
        }

        // ---- 선택 ----

        public IList SelectedItems
        {
            get { return Presenter == null ? new object[0] : (IList)Presenter.SelectedItems; }
        }

        /// <summary>
        /// Write-only in this stub; DevExpress GridControl.SelectedItem can also be read.
        /// </summary>
        public object SelectedItem
        {
            set { if (Presenter != null) Presenter.SelectedItem = value; }
        }

        public int[] GetSelectedRowHandles()
        {
            List<int> handles = new List<int>();
            foreach (object row in SelectedItems)
            {
                int handle = GetRowHandle(row);
                if (handle >= 0) handles.Add(handle);
            }
            handles.Sort();
            return handles.ToArray();
        }

        public void SelectItem(int _rowHandle)
        {
            object row = GetRow(_rowHandle);
            if (row == null) return;
            if (Presenter.SelectionMode == DataGridSelectionMode.Single) Presenter.SelectedItem = row;
            else if (!Presenter.SelectedItems.Contains(row)) Presenter.SelectedItems.Add(row);
        }

        public void UnselectItem(int _rowHandle)
        {
            object row = GetRow(_rowHandle);
            if (row == null) return;
            if (Presenter.SelectionMode == DataGridSelectionMode.Single)
            {
                if (Presenter.SelectedItem == row) Presenter.SelectedItem = null;
            }
            else Presenter.SelectedItems.Remove(row);
        }

        public void SelectAll()
        {
            if (Presenter != null && Presenter.SelectionMode != DataGridSelectionMode.Single) Presenter.SelectAll();
        }

        public void UnselectAll()
        {
            if (Presenter != null) Presenter.UnselectAll();
        }

        public ColumnBase CurrentColumn
        {
            get { return m_view == null ? null : m_view.CurrentGridColumn; }
            set { if (m_view != null) m_view.CurrentGridColumn = value as GridColumn; }
        }

        // ---- 묶음 ----

        public void ClearGrouping()
        {
            foreach (GridColumn col in Columns) col.GroupIndex = -1;
        }

        /// <summary>묶음은 늘 펼쳐서 보여주므로 할 일이 없다.</summary>
        public void ExpandAllGroups()
        {
        }

        internal void ApplyGrouping()
        {
            if (Presenter == null || m_itemsSource == null) return;
            List<GridColumn> groupCols = new List<GridColumn>();
            foreach (GridColumn col in Columns)
            {
                if (col.GroupIndex >= 0 && !string.IsNullOrEmpty(col.FieldName)) groupCols.Add(col);
            }
            groupCols.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            ICollectionView view = Presenter.Items;
            if (!view.CanGroup) return;
            if (view.GroupDescriptions.Count == 0 && groupCols.Count == 0) return;
            view.GroupDescriptions.Clear();
            foreach (GridColumn col in groupCols)
            {
                view.GroupDescriptions.Add(new PropertyGroupDescription(col.FieldName));
            }
        }

        // ---- 열 ----

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (GridColumn col in e.OldItems) col.Owner = null;
            if (e.NewItems != null) foreach (GridColumn col in e.NewItems) col.Owner = this;
            OnColumnsChanged();
        }

        internal void OnColumnsChanged()
        {
            if (m_view != null) m_view.RebuildColumns();
            ApplyGrouping();
        }

        // ---- 복사, 포커스 ----

        internal bool RaiseCopyingToClipboard()
        {
            if (CopyingToClipboard == null) return false;
            CopyingToClipboardEventArgs e = new CopyingToClipboardEventArgs();
            CopyingToClipboard(this, e);
            return e.Handled;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // 그리드 자체에 온 포커스는 안쪽 표로 넘긴다.
            if (e.NewFocus == this && Presenter != null) Presenter.Focus();
        }
    }
}
