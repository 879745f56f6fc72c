/*
 * Adds items to a ListBox from any thread by marshalling each add onto the list's dispatcher.
 * AddListboxItem ignores a null sender or one that is not a ListBox.
 */
using System.Windows.Controls;
using System.Windows.Threading;

namespace Garbenix
{
    static class UpdateListboxUtil
    {
        private delegate void UpdateListboxDelegate(ListBox sender, object obj);
        private static UpdateListboxDelegate UpdateListbox = new UpdateListboxDelegate(UpdateListboxSafe);
        private static void UpdateListboxSafe(ListBox list, object obj)
        {
            list.Items.Add(obj);
        }
        public static void AddListboxItem(object sender, object obj)
        {
            if (sender == null) return;
            ListBox list = sender as ListBox;
            if (list == null) return;
            // Invoke blocks until the item has been added at Background priority.
            list.Dispatcher.Invoke(UpdateListbox, DispatcherPriority.Background, new object[] { list, obj });
            // Pauses the caller 10 ms per item, so adding 100 items takes at least one second.
            System.Threading.Thread.Sleep(10);
        }
    }
}
