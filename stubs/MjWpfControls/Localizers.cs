// Stand-ins for the Korean UI-text localizers App installs for the DevExpress stand-in (MjWpfControls
// library): the texts of the string ids the stand-in grid, tab host and grid printing show.
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace MjWpfControls
{
    public class CustomDXGridLocalizer : XtraLocalizer<GridControlStringId>
    {
        public override string GetLocalizedString(GridControlStringId _id)
        {
            switch (_id)
            {
                case GridControlStringId.GroupRowHeaderFormat: return "{0} ({1}건)";
            }
            return base.GetLocalizedString(_id);
        }
    }

    public class CustomDockingLocalizer : XtraLocalizer<DockingStringId>
    {
        public override string GetLocalizedString(DockingStringId _id)
        {
            switch (_id)
            {
                case DockingStringId.ControlButtonClose: return "닫기";
            }
            return base.GetLocalizedString(_id);
        }
    }

    public class CustomPrintingLocalizer : XtraLocalizer<PrintingStringId>
    {
        public override string GetLocalizedString(PrintingStringId _id)
        {
            switch (_id)
            {
                case PrintingStringId.DefaultPrintJobDescription: return "자료 출력";
            }
            return base.GetLocalizedString(_id);
        }
    }
}
