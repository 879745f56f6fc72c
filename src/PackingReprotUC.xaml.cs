/*
 * Lists packing inspection results for sales in a date range in a DevExpress grid grouped by
 * invoice, plays the recorded packing file of a row, uploads such files by FTP and cancels
 * packing. RefreshSheet picks one of four SQL shapes from the add-on flag, the BasePackingType
 * setting and the deal-number checkbox, loads the result into m_dtTable and binds it to the grid.
 * The upload and cancel flows read the grid's selected rows and act once per distinct invoice
 * value. They then patch the matching rows of m_dtTable in place instead of querying again.
 * Window_Loaded must run before any upload, since it creates the upload work table.
 */
using MjLib;
using MjWpfControls;
using MjWpfForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Garbenix.BaseClasses;
using Garbenix.DbObject;
using Garbenix.Modules;
using Garbenix.Properties;

namespace Garbenix
{
    [DesignTimeVisible(false)]
    public partial class PackingReprotUC : MdiChildCommon
    {
        /// <summary>
        /// Local folder for recorded packing files, under the application base directory.
        /// VidioView_Det looks here first and, after an FTP download, plays the path built here.
        /// PlayProcess checks again that the file exists, so a download that lands anywhere else
        /// ends in the not-found message.
        /// </summary>
        private string m_OutputDirectory = System.AppDomain.CurrentDomain.BaseDirectory + "\\패킹영상";

        /// <summary>
        /// Current query result bound to dataGrid1. RefreshSheet disposes and replaces it, and the
        /// upload and cancel flows edit its rows in place. It is null until the first query, which
        /// FtpUploadValid and InvoiceDelValid test for.
        /// </summary>
        private DataTable m_dtTable;
        /// <summary>
        /// Per-user settings for this form. They also hold the deal-number checkbox state under the
        /// key chkDealNum, and their ID is the key from which the grid and search-setup settings
        /// are loaded.
        /// </summary>
        private IConfigManager m_cfgForm;
        /// <summary>
        /// Grid layout settings keyed by the form config ID and passed to SetMjStyle in InitSpread.
        /// </summary>
        private IConfigManager m_cfgGrid;

        /// <summary>
        /// Packing data mode, read once from application settings, so a change only applies when
        /// the form is opened again. 0 selects the box-space tables with per-product sums, 1 also
        /// shows the deal-number checkbox and storehouse filter, and any nonzero value uses the
        /// sale line queries. It also decides which table a packing cancel resets.
        /// </summary>
        private int m_iBasePackingData;
        /// <summary>
        /// Work table with invoice and message columns, created in Window_Loaded and cleared at the
        /// start of each FTP upload.
        /// </summary>
        private DataTable m_dtTable_Err;
        /// <summary>
        /// List of distinct invoice and file name pairs to upload. FtpUploadValid rebuilds it from
        /// the selection and VideoFileUpload_Mast walks it. It stays null until Window_Loaded runs.
        /// </summary>
        private DataTable m_dtTable_Upload;

        /// <summary>
        /// Search field chooser. RefreshSheet turns txtFind's text into an extra WHERE condition
        /// through GetSQL when at least one field is selected.
        /// </summary>
        private FindSetupWindow m_FindSetupWindow;

        /// <summary>
        /// Loads the settings in dependency order: the grid and search-setup configs are keyed from
        /// the form config's ID, so m_cfgForm must exist first. The search window gets its own
        /// config under that ID plus "_FindSetup". Field registration and grid styling wait for
        /// Window_Loaded.
        /// </summary>
        public PackingReprotUC()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name);
            m_cfgGrid = GMod.GetUserGridConfig(m_cfgForm.GetID());
            m_FindSetupWindow = new FindSetupWindow(GVar.Db.DataBaseKind, GMod.GetUserConfig(m_cfgForm.GetID() + "_FindSetup"));

            m_iBasePackingData = Garbenix.Properties.Settings.Default.BasePackingType;

            m_dtTable_Err = null;
            m_dtTable_Upload = null;
        }

        #region [컨트롤 이벤트 처리부분]

        /// <summary>
        /// Runs once the form is loaded. If LoadedCommon rejects the form config, the form closes
        /// and nothing below runs, which leaves the work tables null.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!LoadedCommon(m_cfgForm))
            {
                this.Close();
                return;
            }

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this.dataGrid1, "VS2010");

            // Registers customer code with an exact match and customer name and alias with LIKE as
            // search fields. GetSQL later combines the selected ones with txtFind's text. Saved
            // recent choices are loaded only after all three exist.
            m_FindSetupWindow.AddA("c.code1", "거래처코드", FindSetupWindow.OperatorType.EQUAL, true);
            m_FindSetupWindow.AddA("c.comp_name", "거래처명", FindSetupWindow.OperatorType.LIKE, true);
            m_FindSetupWindow.AddA("c.comp_alias", "거래처약칭", FindSetupWindow.OperatorType.LIKE, true);

            m_FindSetupWindow.LoadRecentSetting();

            m_FindSetupWindow.Owner = this.Owner;

            InitSpread();

            // Mode 1 only. Shows the deal-number checkbox and restores it by comparing the stored
            // text with bool's text form, so only "True" checks it. It then relabels the invoice
            // caption to match and fills the storehouse list with an ALL top item, passing the
            // login user's storehouse code.
            if (m_iBasePackingData == 1) {
                chkDealNum.Visibility = Visibility.Visible;
                if(m_cfgForm.GetValue("chkDealNum", false.ToString()) == true.ToString()) {
                    chkDealNum.IsChecked = true;
                }
                else {
                    chkDealNum.IsChecked = false;
                }
                SetDealStatus();

                dckStore.Visibility = Visibility.Visible;
                FillComboBoxUtil.Fill(this.cmbStoreHouses
                    , StoreHousesTable.GetFillComboBoxData(GVar.LoginUser.OfficeCode, "")
                    , FillComboBoxUtil.TopItemType.ALL
                    , GVar.LoginUser.StoreHouseCode);

            }

            // btnFtpUpload_Click clears both tables on every click, so it depends on them existing
            // from this point on.
            m_dtTable_Err = GetSLErrEmptyTable(0).Copy();
            m_dtTable_Upload = GetSLErrEmptyTable(1).Copy();
        }

        /// <summary>
        /// Returns a new empty table keyed by invoice number. Type 0 adds a msg column and any
        /// other value a filename column. Window_Loaded stores a copy, so each stored table stands
        /// alone.
        /// </summary>
        private DataTable GetSLErrEmptyTable(int _iType)
        {
            DataTable table = new DataTable();
            if (_iType == 0)
            {
                table.Columns.Add(new DataColumn("invoiceno_det_moto", typeof(string)));
                table.Columns.Add(new DataColumn("msg", typeof(string)));
            }
            else
            {
                table.Columns.Add(new DataColumn("invoiceno_det_moto", typeof(string)));
                table.Columns.Add(new DataColumn("filename", typeof(string)));
            }

            return table;
        }

        /// <summary>
        /// Applies the stored grid style, then number formats and column visibility by mode.
        /// Quantity, price and amount columns take their decimal places from the database config.
        /// Box and piece counts are whole numbers and are shown only when box units are in use.
        /// Each column hidden below is one the current mode's query does not return; clearing
        /// ShowInColumnChooser stops users from showing it again.
        /// </summary>
        private void InitSpread()
        {
            dataGrid1.SetMjStyle(m_cfgGrid, this, MjDataGrid.MjDataGridStyle.Excel_Like, MjDataGrid.CustomSummaryType.Default, true);

            dataGrid1.SetColumnTypeNumber("qty", GVar.ConfigDB.OptQtyDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("price", GVar.ConfigDB.OptPriceDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("sup_amt", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("vat", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("dc", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("tot_amt", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("box_qty", 0, false, false, true);
            dataGrid1.SetColumnTypeNumber("pce_qty", 0, false, false, true);

            if (GVar.IsBoxUse)
            {
                dataGrid1.SetColumnHidden("box_qty", false);
                dataGrid1.SetColumnHidden("pce_qty", false);
            }
            else
            {
                dataGrid1.SetColumnHidden("box_qty", true);
                dataGrid1.SetColumnHidden("pce_qty", true);
            }

            // In the add-on layout its query has no box, weight, volume, timing or cancel columns,
            // so they are hidden. Its inspection_date, which only this query returns, is offered
            // in the column chooser.
            if (GVar.ConfigDB.AddonBramezaYn)// 재사용 양식이면
            {
                dataGrid1.Columns.GetColumnByFieldName("box_name").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("box_name").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_weight").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_weight").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_volume").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_volume").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_volume").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("sum_volume").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_stime").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_stime").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_etime").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_etime").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_diff").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_diff").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_cancel").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_cancel").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_cancel_time").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_cancel_time").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_up").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_up").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_up_time").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("data_ex_up_time").ShowInColumnChooser = false;
                dataGrid1.Columns.GetColumnByFieldName("inspection_date").ShowInColumnChooser = true;
            }
            else
            {
                // Box-space mode formats weight and volume with the weight decimal setting and has
                // no price, amount or store columns.
                if (m_iBasePackingData == 0)
                {
                    dataGrid1.SetColumnTypeNumber("sum_weight", GVar.ConfigDB.OptWgtDecNum, false, false, true);
                    dataGrid1.SetColumnTypeNumber("sum_volume", GVar.ConfigDB.OptWgtDecNum, false, false, true);

                    dataGrid1.Columns.GetColumnByFieldName("price").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("price").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("sup_amt").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("sup_amt").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("vat").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("vat").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("dc").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("dc").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("tot_amt").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("tot_amt").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("store_name").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("store_name").ShowInColumnChooser = false;
                }
                else
                {
                    // Sale-line modes return no box name, weight or volume.
                    dataGrid1.Columns.GetColumnByFieldName("box_name").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("box_name").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("sum_weight").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("sum_weight").ShowInColumnChooser = false;
                    dataGrid1.Columns.GetColumnByFieldName("sum_volume").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("sum_volume").ShowInColumnChooser = false;
                }
            }
        }

        /// <summary>
        /// Close path of the window: closes the search setup window it owns, then saves the form
        /// and grid layout settings.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            m_FindSetupWindow.Close();
            ClosingCommon(m_cfgForm);
            dataGrid1.MjSaveLayout();
        }

        /// <summary>
        /// Checks permissions after rendering. Without view-or-use rights the form closes itself.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (!GVar.Auth.CheckAuth(this.GetType().Name, AuthorityType.VIEW_OR_USE, false
                                                              , true, true))
            {
                this.Close();
                return;
            }
        }

        /// <summary>
        /// Close path of the docking host: saves the same settings as the window path but leaves
        /// the search setup window alone.
        /// </summary>
        private void Window_Closing(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e)
        {
            ClosingCommon(m_cfgForm);
            dataGrid1.MjSaveLayout();
        }

        /// <summary>
        /// Function keys act only with no modifier held: F4 cancels packing, F5 queries, F7 prints
        /// and F8 exports to Excel. Only F4 marks the key handled, so the others keep routing after
        /// their click.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F4:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnDel);
                        e.Handled = true;
                    }
                    break;

                case Key.F5:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnQuery);
                    }
                    break;

                case Key.F7:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnPrint);
                    }
                    break;

                case Key.F8:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnExcel);
                    }
                    break;
            }
        }

        /// <summary>
        /// Prints the grid in landscape. The header holds the form title, the office name, and the
        /// picker's date range after the period label resource.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            MjDataGridPrintContent printContent = new MjDataGridPrintContent();
            printContent.Header.Title = this.Title;
            printContent.Header.LeftText = GVar.LoginUser.OfficeName;
            printContent.Header.CenterText = Garbenix.Properties.Resources.Str04545 + " "                    // 조회기간
                                            + dtpDate.SelectedDate1.ToShortDateString() // 매출일자
                                            + " ~ "
                                            + dtpDate.SelectedDate2.ToShortDateString();
            printContent.IsLandscape = true;

            dataGrid1.PrintDialog(printContent);
        }

        private void btnExcel_Click(object sender, RoutedEventArgs e)
        {
            GMod.ExportToExcel(dataGrid1);
        }

        /// <summary>
        /// Shows a wait dialog and wait cursor around RefreshSheet, which runs on the UI thread,
        /// then restores both.
        /// </summary>
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            WaitDialog wd = new WaitDialog(Application.Current.MainWindow, "자료조회중..");
            this.Cursor = Cursors.Wait;

            RefreshSheet();

            this.Cursor = Cursors.Arrow;
            wd.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Enter in the invoice box raises the query button's Click event directly.
        /// </summary>
        private void txtSearchInvoice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btnQuery.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
        }

        /// <summary>
        /// Skips selection changes that removed nothing, such as a list's first selection. A query
        /// runs only when an earlier state is replaced.
        /// </summary>
        private void cmbOrdState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count == 0) return;
            ControlsUtil.PerformClick(btnQuery);
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling backslashes and then single
        /// quotes; for example a'b\c becomes a''b\\c. Null comes back as null.
        /// </summary>
        private static string EscapeSql(string _sValue)
        {
            if (_sValue == null) return _sValue;
            return _sValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Builds one of four queries, runs it and rebinds the grid. Each branch applies the same
        /// filter set: a non-empty invoice key, and a sale date between the picker's two bounds
        /// inclusive. It adds an exact invoice or deal number from txtSearchInvoice, and state
        /// index 1 for inspected or 2 for waiting, with index 0 adding no state filter. The last
        /// filter is the search window's condition.
        /// </summary>
        private void RefreshSheet()
        {
            string sSQL = string.Empty;
            string sWHERE = string.Empty;

            // Add-on mode filters on the header table m, because the invoice number and inspection
            // state live there.
            if (GVar.ConfigDB.AddonBramezaYn)// 재사용 양식이면
            {
                sSQL = GetSqlSelect_Brameza();
                sWHERE = " AND m.invoiceno_det_moto <> ''";
                // BETWEEN includes both bounds, so a one-day range uses the same date twice.
                sWHERE += string.Format(" AND m.dealdate BETWEEN '{0:yyyy-MM-dd}' AND '{1:yyyy-MM-dd}'", dtpDate.Text1, dtpDate.Text2);

                if (txtSearchInvoice.Text != string.Empty)
                {
                    sWHERE += " AND m.invoiceno_det_moto = '" + EscapeSql(txtSearchInvoice.Text) + "'";
                }

                if (cmbOrdState.SelectedIndex == 1) // 검수됨
                {
                    sWHERE += string.Format(" AND m.inspection_type = {0}", 1);
                }
                else if (cmbOrdState.SelectedIndex == 2) // 검수대기중
                {
                    sWHERE += string.Format(" AND m.inspection_type = {0}", 0);
                }

                // The search condition is added only when there is text and at least one field is
                // selected. It is wrapped in parentheses so any OR inside it stays within this
                // AND.
                if (txtFind.Text != string.Empty && m_FindSetupWindow.SelCount() > 0)
                {
                    sWHERE += " AND (" + m_FindSetupWindow.GetSQL(txtFind.Text, false, false) + ")";
                }

                // Every condition starts with " AND". Substring(4) strips the first one, so the
                // clause reads " WHERE m.invoiceno_det_moto <> ''" followed by the remaining ANDs.
                if (sWHERE != string.Empty)
                {
                    sSQL += " WHERE" + sWHERE.Substring(4);
                }

                // Ordering by header index and line sequence keeps the lines of one invoice
                // together and in entry order.
                sSQL += " ORDER BY m.midx, d.seq";
            }
            else
            {
                // Box-space mode nests three levels. The innermost select picks box headers (h) in
                // the period with customer, consignee and file data. The middle level joins their
                // detail lines (b) and sums quantity per header and product. The outer level adds
                // product and box data and joins per-invoice weight and volume totals.
                if (m_iBasePackingData == 0)
                {
                    // 단품별 조회
                    sSQL = "SELECT";
                    sSQL += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                    sSQL += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    sSQL += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";
                    sSQL += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    sSQL += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                    sSQL += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename, a.ftpupload,";
                    sSQL += " a.pakingbox_code, a.qty,";
                    // Splits the summed quantity by the product's pack size into full packs and
                    // leftover pieces. For qty 25 and packqty 12, box_qty is 2 and pce_qty is 1.
                    sSQL += " a.qty DIV p.packqty as box_qty, MOD(a.qty, p.packqty) as pce_qty,";
                    sSQL += " p.code AS pcode, p.code1 AS pcode1, p.code2 AS pcode2, p.pce_bcode1, p.unit,";
                    // A header whose box code has no box list entry gets a fixed default box name
                    // and a base weight of 0, so its sum_weight is then just the header weight.
                    sSQL += " p.name AS pname, IFNULL(c.box_name, '경동택배') AS box_name";
                    sSQL += " , a.sum_weight + IFNULL(c.base_weight, 0) AS sum_weight";
                    sSQL += " , a.sum_volume";
                    sSQL += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel";
                    sSQL += " , a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                    // The packing duration is computed only when both the start and end times
                    // exist; otherwise it stays NULL.
                    sSQL += " , CASE WHEN a.data_ex_etime IS NOT NULL AND a.data_ex_stime IS NOT NULL THEN";
                    sSQL += " TIMEDIFF(a.data_ex_etime, a.data_ex_stime) ELSE NULL END AS data_ex_diff";
                    // Builds the group caption: the invoice view text plus the invoice's total
                    // weight including box base weights, and its total volume. Each total shows no
                    // decimals when it is whole and two otherwise, so 8 prints as 8 and 8.5 as
                    // 8.50.
                    sSQL += " , CONCAT(";
                    sSQL += " a.invoiceno_det_moto_view,";
                    sSQL += " ' [무게(박스포함) : ',";
                    sSQL += " IF(b.sum_weight_h = FLOOR(b.sum_weight_h), FORMAT(b.sum_weight_h, 0), FORMAT(b.sum_weight_h, 2)),";
                    sSQL += " ', 부피 : ',";
                    sSQL += " IF(b.sum_volume_h = FLOOR(b.sum_volume_h), FORMAT(b.sum_volume_h, 0), FORMAT(b.sum_volume_h, 2)),";
                    sSQL += " ']'";
                    sSQL += " ) AS invoiceno_det_moto_view";
                    sSQL += " FROM";
                    sSQL += " (";
                    sSQL += " SELECT";
                    sSQL += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                    sSQL += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    sSQL += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";
                    sSQL += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    sSQL += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                    sSQL += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename, a.ftpupload,";
                    sSQL += " a.invoiceno_det_moto_view,  a.pakingbox_code, b.pcode, SUM(b.qty) AS qty";
                    sSQL += " ,a.sum_weight, a.sum_volume";
                    sSQL += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel";
                    sSQL += " , a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                    sSQL += " FROM";
                    sSQL += " (";
                    sSQL += " SELECT";
                    sSQL += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate";
                    sSQL += " , h.midx, c.comp_name, c.comp_alias, m.ccode";
                    sSQL += " , c.code2 AS ccode2, c.code1 AS ccode1";
                    sSQL += " , m.ocode, h.invoiceno_det_moto, h.inspection_type";
                    sSQL += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                    sSQL += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                    sSQL += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                    sSQL += " , h.consignee_name AS d_consignee_name, h.consignee_telno AS d_telno, h.consignee_hpno AS d_hpno";
                    sSQL += " , CONCAT(h.consignee_zipcode, ' ', h.consignee_addr_m, ' ', h.consignee_addr_d) AS d_consignee_address";
                    sSQL += " , h.consignee_zipcode AS d_zipcode, h.consignee_addr_m AS d_addr_m, h.consignee_addr_d AS d_addr_d, h.transport_msg AS d_transport_msg";
                    sSQL += " , IFNULL(f.filename, '') AS filename, IFNULL(f.ftpupload, 0) AS ftpupload";
                    // The view text is the bare invoice number when no file is recorded. Otherwise
                    // the file name follows in brackets, so invoice A100 with file clip1 shows as
                    // A100[clip1].
                    sSQL += " , CASE WHEN IFNULL(f.filename, '') = '' THEN h.invoiceno_det_moto";
                    sSQL += " ELSE CONCAT(h.invoiceno_det_moto, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
                    sSQL += " , h.pakingbox_code";
                    sSQL += " , h.sum_weight, h.sum_volume";
           
                    sSQL += " , h.data_ex, h.data_ex_stime, h.data_ex_etime, h.data_cancel";
                    sSQL += " , h.data_cancel_time, h.data_ex_up, h.data_ex_up_time";
                    sSQL += " FROM sale_m AS m";
                    sSQL += " INNER JOIN customers AS c ON m.ccode = c.code";
                    sSQL += " INNER JOIN zalletra_box_space_sale_m AS h ON m.midx = h.midx_sale";
                    // The file table is left-joined so invoices without a recording still appear,
                    // with an empty filename and ftpupload 0.
                    sSQL += " LEFT JOIN sale_packing_file AS f ON h.invoiceno_det_moto = f.invc_no";
                    sSQL += " WHERE";
                    sSQL += " h.invoiceno_det_moto <> ''";
                    sSQL += string.Format(" AND m.dealdate BETWEEN '{0:yyyy-MM-dd}' AND '{1:yyyy-MM-dd}'", dtpDate.Text1, dtpDate.Text2);

                    if (txtSearchInvoice.Text != string.Empty)
                    {
                        sSQL += " AND h.invoiceno_det_moto = '" + EscapeSql(txtSearchInvoice.Text) + "'";
                    }

                    if (cmbOrdState.SelectedIndex == 1) // 검수됨
                    {
                        sSQL += string.Format(" AND h.inspection_type = {0}", 1);
                    }
                    else if (cmbOrdState.SelectedIndex == 2) // 검수대기중
                    {
                        sSQL += string.Format(" AND h.inspection_type = {0}", 0);
                    }

                    if (txtFind.Text != string.Empty && m_FindSetupWindow.SelCount() > 0)
                    {
                        sSQL += " AND (" + m_FindSetupWindow.GetSQL(txtFind.Text, false, false) + ")";
                    }

                    // The filters sit inside this subquery, so only headers that pass them reach
                    // the detail join and the per-product sum.
                    sSQL += " ) AS a";
                    sSQL += " INNER JOIN zalletra_box_space_sale_d AS b ON a.midx = b.midx";
                    // Grouping by every header column plus b.pcode gives one row per header and
                    // product, with qty as the sum of that product's detail lines.
                    sSQL += " GROUP BY";
                    sSQL += " a.dealdate, a.midx, a.comp_name, a.comp_alias, a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    sSQL += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address, a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    sSQL += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode, a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename, a.ftpupload,";
                    sSQL += " a.invoiceno_det_moto_view, a.pakingbox_code, b.pcode";
                    sSQL += " , a.sum_weight, a.sum_volume";
                    sSQL += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel";
                    sSQL += " , a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";


                    sSQL += " ) AS a";
                    // The inner join on product_m drops product codes that have no product row.
                    // The left join on the box list keeps headers whose box code is missing.
                    sSQL += " INNER JOIN product_m AS p ON a.pcode = p.code";
                    sSQL += " LEFT JOIN zalletra_pakingboxlist AS c ON a.pakingbox_code = c.code";
                    // Computes per-invoice totals: each header adds its weight plus its box base
                    // weight, and headers that share an invoice are summed. Two headers of 3.2 and
                    // 4.3, each with base weight 0.5, give 8.5.
                    sSQL += " INNER JOIN ( SELECT";
                    sSQL += " a.invoiceno_det_moto, SUM(a.sum_weight) AS sum_weight_h, SUM(a.sum_volume) AS sum_volume_h";
                    sSQL += " FROM (";
                    sSQL += " SELECT h.invoiceno_det_moto, IFNULL(p.base_weight, 0) +h.sum_weight AS sum_weight, h.sum_volume";
                    sSQL += " FROM sale_m AS m";
                    sSQL += " INNER JOIN customers AS c ON m.ccode = c.code";
                    sSQL += " INNER JOIN zalletra_box_space_sale_m AS h ON m.midx = h.midx_sale";
                    sSQL += " LEFT JOIN zalletra_pakingboxlist AS p ON h.pakingbox_code = p.code";
                    sSQL += " WHERE";
                    sSQL += " h.invoiceno_det_moto <> ''";
                    // The same filters are repeated here so the totals cover exactly the headers
                    // listed above. If only one filter set changed, the inner join by invoice
                    // could drop rows or give captions that do not match them.
                    sSQL += string.Format(" AND m.dealdate BETWEEN '{0:yyyy-MM-dd}' AND '{1:yyyy-MM-dd}'", dtpDate.Text1, dtpDate.Text2);

                    if (txtSearchInvoice.Text != string.Empty)
                    {
                        sSQL += " AND h.invoiceno_det_moto = '" + EscapeSql(txtSearchInvoice.Text) + "'";
                    }

                    if (cmbOrdState.SelectedIndex == 1) // 검수됨
                    {
                        sSQL += string.Format(" AND h.inspection_type = {0}", 1);
                    }
                    else if (cmbOrdState.SelectedIndex == 2) // 검수대기중
                    {
                        sSQL += string.Format(" AND h.inspection_type = {0}", 0);
                    }

                    if (txtFind.Text != string.Empty && m_FindSetupWindow.SelCount() > 0)
                    {
                        sSQL += " AND (" + m_FindSetupWindow.GetSQL(txtFind.Text, false, false) + ")";
                    }

                    sSQL += " ) AS a";
                    sSQL += " GROUP BY a.invoiceno_det_moto) AS b ON a.invoiceno_det_moto = b.invoiceno_det_moto";
                    sSQL += " ORDER BY a.midx";
                }
                else
                {
                    // Sale-line mode is keyed by the invoice number stored on each sale line (d),
                    // so the filters use d's columns.
                    if (chkDealNum.IsChecked == false) 
                    {
                        sSQL = GetSqlSelect();
                        sWHERE = " AND d.invoiceno_det_moto <> ''";
                        sWHERE += string.Format(" AND m.dealdate BETWEEN '{0:yyyy-MM-dd}' AND '{1:yyyy-MM-dd}'", dtpDate.Text1, dtpDate.Text2);

                        if (txtSearchInvoice.Text != string.Empty)
                        {
                            sWHERE += " AND d.invoiceno_det_moto = '" + EscapeSql(txtSearchInvoice.Text) + "'";
                        }

                        if (cmbOrdState.SelectedIndex == 1) // 검수됨
                        {
                            sWHERE += string.Format(" AND d.inspection_type = {0}", 1);
                        }
                        else if (cmbOrdState.SelectedIndex == 2) // 검수대기중
                        {
                            sWHERE += string.Format(" AND d.inspection_type = {0}", 0);
                        }

                        if (txtFind.Text != string.Empty && m_FindSetupWindow.SelCount() > 0)
                        {
                            sWHERE += " AND (" + m_FindSetupWindow.GetSQL(txtFind.Text, false, false) + ")";
                        }

                        if (sWHERE != string.Empty)
                        {
                            sSQL += " WHERE" + sWHERE.Substring(4);
                        }

                        sSQL += " ORDER BY m.midx, d.seq";
                    }
                    else {
                        // In deal-number mode the query shows m.dealnum under the invoice column
                        // names, so the search box matches m.dealnum. This mode adds a storehouse
                        // filter.
                        sSQL = GetSqlSelect_DealNum();
                        // sWHERE is still empty here, so this condition comes first, and its "
                        // AND" is the one Substring(4) strips.
                        sWHERE += string.Format(" AND m.dealdate BETWEEN '{0:yyyy-MM-dd}' AND '{1:yyyy-MM-dd}'", dtpDate.Text1, dtpDate.Text2);

                        if (txtSearchInvoice.Text != string.Empty)
                        {
                            sWHERE += " AND m.dealnum = '" + EscapeSql(txtSearchInvoice.Text) + "'";
                        }

                        if (cmbOrdState.SelectedIndex == 1) // 검수됨
                        {
                            sWHERE += string.Format(" AND d.inspection_type = {0}", 1);
                        }
                        else if (cmbOrdState.SelectedIndex == 2) // 검수대기중
                        {
                            sWHERE += string.Format(" AND d.inspection_type = {0}", 0);
                        }
                        // Index 0 is the ALL top item and adds no filter. Otherwise the selected
                        // storehouse code limits the sale lines.
                        if(cmbStoreHouses.SelectedIndex > 0) {
                            sWHERE += " AND d.scode = " + cmbStoreHouses.SelectedValue?.ToString();
                        }
                        if (txtFind.Text != string.Empty && m_FindSetupWindow.SelCount() > 0)
                        {
                            sWHERE += " AND (" + m_FindSetupWindow.GetSQL(txtFind.Text, false, false) + ")";
                        }

                        if (sWHERE != string.Empty)
                        {
                            sSQL += " WHERE" + sWHERE.Substring(4);
                        }

                        sSQL += " ORDER BY m.midx, d.seq";
                    }
                }                
            }            

            // Replaces the result table, binds it and clears the grouping left from the last
            // result. When rows came back, it groups by the invoice view column with every group
            // expanded, so each invoice or deal shows as one block. In box-space mode that block's
            // caption carries the weight and volume totals.
            if (m_dtTable != null) m_dtTable.Dispose();
            m_dtTable = GVar.Db.GetDataTable(sSQL, true, false);
            dataGrid1.ItemsSource = m_dtTable;
            dataGrid1.ClearGrouping();

            if (m_dtTable.Rows.Count > 0)
            {
                dataGrid1.Columns["invoiceno_det_moto_view"].GroupIndex = 0;
                dataGrid1.ExpandAllGroups();
            }
        }

        /// <summary>
        /// Returns the select and joins for sale-line mode; RefreshSheet appends WHERE and ORDER
        /// BY. Invoice number, inspection state, consignee and timing come from the line (d), so
        /// lines of one sale may carry different invoices. The packing file is matched by the
        /// line's invoice.
        /// </summary>
        private string GetSqlSelect()
        {
            string sSQL = string.Empty;

            sSQL = "SELECT";
            sSQL += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
            sSQL += " , c.comp_name, c.comp_alias";
            sSQL += " , d.pname, d.pnorm, m.ccode";
            sSQL += " , c.code2 AS ccode2, c.code1 AS ccode1";
            sSQL += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
            sSQL += " , d.price";
            sSQL += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
            sSQL += " , m.ocode, p.code AS pcode";
            sSQL += " , p.code1 AS pcode1, p.code2 AS pcode2";
            sSQL += " , p.pce_bcode1";
            sSQL += " , d.data_created, d.data_creator";
            sSQL += " , d.data_updated, d.data_updater";
            sSQL += " , p.unit";
            sSQL += " , d.invoiceno_det_moto";
            sSQL += " , d.inspection_type";
            sSQL += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
            sSQL += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
            sSQL += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
            sSQL += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
            sSQL += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
            sSQL += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
            sSQL += " , IFNULL(f.filename, '') AS filename, IFNULL(f.ftpupload, 0) AS ftpupload";
            sSQL += " , CASE WHEN IFNULL(f.filename, '') = '' THEN d.invoiceno_det_moto";
            sSQL += " ELSE CONCAT(d.invoiceno_det_moto, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
            sSQL += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel";
            sSQL += " , d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";
            sSQL += " , CASE WHEN d.data_ex_etime IS NOT NULL AND d.data_ex_stime IS NOT NULL THEN";
            sSQL += " TIMEDIFF(d.data_ex_etime, d.data_ex_stime) ELSE NULL END AS data_ex_diff";
            sSQL += " FROM sale_m AS m";
            sSQL += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
            sSQL += " INNER JOIN customers AS c ON (m.ccode = c.code)";
            sSQL += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
            sSQL += " LEFT JOIN sale_packing_file AS f ON (d.invoiceno_det_moto = f.invc_no)";

            return sSQL;
        }

        /// <summary>
        /// Returns the select and joins for the add-on layout. Invoice, inspection state and date,
        /// consignee and audit columns come from the header table m, so all lines of a header share
        /// one invoice. The query returns no packing timing columns, which matches what InitSpread
        /// hides.
        /// </summary>
        private string GetSqlSelect_Brameza() // 재사용 양식
        {
            string sSQL = string.Empty;

            sSQL = "SELECT";
            sSQL += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
            sSQL += " , c.comp_name, c.comp_alias";
            sSQL += " , d.pname, d.pnorm, m.ccode";
            sSQL += " , c.code2 AS ccode2, c.code1 AS ccode1";
            sSQL += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
            sSQL += " , d.price";
            sSQL += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
            sSQL += " , m.ocode, p.code AS pcode";
            sSQL += " , p.code1 AS pcode1, p.code2 AS pcode2";
            sSQL += " , p.pce_bcode1";
            sSQL += " , m.data_created, m.data_creator";
            sSQL += " , m.data_updated, m.data_updater";
            sSQL += " , p.unit";
            sSQL += " , m.invoiceno_det_moto";
            sSQL += " , m.inspection_type";
            sSQL += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
            sSQL += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
            sSQL += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
            sSQL += " , m.consignee_name AS d_consignee_name, m.consignee_telno AS d_telno, m.consignee_hpno AS d_hpno";
            sSQL += " , CONCAT(m.consignee_zipcode, ' ', m.consignee_addr_m, ' ', m.consignee_addr_d) AS d_consignee_address";
            sSQL += " , m.consignee_zipcode AS d_zipcode, m.consignee_addr_m AS d_addr_m, m.consignee_addr_d AS d_addr_d, m.transport_msg AS d_transport_msg";
            sSQL += " , IFNULL(f.filename, '') AS filename, IFNULL(f.ftpupload, 0) AS ftpupload";
            sSQL += " , CASE WHEN IFNULL(f.filename, '') = '' THEN m.invoiceno_det_moto";
            sSQL += " ELSE CONCAT(m.invoiceno_det_moto, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
            sSQL += ", m.inspection_date";
            sSQL += " FROM brameza_sale_invoiceno_m AS m";
            sSQL += " INNER JOIN brameza_sale_invoiceno_d AS d ON(m.midx = d.midx)";
            sSQL += " INNER JOIN customers AS c ON(m.ccode = c.code)";
            sSQL += " INNER JOIN product_m AS p ON(d.pcode = p.code)";
            sSQL += " LEFT JOIN sale_packing_file AS f ON (m.invoiceno_det_moto = f.invc_no)";

            return sSQL;
        }

        /// <summary>
        /// Returns the select and joins for deal-number mode. m.dealnum is aliased as
        /// invoiceno_det_moto and is also used for the view text and the packing-file match, so
        /// grouping, playback, upload and cancel all work on deal numbers unchanged. The inner join
        /// on storehouses supplies store_name and drops lines whose storehouse code has no row.
        /// </summary>
        private string GetSqlSelect_DealNum()
        {
            string sSQL = string.Empty;

            sSQL = "SELECT";
            sSQL += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
            sSQL += " , c.comp_name, c.comp_alias";
            sSQL += " , d.pname, d.pnorm, m.ccode";
            sSQL += " , c.code2 AS ccode2, c.code1 AS ccode1";
            sSQL += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
            sSQL += " , d.price";
            sSQL += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
            sSQL += " , m.ocode, p.code AS pcode";
            sSQL += " , p.code1 AS pcode1, p.code2 AS pcode2";
            sSQL += " , p.pce_bcode1";
            sSQL += " , d.data_created, d.data_creator";
            sSQL += " , d.data_updated, d.data_updater";
            sSQL += " , p.unit";
            sSQL += " , m.dealnum AS invoiceno_det_moto";
            sSQL += " , d.inspection_type";
            sSQL += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
            sSQL += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
            sSQL += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
            sSQL += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
            sSQL += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
            sSQL += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
            sSQL += " , IFNULL(f.filename, '') AS filename, IFNULL(f.ftpupload, 0) AS ftpupload";
            sSQL += " , CASE WHEN IFNULL(f.filename, '') = '' THEN m.dealnum";
            sSQL += " ELSE CONCAT(m.dealnum, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
            sSQL += ", sh.name as store_name";
            sSQL += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel";
            sSQL += " , d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";
            sSQL += " , CASE WHEN d.data_ex_etime IS NOT NULL AND d.data_ex_stime IS NOT NULL THEN";
            sSQL += " TIMEDIFF(d.data_ex_etime, d.data_ex_stime) ELSE NULL END AS data_ex_diff";
            sSQL += " FROM sale_m AS m";
            sSQL += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
            sSQL += " INNER JOIN customers AS c ON (m.ccode = c.code)";
            sSQL += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
            sSQL += " INNER JOIN storehouses AS sh on (d.scode = sh.code)";
            sSQL += " LEFT JOIN sale_packing_file AS f ON (m.dealnum = f.invc_no)";

            return sSQL;
        }

        /// <summary>
        /// Enter on the grid plays the focused row's recording and is marked handled, so the grid
        /// does not also act on it.
        /// </summary>
        private void dataGrid1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                VidioView();
            }
        }

        /// <summary>
        /// Only a left double click plays a recording; other buttons are ignored.
        /// </summary>
        private void dataview_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            VidioView();
        }

        /// <summary>
        /// GetRowFileName returns null when no data row is focused, and an empty string when the
        /// row has no recorded file. Each case gets its own message and nothing is played.
        /// </summary>
        private void VidioView()
        {
            string sFile = GetRowFileName(dataGrid1.View.FocusedRowHandle);
            if (sFile == null)
            {
                MessageBox.Show("재생할 자료를 먼저 선택하여 주십시오.", "확인");
                return;
            }

            if (sFile == "")
            {
                MessageBox.Show("선택한 자료는 아직 영상기록자료가 없습니다.", "확인");
                return;
            }

            VidioView_Det(sFile);
        }

        /// <summary>
        /// Plays from the local folder when the file is there. Otherwise, only when the database
        /// setting Pack_Ftp서버사용 parses to 1, it downloads the file under a wait dialog and plays
        /// the same local path. That setting must hold an integer for int.Parse. The wait dialog is
        /// closed before any message or playback.
        /// </summary>
        private void VidioView_Det(string _sFile)
        {
            string sFullFileName = string.Empty;

            sFullFileName = System.IO.Path.Combine(m_OutputDirectory, _sFile);

            if (!File.Exists(sFullFileName))
            {
                if (int.Parse(GVar.ConfigDB.GetValue("Pack_Ftp서버사용", "0")) == 1)
                {
                    WaitDialog wdf = new WaitDialog(Application.Current.MainWindow, "영상파일 다운로드중");

                    // FTP 서버
                    if (!ModVideoFtp.Download_Det(_sFile, true))
                    {
                        wdf.Close();
                        MessageBox.Show("녹화된 영상을 해당 PC에서 찾을수 없습니다.", "확인");
                    }
                    else
                    {
                        wdf.Close();
                        PlayProcess(sFullFileName);
                    }
                }
                else
                {
                    MessageBox.Show("녹화된 영상을 해당 PC에서 찾을수 없습니다.", "확인");
                }
            }
            else
            {
                PlayProcess(sFullFileName);
            }
        }

        /// <summary>
        /// Hands the file to the shell, so the program associated with its extension opens it. Any
        /// exception becomes a message with the path, the exception text and a hint chosen by
        /// exception type. A Win32Exception is reported as having no associated program.
        /// </summary>
        private void PlayProcess(string _sOutPutFileFullName)
        {
            string sErr = string.Empty;

            try
            {
                if (!File.Exists(_sOutPutFileFullName))
                {
                    MessageBox.Show("녹화된 영상을 해당 PC에서 찾을수 없습니다.", "확인");
                    return;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = _sOutPutFileFullName,
                    UseShellExecute = true // 시스템에 연결된 기본 프로그램으로 파일을 엽니다.
                };

                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                sErr = "파일 실행 실패: " + _sOutPutFileFullName + "\n";
                sErr += "오류 메시지: " + ex.Message + "\n";

                // 예외 유형 확인
                if (ex is FileNotFoundException)
                {
                    sErr += "파일을 찾을 수 없습니다.";
                }
                else if (ex is Win32Exception)
                {
                    sErr += "실행 파일에 연결된 프로그램이 없습니다.";
                }
                else if (ex is UnauthorizedAccessException)
                {
                    sErr += "파일 접근 권한이 없습니다.";
                }
                else
                {
                    sErr += "알 수 없는 오류 발생.";
                }

                MessageBox.Show(sErr, "확인");
            }
        }

        /// <summary>
        /// A negative handle gives null; DevExpress uses negative handles for group rows and for no
        /// focused row. Otherwise it returns the row's filename text, which is empty when nothing
        /// is recorded, because every query turns a missing file into ''.
        /// </summary>
        private string GetRowFileName(int _rowHandle)
        {
            if (_rowHandle < 0) return null;

            DataRowView dataRowView = dataGrid1.GetRow(_rowHandle) as DataRowView;
            return dataRowView.Row["filename"].ToString();
        }

        /// <summary>
        /// Fills three display-only columns from the underlying values. inspection_type 0 and 1
        /// become the incomplete and complete texts, and an empty filename becomes the not-filmed
        /// text while any other becomes filmed. ftpupload 0 and 1 become the unprocessed and
        /// processed texts. DBNull, and any number other than 0 or 1, give an empty string.
        /// </summary>
        private void dataGrid1_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.Column == this.col_inspection_type_name)
                {
                    string sText = string.Empty;
                    if (e.GetListSourceFieldValue("inspection_type") != DBNull.Value)
                    {
                        int iVal = Convert.ToInt32(e.GetListSourceFieldValue("inspection_type"));
                        if (iVal == 0)
                        {
                            sText = "미완료";
                        }
                        else if (iVal == 1)
                        {
                            sText = "완료";
                        }
                    }
                    e.Value = sText;
                }
                else if (e.Column == this.col_filename_view)
                {
                    string sText = string.Empty;
                    if (e.GetListSourceFieldValue("filename") != DBNull.Value)
                    {
                        if (e.GetListSourceFieldValue("filename").ToString() == "")
                        {
                            sText = "미촬영";
                        }
                        else
                        {
                            sText = "촬영";
                        }
                    }
                    e.Value = sText;
                }
                else if (e.Column == this.col_ftpupload_view)
                {
                    string sText = string.Empty;
                    if (e.GetListSourceFieldValue("ftpupload") != DBNull.Value)
                    {
                        int iVal = Convert.ToInt32(e.GetListSourceFieldValue("ftpupload"));
                        if (iVal == 0)
                        {
                            sText = "미처리";
                        }
                        else if (iVal == 1)
                        {
                            sText = "처리";
                        }
                    }
                    e.Value = sText;
                }
                
            }
        }

        /// <summary>
        /// Clears both work tables before validation, so entries from an earlier upload never carry
        /// over. FtpUploadValid then refills the upload list from the current selection.
        /// </summary>
        private void btnFtpUpload_Click(object sender, RoutedEventArgs e)
        {
            m_dtTable_Err.Clear();
            m_dtTable_Upload.Clear();
            if (!FtpUploadValid()) return;
            this.Cursor = Cursors.Wait;
            VideoFileUpload_Mast();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns without a message when the FTP connection check fails. Otherwise it uploads each
        /// listed file in order, and after each success AfterUpload marks that invoice uploaded in
        /// the database and the grid. The progress dialog counts every attempt, successful or not.
        /// The message reports successes out of attempts; only a full success moves focus back to
        /// the grid.
        /// </summary>
        private void VideoFileUpload_Mast()
        {
            if (!ModVideoFtp.isFtpConnection()) return;

            int iCnt = m_dtTable_Upload.Rows.Count;
            int iSuccessCnt = 0;

            ProgressDialog prg = new ProgressDialog();
            prg.Show(Owner, "FTP업로드중...", iCnt);

            foreach (DataRow nRow in m_dtTable_Upload.Rows)
            {
                if (ModVideoFtp.Upload(nRow))
                {
                    AfterUpload(nRow["invoiceno_det_moto"].ToString());
                    iSuccessCnt++;
                }

                prg.Increase();
            }

            prg.Close();

            if (iCnt == iSuccessCnt)
            {
                FloatMsg.Show("※ 처리대상 " + iCnt.ToString() + "건 중 " + iSuccessCnt.ToString() + "건 성공", this);
                dataGrid1.Focus();
            }
            else
            {
                FloatMsg.Show("※ 처리대상 " + iCnt.ToString() + "건 중 " + iSuccessCnt.ToString() + "건 성공", this);
            }
        }

        /// <summary>
        /// Needs a loaded result and a non-empty selection. From the selected rows it keeps those
        /// with a recorded file and ftpupload 0, and adds each invoice once even when several lines
        /// share it. Three selected lines of one filmed, not yet uploaded invoice make one upload
        /// entry. Returns false with a message when nothing qualifies.
        /// </summary>
        private bool FtpUploadValid()
        {
            if (m_dtTable == null)
            {
                MessageBox.Show("검색된 자료가 없습니다.", Garbenix.Properties.Resources.Str01055);
                return false;
            }

            if (dataGrid1.SelectedItems.Count == 0)
            {
                MessageBox.Show("업로드할 송장자료를 선택하여 주십시오.", Garbenix.Properties.Resources.Str01055);
                return false;
            }

            // FTP업로드 처리할 자료 생성
            {
                if (dataGrid1.SelectedItems.Count > 0)
                {
                    foreach (DataRowView dr in dataGrid1.SelectedItems)
                    {
                        DataRow nRow = dr.Row;

                        if (nRow["filename"].ToString() != "" && int.Parse(nRow["ftpupload"].ToString()) == 0)
                        {
                            DataRow[] fRow = m_dtTable_Upload.Select("invoiceno_det_moto = '" + nRow["invoiceno_det_moto"].ToString() + "'");
                            if (fRow.Length == 0) SetFtpDataTable(nRow["invoiceno_det_moto"].ToString(), nRow["filename"].ToString());
                        }
                    }
                }

                if (m_dtTable_Upload.Rows.Count == 0)
                {
                    MessageBox.Show("[FTP업로드]을 처리할 자료가 없습니다.", Garbenix.Properties.Resources.Str01055);
                    return false;
                }
            }
            
            return true;
        }

        private void SetFtpDataTable(string _sInvoiceno_det_moto, string _sFileName)
        {
            DataRow dataRow = m_dtTable_Upload.NewRow();
            dataRow["invoiceno_det_moto"] = _sInvoiceno_det_moto;
            dataRow["filename"] = _sFileName;
            m_dtTable_Upload.Rows.Add(dataRow);
        }

        /// <summary>
        /// Sets ftpupload to 1 for the invoice in the packing-file table, then in every grid row of
        /// that invoice. AcceptChanges keeps these edits out of the rows' pending changes.
        /// </summary>
        private void AfterUpload(string _sInvoiceno_det_moto)
        {
            string sSQL = string.Empty;

            // 테이블 Update
            sSQL = "UPDATE sale_packing_file AS a SET";
            sSQL += " a.ftpupload = 1";
            sSQL += " WHERE";
            sSQL += " a.invc_no = '" + EscapeSql(_sInvoiceno_det_moto) + "'";
            GVar.Db.ExecuteNonQuerySilent(sSQL);

            // 그리드 Update
            DataRow[] dRow = m_dtTable.Select("invoiceno_det_moto = '" + _sInvoiceno_det_moto + "'");
            if (dRow.Length != 0)
            {
                for (int i = 0; i < dRow.Length; i++)
                {
                    dRow[i]["ftpupload"] = 1;
                    dRow[i].AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Saves the new checkbox state as bool text for the next load, switches the caption and
        /// column header, and queries again, because the two modes return different keys in the
        /// invoice column.
        /// </summary>
        private void chkDealNum_Click(object sender, RoutedEventArgs e)
        {
            m_cfgForm.SetValue("chkDealNum", chkDealNum.IsChecked.ToString());
            SetDealStatus();
            btnQuery.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }
    
        /// <summary>
        /// Keeps the search label and the group column header in step with the checkbox: deal
        /// number when checked, invoice number otherwise. A null IsChecked counts as unchecked.
        /// </summary>
        private void SetDealStatus() {
            if(chkDealNum.IsChecked == true) {
                labInvoice.Content = "거래번호:";
                this.dataGrid1.Columns.GetColumnByFieldName("invoiceno_det_moto_view").Header = "거래번호";
            }
            else {
                labInvoice.Content = "송장번호:";
                this.dataGrid1.Columns.GetColumnByFieldName("invoiceno_det_moto_view").Header = "송장번호";
            }
        }

        /// <summary>
        /// Ignores selection changes that removed nothing, such as the first fill. Otherwise it
        /// unbinds the grid and queries again for the new storehouse.
        /// </summary>
        private void cmbStoreHouses_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (e.RemovedItems.Count == 0) return;
            dataGrid1.ItemsSource = null;
            ControlsUtil.PerformClick(btnQuery);
        }
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            InvoiceDel();
        }

        /// <summary>
        /// Cancels packing for each distinct inspected invoice in the selection after a yes/no
        /// confirmation; answering No stops before any change. An invoice counts as a success only
        /// when InvoiceDel_Mst reports that its reset changed rows, and only then are its grid rows
        /// reset. The total counts distinct invoices, not selected rows.
        /// </summary>
        private void InvoiceDel()
        {
            double dTotalCnt;
            int iSuccessCnt;
            DataTable dtSumTable;

            if (!InvoiceDelValid(out dtSumTable)) return;

            if (MsgBox.ShowYesNo("정말 선택한 자료에 한해 [패킹취소] 처리를 하시겠습니까?", "패킹취소") == MessageBoxResult.No) return;

            dTotalCnt = dtSumTable.Rows.Count;
            iSuccessCnt = 0;

            ProgressDialog prg = new ProgressDialog();
            prg.Show(Owner, "패킹취소중...", dTotalCnt);

            foreach (DataRow nRow in dtSumTable.Rows)
            {
                if (InvoiceDel_Mst(nRow))
                {
                    GridUpdate(nRow);
                    iSuccessCnt++;
                }
                
                prg.Increase();
            }

            prg.Close();
            FloatMsg.Show("※ 처리대상 " + dTotalCnt.ToString() + "건 중 " + iSuccessCnt.ToString() + "건 성공", this);
        }

        /// <summary>
        /// Collects the distinct invoice values of selected rows whose inspection_type is 1 and
        /// skips the rest; inspection_type must hold an integer for int.Parse. Returns false with a
        /// message when there is no result, no selection, or no inspected invoice among the
        /// selection.
        /// </summary>
        private bool InvoiceDelValid(out DataTable _dtSumTable)
        {
            string sInvoiceno_det_moto = string.Empty;
            _dtSumTable = null;

            if (m_dtTable == null)
            {
                MessageBox.Show("검색된 자료가 없습니다.", Garbenix.Properties.Resources.Str01055);
                return false;
            }

            if (dataGrid1.SelectedItems.Count == 0)
            {
                MessageBox.Show("[패킹취소] 처리할 자료가 없습니다.", Garbenix.Properties.Resources.Str01055);
                return false;
            }

            _dtSumTable = new DataTable();
            _dtSumTable.Columns.Add("invoiceno_det_moto", typeof(string));

            List<string> listItem = new List<string>();

            if (dataGrid1.SelectedItems.Count > 0)
            {
                // 처리할 송장번호 찾기
                foreach (DataRowView dr in dataGrid1.SelectedItems)
                {
                    DataRow nRow = dr.Row;
                    if (int.Parse(nRow["inspection_type"].ToString()) == 1) // 검수완료 체크됨
                    {
                        sInvoiceno_det_moto = string.Empty;
                        sInvoiceno_det_moto = nRow["invoiceno_det_moto"].ToString();
                        if (!listItem.Contains(sInvoiceno_det_moto))
                        {
                            listItem.Add(sInvoiceno_det_moto);
                        }
                    }
                }

                foreach (string sItem in listItem)
                {
                    DataRow dataRow = _dtSumTable.NewRow();
                    dataRow["invoiceno_det_moto"] = sItem;
                    _dtSumTable.Rows.Add(dataRow);
                }
            }

            if (_dtSumTable.Rows.Count == 0)
            {
                MessageBox.Show("[패킹취소] 처리할 자료가 없습니다.", Garbenix.Properties.Resources.Str01055);
                return false;
            }

            return true;
        }

        /// <summary>
        /// First deletes the invoice's packing-file record when one exists. Then it resets the
        /// inspection state in the table the current mode reads: the add-on header, also clearing
        /// inspection_date, or the box-space header. In sale-line mode it resets the sale lines by
        /// invoice, and in deal-number mode every sale line of the deal through a join on sale_m.
        /// Returns true only when that update changed at least one row; a false result does not
        /// restore the deleted file record.
        /// </summary>
        private bool InvoiceDel_Mst(DataRow _nRow)
        {
            string sSQL = string.Empty;

            if (GVar.Db.GetRowCount("sale_packing_file", "invc_no = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'", true) > 0)
            {
                sSQL = "DELETE FROM sale_packing_file WHERE invc_no = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'";
                GVar.Db.ExecuteNonQuerySilent(sSQL);
            }

            // 테이블 Update
            if (GVar.ConfigDB.AddonBramezaYn) // 재사용 양식
            {
                sSQL = "UPDATE brameza_sale_invoiceno_m AS a SET";
                sSQL += " a.inspection_type = 0, a.inspection_date = NULL";
                sSQL += " WHERE";
                sSQL += " a.invoiceno_det_moto = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'";
            }
            else
            {
                if(m_iBasePackingData == 0)
                {
                    sSQL = "UPDATE zalletra_box_space_sale_m AS a SET";
                    sSQL += " a.inspection_type = 0";
                    sSQL += " WHERE";
                    sSQL += " a.invoiceno_det_moto = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'";
                }
                else
                {
                    if (chkDealNum.IsChecked == false)
                    {
                        sSQL = "UPDATE sale_d AS a SET";
                        sSQL += " a.inspection_type = 0";
                        sSQL += " WHERE";
                        sSQL += " a.invoiceno_det_moto = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'";
                    }
                    else {
                        sSQL = "UPDATE sale_d AS a";
                        sSQL += " INNER JOIN sale_m AS b ON a.midx = b.midx";
                        sSQL += " SET";
                        sSQL += " a.inspection_type = 0";
                        sSQL += " WHERE";
                        sSQL += " b.dealnum = '" + EscapeSql(_nRow["invoiceno_det_moto"].ToString()) + "'";
                    }
                }
            }

            if (GVar.Db.ExecuteNonQuerySilent(sSQL) > 0) return true;
            return false;
        }

        /// <summary>
        /// Repeats the cancel in the loaded rows of that invoice: state 0, an empty filename and
        /// ftpupload 0. In the add-on layout it also sets inspection_date to null, and only there,
        /// because that query is the only one with the column. AcceptChanges keeps the edits out of
        /// the rows' pending changes.
        /// </summary>
        private void GridUpdate(DataRow _nRow)
        {
            // 그리드 Update
            DataRow[] dRow = m_dtTable.Select("invoiceno_det_moto = '" + _nRow["invoiceno_det_moto"].ToString() + "'");
            if (dRow.Length != 0)
            {
                for (int i = 0; i < dRow.Length; i++)
                {
                    dRow[i]["inspection_type"] = 0;
                    dRow[i]["filename"] = "";
                    dRow[i]["ftpupload"] = 0;

                    if (GVar.ConfigDB.AddonBramezaYn)// 재사용 양식이면
                    {
                        dRow[i]["inspection_date"] = DBNull.Value;
                    }

                    dRow[i].AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Enter in the search text runs the query and is marked handled.
        /// </summary>
        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ControlsUtil.PerformClick(btnQuery);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the search field chooser as a dialog, passing the button. The fields chosen there
        /// feed GetSQL on the next RefreshSheet.
        /// </summary>
        private void btnFindSetup_Click(object sender, RoutedEventArgs e)
        {
            m_FindSetupWindow.ShowDialog(btnFindSetup);
        }
        #endregion [컨트롤 이벤트 처리부분]
    }
}
