// Stand-in for the DevExpress.Xpf.Grid columns (DevExpress WPF suite): a column names its data field,
// header, width, editing and visibility; the grid shows it as a WPF DataGrid column.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Grid
{
    public enum UnboundColumnType
    {
        Bound,
        String
    }

    public abstract class ColumnBase
    {
        private string m_fieldName;
        private object m_header;
        private double m_width = double.NaN;
        private bool m_allowEditing = true;
        private bool m_visible = true;
        private UnboundColumnType m_unboundType = UnboundColumnType.Bound;
        private string m_displayFormat;

        internal GridControl Owner { get; set; }

        public string FieldName
        {
            get { return m_fieldName; }
            set { if (object.Equals(m_fieldName, value)) return; m_fieldName = value; Changed(); }
        }

        public object Header
        {
            get { return m_header; }
            set { if (object.Equals(m_header, value)) return; m_header = value; Changed(); }
        }

        /// <summary>열 너비 (NaN 이면 내용에 맞춤).</summary>
        public double Width
        {
            get { return m_width; }
            set { if (object.Equals(m_width, value)) return; m_width = value; Changed(); }
        }

        public bool AllowEditing
        {
            get { return m_allowEditing; }
            set { if (object.Equals(m_allowEditing, value)) return; m_allowEditing = value; Changed(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { if (object.Equals(m_visible, value)) return; m_visible = value; Changed(); }
        }

        /// <summary>열 선택 목록에 보일지. 이 그리드에는 열 선택 창이 없으므로 보관만 한다.</summary>
        public bool ShowInColumnChooser { get; set; } = true;

        /// <summary>Bound 가 아니면 값을 CustomUnboundColumnData 이벤트에서 얻는다.</summary>
        public UnboundColumnType UnboundType
        {
            get { return m_unboundType; }
            set { if (object.Equals(m_unboundType, value)) return; m_unboundType = value; Changed(); }
        }

        /// <summary>표시 형식 (string.Format 형식, 예: "{0:N2}"). MjDataGrid 가 숫자 열에 지정한다.</summary>
        public string DisplayFormat
        {
            get { return m_displayFormat; }
            set { if (object.Equals(m_displayFormat, value)) return; m_displayFormat = value; Changed(); }
        }

        /// <summary>화면에서 바뀐 너비를 다시 그리지 않고 기억한다.</summary>
        internal void KeepShownWidth(double _width)
        {
            m_width = _width;
        }

        internal bool IsUnbound
        {
            get { return m_unboundType != UnboundColumnType.Bound; }
        }

        protected void Changed()
        {
            if (Owner != null) Owner.OnColumnsChanged();
        }
    }

    public class GridColumn : ColumnBase
    {
        private int m_groupIndex = -1;

        /// <summary>0 이상이면 이 열로 묶어 보여준다.</summary>
        public int GroupIndex
        {
            get { return m_groupIndex; }
            set { if (m_groupIndex == value) return; m_groupIndex = value; if (Owner != null) Owner.ApplyGrouping(); }
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn GetColumnByFieldName(string _fieldName)
        {
            foreach (GridColumn col in this)
            {
                if (col.FieldName == _fieldName) return col;
            }
            return null;
        }

        public GridColumn this[string _fieldName]
        {
            get { return GetColumnByFieldName(_fieldName); }
        }
    }
}
