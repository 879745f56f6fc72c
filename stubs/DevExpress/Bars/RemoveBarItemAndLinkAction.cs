// Stand-in for DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction (DevExpress WPF suite): a context-menu
// customization that names the menu item to take out.
namespace DevExpress.Xpf.Bars
{
    public class RemoveBarItemAndLinkAction
    {
        public string ItemName { get; set; }
    }
}
