/*
 * Splits an email address between a free-text ID box (txtID) and a domain combo box (cmbURL). The
 * combo box holds a resource-string entry at index 0 and fixed "@domain" entries after it. Index 0
 * means the ID box holds the whole address by itself. The address property joins the two boxes on
 * read. On write it splits the value on '@' and selects the matching domain, or falls back to
 * index 0. The selection handler keeps the combo box editable only for index 0, and only reacts to
 * selections the user makes with the arrow keys or the open drop-down.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garbenix.Modules;
using Garbenix;

namespace Garbenix.UserControls
{
    /// <summary>
    /// Interaction logic for EmailControl.xaml
    /// </summary>
    public partial class EmailControl : UserControl
    {
        /// <summary>
        /// FillURLComboBox must run before address is read or written, because both accessors
        /// branch on cmbURL.SelectedIndex, which it leaves at 0.
        /// </summary>
        public EmailControl()
        {
            InitializeComponent();

            FillURLComboBox();
        }

        [Description("텍스트값을 구하거나 설정합니다.")]
        [Category("Ralrarex")]
        public string address
        {
            get
            {
                if (this.cmbURL.SelectedIndex == 0)
                { 
                    return (this.txtID.Text != string.Empty ? this.txtID.Text : string.Empty);
                }
                else
                {
                    return (this.txtID.Text != string.Empty ? this.txtID.Text + this.cmbURL.Text : string.Empty);
                }
            }
            set
            {
                if (this.cmbURL.SelectedIndex == 0)
                {
                    this.txtID.Text = value;
                }

                if (this.cmbURL.SelectedIndex > 0)
                {
                    try
                    {
                        // An empty value clears the ID and drops back to index 0, which skips the
                        // split below.
                        if (value == string.Empty)
                        {
                            this.txtID.Text = string.Empty;
                            this.cmbURL.SelectedIndex = 0;

                            return;
                        }

                        string[] split = value.Split('@');
                        this.txtID.Text = split[0];

                        int index = cmbURL.Items.IndexOf("@" + split[1]);
                        if (index > -1)
                        {
                            cmbURL.SelectedIndex = index;
                        }
                        else
                        {
                            // An unlisted domain switches to index 0 and keeps the full address in
                            // the ID box, so the getter still returns it as given.
                            this.cmbURL.SelectedIndex = 0;
                            this.txtID.Text = value;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged through GMod and a resource message is shown; the
                        // boxes keep whatever was assigned before the throw.
                        GMod.ExceptionCommon(ex, true);
                        MessageBox.Show(Garbenix.Properties.Resources.Str06324);
                    }
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removes this control's Loaded handlers through ControlsUtil, so a later reload does
            // not run this handler again.
            ControlsUtil.RemoveRoutedEventHandlers(this, UserControl.LoadedEvent);
        }

        #region "This Event"
        /// <summary>
        /// 콤보박스에 기본 도메인을 미리 넣음
        /// </summary>
        private void FillURLComboBox()
        {
            // Entry 0 is a resource string that stands for "no fixed domain"; every other entry
            // starts with '@' so the getter can concatenate it directly to the ID.
            string[] url = {Properties.Resources.Str02228, "@naver.com", "@daum.net", "@nate.com", "@hotmail.com",
                            "@yahoo.com", "@empas.com", "@korea.com", "@dreamwiz.com", "@gmail.com" };

            foreach (string str in url)
            {
                this.cmbURL.Items.Add(str);
            }

            this.cmbURL.SelectedIndex = 0;
        }

        private void cmbURL_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbURL.SelectedIndex < 0) return;

            // isUp marks a change the user made with an arrow key or with the mouse over the open
            // drop-down list.
            bool isUp = false;

            if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down)
                || (cmbURL.IsMouseOver && cmbURL.IsDropDownOpen))
            {
                isUp = true;
            }

            // While the box is editable, any change not made that way is ignored, such as the
            // text-search matching typed text.
            if (!isUp && cmbURL.IsEditable) return;

            if (this.cmbURL.SelectedIndex == 0)
            {
                // Turning off text search keeps typed text from jumping the selection to a
                // matching item.
                this.cmbURL.IsTextSearchEnabled = false;

                this.cmbURL.Text = string.Empty;

                if (isUp)
                {
                    // UpdateLayout makes sure the template is applied before its editable TextBox
                    // part is looked up; the caret is then put at the end of the text.
                    this.cmbURL.UpdateLayout();

                    TextBox textbox = this.cmbURL.Template.FindName("PART_EditableTextBox", this.cmbURL) as TextBox;
                    if (textbox != null)
                    {
                        textbox.Focus();
                        textbox.SelectionStart = textbox.Text.Length;
                    }
                }
            }
            else
            {
                // A fixed domain is chosen, so the box is made non-editable and text search is
                // turned back on for keyboard selection.
                this.cmbURL.IsTextSearchEnabled = true;

                this.cmbURL.IsEditable = false;
            }
        }
        #endregion

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Only focus landing on the control itself is forwarded to the next element in tab
            // order; focus that lands on a child stays where it is.
            if (e.OriginalSource == this)
            {
                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                this.MoveFocus(tRequest);
            }
        }
    }
}
