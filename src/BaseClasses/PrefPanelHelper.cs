/*
 * Loads preference controls from an IConfigManager, writes them back, and tints a control blue
 * when its value differs from the default. Each Load method stores the loaded value in the
 * control's Tag as a baseline. The matching IsChanged and Save methods compare the current value
 * with that Tag, and Save moves the Tag to the saved value, so a second Save writes nothing. Load
 * must therefore run before Save or IsChanged, both of which cast Tag. The tint in Load comes from
 * IsLastValueDefault, which reports on the GetValue call just before it.
 */
using System.Windows.Controls;
using System.Windows.Media;
using MjLib;

namespace Garbenix.BaseClasses
{
    public static class PrefPanelHelper
    {
        // -- Helper methods
        public static void DisplayDefaultIndicator(RadioButton _ctl, bool _defaultValue)
        {
            // This only ever sets the tint. A control already tinted stays blue even if its value
            // returns to the default. IsChecked is a nullable bool, so an indeterminate state also
            // counts as changed.
            if (_ctl.IsChecked != _defaultValue) _ctl.Foreground = BRUSH_CHANGED;
        }
        public static void DisplayDefaultIndicator(CheckBox _ctl, bool _defaultValue)
        {
            if (_ctl.IsChecked != _defaultValue) _ctl.Foreground = BRUSH_CHANGED;
        }
        public static void DisplayDefaultIndicator(ComboBox _ctl, string _defaultValue, bool _isTextProperty)
        {
            // Chooses where the compared value comes from: Text when the flag is set, otherwise
            // SelectedValue converted to a string.
            if (_isTextProperty)
            {
                if (_ctl.Text != _defaultValue) _ctl.Foreground = BRUSH_CHANGED;
            }
            else
            {
                if (_ctl.SelectedValue.ToString() != _defaultValue) _ctl.Foreground = BRUSH_CHANGED;
            }
        }
        public static void DisplayDefaultIndicator(ComboBox _ctl, int _defaultValue)
        {
            if (_ctl.SelectedIndex != _defaultValue) _ctl.Foreground = BRUSH_CHANGED;
        }

        public static void LoadSettingCheckBox(CheckBox _chkBox, IConfigManager _configDB, string _saveKey, bool _defaultValue)
        {
            // The stored text is compared with "True", the text bool.ToString() produces. Any
            // other stored text, such as "true" or "1", loads as unchecked.
            bool bValue = _configDB.GetValue(_saveKey, _defaultValue.ToString()) == "True";
            // IsLastValueDefault refers to the GetValue call just above, so nothing may read the
            // config in between.
            if (!_configDB.IsLastValueDefault()) _chkBox.Foreground = BRUSH_CHANGED;
            _chkBox.IsChecked = bValue;
            _chkBox.Tag = _chkBox.IsChecked;
        }
        public static bool SaveSettingCheckBox(CheckBox _chkBox, IConfigManager _configDB, string _saveKey)
        {
            bool bChanged = false;
            // Compares the baseline from Load with the current state. An indeterminate box counts
            // as unchecked.
            if ((bool)_chkBox.Tag != _chkBox.IsChecked.GetValueOrDefault())
            {
                // Returns whatever SetValue reports. The Tag is still moved to the new state even
                // when SetValue returns false.
                bChanged = _configDB.SetValue(_saveKey, _chkBox.IsChecked.ToString());
                _chkBox.Tag = _chkBox.IsChecked;
            }

            return bChanged;
        }
        public static void LoadSettingCheckBoxInt(CheckBox _chkBox, IConfigManager _configDB, string _saveKey, int _defaultValue)
        {
            // Integer form of the checkbox: only a stored "1" is checked. With a default of 0, a
            // missing key reads as "0" (unchecked), and a stored "2" also loads unchecked.
            bool bValue = _configDB.GetValue(_saveKey, _defaultValue.ToString()) == "1";
            if (!_configDB.IsLastValueDefault()) _chkBox.Foreground = BRUSH_CHANGED;
            _chkBox.IsChecked = bValue;
            _chkBox.Tag = _chkBox.IsChecked;
        }
        public static bool SaveSettingCheckBoxInt(CheckBox _chkBox, IConfigManager _configDB, string _saveKey)
        {
            bool bChanged = false;
            if ((bool)_chkBox.Tag != _chkBox.IsChecked.GetValueOrDefault())
            {
                // Writes "1" or "0", the values LoadSettingCheckBoxInt reads.
                bChanged = _configDB.SetValue(_saveKey, (_chkBox.IsChecked.Value ? "1" : "0"));
                _chkBox.Tag = _chkBox.IsChecked;
            }

            return bChanged;
        }
        public static bool IsChangedCheckBox(CheckBox _chkBox)
        {
            return (_chkBox.IsChecked.GetValueOrDefault() != (bool)_chkBox.Tag);
        }

        public static void LoadSettingComboBoxValue(ComboBox _comboBox, IConfigManager _configDB, string _saveKey, string _defaultValue)
        {
            string sValue = _configDB.GetValue(_saveKey, _defaultValue);
            if (!_configDB.IsLastValueDefault()) _comboBox.Foreground = BRUSH_CHANGED;
            // Tag keeps the stored string even when no item matches it. In that case the fallback
            // below selects item 0, and a later Save sees Tag and SelectedValue differ and writes
            // item 0's value.
            _comboBox.SelectedValue = sValue;
            _comboBox.Tag = sValue;

            // Falls back to the first item when the stored value matches no item.
            if (_comboBox.SelectedIndex == -1) _comboBox.SelectedIndex = 0;
        }
        public static bool SaveSettingComboBoxValue(ComboBox _comboBox, IConfigManager _configDB, string _saveKey)
        {
            bool bChanged = false;
            // object.Equals is used because Tag and SelectedValue are both object and either may
            // be null.
            if (!Equals(_comboBox.Tag, _comboBox.SelectedValue))
            {
                bChanged = _configDB.SetValue(_saveKey, _comboBox.SelectedValue.ToString());
                _comboBox.Tag = _comboBox.SelectedValue;
            }

            return bChanged;
        }
        public static bool IsChangedComboBoxValue(ComboBox _comboBox)
        {
            return !Equals(_comboBox.SelectedValue, _comboBox.Tag);
        }

        public static void LoadSettingComboBoxIndex(ComboBox _comboBox, IConfigManager _configDB, string _saveKey, int _defaultValue)
        {
            int iValue = 0;
            // The stored text falls into one of three cases: not a number, a number outside 0 to
            // Items.Count-1, or a usable index. For example, with 3 items a stored "5" takes the
            // second case, so the default is selected and written back.
            string sValue = _configDB.GetValue(_saveKey, _defaultValue.ToString());
            if (!int.TryParse(sValue, out iValue))
            {
                iValue = _defaultValue;
                // Writing the default back replaces the unreadable entry, so the next load finds a
                // number.
                _configDB.SetValue(_saveKey, iValue.ToString());
            }
            else if (iValue < 0 || iValue >= _comboBox.Items.Count)
            {
                iValue = _defaultValue;
                _configDB.SetValue(_saveKey, iValue.ToString());
            }
            else
            {
                // Only a valid stored index can tint the control. In the two replaced cases the
                // default is shown untinted.
                if (!_configDB.IsLastValueDefault()) _comboBox.Foreground = BRUSH_CHANGED;
            }
            // Tag holds the index as a boxed int, which SaveSettingComboBoxIndex and
            // IsChangedComboBoxIndex unbox with (int).
            _comboBox.Tag = iValue;
            if (_comboBox.SelectedIndex != iValue) _comboBox.SelectedIndex = iValue;
        }
        public static bool SaveSettingComboBoxIndex(ComboBox _comboBox, IConfigManager _configDB, string _saveKey)
        {
            bool bChanged = false;
            // The baseline must be the int stored by LoadSettingComboBoxIndex; a string Tag would
            // fail this cast.
            if ((int)_comboBox.Tag != _comboBox.SelectedIndex)
            {
                bChanged = _configDB.SetValue(_saveKey, _comboBox.SelectedIndex.ToString());
                _comboBox.Tag = _comboBox.SelectedIndex;
            }

            return bChanged;
        }
        public static bool IsChangedComboBoxIndex(ComboBox _comboBox)
        {
            return (_comboBox.SelectedIndex != (int)_comboBox.Tag);
        }

        /// <summary>
        /// One brush shared by every control that marks a non-default value.
        /// </summary>
        private static SolidColorBrush BRUSH_CHANGED = Brushes.Blue;
    }
}
