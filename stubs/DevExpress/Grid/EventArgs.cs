// Stand-in for the DevExpress.Xpf.Grid event args and handlers (DevExpress WPF suite) that the
// program's grid handlers take.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// This stub has only two modes. DevExpress also offers single-row and cell selection modes.
    /// </summary>
    public enum MultiSelectMode
    {
        None,
        MultipleRow
    }

    public enum GridControlStringId
    {
        /// <summary>묶음 머리글 형식 ({0} 묶은 값, {1} 행 수)</summary>
        GroupRowHeaderFormat
    }

    /// <summary>
    /// This stub carries only the mouse button. The DevExpress args also report hit information
    /// about where in the grid the double click landed.
    /// </summary>
    public class RowDoubleClickEventArgs : EventArgs
    {
        public RowDoubleClickEventArgs(MouseButton _changedButton)
        {
            ChangedButton = _changedButton;
        }

        public MouseButton ChangedButton { get; private set; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int _rowHandle, object _row, GridColumn _column, object _value, object _oldValue)
        {
            RowHandle = _rowHandle;
            Row = _row;
            Column = _column;
            Value = _value;
            OldValue = _oldValue;
        }

        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public object OldValue { get; private set; }
    }

    public class EditorEventArgs : EventArgs
    {
        public EditorEventArgs(object _row, TextBox _editor)
        {
            Row = _row;
            Editor = _editor;
        }

        public object Row { get; private set; }
        /// <summary>
        /// This stub types the editor as a plain WPF TextBox. In DevExpress, the editor is a
        /// BaseEdit from its own editors library.
        /// </summary>
        public TextBox Editor { get; private set; }
    }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn _column, object _row, string _displayText)
        {
            Column = _column;
            Row = _row;
            DisplayText = _displayText;
        }

        public GridColumn Column { get; private set; }
        public object Row { get; private set; }
        public string DisplayText { get; set; }
    }

    public class GridColumnDataEventArgs : EventArgs
    {
        private readonly GridControl m_grid;
        private readonly object m_row;

        public GridColumnDataEventArgs(GridControl _grid, GridColumn _column, object _row, bool _isGetData, object _value)
        {
            m_grid = _grid;
            m_row = _row;
            Column = _column;
            IsGetData = _isGetData;
            Value = _value;
        }

        public GridColumn Column { get; private set; }
        public bool IsGetData { get; private set; }
        public object Value { get; set; }

        /// <summary>같은 행의 다른 자료 필드 값.</summary>
        public object GetListSourceFieldValue(string _fieldName)
        {
            return GridControl.GetFieldValue(m_row, _fieldName);
        }
    }

    public class CopyingToClipboardEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
    public delegate void CopyingToClipboardEventHandler(object sender, CopyingToClipboardEventArgs e);
}
