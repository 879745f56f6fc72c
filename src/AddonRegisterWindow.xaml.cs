using System;
using System.Collections.Generic;
using System.Windows;
using Garbenix.Modules;
using MjLib;

namespace Garbenix
{
    public partial class AddonRegisterWindow : Window
    {
        int m_tryCount = 0;
        List<AddonItem> m_addonItemsAll = new List<AddonItem>();
        List<AddonItem> m_addonItemsNew = new List<AddonItem>();
        List<AddonItem> m_addonItemsOld = new List<AddonItem>();

        public AddonRegisterWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GMod.WindowLoadedCommon(this)) {
                Close();
                return;
            }

            InitControls();
        }

        /// <summary>
        /// Splits the items into registered ones (configured value equals the item's RegNum) and
        /// unregistered ones; unregistered custom items are never offered for registration.
        /// </summary>
        private bool InitControls()
        {
            foreach (AddonItem item in m_addonItemsAll)
            {
                if (GVar.ConfigDB.GetValue(item.KeyName, "") == item.RegNum)
                {
                    // This text change is made on the shared item object and is what the user sees
                    // in the registered list.
                    if (!item.IsRemoveable) item.Text += " (등록해제 불가)";
                    m_addonItemsOld.Add(item);
                }
                else
                {
                    if (!item.IsCustom)
                    {
                        m_addonItemsNew.Add(item);
                    }
                }
            }

            lstAddonNew.ItemsSource = m_addonItemsNew;
            // With nothing to select, the matching input and button are disabled so the click
            // handlers are not reached with an empty list.
            if (lstAddonNew.Items.Count > 0) {
                lstAddonNew.SelectedIndex = 0;
            } else {
                txtRegisterNum.IsEnabled = false;
                btnSave.IsEnabled = false;
            }

            lstAddonOld.ItemsSource = m_addonItemsOld;
            if (lstAddonOld.Items.Count > 0) {
                lstAddonOld.SelectedIndex = 0;
            } else {
                txtRemoveNum.IsEnabled = false;
                btnRemove.IsEnabled = false;
            }

            return true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The number shown is derived from the drive serial when it has at least six
            // characters; otherwise a random six-digit number is shown, which changes every time
            // the dialog opens.
            string driveSerialNumber = MyPC.GetDriveSerialNumber("");
            if (string.IsNullOrWhiteSpace(driveSerialNumber) || driveSerialNumber.Length < 6) {
                Random r = new Random();
                // The upper bound of Next is exclusive, so the value is always 100000 to 999998
                // and always six digits.
                driveSerialNumber = r.Next(100000, 999999).ToString();
            } else {
                driveSerialNumber = GetNumeric6Encoding(driveSerialNumber);
            }
            txtPcNum.Text = driveSerialNumber;
        }

        /// <summary>
        /// The device code the user must enter is this value computed from the number shown in
        /// txtPcNum, so both sides must use the same hash and the same folding.
        /// </summary>
        private string GetMD5toNum(string sData)
        {
            string sMD5 = Crypto.GetMD5Hash(sData);
            return GetNumeric6Encoding(sMD5);
        }

        /// <summary>
        /// Folds any string into six decimal digits: each character's ASCII code is written out in
        /// decimal and concatenated, the digit string is cut into six-digit chunks from the left
        /// (the last chunk may be shorter), and the chunks are summed. Example: "AB" gives "6566",
        /// one short chunk, sum 6566.
        /// </summary>
        private string GetNumeric6Encoding(string sData)
        {
            int nLen = sData.Length;

            string sBinary = string.Empty;
            for (int t = 0; t < nLen; t++)
            {
                // Only the first byte is used, so every character counts as one ASCII code of two
                // or three digits.
                byte[] barr = System.Text.Encoding.ASCII.GetBytes(sData.Substring(t, 1));
                sBinary += barr[0].ToString();
            }

            int nSum = 0;
            for (int t = 0; t < sBinary.Length; t += 6)
            {
                if (t + 6 > sBinary.Length)
                {
                    // The tail chunk is shorter than six digits and is added at its own, smaller
                    // magnitude.
                    nSum += int.Parse(sBinary.Substring(t));
                }
                else
                {
                    nSum += int.Parse(sBinary.Substring(t, 6));
                }
            }

            // The result is the last six digits of the sum; a sum under 100000 has fewer than six
            // digits and Substring throws, so callers need enough input to reach that size.
            string sReturn = nSum.ToString();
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
                txtSecurityNum.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }

        private void txtRegisterNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ControlsUtil.PerformClick(btnSave);
                e.Handled = true;
            }
        }

        private void txtRemoveNum_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ControlsUtil.PerformClick(btnRemove);
                e.Handled = true;
            }
        }

        private void txtFindNew_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ControlsUtil.PerformClick(btnFindNew);
                txtFindNew.Focus();
                e.Handled = true;
            }
        }

        private void btnFindNew_Click(object sender, RoutedEventArgs e)
        {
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
                    // Contains is case-sensitive and ordinal, so the filter matches only exact
                    // substrings of the item text.
                    item.IsHidden = !item.Text.Contains(txtFindNew.Text);
                }
            }
            // Refresh is needed because IsHidden is changed on the items in place and the bound
            // list does not see it otherwise.
            lstAddonNew.Items.Refresh();
        }

        private void chkLimit_Click(object sender, RoutedEventArgs e)
        {
        }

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

            // The configured value is read again here so an item already cleared in this session
            // is reported instead of cleared twice.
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

            // For removal the number to enter is the same RegNum that registration stored.
            if (txtRemoveNum.Password != item.RegNum) {
                MessageBox.Show("해제번호가 맞지 않습니다.");
                // One counter is shared by removal and both registration checks, so five wrong
                // entries in any mix close the dialog.
                m_tryCount++;
                if (m_tryCount >= 5) { //5번 틀리면 창 닫기
                    this.Close();
                    return;
                }
                txtRemoveNum.Focus();
                return;
            }

            // Registration state is stored only as the RegNum under KeyName; writing an empty
            // string makes the item count as unregistered on the next load.
            GVar.ConfigDB.SetValue(item.KeyName, string.Empty);

            MessageBox.Show("추가기능 해제가 완료되었습니다.\n프로그램을 다시 시작해 주세요.");
            // Setting DialogResult closes the dialog; the change takes effect only after the
            // program restarts, as the message says.
            this.DialogResult = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (lstAddonNew.SelectedItem == null) {
                MessageBox.Show("먼저 리스트에서 기능을 선택해 주세요.");
                return;
            }

            AddonItem item = (AddonItem)lstAddonNew.SelectedItem;

            // This guard matters because the new-items list is built once at load and may be stale
            // after a registration in this session.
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

            string sMD5toNum = GetMD5toNum(txtPcNum.Text);
            // The device code is checked before the registration number, so a wrong device code
            // counts as one failure even when the registration number is also wrong.
            if (sMD5toNum == string.Empty) {
                MessageBox.Show("장치인증번호 암호화 오류가 발생했습니다.");
                return;
            }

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

            GVar.ConfigDB.SetValue(item.KeyName, item.RegNum);

            MessageBox.Show("추가기능 등록이 완료되었습니다.\n프로그램을 다시 시작해 주세요.");
            this.DialogResult = true;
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
        /// Backslashes are doubled as well as single quotes because the literal is also placed
        /// inside quoted values in raw SQL text.
        /// </summary>
        private static string EscapeSqlText(string sValue)
        {
            if (sValue == null) return string.Empty;
            return sValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Returns 1 when an existing row was updated (more than one affected row is reported as
        /// 1), 0 when the update changed nothing, -1 when the insert failed, and 2 after an insert.
        /// </summary>
        private int UpdateAuthorityItem(string _authItemCode, string _authName, int _category, bool _inputEnabled, bool _editEnabled, bool _deleteEnabled, bool _usePda, bool _useAndroid, string _remarks, string _expressionExistUsers = "")
        {
            string sCodeEscaped = EscapeSqlText(_authItemCode);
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
                // The affected-row count is capped at 1 so callers only see updated or not.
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
                // NOW() is passed through the numeric appender so it is written unquoted and
                // evaluated by the database.
                GVar.Db.InsertAppendN(sb, "NOW()");

                sb.Append(")");
                sSql += sb.ToString();

                if (GVar.Db.ExecuteNonQuery(sSql) <= 0)
                    return -1;

                // 전체사용자 또는 조건에 맞는 권한그룹에 이 권한아이템을 추가함
                if (_expressionExistUsers == "ALL_USERS") {
                    sb.Clear();
                    sb.Append("INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)");
                    // DISTINCT gives each group that already has any grant one row for the new
                    // item; groups with no row in authority_set get nothing.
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
                    // The expression is placed into the WHERE clause as raw SQL text and must be
                    // valid SQL over authority_set columns; any group matching it on several rows
                    // gets several inserted rows.
                    sb.AppendFormat(" WHERE {0}", _expressionExistUsers);
                    GVar.Db.ExecuteNonQuery(sb.ToString());
                }

                return 2;//ins
            }
        }
    }
}
