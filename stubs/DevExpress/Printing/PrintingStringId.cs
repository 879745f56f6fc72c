// Stand-in for DevExpress.Xpf.Printing.PrintingStringId (DevExpress WPF suite): the printing text ids
// the stand-in grid printing shows.
namespace DevExpress.Xpf.Printing
{
    public enum PrintingStringId
    {
        /// <summary>인쇄 작업 이름 (제목이 없을 때)</summary>
        DefaultPrintJobDescription
    }
}
