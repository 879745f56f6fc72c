// Stand-in for the DevExpress.Xpf.Grid views (DevExpress WPF suite): the view shows the grid's rows in
// a plain WPF DataGrid, keeps the focused row and column, opens the cell editor and raises the row
// double-click, cell-changed and editor-shown events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Utils.Localization;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataViewBase : ContentControl
    {
        private readonly DataGrid m_grid;
        private readonly Dictionary<DataGridColumn, GridColumn> m_columnMap = new Dictionary<DataGridColumn, GridColumn>();
        private TextBox m_activeEditor;
        private object m_editOldValue;

        protected DataViewBase()
        {
            IsTabStop = false;
            m_grid = new DataGrid()
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                SelectionUnit = DataGridSelectionUnit.FullRow,
                SelectionMode = DataGridSelectionMode.Single,
                HeadersVisibility = DataGridHeadersVisibility.Column
            };
            m_grid.GroupStyle.Add(CreateGroupStyle());
            m_grid.MouseDoubleClick += Grid_MouseDoubleClick;
            m_grid.PreparingCellForEdit += Grid_PreparingCellForEdit;
            m_grid.CellEditEnding += Grid_CellEditEnding;
            CommandManager.AddPreviewExecutedHandler(m_grid, Grid_PreviewExecuted);
            Content = m_grid;
        }

        internal DataGrid Presenter
        {
            get { return m_grid; }
        }

        public GridControl DataControl { get; private set; }

        /// <summary>열 머리글 메뉴 사용 여부. 이 표에는 머리글 메뉴가 없으므로 보관만 한다.</summary>
        public bool IsColumnMenuEnabled { get; set; } = true;

        /// <summary>포커스된 행의 row handle (없으면 -1).</summary>
        public int FocusedRowHandle
        {
            get
            {
                object row = m_grid.CurrentItem ?? m_grid.SelectedItem;
                return DataControl == null ? -1 : DataControl.GetRowHandle(row);
            }
            set
            {
                if (DataControl == null) return;
                object row = DataControl.GetRow(value);
                if (row == null) return;
                DataGridColumn col = m_grid.CurrentColumn ?? FirstVisibleColumn(false);
                if (col != null) m_grid.CurrentCell = new DataGridCellInfo(row, col);
                if (m_grid.SelectionMode == DataGridSelectionMode.Single) m_grid.SelectedItem = row;
                m_grid.ScrollIntoView(row);
            }
        }

        /// <summary>열려 있는 셀 편집기 (없으면 null).</summary>
        public TextBox ActiveEditor
        {
            // This stub's editor is the WPF DataGrid's own TextBox, unlike DevExpress, whose
            // ActiveEditor is a BaseEdit. It is null before any cell edit starts and again once
            // the edit ends.
            get { return m_activeEditor; }
        }

        /// <summary>포커스된 셀의 편집기를 연다.</summary>
        public void ShowEditor()
        {
            if (DataControl == null || DataControl.VisibleRowCount == 0) return;
            if (!m_grid.CurrentCell.IsValid)
            {
                object row = m_grid.CurrentItem ?? m_grid.SelectedItem ?? DataControl.GetRow(0);
                DataGridColumn col = FirstVisibleColumn(true);
                if (col == null) return;
                m_grid.CurrentCell = new DataGridCellInfo(row, col);
            }
            m_grid.Focus();
            m_grid.BeginEdit();
        }

        internal GridColumn CurrentGridColumn
        {
            get
            {
                GridColumn col;
                return (m_grid.CurrentColumn != null && m_columnMap.TryGetValue(m_grid.CurrentColumn, out col)) ? col : null;
            }
            set
            {
                foreach (KeyValuePair<DataGridColumn, GridColumn> pair in m_columnMap)
                {
                    if (pair.Value == value)
                    {
                        object row = m_grid.CurrentItem ?? m_grid.SelectedItem;
                        if (row != null) m_grid.CurrentCell = new DataGridCellInfo(row, pair.Key);
                        else m_grid.CurrentColumn = pair.Key;
                        return;
                    }
                }
            }
        }

        internal void Attach(GridControl _grid)
        {
            DataControl = _grid;
            ApplySelectionMode();
            SetItemsSource(_grid.ItemsSource);
            RebuildColumns();
        }

        internal void Detach()
        {
            DataControl = null;
            m_grid.ItemsSource = null;
        }

        /// <summary>DataTable 같은 IListSource 는 그 목록(DataView)을 보여준다.</summary>
        internal void SetItemsSource(object _source)
        {
            m_activeEditor = null;
            IListSource listSource = _source as IListSource;
            m_grid.ItemsSource = listSource != null ? listSource.GetList() : _source as IEnumerable;
        }

        internal void ApplySelectionMode()
        {
            if (DataControl == null) return;
            // Every mode other than None becomes full-row Extended selection here, so
            // MultiSelectMode.Cell still selects whole rows rather than single cells as it does in
            // DevExpress.
            m_grid.SelectionMode = (DataControl.SelectionMode == MultiSelectMode.None)
                ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
        }

        /// <summary>GridControl.Columns 에서 화면의 열들을 다시 만든다.</summary>
        internal virtual void RebuildColumns()
        {
            // 사용자가 바꾼 너비는 열에 옮겨 두고 다시 만든다.
            foreach (KeyValuePair<DataGridColumn, GridColumn> pair in m_columnMap)
            {
                if (pair.Key.Width.IsAbsolute && pair.Key.ActualWidth > 0) pair.Value.KeepShownWidth(pair.Key.ActualWidth);
            }
            m_grid.Columns.Clear();
            m_columnMap.Clear();
            if (DataControl == null) return;
            AddLeadingColumns(m_grid.Columns);
            foreach (GridColumn col in DataControl.Columns)
            {
                if (!col.Visible) continue;
                DataGridTextColumn dgCol = new DataGridTextColumn();
                dgCol.Header = col.Header ?? col.FieldName;
                if (!double.IsNaN(col.Width)) dgCol.Width = new DataGridLength(col.Width);
                // Once any CustomColumnDisplayText handler is attached, every shown column is
                // built read-only here. Unbound columns can then never be edited or sorted,
                // whereas DevExpress keeps such columns editable and sortable.
                if (col.IsUnbound || DataControl.HasCustomDisplayText)
                {
                    // 표시 문자열을 그리드가 만든다 (읽기 전용).
                    dgCol.Binding = new Binding() { Mode = BindingMode.OneWay, Converter = new DisplayTextConverter(DataControl, col) };
                    dgCol.IsReadOnly = true;
                    if (col.IsUnbound) dgCol.CanUserSort = false;
                    else dgCol.SortMemberPath = col.FieldName;
                }
                else
                {
                    Binding binding = new Binding(col.FieldName);
                    if (!string.IsNullOrEmpty(col.DisplayFormat)) binding.StringFormat = col.DisplayFormat;
                    dgCol.Binding = binding;
                    dgCol.IsReadOnly = !col.AllowEditing;
                }
                m_grid.Columns.Add(dgCol);
                m_columnMap[dgCol] = col;
            }
        }

        /// <summary>열이 지금 화면에 보이는 DataGrid 열 (없으면 null).</summary>
        internal DataGridColumn GetShownColumn(GridColumn _column)
        {
            foreach (KeyValuePair<DataGridColumn, GridColumn> pair in m_columnMap)
            {
                if (pair.Value == _column) return pair.Key;
            }
            return null;
        }

        internal virtual void AddLeadingColumns(IList<DataGridColumn> _columns)
        {
        }

        private DataGridColumn FirstVisibleColumn(bool _editableOnly)
        {
            foreach (DataGridColumn col in m_grid.Columns)
            {
                if (col.Visibility == Visibility.Visible && m_columnMap.ContainsKey(col) && (!_editableOnly || !col.IsReadOnly)) return col;
            }
            return null;
        }

        private static GroupStyle CreateGroupStyle()
        {
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            text.SetValue(TextBlock.MarginProperty, new Thickness(4, 2, 4, 2));
            text.SetBinding(TextBlock.TextProperty, new Binding() { Converter = new GroupHeaderConverter() });
            return new GroupStyle() { HeaderTemplate = new DataTemplate() { VisualTree = text } };
        }

        // ---- DataGrid 이벤트 ----

        private void Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = ItemsControl.ContainerFromElement(m_grid, e.OriginalSource as DependencyObject) as DataGridRow;
            if (row == null || DataControl == null) return;
            OnRowDoubleClick(e);
        }

        internal virtual void OnRowDoubleClick(MouseButtonEventArgs _e)
        {
        }

        private void Grid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            GridColumn col;
            if (DataControl == null || !m_columnMap.TryGetValue(e.Column, out col)) return;
            m_activeEditor = e.EditingElement as TextBox;
            object row = e.Row.Item;
            m_editOldValue = DataControl.GetColumnValue(row, col);
            OnShownEditor(new EditorEventArgs(row, m_activeEditor));
        }

        internal virtual void OnShownEditor(EditorEventArgs _e)
        {
        }

        private void Grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            m_activeEditor = null;
            GridColumn col;
            if (e.EditAction != DataGridEditAction.Commit || DataControl == null || !m_columnMap.TryGetValue(e.Column, out col)) return;
            object row = e.Row.Item;
            object oldValue = m_editOldValue;
            // 편집 값은 이 이벤트 뒤에 원본에 쓰이므로, 쓴 뒤에 값을 읽어 알린다.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (DataControl == null) return;
                object value = DataControl.GetColumnValue(row, col);
                if (object.Equals(value, oldValue)) return;
                // In this stub the event fires later, at background dispatcher priority after the
                // edit has ended, not while the value is being posted as in DevExpress. It is also
                // skipped when the value read back equals the old one.
                OnCellValueChanged(new CellValueChangedEventArgs(DataControl.GetRowHandle(row), row, col, value, oldValue));
            }), DispatcherPriority.Background);
        }

        internal virtual void OnCellValueChanged(CellValueChangedEventArgs _e)
        {
        }

        private void Grid_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Copy && DataControl != null && DataControl.RaiseCopyingToClipboard())
            {
                e.Handled = true;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this) m_grid.Focus();
        }

        /// <summary>열 너비를 내용에 맞춘다.</summary>
        protected void FitColumns()
        {
            foreach (DataGridColumn col in m_grid.Columns)
            {
                col.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
            }
            m_grid.UpdateLayout();
        }

        private class DisplayTextConverter : IValueConverter
        {
            private readonly GridControl m_owner;
            private readonly GridColumn m_column;

            public DisplayTextConverter(GridControl _owner, GridColumn _column)
            {
                m_owner = _owner;
                m_column = _column;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value == null ? string.Empty : m_owner.GetDisplayText(value, m_column);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }

        private class GroupHeaderConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                CollectionViewGroup group = value as CollectionViewGroup;
                if (group == null) return string.Empty;
                string format = XtraLocalizer<GridControlStringId>.GetString(GridControlStringId.GroupRowHeaderFormat, "{0} ({1})");
                return string.Format(format, group.Name, group.ItemCount);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return Binding.DoNothing;
            }
        }
    }

    public class TableView : DataViewBase
    {
        private bool m_showCheckBoxSelectorColumn;

        public event RowDoubleClickEventHandler RowDoubleClick;
        public event CellValueChangedEventHandler CellValueChanged;
        public event EditorEventHandler ShownEditor;

        public GridColumn FocusedColumn
        {
            // Read-only in this stub, unlike DevExpress, where FocusedColumn can also be set. Here
            // the focused column is set through GridControl.CurrentColumn.
            get { return CurrentGridColumn; }
        }

        /// <summary>행마다 선택 체크 상자 열을 보여줄지.</summary>
        public bool ShowCheckBoxSelectorColumn
        {
            get { return m_showCheckBoxSelectorColumn; }
            set
            {
                m_showCheckBoxSelectorColumn = value;
                RebuildColumns();
            }
        }

        /// <summary>체크 상자 밖을 눌러도 선택을 유지할지. WPF DataGrid 의 선택 동작을 따르므로 보관만 한다.</summary>
        public bool RetainSelectionOnClickOutsideCheckBoxSelector { get; set; }

        public void BestFitColumns()
        {
            FitColumns();
        }

        internal override void AddLeadingColumns(IList<DataGridColumn> _columns)
        {
            if (!m_showCheckBoxSelectorColumn) return;
            // 체크 상자가 행의 선택 상태(DataGridRow.IsSelected)를 보이고 바꾼다.
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            check.SetValue(UIElement.FocusableProperty, false);
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1),
                Mode = BindingMode.TwoWay
            });
            _columns.Add(new DataGridTemplateColumn()
            {
                CellTemplate = new DataTemplate() { VisualTree = check },
                IsReadOnly = true,
                CanUserResize = false,
                CanUserSort = false
            });
        }

        internal override void OnRowDoubleClick(MouseButtonEventArgs _e)
        {
            // The arguments carry only the pressed mouse button. DevExpress also gives hit
            // information for the clicked row, which handlers often read to find the row handle.
            if (RowDoubleClick != null) RowDoubleClick(this, new RowDoubleClickEventArgs(_e.ChangedButton));
        }

        internal override void OnShownEditor(EditorEventArgs _e)
        {
            if (ShownEditor != null) ShownEditor(this, _e);
        }

        internal override void OnCellValueChanged(CellValueChangedEventArgs _e)
        {
            if (CellValueChanged != null) CellValueChanged(this, _e);
        }
    }
}
