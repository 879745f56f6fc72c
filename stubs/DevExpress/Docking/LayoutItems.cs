// Stand-in for the DevExpress.Xpf.Docking layout items (DevExpress WPF suite): a layout group, a tab
// group (DocumentGroup, shown as a WPF TabControl) and the tab page (DocumentPanel) that shows one screen.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    public enum ClosePageButtonShowMode
    {
        InAllTabPageHeaders
    }

    /// <summary>배치 항목의 공통 기반.</summary>
    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(object), typeof(BaseLayoutItem), new PropertyMetadata(null));

        public object Caption
        {
            get { return GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>활성 탭이거나 활성 탭을 담은 그룹이면 true.</summary>
        public bool IsActive { get; internal set; }

        /// <summary>이 항목을 담은 그룹 (없으면 null).</summary>
        public new LayoutGroup Parent { get; internal set; }

        internal DockLayoutManager Manager { get; set; }

        public DockLayoutManager GetDockLayoutManager()
        {
            BaseLayoutItem item = this;
            while (item.Parent != null) item = item.Parent;
            return item.Manager;
        }
    }

    /// <summary>자식 항목들을 가로로 나란히 놓는 그룹.</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly List<BaseLayoutItem> m_items = new List<BaseLayoutItem>();
        private readonly UniformGrid m_panel;

        public LayoutGroup()
        {
            m_panel = CreatePanel();
            Content = m_panel;
        }

        internal virtual UniformGrid CreatePanel()
        {
            // Children get equal widths in one row with no splitters between them. A DevExpress
            // LayoutGroup sizes its items by their own width and height settings and lets the user
            // drag splitters between them.
            return new UniformGrid() { Rows = 1 };
        }

        public IList<BaseLayoutItem> Items
        {
            // The returned list is read-only, so calling Add or Remove on Items throws
            // NotSupportedException in this stub. The DevExpress Items collection accepts
            // additions and removals, while here changes go only through Add, Insert and Remove on
            // the group.
            get { return m_items.AsReadOnly(); }
        }

        /// <summary>보이는 문서(탭)가 하나라도 있으면 true.</summary>
        public bool HasVisibleItems
        {
            get
            {
                foreach (BaseLayoutItem item in m_items)
                {
                    LayoutGroup group = item as LayoutGroup;
                    if (group != null ? group.HasVisibleItems : item.Visibility == Visibility.Visible) return true;
                }
                return false;
            }
        }

        public void Add(BaseLayoutItem _item)
        {
            Insert(m_items.Count, _item);
        }

        public virtual void Insert(int _index, BaseLayoutItem _item)
        {
            if (_index < 0) _index = 0;
            if (_index > m_items.Count) _index = m_items.Count;
            _item.Parent = this;
            m_items.Insert(_index, _item);
            OnItemInserted(_index, _item);
        }

        internal virtual void OnItemInserted(int _index, BaseLayoutItem _item)
        {
            m_panel.Children.Insert(_index, _item);
        }

        internal virtual void Remove(BaseLayoutItem _item)
        {
            int index = m_items.IndexOf(_item);
            if (index < 0) return;
            m_items.RemoveAt(index);
            _item.Parent = null;
            OnItemRemoved(index, _item);
        }

        internal virtual void OnItemRemoved(int _index, BaseLayoutItem _item)
        {
            m_panel.Children.Remove(_item);
        }

        /// <summary>이 그룹과 그 아래 모든 항목 (그룹 먼저, 트리 순서).</summary>
        internal void CollectItems(List<BaseLayoutItem> _list)
        {
            foreach (BaseLayoutItem item in m_items)
            {
                _list.Add(item);
                LayoutGroup group = item as LayoutGroup;
                if (group != null) group.CollectItems(_list);
            }
        }
    }

    /// <summary>문서 탭 그룹. 각 DocumentPanel 이 탭 하나다.</summary>
    public class DocumentGroup : LayoutGroup
    {
        private TabControl m_tabs;

        public DocumentGroup()
        {
            m_tabs = new TabControl();
            m_tabs.SelectionChanged += Tabs_SelectionChanged;
            Content = m_tabs;
        }

        /// <summary>
        /// This stub only stores the mode, and the WPF TabControl ignores it. In DevExpress,
        /// CacheAllTabs keeps every tab's content loaded while another tab is selected.
        /// </summary>
        public TabContentCacheMode TabContentCacheMode { get; set; }

        /// <summary>탭마다 닫기 단추를 둔다 (프로그램이 쓰는 유일한 방식).</summary>
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }

        public int SelectedTabIndex
        {
            get { return m_tabs.SelectedIndex; }
        }

        internal override void OnItemInserted(int _index, BaseLayoutItem _item)
        {
            TabItem tab = new TabItem();
            tab.Header = CreateHeader(_item);
            tab.Content = _item;
            m_tabs.Items.Insert(_index, tab);
        }

        internal override void OnItemRemoved(int _index, BaseLayoutItem _item)
        {
            TabItem tab = (TabItem)m_tabs.Items[_index];
            // 선택된 탭을 닫으면 이웃 탭을 먼저 선택한다.
            if (m_tabs.SelectedIndex == _index && m_tabs.Items.Count > 1)
            {
                m_tabs.SelectedIndex = (_index + 1 < m_tabs.Items.Count) ? _index + 1 : _index - 1;
            }
            tab.Content = null;
            m_tabs.Items.RemoveAt(_index);
        }

        private object CreateHeader(BaseLayoutItem _item)
        {
            TextBlock caption = new TextBlock() { VerticalAlignment = VerticalAlignment.Center };
            caption.SetBinding(TextBlock.TextProperty, new Binding("Caption") { Source = _item });
            StackPanel header = new StackPanel() { Orientation = Orientation.Horizontal };
            header.Children.Add(caption);
            Button btnClose = new Button()
            {
                Content = "×",
                Margin = new Thickness(6, 0, 0, 0),
                Padding = new Thickness(3, 0, 3, 0),
                Focusable = false,
                ToolTip = XtraLocalizer<DockingStringId>.GetString(DockingStringId.ControlButtonClose, "Close")
            };
            btnClose.Click += (s, e) =>
            {
                DockLayoutManager mgr = _item.GetDockLayoutManager();
                if (mgr != null) mgr.DockController.Close(_item);
            };
            header.Children.Add(btnClose);
            return header;
        }

        internal void SelectTab(BaseLayoutItem _item)
        {
            int index = Items.IndexOf(_item);
            if (index >= 0 && m_tabs.SelectedIndex != index) m_tabs.SelectedIndex = index;
        }

        internal BaseLayoutItem SelectedItem
        {
            get
            {
                TabItem tab = m_tabs.SelectedItem as TabItem;
                return tab == null ? null : tab.Content as BaseLayoutItem;
            }
        }

        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 탭 안의 콤보박스나 그리드에서 올라온 선택 변경은 무시한다.
            if (e.OriginalSource != m_tabs) return;
            BaseLayoutItem item = SelectedItem;
            DockLayoutManager mgr = GetDockLayoutManager();
            if (item != null && mgr != null && mgr.DockController.ActiveItem != item)
            {
                mgr.DockController.Activate(item);
            }
        }
    }

    /// <summary>탭 하나. Content 가 보여줄 화면이다.</summary>
    public class DocumentPanel : BaseLayoutItem
    {
        /// <summary>탭이 보여주는 화면 (Content).</summary>
        public UIElement Control
        {
            get { return Content as UIElement; }
        }
    }
}
