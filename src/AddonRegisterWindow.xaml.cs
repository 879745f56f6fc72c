/*
 * Lets a user switch optional add-on features on and off by writing or clearing a per-feature
 * value in GVar.ConfigDB. On load, each entry of the fixed list is put in the registered list or
 * the unregistered list by comparing its stored config value with its RegNum; custom entries
 * appear only once registered. Registering needs a device code derived from the PC number shown on
 * screen, plus the entry's RegNum, and a first-time registration also runs that entry's database
 * setup through InstallAddonSchema. Removing needs the RegNum again and writes an empty value.
 * Wrong codes on either button share one counter, and the fifth miss closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Garbenix.Modules;
using MjLib;

namespace Garbenix
{
    public partial class AddonRegisterWindow : Window
    {
        /// <summary>
        /// Counts wrong device, register and removal codes across both buttons together;
        /// btnSave_Click and btnRemove_Click close the window once it reaches 5.
        /// </summary>
        int m_tryCount = 0;
        // 추가기능 목록: Options.LoadAllOptions가 읽는 addon_ 키와, 그 키에 저장되어야 켜지는 등록번호.
        // IsCustom: 한 고객사 전용 개발 (…주문개발, 고객사 이름의 추가기능)
        List<AddonItem> m_addonItemsAll = new List<AddonItem>()
        {
            new AddonItem { Text = "세트관리", KeyName = "addon_세트관리", RegNum = "652852" },
            new AddonItem { Text = "박스관리2", KeyName = "addon_박스관리2", RegNum = "475813" },
            new AddonItem { Text = "포인트관리", KeyName = "addon_포인트관리", RegNum = "931745" },
            new AddonItem { Text = "프로젝트관리", KeyName = "addon_프로젝트관리", RegNum = "518981" },
            new AddonItem { Text = "WMS", KeyName = "addon_WMS", RegNum = "739749" },
            new AddonItem { Text = "매출배송", KeyName = "addon_매출배송", RegNum = "491753" },
            new AddonItem { Text = "거래처통합관리", KeyName = "addon_거래처통합관리", RegNum = "330524" },
            new AddonItem { Text = "POS매출거래처일괄변경", KeyName = "addon_POS매출거래처일괄변경", RegNum = "137912" },
            new AddonItem { Text = "생산관리(대일CST)", KeyName = "addon_생산관리(대일CST)", RegNum = "200622" },
            new AddonItem { Text = "축산물관리", KeyName = "addon_축산물관리", RegNum = "200623" },
            new AddonItem { Text = "자동발주", KeyName = "addon_자동발주", RegNum = "814787" },
            new AddonItem { Text = "피플앤피쉬", KeyName = "addon_피플앤피쉬", RegNum = "138396", IsCustom = true },
            new AddonItem { Text = "대성활어", KeyName = "addon_대성활어", RegNum = "138497", IsCustom = true },
            new AddonItem { Text = "툴스마트", KeyName = "addon_툴스마트", RegNum = "138598", IsCustom = true },
            new AddonItem { Text = "사용자로그기록", KeyName = "addon_사용자로그기록", RegNum = "214778" },
            new AddonItem { Text = "신용카드자동정산", KeyName = "addon_신용카드자동정산", RegNum = "792849" },
            new AddonItem { Text = "PDA-R 전자서명", KeyName = "addon_PDA-R 전자서명", RegNum = "231857" },
            new AddonItem { Text = "쇼핑몰연동", KeyName = "addon_쇼핑몰연동", RegNum = "180514" },
            new AddonItem { Text = "CMS연동", KeyName = "addon_CMS연동", RegNum = "178896" },
            new AddonItem { Text = "오픈마켓Pro", KeyName = "addon_오픈마켓Pro", RegNum = "181205" },
            new AddonItem { Text = "오픈마켓Lite", KeyName = "addon_오픈마켓Lite", RegNum = "190227" },
            new AddonItem { Text = "축산물이력제", KeyName = "addon_축산물이력제", RegNum = "146684" },
            new AddonItem { Text = "볼박스관리", KeyName = "addon_볼박스관리", RegNum = "157535" },
            new AddonItem { Text = "국세청홈텍스연동", KeyName = "addon_국세청홈텍스연동", RegNum = "190424" },
            new AddonItem { Text = "총판관리옵션", KeyName = "addon_총판관리옵션", RegNum = "190426" },
            new AddonItem { Text = "제조관리옵션", KeyName = "addon_제조관리옵션", RegNum = "200611" },
            new AddonItem { Text = "CID(센트릭스)", KeyName = "addon_CID(센트릭스)", RegNum = "300200" },
            new AddonItem { Text = "무토주문개발", KeyName = "addon_무토주문개발", RegNum = "200413", IsCustom = true },
            new AddonItem { Text = "푸드랩주문개발", KeyName = "addon_푸드랩주문개발", RegNum = "201527", IsCustom = true },
            new AddonItem { Text = "현동주문개발", KeyName = "addon_현동주문개발", RegNum = "200702", IsCustom = true },
            new AddonItem { Text = "고도몰5연동", KeyName = "addon_고도몰5연동", RegNum = "900429" },
            new AddonItem { Text = "카페24연동", KeyName = "addon_카페24연동", RegNum = "519021" },
            new AddonItem { Text = "카페24 주문확인", KeyName = "addon_카페24연동", RegNum = "785599" },
            new AddonItem { Text = "매출세금계산서일괄", KeyName = "addon_매출세금계산서일괄", RegNum = "960707" },
            new AddonItem { Text = "고도몰5로젠택배", KeyName = "addon_고도몰5로젠택배", RegNum = "270611" },
            new AddonItem { Text = "시리얼관리", KeyName = "addon_시리얼관리", RegNum = "200911" },
            new AddonItem { Text = "원장다중메일", KeyName = "addon_원장다중메일", RegNum = "210112" },
            new AddonItem { Text = "출고확정기능", KeyName = "addon_출고확정기능", RegNum = "210215" },
            new AddonItem { Text = "유통기한관리", KeyName = "addon_유통기한관리", RegNum = "210531" },
            new AddonItem { Text = "유통기한관리2", KeyName = "addon_유통기한관리2", RegNum = "220512" },
            new AddonItem { Text = "묶음할인", KeyName = "addon_묶음할인", RegNum = "210504" },
            new AddonItem { Text = "카드매입내역조회", KeyName = "addon_카드매입내역조회", RegNum = "210614" },
            new AddonItem { Text = "카드입금내역조회", KeyName = "addon_카드입금내역조회", RegNum = "210615" },
            new AddonItem { Text = "박스단가", KeyName = "addon_박스단가", RegNum = "210825" },
            new AddonItem { Text = "오프라인", KeyName = "addon_오프라인", RegNum = "211105" },
            new AddonItem { Text = "향천주문개발", KeyName = "addon_향천주문개발", RegNum = "211004", IsCustom = true },
            new AddonItem { Text = "지얼주문개발", KeyName = "addon_지얼주문개발", RegNum = "211018", IsCustom = true },
            new AddonItem { Text = "WMS관리옵션", KeyName = "addon_WMS관리옵션", RegNum = "202201" },
            new AddonItem { Text = "거래처복사", KeyName = "addon_거래처복사", RegNum = "220502" },
            new AddonItem { Text = "CJ택배연동", KeyName = "addon_CJ택배연동", RegNum = "220525" },
            new AddonItem { Text = "의료기기공급내역보고", KeyName = "addon_의료기기공급내역보고", RegNum = "510475" },
            new AddonItem { Text = "소비기한관리", KeyName = "addon_소비기한관리", RegNum = "202301" },
            new AddonItem { Text = "플레이오토연동", KeyName = "addon_플레이오토연동", RegNum = "230118" },
            new AddonItem { Text = "반품일자변경", KeyName = "addon_반품일자변경", RegNum = "230119" },
            new AddonItem { Text = "온라인주문알림", KeyName = "addon_온라인주문알림", RegNum = "230221" },
            new AddonItem { Text = "천년오픈마켓", KeyName = "addon_천년오픈마켓", RegNum = "230410" },
            new AddonItem { Text = "특별단가지정", KeyName = "addon_특별단가지정", RegNum = "230629" },
        };
        /// <summary>
        /// Entries not yet registered and not custom, filled by InitControls and shown in
        /// lstAddonNew; btnFindNew_Click filters this list.
        /// </summary>
        List<AddonItem> m_addonItemsNew = new List<AddonItem>();
        /// <summary>
        /// Entries whose stored config value already equals their RegNum, shown in lstAddonOld for
        /// removal.
        /// </summary>
        List<AddonItem> m_addonItemsOld = new List<AddonItem>();

        public AddonRegisterWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If the shared load step fails, the window closes before any list is built.
            if (!GMod.WindowLoadedCommon(this)) {
                Close();
                return;
            }

            InitControls();
        }

        /// <summary>
        /// Builds both lists in the order of m_addonItemsAll. Two entries share one config key, so
        /// the stored value can match at most one of them. That entry goes to the registered list
        /// and the other stays unregistered. Always returns true.
        /// </summary>
        private bool InitControls()
        {
            foreach (AddonItem item in m_addonItemsAll)
            {
                // A key that was never saved, or that was cleared by a removal, reads as an empty
                // string here and so counts as unregistered.
                if (GVar.ConfigDB.GetValue(item.KeyName, "") == item.RegNum)
                {
                    // The suffix is added to the shared item's Text itself, so it shows wherever
                    // that item is displayed for the life of this window.
                    if (!item.IsRemoveable) item.Text += " (등록해제 불가)";
                    m_addonItemsOld.Add(item);
                }
                else
                {
                    // Custom entries that are not registered are left out of both lists, so they
                    // can't be chosen from the list.
                    if (!item.IsCustom)
                    {
                        m_addonItemsNew.Add(item);
                    }
                }
            }

            // With nothing to register, the input box and the save button are disabled instead of
            // showing an empty selection.
            lstAddonNew.ItemsSource = m_addonItemsNew;
            if (lstAddonNew.Items.Count > 0) {
                lstAddonNew.SelectedIndex = 0;
            } else {
                txtRegisterNum.IsEnabled = false;
                btnSave.IsEnabled = false;
            }

            // The removal side is handled the same way: with no registered entry, its input box
            // and button are disabled.
            lstAddonOld.ItemsSource = m_addonItemsOld;
            if (lstAddonOld.Items.Count > 0) {
                lstAddonOld.SelectedIndex = 0;
            } else {
                txtRemoveNum.IsEnabled = false;
                btnRemove.IsEnabled = false;
            }

            return true;
        }

        /// <summary>
        /// Fills the PC number that the user reads out; btnSave_Click later hashes this text to
        /// check the device code.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            string driveSerialNumber = MyPC.GetDriveSerialNumber("");
            // A serial that is blank or shorter than 6 characters is replaced by a random number
            // from 100000 to 999998. A new one is drawn each time this handler runs, so the
            // expected device code changes with it.
            if (string.IsNullOrWhiteSpace(driveSerialNumber) || driveSerialNumber.Length < 6) {
                Random r = new Random();
                driveSerialNumber = r.Next(100000, 999999).ToString();
            } else {
                // Example: a serial of "ABC123" becomes ASCII codes 65 66 67 49 50 51, giving the
                // digit string "656667495051". Its 6-digit chunks sum to 656667 + 495051 =
                // 1151718, and the last six digits, "151718", are shown.
                driveSerialNumber = GetNumeric6Encoding(driveSerialNumber);
            }
            txtPcNum.Text = driveSerialNumber;
        }

        /// <summary>
        /// Produces the device code the user must type: the hash string from Crypto.GetMD5Hash is
        /// reduced to six digits by the same encoding used for the PC number.
        /// </summary>
        private string GetMD5toNum(string sData)
        {
            string sMD5 = Crypto.GetMD5Hash(sData);
            return GetNumeric6Encoding(sMD5);
        }

        /// <summary>
        /// Turns any text into a 6-digit string in three steps. First, the decimal ASCII code of
        /// each character is joined into one digit string. That string is then cut into 6-digit
        /// chunks, with a shorter final chunk, and the chunks are summed as integers. Last, the
        /// final six digits of the sum are returned.
        /// </summary>
        private string GetNumeric6Encoding(string sData)
        {
            int nLen = sData.Length;

            string sBinary = string.Empty;
            for (int t = 0; t < nLen; t++)
            {
                // Each character is encoded on its own, so codes are joined with no separator and
                // a chunk boundary can fall inside one character's code.
                byte[] barr = System.Text.Encoding.ASCII.GetBytes(sData.Substring(t, 1));
                sBinary += barr[0].ToString();
            }

            int nSum = 0;
            for (int t = 0; t < sBinary.Length; t += 6)
            {
                if (t + 6 > sBinary.Length)
                {
                    nSum += int.Parse(sBinary.Substring(t));
                }
                else
                {
                    nSum += int.Parse(sBinary.Substring(t, 6));
                }
            }

            string sReturn = nSum.ToString();
            // Only the last six digits are kept, so sums such as 1151718 and 151718 give the same
            // result.
            return sReturn.Substring(sReturn.Length - 6);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this);
        }

        private void txtSecurityNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter in the device code box moves focus to the next control instead of
                // submitting.
                txtSecurityNum.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }

        private void txtRegisterNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter in the register number box acts as a click on the save button.
                ControlsUtil.PerformClick(btnSave);
                e.Handled = true;
            }
        }

        private void txtRemoveNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter in the removal number box acts as a click on the remove button.
                ControlsUtil.PerformClick(btnRemove);
                e.Handled = true;
            }
        }

        private void txtFindNew_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Runs the search, then puts focus back in the search box so the user can keep
                // typing.
                ControlsUtil.PerformClick(btnFindNew);
                txtFindNew.Focus();
                e.Handled = true;
            }
        }

        private void btnFindNew_Click(object sender, RoutedEventArgs e)
        {
            // An empty search shows every unregistered entry again.
            if (txtFindNew.Text == string.Empty)
            {
                foreach (AddonItem item in m_addonItemsNew)
                {
                    item.IsHidden = false;
                }
            }
            else
            {
                foreach (AddonItem item in m_addonItemsNew)
                {
                    // The match is a case-sensitive substring test on the displayed Text. Entries
                    // are only flagged hidden and are never removed from m_addonItemsNew.
                    item.IsHidden = !item.Text.Contains(txtFindNew.Text);
                }
            }
            // The list is refreshed so the changed IsHidden values are shown; changing the flags
            // alone does not redraw the items.
            lstAddonNew.Items.Refresh();
        }

        private void chkLimit_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Removal runs its checks in order: an entry is selected, it is removable, it is still
        /// registered, a number was entered, and that number equals the entry's RegNum. Only the
        /// last check adds to m_tryCount.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lstAddonOld.SelectedItem == null) {
                MessageBox.Show("먼저 리스트에서 기능을 선택해 주세요.");
                return;
            }

            AddonItem item = (AddonItem)lstAddonOld.SelectedItem;

            if (!item.IsRemoveable)
            {
                MessageBox.Show("등록해제가 불가능한 기능입니다.");
                return;
            }

            // Rereads the config value instead of trusting the list, so an entry cleared since the
            // window opened is reported rather than cleared again.
            if (GVar.ConfigDB.GetValue(item.KeyName, "") != item.RegNum)
            {
                MessageBox.Show("이미 등록해제 된 기능입니다.");
                return;
            }

            if (txtRemoveNum.Password == string.Empty) {
                MessageBox.Show("해제번호를 입력해주세요.");
                txtRemoveNum.Focus();
                return;
            }

            // The removal number is the same RegNum that registration asks for.
            if (txtRemoveNum.Password != item.RegNum) {
                MessageBox.Show("해제번호가 맞지 않습니다.");
                m_tryCount++;
                // The counter is shared with btnSave_Click, so misses on both buttons add up
                // toward the limit.
                if (m_tryCount >= 5) { //5번 틀리면 창 닫기
                    this.Close();
                    return;
                }
                txtRemoveNum.Focus();
                return;
            }

            // The key is set to an empty string rather than left unset. btnSave_Click checks for
            // null to decide whether a registration is the first one, so a later re-registration
            // of this key skips InstallAddonSchema.
            GVar.ConfigDB.SetValue(item.KeyName, string.Empty);

            MessageBox.Show("추가기능 해제가 완료되었습니다.\n프로그램을 다시 시작해 주세요.");
            // Setting DialogResult ends the dialog with a true result; the message tells the user
            // the change applies after a restart.
            this.DialogResult = true;
        }

        /// <summary>
        /// Registration runs its checks in order: an entry is selected, it is not already
        /// registered, both boxes are filled, the device code matches, and the register number
        /// matches. Only the last two checks add to m_tryCount.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (lstAddonNew.SelectedItem == null) {
                MessageBox.Show("먼저 리스트에서 기능을 선택해 주세요.");
                return;
            }

            AddonItem item = (AddonItem)lstAddonNew.SelectedItem;

            if (GVar.ConfigDB.GetValue(item.KeyName, "") == item.RegNum)
            {
                MessageBox.Show("이미 등록 된 기능입니다.");
                return;
            }

            if (txtSecurityNum.Password == string.Empty) {
                MessageBox.Show("장치인증번호를 입력해주세요.");
                txtSecurityNum.Focus();
                return;
            }

            if (txtRegisterNum.Password == string.Empty) {
                MessageBox.Show("등록번호를 입력해주세요.");
                txtRegisterNum.Focus();
                return;
            }

            // The expected device code is computed from the PC number text currently on screen,
            // the same text set in Window_ContentRendered.
            string sMD5toNum = GetMD5toNum(txtPcNum.Text);
            if (sMD5toNum == string.Empty) {
                MessageBox.Show("장치인증번호 암호화 오류가 발생했습니다.");
                return;
            }

            // A wrong device code counts as a miss before the register number is checked at all.
            if (txtSecurityNum.Password != sMD5toNum) {
                MessageBox.Show("장치인증번호가 맞지 않습니다.");
                m_tryCount++;
                if (m_tryCount >= 5) { //5번 틀리면 창 닫기
                    this.Close();
                    return;
                }
                txtSecurityNum.Focus();
                return;
            }

            // The register number must equal the selected entry's RegNum exactly, as text.
            if (txtRegisterNum.Password != item.RegNum) {
                MessageBox.Show("등록번호가 맞지 않습니다.");
                m_tryCount++;
                if (m_tryCount >= 5) { //5번 틀리면 창 닫기
                    this.Close();
                    return;
                }
                txtRegisterNum.Focus();
                return;
            }

            // 이 키가 한 번도 저장된 적 없을 때만(등록해제 후 재등록이 아닐 때) 기능의 DB 업데이트를 실행함
            bool bFirstRegister = GVar.ConfigDB.GetValue(item.KeyName, null) == null;
            // bFirstRegister has to be read before this write; once the key holds a value, the
            // null test can no longer detect a first registration.
            GVar.ConfigDB.SetValue(item.KeyName, item.RegNum);
            if (bFirstRegister) InstallAddonSchema(item);

            MessageBox.Show("추가기능 등록이 완료되었습니다.\n프로그램을 다시 시작해 주세요.");
            this.DialogResult = true;
        }

        /// <summary>
        /// 등록한 추가기능에 딸린 DB 업데이트를 실행함. 딸린 것이 없는 기능은 아무것도 하지 않음.
        /// </summary>
        private void InstallAddonSchema(AddonItem item)
        {
            // Chooses the database setup by config key. Some keys share one routine (the two WMS
            // keys, and the two livestock keys), and keys not listed here run nothing.
            switch (item.KeyName)
            {
                case "addon_제조관리옵션": DbUpdate_JejoManage(); break;
                case "addon_생산관리(대일CST)": DbUpdate_MakeLine(); DBUpdate_Prod(); break;
                case "addon_오픈마켓Pro": DbUpdate_ShopLinker(); break;
                case "addon_포인트관리": DbUpdate_PointIndex(); break;
                case "addon_총판관리옵션": DbUpdate_OfficesDirector(); break;
                case "addon_무토주문개발": DbUpdate_AllalorManage(); break;
                case "addon_고도몰5연동": DbUpdate_Godo5Manage(); break;
                case "addon_고도몰5로젠택배": DbUpdate_Ilogen(); break;
                case "addon_시리얼관리": DbUpdate_Serial(); break;
                case "addon_출고확정기능": DbUpdate_SaleOutResult(); break;
                case "addon_WMS":
                case "addon_WMS관리옵션": DbUpdate_WMS(); break;
                case "addon_신용카드자동정산": DbUpdate_AutoCRCardRecv(); break;
                case "addon_유통기한관리": DbUpdate_expirationDate(); break;
                case "addon_묶음할인": DbUpdate_BundleDisCount(); break;
                case "addon_박스단가": DbUpdate_BoxPrice(); break;
                case "addon_향천주문개발": DbUpdate_Brameza(); break;
                case "addon_카페24연동": // 한 키에 두 기능: 카페24연동 / 카페24 주문확인
                    // Two list entries share this key, so the entry's RegNum decides which setup
                    // runs: "519021" runs one routine, and any other value runs the order-check
                    // routine.
                    if (item.RegNum == "519021") DbUpdate_Cafe24Manage(); else DbUpdate_OrdCheck();
                    break;
                case "addon_지얼주문개발": DbUpdate_Cp2201Manage(); break;
                case "addon_오프라인": DbUpdate_Offline(); break;
                case "addon_카드매입내역조회": DbUpdate_CardBuyReport(); break;
                case "addon_카드입금내역조회": DbUpdate_CardSaleReport(); break;
                case "addon_축산물관리":
                case "addon_축산물이력제": DbUpdate_Stockraising(); break;
                case "addon_피플앤피쉬": DbUpdate_AddonPeoplefish(); break;
            }
        }

        /// <summary>
        /// DBUpdate_Prod 가 가리키는 생산라인(makeline_m)과 기본 라인 1. 정의는 제조관리옵션 설치(DbUpdate_JejoManage)와 같다.
        /// </summary>
        private void DbUpdate_MakeLine()
        {
            // IF NOT EXISTS lets this run again without error when the table is already there, for
            // example when another add-on created it first.
            GVar.Db.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS `makeline_m` (`code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '라인코드',"
                + " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드', `name` VARCHAR(100) NOT NULL COMMENT '라인명',"
                + " `sname` VARCHAR(100) NOT NULL COMMENT '라인명_약칭', `hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '자료종결',"
                + " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고', `data_created` DATETIME NOT NULL COMMENT '자료등록일시',"
                + " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',"
                + " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',"
                + " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자', PRIMARY KEY(`code`))"
                + " COMMENT = '생산라인' CHARSET = utf8 ENGINE = InnoDB");
            GVar.Db.ExecuteNonQuery("INSERT IGNORE INTO makeline_m(code, name, sname, data_created, data_creator, data_updated, data_updater)"
                + " VALUES (1, '(미지정)', '(미지정)', NOW(), 0, NOW(), 0)");
        }

        private bool DbUpdate_01()
        {
            return true;
        }

        private bool DbUpdate_AddonPeoplefish()
        {
            return true;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal: null becomes empty, each backslash
        /// is doubled, and each quote is doubled. For example, O'K\x becomes O''K\\x.
        /// </summary>
        private static string EscapeSqlText(string sValue)
        {
            if (sValue == null) return string.Empty;
            return sValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Creates or updates one authority_item row by code. It returns 1 or 0 when an existing
        /// row was updated, -1 when the insert affected no row, and 2 after an insert. View
        /// permission is always set to 1. _expressionExistUsers is used only on insert, to give
        /// existing authority groups the new item.
        /// </summary>
        private int UpdateAuthorityItem(string _authItemCode, string _authName, int _category, bool _inputEnabled, bool _editEnabled, bool _deleteEnabled, bool _usePda, bool _useAndroid, string _remarks, string _expressionExistUsers = "")
        {
            string sCodeEscaped = EscapeSqlText(_authItemCode);
            // The escaped code is used both in this existence test and in the UPDATE's WHERE
            // clause, so the two agree on which row they mean.
            if (GVar.Db.IsExistRow("authority_item", string.Format("code='{0}'", sCodeEscaped))) {  // update
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string sSql = "UPDATE authority_item SET ";
				
                GVar.Db.UpdateAppendA(sb, "name", _authName);
                GVar.Db.UpdateAppendN(sb, "auth_cate_code", _category);
                GVar.Db.UpdateAppendN(sb, "view_auth_able", 1);
                GVar.Db.UpdateAppendN(sb, "input_auth_able", _inputEnabled ? 1 : 0);
                GVar.Db.UpdateAppendN(sb, "edit_auth_able", _editEnabled ? 1 : 0);
                GVar.Db.UpdateAppendN(sb, "del_auth_able", _deleteEnabled ? 1 : 0);
                GVar.Db.UpdateAppendN(sb, "use_pda", _usePda ? 1 : 0);
                GVar.Db.UpdateAppendN(sb, "use_android", _useAndroid ? 1 : 0);
                GVar.Db.UpdateAppendA(sb, "remarks", _remarks);

                sb.Append(string.Format(" WHERE code = '{0}'", sCodeEscaped));
                sSql += sb.ToString();
                int nRet = GVar.Db.ExecuteNonQuery(sSql);
                // The affected-row count is capped at 1, so several matching rows still report as
                // 1 and a no-op update reports 0.
                return nRet > 1 ? 1 : nRet;
            } else { // insert
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string sSql = "INSERT INTO authority_item (code, name, auth_cate_code, view_auth_able, input_auth_able, edit_auth_able, del_auth_able, use_pda, use_android, remarks, data_created) VALUES (";

                GVar.Db.InsertAppendA(sb, _authItemCode);
                GVar.Db.InsertAppendA(sb, _authName);
                GVar.Db.InsertAppendN(sb, _category);
                GVar.Db.InsertAppendN(sb, 1);
                GVar.Db.InsertAppendN(sb, _inputEnabled ? 1 : 0);
                GVar.Db.InsertAppendN(sb, _editEnabled ? 1 : 0);
                GVar.Db.InsertAppendN(sb, _deleteEnabled ? 1 : 0);
                GVar.Db.InsertAppendN(sb, _usePda ? 1 : 0);
                GVar.Db.InsertAppendN(sb, _useAndroid ? 1 : 0);
                GVar.Db.InsertAppendA(sb, _remarks);
                // NOW() is passed through the same helper as the numbers, so it sits in the VALUES
                // list as a call rather than as a quoted string.
                GVar.Db.InsertAppendN(sb, "NOW()");

                sb.Append(")");
                sSql += sb.ToString();

                // If the insert fails, the method returns before any authority_set rows are added,
                // so no group gets a link to an item that doesn't exist.
                if (GVar.Db.ExecuteNonQuery(sSql) <= 0)
                    return -1;

                // 전체사용자 또는 조건에 맞는 권한그룹에 이 권한아이템을 추가함
                if (_expressionExistUsers == "ALL_USERS") {
                    sb.Clear();
                    sb.Append("INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)");
                    sb.AppendFormat("SELECT DISTINCT auth_group_code, '{0}'", sCodeEscaped);
                    sb.Append(", 1");
                    sb.AppendFormat(", {0}", _inputEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _editEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _deleteEnabled ? 1 : 0);
                    sb.Append(", NOW()");
                    sb.Append(" FROM authority_set");
                    GVar.Db.ExecuteNonQuery(sb.ToString());
                } else if (_expressionExistUsers != string.Empty) {
                    sb.Clear();
                    sb.Append("INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)");
                    sb.AppendFormat("SELECT auth_group_code, '{0}'", sCodeEscaped);
                    sb.Append(", 1");
                    sb.AppendFormat(", {0}", _inputEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _editEnabled ? 1 : 0);
                    sb.AppendFormat(", {0}", _deleteEnabled ? 1 : 0);
                    sb.Append(", NOW()");
                    sb.Append(" FROM authority_set");
                    sb.AppendFormat(" WHERE {0}", _expressionExistUsers);
                    GVar.Db.ExecuteNonQuery(sb.ToString());
                }

                return 2;//ins
            }
        }
    }
}
