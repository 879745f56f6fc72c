/*
 * Runs a packing inspection without a camera. A scanned invoice number loads that invoice's lines
 * into the grid. Each product barcode adds to the checked quantity of one unfinished line.
 * Completion (1) or cancellation (0) is then written back to the table the lines came from.
 * LoadInvoice chooses the source, GetSqlMain builds the query for it and SetInspection updates the
 * same source, so m_iSource must stay unchanged from loading to finishing. Configured end and stop
 * barcodes are checked before any input is treated as an invoice or a product.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using MjLib;
using MjWpfControls;

using Garbenix.DbObject;

namespace Garbenix
{
    /// <summary>
    /// 간편 패킹 검수 (MainWindow 의 "간편패킹처리"). 카메라 없이 송장을 불러와 상품 바코드로 수량을 맞추고
    /// 검수완료(inspection_type = 1) 또는 검수취소(0) 처리한다. 자료와 규칙은 PackingWindow 와 같다:
    /// 웹매출건(AddonBramezaYn) > 박스문의주문서(BasePackingType 0) > 건별주문서(1, 송장번호가 없으면 거래번호).
    /// 설정은 SimplePackingSetUpWindow 가 저장하는 패킹_간소화_* 값이다.
    /// </summary>
    public partial class SimplePackingWindow : Window
    {
        IConfigManager m_cfgForm = null;                // 폼컨피그 (패킹_간소화_바로_검수완료 도 여기에 있다)
        IConfigManager m_cfgGrid = null;                // 그리드컨피그
        /// <summary>
        /// Holds the loaded lines plus the local qtycheck column. It is null whenever no invoice is
        /// loaded.
        /// </summary>
        DataTable m_dtTable = null;

        string m_Invoiceno = string.Empty;              // 불러온 송장번호 (또는 거래번호)
        bool m_bCheckProgressYn = false;                // 검수 진행 상태
        bool m_bInspectionYn = false;                   // 불러온 자료가 이미 검수완료
        int m_iSource = 0;                              // 0 박스문의주문서, 1 건별주문서, 2 건별주문서(거래번호), 3 웹매출건

        bool m_bAutoProcEnd = false;                    // 모두 스캔되면 자동 검수완료
        bool m_bIsProdSetChildShow = false;             // 세트상품 구성품 표시
        bool m_bPassInspection = false;                 // 송장 스캔 즉시 검수완료
        string m_sProcEndBcode = string.Empty;          // 검수완료 바코드
        string m_sProcStopBcode = string.Empty;         // 작업취소 바코드

        public SimplePackingWindow()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
            // The grid config is keyed by the form config's ID, so the form config has to be
            // created first.
            m_cfgGrid = GMod.GetUserGridConfig(m_cfgForm.GetID());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (GMod.WindowLoadedCommon(this, m_cfgForm) == false)
            {
                this.Close();
                return;
            }

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this.dataGrid1, "VS2010");
            dataGrid1.SetMjStyle(m_cfgGrid, this, MjDataGrid.MjDataGridStyle.MasterRow, MjDataGrid.CustomSummaryType.MasterDetail, true);
            // Both quantity columns use the decimal count from the DB options.
            dataGrid1.SetColumnTypeNumber("qty", GVar.ConfigDB.OptQtyDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("qtycheck", GVar.ConfigDB.OptQtyDecNum, false, false, true);
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // 패킹처리 화면과 같은 자료를 검수완료 처리하므로 그 화면의 권한을 따른다.
            if (GVar.Auth.CheckAuth("PackingWindow", AuthorityType.VIEW_OR_USE, false, true, true) == false)
            {
                // If the packing permission check fails, the window closes before any settings are
                // read.
                this.Close();
                return;
            }

            InitFormConfig();
            this.txtSearchInvoice.Focus();
        }

        private void InitFormConfig()
        {
            // bool.Parse accepts only "True" or "False" in any letter case. When the key is
            // missing, the default false.ToString() gives "False".
            m_bAutoProcEnd = bool.Parse(GVar.ConfigDB.GetValue("패킹_간소화_자동검수완료", false.ToString()));
            // A blank barcode turns off the matching special-barcode check in SystemBacode.
            m_sProcEndBcode = GVar.ConfigDB.GetValue("패킹_간소화_검수완료_바코드", "").Trim();
            m_sProcStopBcode = GVar.ConfigDB.GetValue("패킹_간소화_작업취소_바코드", "").Trim();

            // 설정창이 웹매출건에서만 보여 주고 저장하는 두 값
            m_bIsProdSetChildShow = GVar.ConfigDB.AddonBramezaYn && bool.Parse(GVar.ConfigDB.GetValue("패킹_간소화_세트상품_구성품표시", false.ToString()));
            // Both web-only options are forced off unless AddonBramezaYn is set, whatever values
            // are stored.
            m_bPassInspection = GVar.ConfigDB.AddonBramezaYn && bool.Parse(m_cfgForm.GetValue("패킹_간소화_바로_검수완료", false.ToString()));
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this, m_cfgForm);
            dataGrid1.MjSaveLayout();

            // 열 때 최소화한 메인화면을 되돌린다.
            if (System.Windows.Application.Current.MainWindow != null)
            {
                MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
                // Restores the main window to maximized whatever state it had before.
                mainWindow.WindowState = WindowState.Maximized;
            }
        }

        private void btnSetUp_Click(object sender, RoutedEventArgs e)
        {
            SimplePackingSetUpWindow frm = new SimplePackingSetUpWindow(m_cfgForm);
            frm.Owner = this;
            // Settings are re-read only when the setup dialog returns true. The set-component
            // display changes the SQL, so it takes effect from the next invoice load.
            if (frm.ShowDialog() == true) InitFormConfig();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void txtSearchInvoice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;

            string sText = txtSearchInvoice.Text.Trim();
            // The box is emptied before processing so the next scan starts from blank text.
            txtSearchInvoice.Text = "";

            // PackingWindow 와 같이 첫 '.' 앞부분만 쓴다 ("12345.1" → "12345").
            int nIndex = sText.IndexOf('.');
            if (nIndex != -1) sText = sText.Substring(0, nIndex);

            // Special barcodes are compared after the cut at the first '.', so in this box only
            // the part before the dot can match.
            if (sText == "" || SystemBacode(sText)) return;

            if (m_bCheckProgressYn)
            {
                // 진행중인 송장을 다시 스캔하면 검수완료, 다른 번호는 거절한다.
                if (sText == m_Invoiceno)
                    ProcEnd(true);
                else
                    ShowStatus("송장번호를 잘못 입력하였습니다.", true);
                return;
            }

            // Reached only when no inspection is in progress, which includes while an already
            // completed invoice is on screen.
            LoadInvoice(sText);
        }

        private void txtSearchProd_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            e.Handled = true;

            string sText = txtSearchProd.Text.Trim();
            txtSearchProd.Text = "";
            // Product barcodes are not cut at '.' the way invoice numbers are.
            if (sText == "" || SystemBacode(sText)) return;

            // This also applies while a completed invoice is displayed, because loading one does
            // not set the progress flag.
            if (m_bCheckProgressYn == false)
            {
                ShowStatus("검수할 송장번호를 검색하여 주십시오.", true);
                txtSearchInvoice.Focus();
                return;
            }

            ScanProduct(sText);
        }

        /// <summary>
        /// 검수완료 / 작업취소 바코드 (설정값 그대로 비교, 빈 값은 쓰지 않음)
        /// </summary>
        private bool SystemBacode(string _sBcode)
        {
            if (m_sProcEndBcode != "" && _sBcode == m_sProcEndBcode)
            {
                // The end barcode calls ProcEnd(false), so it completes without asking even if
                // some lines are unchecked.
                if (m_bCheckProgressYn) ProcEnd(false); else ShowStatus("검수가 진행중인 상태가 아닙니다.", true);
                return true;
            }
            if (m_sProcStopBcode != "" && _sBcode == m_sProcStopBcode)
            {
                // The stop barcode is accepted in any state; ProcStop decides what to do with it.
                ProcStop();
                return true;
            }
            return false;
        }

        private void LoadInvoice(string _sInvoice, bool _bPassYn = true)
        {
            // State is reset first so that a failed load leaves nothing from the previous invoice
            // behind.
            Base_Initalization();
            m_Invoiceno = _sInvoice;

            // The add-on setting takes priority over the packing type. For example, with the
            // add-on off and BasePackingType 2, the source is 1.
            if (GVar.ConfigDB.AddonBramezaYn)
                m_iSource = 3;
            else if (Garbenix.Properties.Settings.Default.BasePackingType == 0)
                m_iSource = 0;
            else
                m_iSource = 1;

            // GetSqlMain reads m_iSource, so the source must be chosen before this call; the
            // scanned text is bound as @p0.
            m_dtTable = GVar.Db.GetDataTable(GetSqlMain(), true, false, m_Invoiceno);
            // Only an empty (not null) per-line result falls back to matching the deal number as
            // source 2.
            if (m_iSource == 1 && m_dtTable != null && m_dtTable.Rows.Count == 0)
            {
                m_iSource = 2;
                m_dtTable = GVar.Db.GetDataTable(GetSqlMain(), true, false, m_Invoiceno);
            }

            if (m_dtTable == null || m_dtTable.Rows.Count == 0)
            {
                // Reset again because m_Invoiceno was already set above.
                Base_Initalization();
                ShowStatus("검색한 송장번호는 없는 자료입니다.", true);
                return;
            }

            // 이미 검수완료된 송장은 체크수량을 채워 보여 주기만 한다 (작업취소 바코드로 검수취소).
            m_bInspectionYn = Convert.ToInt32(m_dtTable.Rows[0]["inspection_type"]) != 0;
            m_dtTable.Columns.Add("qtycheck", typeof(double));
            foreach (DataRow nRow in m_dtTable.Rows)
                nRow["qtycheck"] = m_bInspectionYn ? Num(nRow["qty"]) : 0;
            m_dtTable.AcceptChanges();
            dataGrid1.ItemsSource = m_dtTable;

            if (m_bInspectionYn)
            {
                ShowStatus("이미 검수완료된 송장입니다. (" + m_Invoiceno + ")", true);
                return;
            }

            // The progress state is entered only for invoices that are not yet inspected.
            m_bCheckProgressYn = true;
            if (m_bPassInspection && _bPassYn)
            {
                ProcEnd(false);
                return;
            }

            ShowStatus("스캔을 시작합니다. (" + m_Invoiceno + ")", false);
            txtSearchProd.Focus();
        }

        /// <summary>
        /// 송장의 상품 줄. 세트상품 구성품 표시이면 세트 줄을 구성품 줄로 펼친다 (수량 = 세트수량 × 구성수량).
        /// </summary>
        private string GetSqlMain()
        {
            // 박스문의주문서는 상품마스터의 이름을 쓰고, 상품코드 1 도 검수한다 (PackingWindow 와 같다).
            string sName = (m_iSource == 0) ? "p.name" : "d.pname";
            string sNorm = (m_iSource == 0) ? "p.norm" : "d.pnorm";
            // The inspection flag is read from the detail rows for sources 1 and 2 and from the
            // master row for sources 0 and 3, the same rows that SetInspection updates.
            string sInsp = (m_iSource == 1 || m_iSource == 2) ? "d" : "m";
            string sFrom;
            string sWhere;
            switch (m_iSource)
            {
                case 0:
                    sFrom = "zalletra_box_space_sale_m AS m INNER JOIN zalletra_box_space_sale_d AS d ON m.midx = d.midx";
                    sWhere = "m.invoiceno_det_moto = @p0";
                    break;
                case 1:
                    sFrom = "sale_m AS m INNER JOIN sale_d AS d ON m.midx = d.midx";
                    sWhere = "d.invoiceno_det_moto = @p0 AND d.pcode <> 1";
                    break;
                case 2:
                    sFrom = "sale_m AS m INNER JOIN sale_d AS d ON m.midx = d.midx";
                    // Source 2 matches the master's deal number instead of the per-line invoice
                    // number.
                    sWhere = "m.dealnum = @p0 AND d.pcode <> 1";
                    break;
                default:
                    sFrom = "brameza_sale_invoiceno_m AS m INNER JOIN brameza_sale_invoiceno_d AS d ON m.midx = d.midx";
                    sWhere = "m.invoiceno_det_moto = @p0 AND d.pcode <> 1";
                    break;
            }

            // When a set line was expanded, IFNULL takes the component's code, name and spec;
            // otherwise it takes the ordered product's.
            string sql = "SELECT IFNULL(c.code, p.code) AS pcode, IFNULL(c.name, " + sName + ") AS pname, IFNULL(c.norm, " + sNorm + ") AS pnorm";
            // Example: a set ordered 2 times with child_qty 3 gives a component line of 6, and 2 ×
            // 1.5 is rounded to 3. Without expansion child_qty is null and d.qty is used.
            sql += ", IF(ps.child_qty IS NULL, d.qty, ROUND(d.qty * ps.child_qty)) AS qty, " + sInsp + ".inspection_type";
            sql += " FROM " + sFrom;
            sql += " INNER JOIN product_m AS p ON d.pcode = p.code";
            // With component display off, the join condition "1 = 0" matches nothing, so ps stays
            // null and each order line stays one row.
            sql += " LEFT JOIN product_set AS ps ON (" + (m_bIsProdSetChildShow ? "p.set_yn = 1" : "1 = 0") + " AND ps.parent_pcode = p.code)";
            sql += " LEFT JOIN product_m AS c ON ps.child_pcode = c.code";
            sql += " WHERE " + sWhere;
            // child_seq orders the expanded components under their line; source 0 has no d.seq
            // ordering.
            sql += " ORDER BY m.midx" + (m_iSource == 0 ? "" : ", d.seq") + ", ps.child_seq";

            return sql;
        }

        /// <summary>
        /// 상품 바코드 : 낱개 1, 박스 입수량, 그릇 그릇입수량(그릇 사용시)을 덜 찬 첫 줄에 더한다.
        /// </summary>
        private void ScanProduct(string _sBcode)
        {
            string sql = "SELECT a.code, a.packqty, a.bowlpackqty";
            // bcode_type is 0 for a piece barcode and 2 for a box barcode. Anything else that the
            // WHERE admits is a bowl barcode (1). A piece match is tested first.
            sql += ", CASE WHEN @p0 IN (a.pce_bcode1, a.pce_bcode2, a.pce_bcode3) THEN 0";
            sql += " WHEN @p0 IN (a.box_bcode1, a.box_bcode2, a.box_bcode3) THEN 2 ELSE 1 END AS bcode_type";
            sql += " FROM product_m AS a";
            sql += " WHERE @p0 IN (a.pce_bcode1, a.pce_bcode2, a.pce_bcode3, a.box_bcode1, a.box_bcode2, a.box_bcode3";
            // Bowl barcodes are searched only when GVar.IsBowlUse is set.
            sql += (GVar.IsBowlUse ? ", a.bowl_bcode1, a.bowl_bcode2, a.bowl_bcode3)" : ")");

            // One barcode can match several products, and each is tried in turn below.
            DataTable dtProduct = GVar.Db.GetDataTable(sql, true, false, _sBcode);
            if (dtProduct == null || dtProduct.Rows.Count == 0)
            {
                ShowStatus("해당 바코드로 상품을 찾을 수 없습니다.", true);
                return;
            }

            string sMsg = "주문상품이 아닙니다.";
            foreach (DataRow cRowP in dtProduct.Rows)
            {
                int iType = Convert.ToInt32(cRowP["bcode_type"]);
                double dAdd = 1;
                if (iType == 2)
                    dAdd = Num(cRowP["packqty"]);
                else if (iType == 1)
                    dAdd = Num(cRowP["bowlpackqty"]);
                // Example: a box barcode with packqty 12 adds 12, while a pack quantity of zero or
                // null falls back to 1.
                if (dAdd == 0) dAdd = 1;

                // Lines are taken in table order, so the first line of that product with room left
                // receives the scan.
                foreach (DataRow cRowD in m_dtTable.Select("pcode = " + cRowP["code"].ToString()))
                {
                    double dQty = Num(cRowD["qty"]);
                    double dCheck = Num(cRowD["qtycheck"]);

                    // Lines with quantity 0 or less are not inspected at all.
                    if (dQty <= 0) continue;
                    if (dCheck >= dQty)
                    {
                        sMsg = "검수가 완료된 제품입니다.";
                        continue;
                    }
                    // sMsg keeps the latest rejection reason and is shown only if no line accepts
                    // the scan. Example: qty 10, checked 5 and a box of 12 gives 17 > 10, which is
                    // rejected as over the limit.
                    if (dCheck + dAdd > dQty)
                    {
                        sMsg = "체크수량이 초과되었습니다.";
                        continue;
                    }

                    cRowD["qtycheck"] = dCheck + dAdd;
                    // AcceptChanges keeps the locally changed rows marked as unchanged.
                    cRowD.AcceptChanges();
                    ShowStatus("확인 : " + cRowD["pname"].ToString() + " (" + (dCheck + dAdd) + " / " + dQty + ")", false);

                    if (IsAllChecked())
                    {
                        if (m_bAutoProcEnd)
                        {
                            ProcEnd(false);
                            return;
                        }
                        ShowStatus("모든 상품의 검수스캔이 완료되었습니다. 송장번호를 다시 스캔하면 검수완료됩니다.", false);
                        // Without auto-complete, the operator finishes by rescanning the invoice
                        // number, which reaches ProcEnd(true) in the invoice handler.
                        txtSearchInvoice.Focus();
                    }
                    // Returns after one line has been updated, so a single scan never adds to two
                    // lines.
                    return;
                }
            }

            // Reached only when none of the matched products had a line that could take the
            // quantity.
            ShowStatus(sMsg, true);
        }

        private bool IsAllChecked()
        {
            // 수량이 0 이하인 줄은 검수 대상이 아니다.
            foreach (DataRow cRowD in m_dtTable.Rows)
            {
                // Uses the same rule as ScanProduct: a line with a positive quantity is finished
                // once qtycheck reaches qty.
                if (Num(cRowD["qty"]) > 0 && Num(cRowD["qtycheck"]) < Num(cRowD["qty"])) return false;
            }
            return true;
        }

        private void ProcEnd(bool _bAskYn)
        {
            // Only the invoice rescan passes true and can ask. The end barcode, auto-complete and
            // immediate completion finish without asking.
            if (_bAskYn && IsAllChecked() == false)
            {
                if (MjLib.MsgBox.ShowYesNo("아직 검수가 되지 않는 상품이 있습니다.\n강제로 [검수완료] 처리 하시겠습니까?", "검수처리") == MessageBoxResult.No) return;
            }

            // The number is copied first because SetInspection needs m_Invoiceno and
            // Base_Initalization clears it.
            string sInvoice = m_Invoiceno;
            SetInspection(1);
            Base_Initalization();
            ShowStatus("검수완료 : " + sInvoice, false);
        }

        /// <summary>
        /// 진행중이면 작업만 멈추고, 검수완료된 송장이면 확인 후 검수를 취소하고 다시 불러 새 작업을 시작한다.
        /// </summary>
        private void ProcStop()
        {
            if (m_bCheckProgressYn)
            {
                // Stopping an inspection in progress writes nothing to the database.
                Base_Initalization();
                ShowStatus("작업을 중지합니다.", false);
                return;
            }

            // With nothing in progress and no completed invoice shown, there is nothing to cancel.
            if (m_bInspectionYn == false)
            {
                ShowStatus("검수가 진행중인 상태가 아닙니다.", true);
                return;
            }

            if (MjLib.MsgBox.ShowYesNo("정말 패킹완료 처리된 자료를 취소하시겠습니까?", "패킹취소") == MessageBoxResult.No) return;

            // PackingWindow 의 검수취소와 같이 영상기록 행도 지운다.
            GVar.Db.ExecuteNonQuerySilent("DELETE FROM sale_packing_file WHERE invc_no = @p0", m_Invoiceno);
            SetInspection(0);
            // After the reload the invoice is unchecked again and enters the progress state as a
            // new inspection.
            LoadInvoice(m_Invoiceno, false);        // 바로 검수완료 설정이어도 다시 완료하지 않는다.
        }

        /// <summary>
        /// 검수완료(1) / 검수취소(0) 표시. 웹매출건은 검수일시도 기록한다.
        /// </summary>
        private void SetInspection(int _iType)
        {
            string sql;
            switch (m_iSource)
            {
                case 0:
                    sql = "UPDATE zalletra_box_space_sale_m AS a SET a.inspection_type = {0} WHERE a.invoiceno_det_moto = @p0";
                    break;
                case 2:
                    // Source 2 sets the flag on every detail line of the deal through the join;
                    // the default branch covers source 1.
                    sql = "UPDATE sale_d AS a INNER JOIN sale_m AS b ON a.midx = b.midx SET a.inspection_type = {0} WHERE b.dealnum = @p0";
                    break;
                case 3:
                    // Only the web source records a date: NOW() on completion and NULL on
                    // cancellation.
                    sql = "UPDATE brameza_sale_invoiceno_m AS a SET a.inspection_type = {0}, a.inspection_date = " + (_iType == 1 ? "NOW()" : "NULL") + " WHERE a.invoiceno_det_moto = @p0";
                    break;
                default:
                    sql = "UPDATE sale_d AS a SET a.inspection_type = {0} WHERE a.invoiceno_det_moto = @p0";
                    break;
            }

            // {0} receives the integer type, while the invoice or deal number is passed as the @p0
            // parameter.
            GVar.Db.ExecuteNonQuerySilent(string.Format(sql, _iType), m_Invoiceno);
        }

        private void Base_Initalization()
        {
            m_bCheckProgressYn = false;
            m_bInspectionYn = false;
            m_Invoiceno = string.Empty;
            // m_iSource is not reset here; the next LoadInvoice sets it again.
            m_dtTable = null;
            dataGrid1.ItemsSource = null;
            txtSearchInvoice.Focus();
        }

        private void ShowStatus(string _sMsg, bool _bErrorYn)
        {
            txtStatus.Text = _sMsg;
            txtStatus.Foreground = _bErrorYn ? Brushes.Red : Brushes.Blue;
            // A sound plays only for errors, and normal progress messages are shown in blue.
            if (_bErrorYn) System.Media.SystemSounds.Exclamation.Play();
        }

        private static double Num(object _value)
        {
            // Null or DBNull counts as 0, so a line with no quantity is skipped by the inspection
            // checks.
            return (_value == null || _value == DBNull.Value) ? 0 : Convert.ToDouble(_value);
        }
    }
}
