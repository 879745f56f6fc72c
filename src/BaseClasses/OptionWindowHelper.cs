/*
 * Loads option-window controls from an IConfigManager and saves them back; each call uses the
 * constructor's manager unless it passes another. Each load stores a baseline (in Tag, in
 * IsModified, or in the table row's state), and each save writes only when the control differs
 * from it, so a load must precede the matching save. Values that are not at their default are
 * colored with BRUSH_CHANGED. Tab-stop settings live in a one-row table of bool columns, one per
 * grid column.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using MjWpfControls;
using MjLib;

namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 옵션 창 Helper 클래스
    /// </summary>
    class OptionWindowHelper
    {
        /// <summary>
        /// Marks controls whose loaded value is not the default, as reported by IsLastValueDefault
        /// after GetValue.
        /// </summary>
        static SolidColorBrush BRUSH_CHANGED = Brushes.Blue;

        // #### 멤버 ####
        readonly IConfigManager m_cfgForm;

        public OptionWindowHelper(IConfigManager _cfgForm)
        {
            m_cfgForm = _cfgForm;
        }

        #region ####   Init - 초기화 ####
        /// <summary>
        /// 그리드 TAB STOP 컬럼 체크박스들 초기화
        /// </summary>
        public void InitColumnTabStop(MjDataGrid _dataGrid, DataTable _dtTable)
        {
            // Adds one bool column per grid column, named by FieldName and defaulting to false,
            // then one row for the grid to edit.
            for (int i = 0; i < _dataGrid.Columns.Count; i++)
            {
                DataColumn newCol = new DataColumn(_dataGrid.Columns[i].FieldName, typeof(bool));
                newCol.DefaultValue = false;
                _dtTable.Columns.Add(newCol);
            }
            _dtTable.Rows.Add(_dtTable.NewRow());
            _dataGrid.ItemsSource = _dtTable;
            _dataGrid.View.IsColumnMenuEnabled = false;
        }
        #endregion

        #region ####   Load - 로딩 ####
        /// <summary>
        /// 체크 박스 로딩
        /// </summary>
        public void LoadSettingCheckBox(CheckBox _chkBox, string _saveKey, bool _defaultValue, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            // Only the exact text "True", as bool.ToString writes it, counts as checked.
            bool bOutCommand = (cfm.GetValue(_saveKey, _defaultValue.ToString()) == "True") ? true : false;
            if (cfm.IsLastValueDefault() == false) _chkBox.Foreground = BRUSH_CHANGED;
            _chkBox.IsChecked = bOutCommand;
            // Tag keeps the loaded state; SaveSettingCheckBox casts it to bool to compare, so this
            // load must run first.
            _chkBox.Tag = _chkBox.IsChecked;
        }

        /// <summary>
        /// 그리드 TAB STOP 컬럼 체크박스들 로딩
        /// </summary>
        public void LoadSettingColumnTabStop(MjDataGrid _dataGrid, DataTable _dtTable, string _saveKey, string _defaultValue, IConfigManager _config = null)
        {
            // 저장값 로딩
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            string value = cfm.GetValue(_saveKey, _defaultValue);
            // Stored as names separated by ';'; for example, "code;name" checks those two columns.
            // Names that are not grid columns are skipped.
            string[] cols = value.Split(';');
            for (int i = 0; i < cols.Length; i++)
            {
                GridColumn col = _dataGrid.Columns.GetColumnByFieldName(cols[i]);
                if (col != null) _dtTable.Rows[0][cols[i]] = true;
            }
            // AcceptChanges marks the row Unchanged, so the save writes only after the user edits
            // a check box.
            _dtTable.Rows[0].AcceptChanges();
        }
        #endregion

        #region ###   Save - 저장 ####
        #region CheckBox
        /// <summary>
        /// CheckBox 저장
        /// </summary>
        public void SaveSettingCheckBox(CheckBox _chkBox, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            // Writes only when the checked state differs from the baseline, then moves the
            // baseline to the new state.
            if ((bool)_chkBox.Tag != _chkBox.IsChecked)
            {
                cfm.SetValue(_saveKey, _chkBox.IsChecked.ToString());
                _chkBox.Tag = _chkBox.IsChecked;
            }
        }
        #endregion

        #region TextBox
        /// <summary>
        /// TextBox 정보 저장
        /// </summary>
        public void SaveSettingTextBox(MjTextBox _txtBox, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            // IsModified serves as the baseline and is cleared after writing.
            if (_txtBox.IsModified)
            {
                cfm.SetValue(_saveKey, _txtBox.Text);
                _txtBox.IsModified = false;
            }
        }
        #endregion

        #region ComboBox
        /// <summary>
        /// 콤보박스 설정 저장
        /// </summary>
        public void SaveSettingComboBox(MjComboBox _comboBox, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            if (_comboBox.Tag != _comboBox.SelectedValue)
            {
                cfm.SetValue(_saveKey, _comboBox.SelectedValue.ToString());
                _comboBox.Tag = _comboBox.SelectedValue;
            }
        }

        /// <summary>
        /// 콤보박스 로딩
        /// </summary>
        public void LoadSettingComboBox(MjComboBox _comboBox, string _saveKey, string _defaultValue, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            string value = cfm.GetValue(_saveKey, _defaultValue);
            if (cfm.IsLastValueDefault() == false) _comboBox.Foreground = BRUSH_CHANGED;
            _comboBox.Tag = value;
            _comboBox.SelectedValue = value;
            // A stored value that matches no item leaves SelectedIndex at -1, so the first item is
            // selected instead.
            if (_comboBox.SelectedIndex == -1) _comboBox.SelectedIndex = 0;
        }
        #endregion

        #region SaveSettingComboBoxIndex
        /// <summary>
        /// 콤보박스 설정 저장
        /// </summary>
        public void SaveSettingComboBoxIndex(MjComboBox _comboBox, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            if ((int)_comboBox.Tag != _comboBox.SelectedIndex)
            {
                cfm.SetValue(_saveKey, _comboBox.SelectedIndex.ToString());
                _comboBox.Tag = _comboBox.SelectedIndex;
            }
        }
        #endregion

        #region LoadSettingComboBoxIndex
        /// <summary>
        /// 콤보박스 로딩 - Tag는 설정의 저장용 변수로서 사용됨. (SelectedIndex와 혼동하지 말 것.)
        /// 콤보박스 DataSource 속성 및 Tag 속성을 설정한 뒤 호출할 것.
        /// 저장시 콤보박스 컨트롤의 index만을 기억함.
        /// </summary>
        public void LoadSettingComboBoxIndex(MjComboBox _comboBox, string _saveKey, string _defaultValue, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            int selIdx;

            // An unparsable or out-of-range stored index falls back to _defaultValue, which must
            // be integer text, and that default is written back. Example: stored "5" with 3 items
            // gives the default.
            if(!int.TryParse(cfm.GetValue(_saveKey, _defaultValue), out selIdx))
            {
                selIdx = int.Parse(_defaultValue);
                cfm.SetValue(_saveKey, selIdx.ToString());
            }
            else if(selIdx  < 0 || selIdx >= _comboBox.Items.Count)
            {
                selIdx = int.Parse(_defaultValue);
                cfm.SetValue(_saveKey, selIdx.ToString());
            }
            else
            {
                if (cfm.IsLastValueDefault() == false) _comboBox.Foreground = BRUSH_CHANGED;
            }

            // Tag holds an int, which SaveSettingComboBoxIndex casts back.
            _comboBox.Tag = selIdx;
            if(_comboBox.SelectedIndex != selIdx) _comboBox.SelectedIndex = selIdx;
        }
        #endregion

        #region RadioButton
        /// <summary>
        /// 라디오버튼 값 저장
        /// </summary>
        public void SaveSettingRadioButton(RadioButton[] _radioButtons, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            // Saves the Tag of the first checked button; if none is checked, nothing is written.
            for (int i = 0; i < _radioButtons.Length; i++)
            {
                if (_radioButtons[i].IsChecked == true)
                {
                    cfm.SetValue(_saveKey, _radioButtons[i].Tag.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// 라디오 버튼 정보 로딩
        /// </summary>
        public void LoadSettingRadioButton(RadioButton[] _radioButtons, string _saveKey, string _defaultValue, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            string value = cfm.GetValue(_saveKey, _defaultValue);
            // Checks the first button whose Tag matches the stored value and stops. A button whose
            // Tag equals the default is colored only if the loop reaches it before that match.
            for (int i = 0; i < _radioButtons.Length; i++)
            {
                if (_radioButtons[i].Tag.ToString() == value)
                {
                    _radioButtons[i].IsChecked = true;
                    return;
                }
                else if (_radioButtons[i].Tag.ToString() == _defaultValue)
                {
                    _radioButtons[i].Foreground = BRUSH_CHANGED;
                }
            }
        }
        #endregion

        #region ColumnTabStop
        /// <summary>
        /// Column Tab 저장
        /// </summary>
        public void SaveSettingColumnTabStop(DataTable _dtTable, string _saveKey, IConfigManager _config = null)
        {
            IConfigManager cfm = (_config == null) ? m_cfgForm : _config;
            // Writes only if the row was edited since the load or the last save; for example,
            // checks on code and name give "code;name".
            if (_dtTable.Rows[0].RowState == DataRowState.Modified)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _dtTable.Columns.Count; i++)
                {
                    if ((bool)_dtTable.Rows[0][i] == true)
                    {
                        if (sb.Length != 0) sb.Append(";");
                        sb.Append(_dtTable.Columns[i].ColumnName);
                    }
                }
                cfm.SetValue(_saveKey, sb.ToString());
                // Resets the baseline so an unchanged row is not written again.
                _dtTable.Rows[0].AcceptChanges();
            }
        }
        #endregion

        #endregion
    }
}
