// Stand-in for DevExpress.Xpf.Docking.Base (DevExpress WPF suite): the event args of the dock manager's
// closing, closed and activation events, and the docking text ids.
// ItemCancelEventArgs does not derive from CancelEventArgs (a screen may handle both kinds of Closing).
using System;

namespace DevExpress.Xpf.Docking.Base
{
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(BaseLayoutItem _item)
        {
            Item = _item;
        }

        public BaseLayoutItem Item { get; private set; }
    }

    public class ItemCancelEventArgs : ItemEventArgs
    {
        public ItemCancelEventArgs(BaseLayoutItem _item) : base(_item)
        {
        }
    }

    public class DockItemClosedEventArgs : ItemEventArgs
    {
        public DockItemClosedEventArgs(BaseLayoutItem _item) : base(_item)
        {
        }
    }

    public class DockItemActivatedEventArgs : ItemEventArgs
    {
        public DockItemActivatedEventArgs(BaseLayoutItem _item, BaseLayoutItem _oldItem) : base(_item)
        {
            OldItem = _oldItem;
        }

        public BaseLayoutItem OldItem { get; private set; }
    }

    public delegate void DockItemCancelEventHandler(object sender, ItemCancelEventArgs e);
    public delegate void DockItemClosedEventHandler(object sender, DockItemClosedEventArgs e);
    public delegate void DockItemActivatedEventHandler(object sender, DockItemActivatedEventArgs e);

    public enum DockingStringId
    {
        /// <summary>탭 닫기 단추의 도움말</summary>
        ControlButtonClose
    }
}
