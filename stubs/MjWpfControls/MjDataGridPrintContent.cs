// Stand-in for MjWpfControls.MjDataGridPrintContent (MjWpfControls library): what MjDataGrid.PrintDialog
// puts above the printed table, and the page orientation.
namespace MjWpfControls
{
    public class MjDataGridPrintContent
    {
        public MjDataGridPrintContent()
        {
            Header = new PrintHeader();
        }

        public PrintHeader Header { get; private set; }

        public bool IsLandscape { get; set; }

        public class PrintHeader
        {
            /// <summary>가운데 큰 제목</summary>
            public string Title { get; set; }
            /// <summary>제목 아래 왼쪽 글</summary>
            public string LeftText { get; set; }
            /// <summary>제목 아래 가운데 글</summary>
            public string CenterText { get; set; }
        }
    }
}
