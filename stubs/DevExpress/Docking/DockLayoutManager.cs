// Stand-in for DevExpress.Xpf.Docking.DockLayoutManager and its DockController (DevExpress WPF suite):
// the program's tab (MDI) host. It shows LayoutRoot, activates and closes the tabs, finds items by Name
// and raises the closing/closed/activated events the screens listen to.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : Border
    {
        private LayoutGroup m_layoutRoot;

        public DockLayoutManager()
        {
            DockController = new DockController(this);
            DecomposedItems = new ObservableCollection<BaseLayoutItem>();
            ContextMenuCustomizations = new Collection<RemoveBarItemAndLinkAction>();
            LayoutRoot = new LayoutGroup();
        }

        public event DockItemCancelEventHandler DockItemClosing;
        public event DockItemClosedEventHandler DockItemClosed;
        public event DockItemActivatedEventHandler DockItemActivated;

        public LayoutGroup LayoutRoot
        {
            get { return m_layoutRoot; }
            set
            {
                if (m_layoutRoot != null) m_layoutRoot.Manager = null;
                m_layoutRoot = value;
                if (m_layoutRoot != null) m_layoutRoot.Manager = this;
                if (m_layoutRoot != null) m_layoutRoot.IsActive = DockController.ActiveItem == null;
                Child = m_layoutRoot;
            }
        }

        public DockController DockController { get; private set; }

        /// <summary>닫혀서 배치에서 빠진 항목들.</summary>
        public ObservableCollection<BaseLayoutItem> DecomposedItems { get; private set; }

        /// <summary>탭 메뉴에서 뺄 항목들. 이 탭 호스트의 탭에는 메뉴가 없으므로 보관만 한다.</summary>
        public Collection<RemoveBarItemAndLinkAction> ContextMenuCustomizations { get; private set; }

        internal void RaiseDockItemClosing(ItemCancelEventArgs _e)
        {
            if (DockItemClosing != null) DockItemClosing(this, _e);
        }

        internal void RaiseDockItemClosed(DockItemClosedEventArgs _e)
        {
            if (DockItemClosed != null) DockItemClosed(this, _e);
        }

        internal void RaiseDockItemActivated(DockItemActivatedEventArgs _e)
        {
            if (DockItemActivated != null) DockItemActivated(this, _e);
        }
    }

    public class DockController
    {
        private readonly DockLayoutManager m_manager;

        internal DockController(DockLayoutManager _manager)
        {
            m_manager = _manager;
        }

        public BaseLayoutItem ActiveItem { get; private set; }

        public void Activate(BaseLayoutItem _item)
        {
            if (_item == null) return;
            DocumentGroup group = _item.Parent as DocumentGroup;
            if (group != null) group.SelectTab(_item);
            BaseLayoutItem oldItem = ActiveItem;
            if (oldItem == _item) return;

            SetActive(oldItem, false);
            ActiveItem = _item;
            SetActive(_item, true);
            UpdateRootActive();
            m_manager.RaiseDockItemActivated(new DockItemActivatedEventArgs(_item, oldItem));
        }

        /// <summary>배치에 없는 항목이면 false.</summary>
        public bool Close(BaseLayoutItem _item)
        {
            if (_item == null || _item.Parent == null) return false;
            // Handlers cannot stop the close here, because this stub's ItemCancelEventArgs has no
            // Cancel flag. In DevExpress, setting Cancel in a DockItemClosing handler keeps the
            // item open.
            m_manager.RaiseDockItemClosing(new ItemCancelEventArgs(_item));

            LayoutGroup group = _item.Parent;
            bool wasActive = (ActiveItem == _item);
            if (wasActive)
            {
                SetActive(_item, false);
                ActiveItem = null;
                UpdateRootActive();
            }
            group.Remove(_item);
            m_manager.DecomposedItems.Add(_item);
            m_manager.RaiseDockItemClosed(new DockItemClosedEventArgs(_item));

            // 마지막 탭이 닫힌 문서 그룹은 배치에서 뺀다 (빈 그룹은 보이는 항목이 아니다).
            if (group is DocumentGroup && group.Items.Count == 0 && group.Parent != null)
            {
                group.Parent.Remove(group);
                return true;
            }

            // 닫힌 탭이 활성이었으면 그룹에서 새로 선택된 탭을 활성화한다.
            DocumentGroup docGroup = group as DocumentGroup;
            if (wasActive && docGroup != null && docGroup.SelectedItem != null)
            {
                Activate(docGroup.SelectedItem);
            }
            return true;
        }

        private static void SetActive(BaseLayoutItem _item, bool _active)
        {
            for (BaseLayoutItem item = _item; item != null; item = item.Parent)
            {
                item.IsActive = _active;
            }
        }

        /// <summary>LayoutRoot 는 활성 탭이 없을 때 (빈 바탕) 활성이다.</summary>
        private void UpdateRootActive()
        {
            if (m_manager.LayoutRoot != null) m_manager.LayoutRoot.IsActive = ActiveItem == null;
        }
    }

    public static class DockLayoutManagerExtension
    {
        /// <summary>LayoutRoot 와 그 아래 모든 항목 (트리 순서).</summary>
        public static BaseLayoutItem[] GetItems(this DockLayoutManager _manager)
        {
            List<BaseLayoutItem> list = new List<BaseLayoutItem>();
            if (_manager.LayoutRoot != null)
            {
                list.Add(_manager.LayoutRoot);
                _manager.LayoutRoot.CollectItems(list);
            }
            return list.ToArray();
        }

        /// <summary>Name 이 같은 첫 항목 (없으면 null).</summary>
        public static BaseLayoutItem GetItem(this DockLayoutManager _manager, string _name)
        {
            foreach (BaseLayoutItem item in GetItems(_manager))
            {
                if (item.Name == _name) return item;
            }
            return null;
        }
    }
}
