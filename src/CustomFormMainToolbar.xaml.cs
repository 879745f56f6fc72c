/*
 * Lets the user pick which menu commands appear on the main toolbar and in what order, saving the
 * choice as a semicolon-separated list under the config key "ToolbarMenu_ShowItems_P". On load,
 * the saved list is read. List1 gets the visible leaf menu items whose "btn"-prefixed name is not
 * yet on the toolbar. List2 gets the saved entries in order, built from the matching toolbar
 * buttons plus separators. List1 items live in listItemCollection, which is shown through a
 * CollectionViewSource so the search box and authority checks can filter them by collapsing items.
 * List2's Items are edited directly, and Save writes their names back in order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Windows.Data;
using MjLib;
using Garbenix.Properties;
using Garbenix.Modules;
using Garbenix.DbObject;


namespace Garbenix
{
    /// <summary>
    /// MainToolbarCustomWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainToolbarCustomWindow : Window
    {
        /// <summary>
        /// Config store that is read when the lists are built and written on Save and on Clear.
        /// </summary>
        private IConfigManager m_cfgForm;
        /// <summary>
        /// Optional callback, called by btnClear_Click with an empty string and SaveMode.NONE after
        /// the default list has been written.
        /// </summary>
        public SaveWindowDelegate CallerHandler { private get; set; }
        /// <summary>
        /// Menu tree that is walked recursively to find leaf commands for both lists.
        /// </summary>
        private ItemCollection mainMenuItems;
        /// <summary>
        /// Toolbar controls that GetButtonByName searches, where a menu item named X matches a
        /// button named "btn" + X.
        /// </summary>
        private ItemCollection toolBarItems;
        /// <summary>
        /// Display names keyed by menu item name; an entry with an empty value falls back to the
        /// menu header.
        /// </summary>
        private Dictionary<String, String> menuItemsALias = new Dictionary<string, string>();

        /// <summary>
        /// View over listItemCollection that List1 shows, looked up from resources on Loaded.
        /// </summary>
        private CollectionViewSource listViewSource = null; 
        /// <summary>
        /// Backing list for List1; items are added and removed here rather than through
        /// List1.Items, and the view is refreshed after each change.
        /// </summary>
        private List<ListBoxItem> listItemCollection = null;
        /// <summary>
        /// Only stores references; both lists are built later in Window_Loaded, once resources and
        /// named controls are available.
        /// </summary>
        public MainToolbarCustomWindow(IConfigManager _config, ItemCollection _menuitems, ItemCollection _toolbaritems, Dictionary<String, String> _menualias)
        {
            InitializeComponent();

            m_cfgForm = _config;
            mainMenuItems = _menuitems;
            toolBarItems = _toolbaritems;

            menuItemsALias = _menualias;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Must be set before MakeCurrentBtnList, which assigns its Source.
            listViewSource = this.FindResource("listViewSource") as CollectionViewSource;
            listItemCollection = new List<ListBoxItem>();
            MakeCurrentBtnList();
            this.txtFind.Focus();
        }

        private void MakeCurrentBtnList()
        {

            // RemoveEmptyEntries drops blanks, so a value like "btnA;;separator;" yields "btnA"
            // and "separator", and an empty setting yields no entries.
            string[] showItemList = m_cfgForm.GetValue("ToolbarMenu_ShowItems_P", string.Empty).Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            // Clearing both lists first lets btnClear_Click call this again without duplicating
            // items.
            listItemCollection.Clear();
            List2.Items.Clear();

            // List1 is filled before List2 and does not depend on it; it only excludes names that
            // already appear in the saved list.
            MakeToolbarButtonList1(showItemList, mainMenuItems);
            // Walking the saved names in order keeps the toolbar order in List2, and a name with
            // no matching visible menu item or toolbar button adds nothing.
            for (int i = 0; i < showItemList.Length; i++)
            {
                if (showItemList[i] == "separator")
                {
                    List2.Items.Add(MakeToolbarSeparator());
                }
                else
                    MakeToolbarButtonList2(showItemList, mainMenuItems, showItemList[i]);
            }

            listViewSource.Source = listItemCollection;
            // Authority is applied after the view source is set, and it collapses List1 items the
            // user may not view or use.
            SetAuthorityAtList1(showItemList);
        }

        private void MakeToolbarButtonList1(string[] show_list, ItemCollection _menuitems)
        {
            MenuItem tempMenuItem = null;

            foreach (Control _obj in _menuitems)
            {
                tempMenuItem = _obj as MenuItem;
                // A hidden menu item is skipped together with its whole submenu, so nothing under
                // it reaches List1.
                if (tempMenuItem != null && tempMenuItem.Visibility == Visibility.Visible)
                {
                    //로그인
                    if (tempMenuItem.Name == "mnuLoginFree")
                    {
                    }
                    else
                    {
                        //하위 메뉴아이템이있을때
                        if (tempMenuItem.HasItems)
                        {
                            MakeToolbarButtonList1(show_list, tempMenuItem.Items);
                        }
                        else
                        {
                            // A leaf enters List1 only if its toolbar name ("btn" + menu name) is
                            // not in the saved list; for example, mnuSave is left out when
                            // "btnmnuSave" is saved.
                            if (!show_list.Contains("btn" + tempMenuItem.Name))
                                CreateListBoxItem(List1, tempMenuItem);
                        }
                        
                    }
                }
            }

        }

        /// <summary>
        /// Called once per saved name, so the whole menu tree is searched again for each entry, and
        /// an item is added to List2 for each visible leaf whose "btn" name matches.
        /// </summary>
        private void MakeToolbarButtonList2(string[] show_list, ItemCollection _menuitems, string _itemName)
        {
            MenuItem tempMenuItem = null;

            foreach (Control _obj in _menuitems)
            {
                tempMenuItem = _obj as MenuItem;
                if (tempMenuItem != null)
                {
                    // Unlike MakeToolbarButtonList1, a parent's visibility is not checked here;
                    // only the leaf's own Visibility is tested.
                    if(tempMenuItem.HasItems)
                    {
                        MakeToolbarButtonList2(show_list, tempMenuItem.Items, _itemName);
                    }
                    else
                    {
                        if (tempMenuItem.Visibility == Visibility.Visible && "btn" + tempMenuItem.Name == _itemName)
                            CreateListBoxItem(List2, GetButtonByName("btn" + tempMenuItem.Name));
                        
                    }
                    
                }
            }
        }

        /// <summary>
        /// The item Name "separator" is what btnSave_Click writes out and what MakeCurrentBtnList
        /// recognises when it reads the setting back.
        /// </summary>
        private ListBoxItem MakeToolbarSeparator()
        {
            ListBoxItem item = new ListBoxItem();
            item.Height = 25;
            item.Name = "separator";
            Separator line = new Separator();
            line.Background = new SolidColorBrush(Color.FromRgb(112, 112, 112));
            item.Content = line;
            
            return item;
        }
        
        /// <summary>
        /// 지역 함수로 봐도 무리가 없는 메서드 (Create Func in Local Scope)
        /// </summary>
        private void CreateListBoxItem(ListBox _list, Control obj)
        {
            ListBoxItem item = new ListBoxItem();
            DockPanel dPanel = new DockPanel();
            TextBlock text = new TextBlock();
            Image image = new Image();
            Uri imgUrl = null;

            // The controls above are already created, but nothing is added when no source control
            // was found.
            if (obj == null) return;
                        
            if (_list.Name.Equals("List1"))
            {
                MenuItem baseObj = obj as MenuItem;

                // Giving the List1 row the same "btn" name as a toolbar button means it is saved
                // correctly after being moved to List2.
                item.Name = "btn" + baseObj.Name;
                item.Tag = baseObj.Tag;

                string imageInfoValues = string.Empty;

                //메뉴 아이템일때
                if (baseObj.Icon != null)
                {
                    ImageSource imageSource = ((Image)baseObj.Icon).Source;
                    if (imageSource != null)
                    {
                        // Only the last path segment of the icon's URI is kept, so
                        // ".../Images/save_16.png" becomes "save_16.png".
                        string[] strImg = imageSource.ToString().Split(new char[] { '/' });
                        imageInfoValues = strImg[strImg.Length - 1];
                    }
                }
                // Every "16" in the file name is replaced, so "save_16.png" becomes "save_32.png"
                // and the row uses the 32-pixel image from /Images.
                if (imageInfoValues != string.Empty) imageInfoValues = imageInfoValues.Replace("16", "32");

                if (imageInfoValues != string.Empty) imgUrl = new Uri("/Images/" + imageInfoValues, UriKind.Relative);

                // Items with no icon get the generic fallback image.
                if (imgUrl != null)
                    image.Source = new BitmapImage(imgUrl);
                else
                    image.Source = new BitmapImage(new Uri("/Images/상위표시_아이콘_32.png", UriKind.Relative));

                // These three items get fixed images whatever their menu icon is.
                if (baseObj.Name == "mnuClose")
                {
                    image.Source = new BitmapImage(new Uri("/Images/종료_32.png", UriKind.Relative));
                }
                if (baseObj.Name == "mnuRemote")
                {
                    image.Source = new BitmapImage(new Uri("/Images/원격지원_32.png", UriKind.Relative));
                }
                if (baseObj.Name == "mnuRequest2")
                {
                    image.Source = new BitmapImage(new Uri("/Images/의견등록_32.png", UriKind.Relative));
                }

                image.VerticalAlignment = VerticalAlignment.Center;
                image.Width = 32; image.Height = 32;

                text.VerticalAlignment = VerticalAlignment.Center;

                // Alias 처리
                if (menuItemsALias.ContainsKey(baseObj.Name) && menuItemsALias[baseObj.Name] != String.Empty)
                {
                    // The "- " prefix is part of the text that btnSearch_Click matches against.
                    text.Text = "- " + menuItemsALias[baseObj.Name];
                } else
                    text.Text = "- " + baseObj.Header.ToString();
                text.Margin = new Thickness(10, 0, 0, 0);
            }
            else
            {
                Button baseItem = obj as Button;

                item.Name = baseItem.Name;
                item.Tag = baseItem.Tag;

                StackPanel panel = baseItem.Content as StackPanel;

                // The button's StackPanel is expected to hold an Image and at least one TextBlock,
                // and the first and last TextBlocks supply the label.
                Image tempImage = panel.Children.OfType<Image>().FirstOrDefault();
                TextBlock temp1 = panel.Children.OfType<TextBlock>().FirstOrDefault();
                TextBlock temp2 = panel.Children.OfType<TextBlock>().LastOrDefault();

                BitmapImage getImage = tempImage.Source as BitmapImage;
                image.Source = getImage;

                image.Width = 32; image.Height = 32;
                text.VerticalAlignment = VerticalAlignment.Center;

                // With a single TextBlock, first and last are the same element, so the label is
                // not doubled; two TextBlocks "Save" and "All" give "- Save All".
                if (temp1.Text == temp2.Text)
                {
                    text.Text = "- " + temp1.Text;
                }
                else
                {
                    text.Text = "- " + temp1.Text + " " + temp2.Text; 
                }
                text.Margin = new Thickness(10, 0, 0, 0);
            }

            dPanel.Children.Add(image);
            dPanel.Children.Add(text);

            item.Content = dPanel;
            item.Height = 50;

            // List1 rows go into the backing list so the view's filter applies to them, while
            // List2 rows go straight into Items so they keep the order they are added in.
            if (_list.Name.Equals("List1")) listItemCollection.Add(item);
            else _list.Items.Add(item);
        }

        /// <summary>
        /// 툴바에서 버튼 이름으로 컨트롤 찾기
        /// </summary>
        /// <param name="_btnName"></param>
        /// <returns></returns>
        private Button GetButtonByName(string _btnName)
        {
            Button flexButton = null;
            Button baseButton = null;

            foreach (Control _obj in toolBarItems)
            {
                flexButton = _obj as Button;

                if(flexButton != null)
                {
                    if (flexButton.Name == _btnName)
                    {
                        baseButton = flexButton;
                        break;
                    }
                }
                
            }

            return baseButton;
        }

        /// <summary>
        /// Hit-tests the point and climbs the visual tree until some ancestor is recognised as an
        /// item container, then returns that item. It returns null when nothing is hit or the climb
        /// reaches the ListBox itself.
        /// </summary>
        static object GetDataFromListBox(ListBox source, Point point)
        {
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }
                    if (element == source)
                    {
                        return null;
                    }
                }
                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Any button not named "moveRight" takes the removal branch.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button flexBtn = sender as Button;

            // 사용자 정의 메뉴에 추가
            if (flexBtn.Name == "moveRight")
            {
                if (List1.SelectedItem == null) return;
                ListBoxItem selItem = List1.SelectedItem as ListBoxItem;

                // Removing the item from the backing list before adding it to List2 keeps it from
                // being in both lists; the view is refreshed at the end.
                listItemCollection.Remove(selItem); 

                List2.Items.Add(selItem);

                List2.Items.MoveCurrentTo(List2.SelectedItem);
                List2.ScrollIntoView(List2.SelectedItem);
            }
            // 메뉴에서 제외
            else
            {
                if (List2.SelectedItem == null) return;
                ListBoxItem selItem = List2.SelectedItem as ListBoxItem;

                List2.Items.Remove(selItem);

                // Separators are dropped when removed from List2, since they have no place in
                // List1.
                if (!isHasSeparator(selItem))
                {

                    listItemCollection.Add(selItem);

                    if (List1.Items.Count > 0)
                    {
                        // Scrolls to the last row, which shows the returned item when it was not
                        // hidden by a filter or authority.
                        List1.ScrollIntoView(List1.Items[List1.Items.Count - 1]);
                    }
                }


            }
            listViewSource.View.Refresh();
        }

        private Boolean isHasSeparator(ListBoxItem _item)
        {
            // Separator rows hold a Separator as Content, while command rows hold a DockPanel.
            if (_item.Content.GetType() == typeof(Separator)) return true;

            return false;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string selItems = string.Empty;

            foreach (ListBoxItem _obj in List2.Items)
            {
                // Names are joined in List2's current order, so "btnA", "separator" and "btnB"
                // give "btnA;separator;btnB;".
                selItems = selItems + _obj.Name + ";";
            }

            if (selItems != string.Empty)
                selItems = selItems.Substring(0, selItems.Length - 1) + selItems.Substring(selItems.Length - 1, 1).Replace(";", "");

            m_cfgForm.SetValue("ToolbarMenu_ShowItems_P", selItems);
            
            // Setting DialogResult closes the dialog and tells the caller the setting was saved.
            this.DialogResult = true;
        }

        private void btnCloseWindow_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void List1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void List1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IInputElement elementClicked = e.MouseDevice.DirectlyOver;
            if (elementClicked != null && elementClicked is FrameworkElement)
            {
                // Moves the item only when the element under the mouse was created by a
                // ListBoxItem's template, so double-clicks elsewhere in List1 do nothing.
                if (((FrameworkElement)elementClicked).TemplatedParent is ListBoxItem)
                    this.moveRight.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
        }

        private void List2_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Raises moveLeft's Click for any double-click in List2; the removal does nothing when
            // no item is selected.
            this.moveLeft.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Enter or Right arrow moves the selected List1 item to List2.
        /// </summary>
        private void List1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Return:
                case Key.Right:
                   moveRight.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    break;
            }
        }
        /// <summary>
        /// Enter or Left arrow removes the selected List2 item.
        /// </summary>
        private void List2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                case Key.Left:
                    moveLeft.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    break;
            }
        }
        

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F2:
                    // Altf+F2,Ctrl+F2,Shift+F2 제외
                    if(e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        this.btnSave.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                    break;
            }
        }

        private void moveUp_Click(object sender, RoutedEventArgs e)
        {
            int selectMenuIndex = List2.SelectedIndex;

            // The first row (index 0) and no selection (-1) are both skipped.
            if(selectMenuIndex > 0)
            {
                object movedItem = List2.Items[selectMenuIndex];

                List2.Items.RemoveAt(selectMenuIndex);
                // The item is removed and then inserted one slot earlier, so selecting index 2
                // moves it to 1, and the selection follows it.
                List2.Items.Insert(selectMenuIndex - 1, movedItem);

                List2.SelectedIndex = selectMenuIndex - 1;
                List2.Items.MoveCurrentTo(List2.SelectedItem);
                List2.ScrollIntoView(List2.SelectedItem);
            }
          
        }

        private void moveDown_Click(object sender, RoutedEventArgs e)
        {
            int selectMenuIndex = List2.SelectedIndex;

            // Skips no selection and the last row; selecting index 1 of 4 moves it to 2.
            if (selectMenuIndex >= 0 && (selectMenuIndex + 1) < List2.Items.Count)
            {
                object movedItem = List2.Items[selectMenuIndex];

                List2.Items.RemoveAt(selectMenuIndex);
                List2.Items.Insert(selectMenuIndex + 1, movedItem);

                List2.SelectedIndex = selectMenuIndex + 1;
                List2.Items.MoveCurrentTo(List2.SelectedItem);
                List2.ScrollIntoView(List2.SelectedItem);
            }
        }
        
        private void List2_Drop(object sender, DragEventArgs e)
        {
        }

        private void List2_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void List1_Drop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Nothing changes if the user answers No.
            if (MsgBox.ShowYesNo(Properties.Resources.Str06537, string.Empty, false) == MessageBoxResult.No) return;

            // The default list comes from the main window and is written to config right away,
            // before this dialog's Save or Cancel.
            string selItemsString = ((MainWindow)System.Windows.Application.Current.MainWindow).MakeDefaultShowItemList();

            m_cfgForm.SetValue("ToolbarMenu_ShowItems_P", selItemsString);

            if (CallerHandler != null)
            {
                // Lets the owner react to the new setting before this window rebuilds its own
                // lists.
                CallerHandler(string.Empty, SaveMode.NONE);
            }

            MakeCurrentBtnList();
            // The same list instance was assigned again, so the view must be refreshed to show it.
            listViewSource.View.Refresh();
        }

        private void btnAddSeparator_Click(object sender, RoutedEventArgs e)
        {
            List2.Items.Add(MakeToolbarSeparator());
        }
        
        private void txtFind_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Enter handled keeps it from reaching other handlers, and the search then
                // runs through the search button.
                e.Handled = true;
                ControlsUtil.PerformClick(btnSearch);
            }
        }

        /// <summary>
        /// View filter that hides collapsed rows; it is the only way search results and authority
        /// checks reach what List1 shows.
        /// </summary>
        private bool FilterCollapsed(object obj)
        {
            ListBoxItem item = obj as ListBoxItem;
 
            if(item == null || item.Visibility == Visibility.Collapsed)
            {
                return false;
            }
            return true;
        }


        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Matching uses string.Contains on the row text, so it is case-sensitive and also sees
            // the leading "- ".
            String key = txtFind.Text;
            // Load Default LIst
            foreach(ListBoxItem item in listItemCollection)
            {
                // Making every collapsed item visible again also un-hides items collapsed by
                // SetAuthorityAtList1, so authority is applied again below.
                if (item.Visibility == Visibility.Collapsed) item.Visibility = Visibility.Visible;
            }
            SetAuthorityAtList1(new string[0]);
            
            // 검색어가 있는 경우
            if(key != string.Empty)
            {
                // List1 의 값들 Filter에 Match 되는 값이 아닐 시 필터링 필요
                foreach (ListBoxItem _obj in listItemCollection)
                {
                    DockPanel panel = _obj.Content as DockPanel;

                    // The first TextBlock in a List1 row is its label; separators never enter
                    // listItemCollection, so every row here has a DockPanel.
                    TextBlock temp = panel.Children.OfType<TextBlock>().FirstOrDefault();

                    if (!temp.Text.Contains(key))
                    {
                        _obj.Visibility = Visibility.Collapsed;

                    }
                }
            }
          
            // The filter is set again on every search, then refreshed so that items whose
            // Visibility changed are shown or hidden.
            listViewSource.View.Filter = new Predicate<object>(FilterCollapsed);
            listViewSource.View.Refresh();
        }

        /// <summary>
        /// 검색어가 삭제될 경우에도
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box reruns the search with an empty key, which brings back every row
            // the user is allowed to see.
            if(txtFind.Text == string.Empty)
            {
                e.Handled = true;
                ControlsUtil.PerformClick(btnSearch);

            }
        }

        /// <summary>
        /// Rows without a Tag are never hidden here; a tagged row is collapsed when the view-or-use
        /// check fails, unless the user is an admin.
        /// </summary>
        private void SetAuthorityAtList1(string[] _showItemList)
        {

            foreach (ListBoxItem _obj in listItemCollection)
            {
                if (_obj != null)
                {
                    DockPanel panel = _obj.Content as DockPanel;

                    TextBlock temp = panel.Children.OfType<TextBlock>().FirstOrDefault();

                    //Authority에 맞춰 화면표시
                    if (_obj.Tag != null && !GVar.Auth.CheckAuth(_obj.Tag.ToString(), AuthorityType.VIEW_OR_USE, false, true, false) && !GVar.Auth.IsAdmin)
                    {
                        _obj.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
    }
}
