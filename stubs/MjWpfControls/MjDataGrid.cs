// Stand-in for MjWpfControls.MjDataGrid (MjWpfControls library): the program's grid, built on the
// GridControl stand-in. It keeps its column layout (order, width) through the IConfigManager it is
// given, formats number columns, exports the shown rows to a real .xls/.xlsx file (NPOI) and prints
// them through WPF's PrintDialog.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using MjLib;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace MjWpfControls
{
    public class MjDataGrid : GridControl
    {
        [Flags]
        public enum MjDataGridStyle
        {
            /// <summary>편집 중 IME 입력</summary>
            ImlsMode = 1,
            /// <summary>자동 필터</summary>
            FilterOn = 2,
            /// <summary>마스터 행 (한 행씩 선택)</summary>
            MasterRow = 4,
            /// <summary>엑셀처럼 여러 행 선택</summary>
            Excel_Like = 8
        }

        public enum CustomSummaryType
        {
            Default,
            MasterDetail,
            TextSummary
        }

        public delegate bool IsTabStopColumnDelegate(GridColumn _column);

        private IConfigManager m_cfgGrid;
        private string m_defaultLayout;

        /// <summary>
        /// 그리드 모양을 정하고, _cfgGrid 에 저장된 열 배치(순서, 너비)를 불러온다.
        /// _isAutoSaveLayout 이면 그리드가 화면에서 내려갈 때 배치를 저장한다.
        /// 자동 필터와 합계 행(_summaryType)은 이 그리드에 없다.
        /// </summary>
        public void SetMjStyle(IConfigManager _cfgGrid, FrameworkElement _owner, MjDataGridStyle _style, CustomSummaryType _summaryType, bool _isAutoSaveLayout = false)
        {
            m_cfgGrid = _cfgGrid;
            SelectionMode = ((_style & MjDataGridStyle.Excel_Like) != 0) ? MultiSelectMode.MultipleRow : MultiSelectMode.None;
            if ((_style & MjDataGridStyle.ImlsMode) != 0) System.Windows.Input.InputMethod.SetIsInputMethodEnabled(this, true);
            m_defaultLayout = SaveLayoutXml();
            if (m_cfgGrid != null) LoadLayoutXml(m_cfgGrid.GetValue(LayoutKey, m_defaultLayout));
            if (_isAutoSaveLayout) Unloaded += (s, e) => MjSaveLayout();
        }

        /// <summary>열 배치를 SetMjStyle 에서 받은 설정에 저장한다.</summary>
        public void MjSaveLayout()
        {
            if (m_cfgGrid == null) return;
            m_cfgGrid.SetValue(LayoutKey, SaveLayoutXml());
        }

        private string LayoutKey
        {
            get { return string.IsNullOrEmpty(Name) ? GetType().Name : Name; }
        }

        private string SaveLayoutXml()
        {
            XElement root = new XElement("MjGridLayout");
            int order = 0;
            foreach (GridColumn col in Columns)
            {
                XElement el = new XElement("Column", new XAttribute("FieldName", col.FieldName ?? ""));
                double width = col.Width;
                int displayIndex = order++;
                DataGridColumn shown = FindShownColumn(col);
                if (shown != null)
                {
                    if (shown.ActualWidth > 0) width = shown.ActualWidth;
                    displayIndex = shown.DisplayIndex;
                }
                if (!double.IsNaN(width)) el.Add(new XAttribute("Width", width.ToString(CultureInfo.InvariantCulture)));
                el.Add(new XAttribute("Index", displayIndex));
                root.Add(el);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private void LoadLayoutXml(string _xml)
        {
            if (string.IsNullOrEmpty(_xml)) return;
            XElement root;
            try
            {
                root = XElement.Parse(_xml);
            }
            catch (Exception)
            {
                return;
            }
            List<KeyValuePair<int, GridColumn>> order = new List<KeyValuePair<int, GridColumn>>();
            foreach (XElement el in root.Elements("Column"))
            {
                GridColumn col = Columns.GetColumnByFieldName((string)el.Attribute("FieldName"));
                if (col == null) continue;
                double width;
                if (el.Attribute("Width") != null && double.TryParse((string)el.Attribute("Width"), NumberStyles.Float, CultureInfo.InvariantCulture, out width)) col.Width = width;
                int index;
                if (el.Attribute("Index") != null && int.TryParse((string)el.Attribute("Index"), out index)) order.Add(new KeyValuePair<int, GridColumn>(index, col));
            }
            // 저장된 순서대로 열을 옮긴다 (저장에 없는 열은 뒤에 남는다).
            int pos = 0;
            foreach (KeyValuePair<int, GridColumn> pair in order.OrderBy(p => p.Key))
            {
                int cur = Columns.IndexOf(pair.Value);
                if (cur != pos) Columns.Move(cur, pos);
                pos++;
            }
        }

        private DataGridColumn FindShownColumn(GridColumn _col)
        {
            return View == null ? null : View.GetShownColumn(_col);
        }

        /// <summary>숫자 열의 표시 형식 (소수 자리, 0 숨김, 백분율, 천 단위 구분).</summary>
        public void SetColumnTypeNumber(string _fieldName, int _decimals, bool _isHideZero, bool _isPercent, bool _isGroupSeparator)
        {
            GridColumn col = Columns.GetColumnByFieldName(_fieldName);
            if (col == null) return;
            string fmt = (_isGroupSeparator ? "#,##0" : "0") + (_decimals > 0 ? "." + new string('0', _decimals) : "") + (_isPercent ? "%" : "");
            if (_isHideZero) fmt = fmt + ";-" + fmt + ";''";
            col.DisplayFormat = "{0:" + fmt + "}";
        }

        public void SetColumnHidden(string _fieldName, bool _isHidden)
        {
            GridColumn col = Columns.GetColumnByFieldName(_fieldName);
            if (col == null) return;
            col.Visible = !_isHidden;
            col.ShowInColumnChooser = !_isHidden;
        }

        /// <summary>_isTabStop 이 true 를 주는 첫 보이는 열 (없으면 첫 보이는 열).</summary>
        public GridColumn GetFirstTabColumn(IsTabStopColumnDelegate _isTabStop)
        {
            GridColumn first = null;
            foreach (GridColumn col in Columns)
            {
                if (!col.Visible) continue;
                if (first == null) first = col;
                if (_isTabStop == null || _isTabStop(col)) return col;
            }
            return first;
        }

        private List<GridColumn> VisibleColumns()
        {
            List<GridColumn> list = new List<GridColumn>();
            foreach (GridColumn col in Columns)
            {
                if (col.Visible) list.Add(col);
            }
            // 화면에서 옮긴 순서를 따른다.
            return list.OrderBy(c =>
            {
                DataGridColumn shown = FindShownColumn(c);
                return shown == null ? int.MaxValue : shown.DisplayIndex;
            }).ToList();
        }

        #region 엑셀 내보내기

        /// <summary>
        /// 보이는 열과 행을 엑셀 파일로 쓴다 (_isXls: .xls, 아니면 .xlsx).
        /// _fileName 은 확장자 없는 이름이다. 메시지를 건너뛰지 않으면 저장 위치를 묻는다.
        /// _productImages (pcode, imgpath) 를 주면 상품코드가 같은 행에 그 그림 파일을 넣는다.
        /// 이 그리드에는 밴드와 소계 행이 없으므로 _isShowBandsHeader, _isAllowSubTotalColor 는 쓰지 않는다.
        /// </summary>
        public bool ExportToExcel(bool _isSkipMsgBox, bool _isOpenExcel, bool _isXls, string _fileName, bool _isAllowPrinting,
            bool _isAllowSubTotalColor, bool _isMergeCells, bool _isShowBandsHeader, DataTable _productImages = null)
        {
            string ext = _isXls ? ".xls" : ".xlsx";
            string path = Path.IsPathRooted(_fileName) ? _fileName
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), _fileName);
            if (!path.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) path += ext;

            if (!_isSkipMsgBox)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = Path.GetFileName(path);
                dlg.InitialDirectory = Path.GetDirectoryName(path);
                dlg.DefaultExt = ext;
                dlg.Filter = _isXls ? "Excel 97-2003 (*.xls)|*.xls" : "Excel (*.xlsx)|*.xlsx";
                if (dlg.ShowDialog(Window.GetWindow(this)) != true) return false;
                path = dlg.FileName;
            }

            try
            {
                WriteExcel(path, _isXls, _isAllowPrinting, _isMergeCells, _productImages);
            }
            catch (Exception ex)
            {
                if (!_isSkipMsgBox) MessageBox.Show(ex.Message, "Excel", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (_isOpenExcel)
            {
                try
                {
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                }
                catch (Exception)
                {
                    // 엑셀 프로그램이 없어도 파일은 만들어졌다.
                }
            }
            return true;
        }

        /// <summary>엑셀 파일 쓰기 (NPOI).</summary>
        private void WriteExcel(string _path, bool _isXls, bool _isAllowPrinting, bool _isMergeCells, DataTable _productImages)
        {
            List<GridColumn> cols = VisibleColumns();
            IWorkbook book = _isXls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");

            IFont boldFont = book.CreateFont();
            boldFont.IsBold = true;
            ICellStyle headStyle = book.CreateCellStyle();
            headStyle.SetFont(boldFont);
            headStyle.FillForegroundColor = NPOI.HSSF.Util.HSSFColor.Grey25Percent.Index;
            headStyle.FillPattern = FillPattern.SolidForeground;
            ICellStyle dateStyle = book.CreateCellStyle();
            dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            Dictionary<GridColumn, ICellStyle> numStyles = new Dictionary<GridColumn, ICellStyle>();

            IRow head = sheet.CreateRow(0);
            int[] widths = new int[cols.Count + 1];
            for (int c = 0; c < cols.Count; c++)
            {
                string text = Convert.ToString(cols[c].Header ?? cols[c].FieldName);
                ICell cell = head.CreateCell(c);
                cell.SetCellValue(text);
                cell.CellStyle = headStyle;
                widths[c] = text.Length * 2;
                string fmt = ExcelNumberFormat(cols[c].DisplayFormat);
                if (fmt != null)
                {
                    ICellStyle st = book.CreateCellStyle();
                    st.DataFormat = book.CreateDataFormat().GetFormat(fmt);
                    numStyles[cols[c]] = st;
                }
            }

            Dictionary<string, string> images = new Dictionary<string, string>();
            if (_productImages != null && _productImages.Columns.Contains("pcode") && _productImages.Columns.Contains("imgpath"))
            {
                foreach (DataRow r in _productImages.Rows) images[r["pcode"].ToString()] = r["imgpath"].ToString();
                head.CreateCell(cols.Count).SetCellValue("이미지");
                head.GetCell(cols.Count).CellStyle = headStyle;
                widths[cols.Count] = 12;
            }
            IDrawing drawing = images.Count > 0 ? sheet.CreateDrawingPatriarch() : null;

            for (int h = 0; h < VisibleRowCount; h++)
            {
                object row = GetRow(h);
                IRow xlRow = sheet.CreateRow(h + 1);
                for (int c = 0; c < cols.Count; c++)
                {
                    ICell cell = xlRow.CreateCell(c);
                    object value = GetCellValue(h, cols[c]);
                    if (value is DateTime)
                    {
                        cell.SetCellValue((DateTime)value);
                        cell.CellStyle = dateStyle;
                        widths[c] = Math.Max(widths[c], 19);
                    }
                    else if (IsNumber(value) && !HasCustomText(row, cols[c], value))
                    {
                        cell.SetCellValue(Convert.ToDouble(value));
                        ICellStyle st;
                        if (numStyles.TryGetValue(cols[c], out st)) cell.CellStyle = st;
                        widths[c] = Math.Max(widths[c], Convert.ToString(value).Length + 2);
                    }
                    else
                    {
                        string text = GetDisplayText(row, cols[c]);
                        cell.SetCellValue(text);
                        widths[c] = Math.Max(widths[c], TextWidth(text));
                    }
                }
                if (drawing != null) AddProductImage(book, drawing, xlRow, cols.Count, row, images);
            }

            if (_isMergeCells) MergeGroupedCells(sheet, cols);
            for (int c = 0; c <= cols.Count; c++)
            {
                if (widths[c] > 0) sheet.SetColumnWidth(c, Math.Min(widths[c] + 1, 100) * 256);
            }
            if (_isAllowPrinting)
            {
                sheet.PrintSetup.Landscape = true;
                sheet.FitToPage = true;
                sheet.PrintSetup.FitWidth = 1;
                sheet.PrintSetup.FitHeight = 0;
                sheet.RepeatingRows = new NPOI.SS.Util.CellRangeAddress(0, 0, -1, -1);
            }

            using (FileStream fs = new FileStream(_path, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs, false);
            }
            book.Close();
        }

        private bool HasCustomText(object _row, GridColumn _col, object _value)
        {
            // CustomColumnDisplayText 가 글자를 바꾸는 열은 보이는 글자로 쓴다.
            string plain = string.IsNullOrEmpty(_col.DisplayFormat) ? Convert.ToString(_value) : string.Format(_col.DisplayFormat, _value);
            return GetDisplayText(_row, _col) != plain;
        }

        private static bool IsNumber(object _value)
        {
            return _value is int || _value is long || _value is short || _value is byte || _value is uint || _value is ulong
                || _value is ushort || _value is sbyte || _value is double || _value is float || _value is decimal;
        }

        private static int TextWidth(string _text)
        {
            // 한글 등 넓은 글자는 두 칸으로 센다.
            int w = 0;
            foreach (char ch in _text) w += ch > 0x7F ? 2 : 1;
            return w;
        }

        /// <summary>"{0:#,##0.00}" 형식을 엑셀 숫자 형식으로 (없으면 null).</summary>
        private static string ExcelNumberFormat(string _displayFormat)
        {
            if (string.IsNullOrEmpty(_displayFormat) || !_displayFormat.StartsWith("{0:")) return null;
            return _displayFormat.Substring(3, _displayFormat.Length - 4).Replace("''", "\"\"");
        }

        private void AddProductImage(IWorkbook _book, IDrawing _drawing, IRow _xlRow, int _col, object _row, Dictionary<string, string> _images)
        {
            object pcode = RowFieldValue(_row, "pcode1") ?? RowFieldValue(_row, "pcode");
            string imgPath;
            if (pcode == null || !_images.TryGetValue(pcode.ToString(), out imgPath) || !File.Exists(imgPath)) return;
            string ext = Path.GetExtension(imgPath).ToLowerInvariant();
            PictureType type = (ext == ".png") ? PictureType.PNG : (ext == ".jpg" || ext == ".jpeg") ? PictureType.JPEG : PictureType.None;
            if (type == PictureType.None) return;
            int picIndex = _book.AddPicture(File.ReadAllBytes(imgPath), type);
            IClientAnchor anchor = _book.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = _col;
            anchor.Row1 = _xlRow.RowNum;
            anchor.Col2 = _col + 1;
            anchor.Row2 = _xlRow.RowNum + 1;
            _xlRow.HeightInPoints = 60;
            _drawing.CreatePicture(anchor, picIndex);
        }

        private static object RowFieldValue(object _row, string _field)
        {
            DataRowView drv = _row as DataRowView;
            if (drv == null || !drv.Row.Table.Columns.Contains(_field)) return null;
            object v = drv[_field];
            return v == DBNull.Value ? null : v;
        }

        /// <summary>묶은 열에서 위아래로 같은 값의 셀을 합친다.</summary>
        private void MergeGroupedCells(ISheet _sheet, List<GridColumn> _cols)
        {
            for (int c = 0; c < _cols.Count; c++)
            {
                if (_cols[c].GroupIndex < 0) continue;
                int start = 1;
                for (int r = 2; r <= VisibleRowCount + 1; r++)
                {
                    bool same = r <= VisibleRowCount && _sheet.GetRow(r).GetCell(c).ToString() == _sheet.GetRow(start).GetCell(c).ToString();
                    if (same) continue;
                    if (r - 1 > start) _sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(start, r - 1, c, c));
                    start = r;
                }
            }
        }

        #endregion

        #region 출력

        /// <summary>
        /// WPF 인쇄 대화상자로 보이는 열과 행을 표로 출력한다. 표는 늘 용지 너비에 맞춘다.
        /// 이 그리드에는 미리보기 창이 없으므로 _isShowPreview 여도 인쇄 대화상자만 띄운다.
        /// </summary>
        public bool PrintDialog(MjDataGridPrintContent _content, bool _isShowPreview = true, Window _owner = null, bool _isFitToPageWidth = false)
        {
            System.Windows.Controls.PrintDialog dlg = new System.Windows.Controls.PrintDialog();
            if (_content != null && _content.IsLandscape) dlg.PrintTicket.PageOrientation = PageOrientation.Landscape;
            if (dlg.ShowDialog() != true) return false;

            FlowDocument doc = BuildPrintDocument(_content);
            doc.PageWidth = dlg.PrintableAreaWidth;
            doc.PageHeight = dlg.PrintableAreaHeight;
            doc.PagePadding = new Thickness(40);
            doc.ColumnWidth = double.PositiveInfinity;

            string title = (_content != null && !string.IsNullOrEmpty(_content.Header.Title)) ? _content.Header.Title
                : XtraLocalizer<PrintingStringId>.GetString(PrintingStringId.DefaultPrintJobDescription, "Grid");
            dlg.PrintDocument(((IDocumentPaginatorSource)doc).DocumentPaginator, title);
            return true;
        }

        private FlowDocument BuildPrintDocument(MjDataGridPrintContent _content)
        {
            FlowDocument doc = new FlowDocument() { FontFamily = new System.Windows.Media.FontFamily("Malgun Gothic"), FontSize = 10 };
            if (_content != null)
            {
                if (!string.IsNullOrEmpty(_content.Header.Title))
                    doc.Blocks.Add(new Paragraph(new Run(_content.Header.Title)) { FontSize = 16, FontWeight = FontWeights.Bold, TextAlignment = TextAlignment.Center });
                if (!string.IsNullOrEmpty(_content.Header.CenterText))
                    doc.Blocks.Add(new Paragraph(new Run(_content.Header.CenterText)) { TextAlignment = TextAlignment.Center });
                if (!string.IsNullOrEmpty(_content.Header.LeftText))
                    doc.Blocks.Add(new Paragraph(new Run(_content.Header.LeftText)) { TextAlignment = TextAlignment.Left });
            }

            List<GridColumn> cols = VisibleColumns();
            System.Windows.Documents.Table table = new System.Windows.Documents.Table() { CellSpacing = 0, BorderBrush = Brushes.Black, BorderThickness = new Thickness(0.5) };
            foreach (GridColumn col in cols) table.Columns.Add(new TableColumn());
            TableRowGroup group = new TableRowGroup();
            TableRow headRow = new TableRow() { FontWeight = FontWeights.Bold, Background = Brushes.LightGray };
            foreach (GridColumn col in cols) headRow.Cells.Add(PrintCell(Convert.ToString(col.Header ?? col.FieldName)));
            group.Rows.Add(headRow);
            for (int h = 0; h < VisibleRowCount; h++)
            {
                object row = GetRow(h);
                TableRow tr = new TableRow();
                foreach (GridColumn col in cols) tr.Cells.Add(PrintCell(GetDisplayText(row, col)));
                group.Rows.Add(tr);
            }
            table.RowGroups.Add(group);
            doc.Blocks.Add(table);
            return doc;
        }

        private static TableCell PrintCell(string _text)
        {
            return new TableCell(new Paragraph(new Run(_text))) { BorderBrush = Brushes.Black, BorderThickness = new Thickness(0.5), Padding = new Thickness(2) };
        }

        #endregion
    }
}
