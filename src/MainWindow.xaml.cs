/*
 * Runs the application's main window. On load it fills the title and status bar, hides menu items
 * the logged-in user may not view, and copies the remaining menu into a left-hand tree view and a
 * configurable toolbar. It also restores the user's logo and background settings. Tree nodes and
 * toolbar buttons only store the name of their menu item and raise that item's Click event, so
 * every command still runs through the main menu handlers. Screens open as DevExpress document
 * tabs keyed by control type and name. Closing, or switching login, first closes every document
 * tab and every other untagged window, then backs up settings and unhooks the database reconnect
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using MjLib;
using MjLib.DB;
using MjWpfControls;
using MjWpfForms;
using Garbenix.Modules;
using Garbenix.Properties;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using MsgBox = MjLib.MsgBox;
using Color = System.Windows.Media.Color;
using Garbenix.DbObject;

namespace Garbenix
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared by every MainWindow instance. Each MdiChildShow overload closes it before opening
        /// a screen, and DoWindowClosing closes it before closing child windows.
        /// </summary>
        public static WaitDialog LoadingDialog = null;

        /// <summary>
        /// Default gray, RGB 238/238/238, whose ToString form is #FFEEEEEE. It is restored under a
        /// tiled background and by the normal-color menu, and that string form is what gets saved
        /// as the background color setting.
        /// </summary>
        private Brush nomalDockPanelColor = new SolidColorBrush(Color.FromRgb(238, 238, 238));
        /// <summary>
        /// Holds the image the brush had before the first MainImageChange call. It is shown again
        /// whenever no custom background file is usable.
        /// </summary>
        private ImageSource mainImageSource;
        /// <summary>
        /// Width of the current background image in pixels, used with the height to size and center
        /// the brush viewport. The pair 341 by 208 is restored whenever no custom file is set.
        /// </summary>
        private double dImgBrushWidth = 341;
        private double dImgBrushHeight = 208;

        /// <summary>
        /// When true, DoWindowClosing skips the exit question. The login switch sets it before
        /// closing. The options handler resets it before its dialog and closes the application only
        /// if it is true afterwards. It is public, so code outside this class can set it.
        /// </summary>
        public Boolean m_isForceExit = false;
        /// <summary>
        /// Per-user config obtained with this window's type name. It stores the logo path, the
        /// toolbar button list, tree expansion states, the hidden tree items and the left expander
        /// state.
        /// </summary>
        private IConfigManager m_cfgForm = null;
        /// <summary>
        /// Becomes true only at the end of Window_Loaded. Until then tree expand and collapse
        /// changes are not saved, and an empty hidden-items list skips the tree walk.
        /// </summary>
        private Boolean m_isFinishLoadedEvent = false;
        /// <summary>
        /// Maps visible leaf menu names to short toolbar labels. It is filled once, on the first
        /// LoadToolbarMenu, so menu items collapsed by SetAuthority get no entry. It is also handed
        /// to the toolbar customizing window.
        /// </summary>
        private Dictionary<string, string> menuItemsALias = new Dictionary<string, string>();

        /// <summary>
        /// Created in DoWindowLoaded. It restores settings on the first run, watches them while the
        /// window is open, and DoWindowClosing calls its Backup.
        /// </summary>
        public SettingsBackupManager mainSettingsBackupManager;

        /// <summary>
        /// Keeps Db_DbOpend from starting a second license user-count check while one is still
        /// open. It is cleared only after a check that returns true.
        /// </summary>
        private bool isCheckingLicenseUserCount = false;

        public MainWindow()
        {
            InitializeComponent();
            // Registers one class-level handler for access key presses on every UIElement, so
            // letter keys pressed without Alt cannot fire underscored menu or button shortcuts.
            EventManager.RegisterClassHandler(typeof(UIElement), System.Windows.Input.AccessKeyManager.AccessKeyPressedEvent, new AccessKeyPressedEventHandler(OnAccessKeyPressed));
            // The config is fetched here, before Loaded, because every loading step reads from
            // m_cfgForm.
            m_cfgForm = GMod.GetUserConfig(GetType().Name);
        }

        private static void OnAccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            // Only presses that no element has claimed and that have no scope and no target reach
            // the check. Unless Alt is held, the press is marked handled with a null target, so no
            // access key fires.
            if (!e.Handled && e.Scope == null && e.Target == null)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Alt) != ModifierKeys.Alt)
                {
                    e.Target = null;
                    e.Handled = true;
                }
            }
        }

        #region Events

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The splash screen is closed before any message box can appear during loading.
            if (DXSplashScreen.IsActive)
                DXSplashScreen.Close();

            // The simple packing menu entry is shown only when the addon flag in the DB config is
            // on. This runs before the tree and toolbar copy the menu, so they include it only in
            // that case.
            if (GVar.ConfigDB.AddonMarsaYn)
            {
                mnuSimplePackingWindow.Visibility = Visibility.Visible;
            }

            // This window becomes the application's main window before loading. Handlers cast
            // Application.Current.MainWindow to MainWindow, and after a login switch that must be
            // the new instance.
            Application.Current.MainWindow = this;

            DoWindowLoaded();

            // Set after every load step, so state changes made during loading are not written back
            // as user choices.
            m_isFinishLoadedEvent = true;

            // Writes a login entry to the user log with this PC's name.
            GMod.WriteUserLog("◈로그인(PC:" + GVar.MyPC.MyComputerName + ")");
        }
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Runs the schedule reminder and startup menus only after the window has drawn its
            // content, so their dialogs open over a visible main window.
            DoWindowContentRendered();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels the close when DoWindowClosing refuses, for example when the user answers No
            // or a document tab will not close.
            if (!DoWindowClosing())
                e.Cancel = true;
        }
        private void Window_Activated(object sender, EventArgs e)
        {
            // If a packing window is open and owns windows such as a dialog, activating the main
            // window hands activation back to the packing window, so its owned windows stay in
            // front of the user.
            Window tmpWin = ControlsUtil.GetExistWindow(typeof(PackingWindow));
            if (tmpWin != null)
            {
                if (tmpWin.OwnedWindows.Count > 0)
                {
                    tmpWin.Activate();
                }
            }

        }


        /// <summary>
        /// Handles clicks on leaf nodes only. The node's Tag holds the menu item name set by
        /// CreateTreeViewItem, FindName resolves it, and the raised Click runs the same handler as
        /// the main menu. Nodes with children return early, so clicking them only expands or
        /// collapses.
        /// </summary>
        private void treeViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = sender as TreeViewItem;
            if (treeViewItem == null) return;
            if (treeViewItem.HasItems) return;
            var mnuItem = FindName((treeViewItem.Tag).ToString()) as MenuItem;
            if (mnuItem == null) return;
            mnuItem.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        private void treeViewItem_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanding and collapsing both store the node's new state through the same call.
            SaveTreeViewItemExpanded(sender as TreeViewItem);
        }
        private void treeViewItem_Collapsed(object sender, RoutedEventArgs e)
        {
            SaveTreeViewItemExpanded(sender as TreeViewItem);
        }

        private void btnMenuOption_Click(object sender, RoutedEventArgs e)
        {
            // The option window edits the tree's hidden-item list in the config. Hidden marks are
            // reapplied only when the dialog returns true.
            Window win = new MainTreeViewOptionWindow(m_cfgForm, trvMenu);
            win.Owner = this;
            if (win.ShowDialog() == true)
                SetTreeViewItemsCustomHidden();
        }
        private void chkHiddenMenuView_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox decides whether hidden nodes stay visible in red or are collapsed, so
            // reapplying the marks updates them at once.
            SetTreeViewItemsCustomHidden();
        }

        private void mainToolBar_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any right-button press on the toolbar opens the customizing window with the main
            // menu, the current buttons and the alias map. The callback rebuilds the toolbar
            // whenever that window saves, and an OK result rebuilds it again.
            MainToolbarCustomWindow win = new MainToolbarCustomWindow(m_cfgForm, mainMenu.Items, mainToolBar.Items, menuItemsALias);
            win.Owner = this;
            win.CallerHandler = new SaveWindowDelegate(SaveWindowHandler);
            if (win.ShowDialog() == true)
            {
                LoadToolbarMenu();
                mainToolBar.Items.Refresh();
            }
        }
        private void DockPanel_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right-click with no modifier key held resets the logo. After a Yes answer, a
            // non-empty saved path is cleared and LoadUserLogoImage falls back to the built-in
            // logo. If the path is already empty, an information message is shown instead.
            // mnuLogo_Click's No answer does the same.
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                if (MsgBox.ShowYesNo(Garbenix.Properties.Resources.Str06546, "", false) == MessageBoxResult.No) return;
                if (m_cfgForm.GetValue("메인창_아이콘경로", String.Empty) == String.Empty)
                {
                    MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06541, "");
                }
                else
                {
                    m_cfgForm.SetValue("메인창_아이콘경로", String.Empty);
                    LoadUserLogoImage();
                }
            }
        }
        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left-click asks for confirmation, then lets the user pick an image. Only the file
            // path is stored, not the file, so if the file is later moved LoadUserLogoImage shows
            // the built-in logo.
            if (MsgBox.ShowYesNo(Garbenix.Properties.Resources.Str06538 + "\n\n" + Garbenix.Properties.Resources.Str06539 + "\n" + Garbenix.Properties.Resources.Str06542, "", false) == MessageBoxResult.No) return;
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.DefaultExt = ".png";
            openFileDialog.Filter = "Images |*.jpg; *.gif; *.bmp; *.png;|JPEG |*.jpg|GIF |*.gif|BMP |*.bmp|PNG |*.png|All files|*.*";
            if (openFileDialog.ShowDialog(this) == true)
            {
                m_cfgForm.SetValue("메인창_아이콘경로", openFileDialog.FileName);
                LoadUserLogoImage();
            }
        }

        #region SaveWindowHandler
        private void SaveWindowHandler(string _code, SaveMode _saveMode)
        {
            // Both arguments are ignored. Any save from the customizing window simply reloads the
            // toolbar from the config.
            LoadToolbarMenu();
            mainToolBar.Items.Refresh();
        }
        #endregion

        #region MainTool
        private void MainToolBarItem_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) return;
            // Toolbar buttons are named "btn" plus the menu item name, so removing the first three
            // characters gives back the menu name. For example, btnmnuClose becomes mnuClose, and
            // that menu item's Click is raised.
            var mnuItem = FindName(btn.Name.Remove(0, 3)) as MenuItem;
            if (mnuItem == null) return;
            mnuItem.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        #endregion
        #region MainMenu
        #region 판매
        private void mnuPackingWindow_Click(object sender, RoutedEventArgs e)
        {
            // GetExistWindow returns an already open PackingWindow, so this handler creates at
            // most one. In both branches the main window is minimized so the packing screen has
            // the foreground.
            Window TargetWindow = Garbenix.Modules.ControlsUtil.GetExistWindow(typeof(PackingWindow));
            if (TargetWindow == null)
            {
                ((MainWindow)(Application.Current.MainWindow)).WindowState = WindowState.Minimized;
                var pw = new PackingWindow();
                pw.Owner = Owner;
                pw.Show();
                pw.Activate();
            }
            else
            { //이미 떠있다면
                ((MainWindow)(Application.Current.MainWindow)).WindowState = WindowState.Minimized;
                TargetWindow.Activate();
            }
        }

        private void mnuPackingReprot_Click(object sender, RoutedEventArgs e)
        {
            // Opens the report screen as a document tab. With the single-instance default, a
            // second click re-activates the open tab.
            var uc = new PackingReprotUC();
            MdiChildShow(uc);
        }

        private void mnuClose_Click(object sender, RoutedEventArgs e)
        {
            Window TargetWindow = Garbenix.Modules.ControlsUtil.GetExistWindow(typeof(PackingWindow));
            // Closing the main window is refused while a PackingWindow is open. The user is told
            // to close it directly, and it is brought forward.
            if (TargetWindow != null)
            { //이미 떠있다면
                MessageBox.Show("패킹처리화면은 직접 종료클릭 하셔야 합니다.", "확인");
                ((MainWindow)(Application.Current.MainWindow)).WindowState = WindowState.Minimized;
                TargetWindow.Activate();
                return;
            }
            // Close runs Window_Closing, which may still cancel through DoWindowClosing.
            Close();
        }
        #endregion
        #region 원격지원 / 인터넷 의견
        private void mnuLoginOtherID_Click(object sender, RoutedEventArgs e)
        {
            // Every document tab and every other untagged window must close first. If any refuses,
            // the switch is abandoned with this window unchanged.
            if (!CloseAllWindows()) return;
            // Disabled while the login dialog is open and re-enabled only if it is cancelled.
            IsEnabled = false;

            // mnuLoginFree switches to another user without a password; Ctrl+F12 asks for one.
            Window win = (sender == mnuLoginFree) ? (Window)new LoginFreeWindow() : new LoginOtherIdWindow();
            win.Owner = this;
            MainWindow newMainWindow;
            // Anything but a true result, including a closed dialog, keeps the current session.
            if (win.ShowDialog() != true)
            {
                IsEnabled = true;
                return;
            }
            // The new window reads its own config and reloads everything for the new user.
            // Position and size are copied only in the Normal state, so a maximized or minimized
            // window does not pass on its bounds.
            newMainWindow = new MainWindow();
            if (WindowState == WindowState.Normal)
            {
                newMainWindow.WindowState = WindowState;
                newMainWindow.Left = Left;
                newMainWindow.Top = Top;
                newMainWindow.Width = Width;
                newMainWindow.Height = Height;
            }
            // The new window is shown before this one closes. m_isForceExit skips the exit
            // question, and DoWindowClosing still saves this user's state and unhooks this
            // window's DbOpend handler.
            newMainWindow.Show();
            m_isForceExit = true;
            Close();
        }
        private void mnuRemote_Click(object sender, RoutedEventArgs e)
        {
            ElvevanFunc.GoRemoteAS();
        }
        private void mnuRequest_Click(object sender, RoutedEventArgs e)
        {
            // The request page opens only after a Yes answer.
            if (MsgBox.ShowYesNo(this, Garbenix.Properties.Resources.Str06626, Garbenix.Properties.Resources.Str06550, true) == MessageBoxResult.No) return;
            // UseShellExecute lets the shell open the address in the default browser. The database
            // user name is appended as the id query value.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://support.example/html/millennium/cs3_request.php?id=" + GVar.Db.DbUser) { UseShellExecute = true });
        }
        #endregion
        #endregion

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Matches only when Control is the sole modifier, so Ctrl+Shift+F12 does nothing. The
            // login switch is called with a null sender, which selects LoginOtherIdWindow.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.F12:
                        mnuLoginOtherID_Click(null, null);
                        break;
                }
            }
        }
        #endregion

        #region People
        #region ImageControl
        private void mnuImageChange_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.DefaultExt = ".jpg";
            openFileDialog.Filter = "Pictures (*.png;*.bmp;*.jpg;*.gif;)|*.png;*.bmp;*.jpg;*.gif";
            Boolean? result = openFileDialog.ShowDialog();

            // A cancelled dialog returns false. A null result is also treated as cancel.
            if (result == false || !result.HasValue) return;

            // The path is checked before it is saved, so a bad selection leaves the current
            // background alone.
            if (System.IO.File.Exists(openFileDialog.FileName) == false)
            {
                MsgBox.ShowInformation(Garbenix.Properties.Resources.Str04393, ""); //파일이 존재하지 않습니다.
                return;
            };
            // MainWindowBackgroundImgClear set to true turns the background image on. The chosen
            // path is then saved, and MainImageChange loads it.
            Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear = true;
            Garbenix.Properties.Settings.Default.MainWindowBackgroundImg = openFileDialog.FileName;
            Garbenix.Properties.Settings.Default.Save();
            MainImageChange();
        }

        private void mnuImageClear_Click(object sender, RoutedEventArgs e)
        {
            // The image disappears at once. With the flag false, later MainImageChange calls keep
            // the brush empty until an image is chosen or reset.
            imgBrush.ImageSource = null;
            Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear = false;
            Garbenix.Properties.Settings.Default.Save();
        }

        private void mnuImageNomal_Click(object sender, RoutedEventArgs e)
        {
            // Turns the image on with an empty path, so MainImageChange falls back to
            // mainImageSource at 341 by 208.
            Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear = true;
            Garbenix.Properties.Settings.Default.MainWindowBackgroundImg = string.Empty;
            Garbenix.Properties.Settings.Default.Save();
            MainImageChange();
        }

        private void dockManager_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only the first layout item returned is examined. The loop breaks on the second
                // pass, so the menu opens at the mouse only when that first item is active, and an
                // empty array keeps it hidden.
                DevExpress.Xpf.Docking.BaseLayoutItem[] items = DevExpress.Xpf.Docking.DockLayoutManagerExtension.GetItems(dockManager);
                Int32 nCount = 0;
                Boolean isMouseInDocPanel = false;
                foreach (DevExpress.Xpf.Docking.BaseLayoutItem item in items)
                {
                    if (nCount == 0 && item.IsActive)
                    {
                        isMouseInDocPanel = true;
                        break;
                    }
                    else if (nCount > 0)
                    {
                        break;
                    }
                    nCount++;
                }

                if (isMouseInDocPanel)
                {
                    dockManager.ContextMenu.IsEnabled = true;
                    dockManager.ContextMenu.PlacementTarget = dockManager;
                    dockManager.ContextMenu.Placement = PlacementMode.MousePoint;
                    dockManager.ContextMenu.IsOpen = true;
                    dockManager.ContextMenu.Visibility = Visibility.Visible;
                }
                else
                {
                    dockManager.ContextMenu.IsEnabled = false;
                    dockManager.ContextMenu.IsOpen = false;
                    dockManager.ContextMenu.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
            }
        }
        private void dockManager_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left-click closes the background menu if it is open. The menu is also disabled and
            // collapsed, so it stays hidden until the next right-click decides again.
            if (dockManager.ContextMenu.IsOpen)
            {
                dockManager.ContextMenu.IsEnabled = false;
                dockManager.ContextMenu.IsOpen = false;
                dockManager.ContextMenu.Visibility = Visibility.Collapsed;
            }
        }
        private void mnuImageMenuClose_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same three steps as the left-click path to hide the menu.
            dockManager.ContextMenu.IsEnabled = false;
            dockManager.ContextMenu.IsOpen = false;
            dockManager.ContextMenu.Visibility = Visibility.Collapsed;
        }

        private void mnuImageTile_Click(object sender, RoutedEventArgs e)
        {
            // The two tile items act like radio buttons. If the click left this item checked, the
            // other item is unchecked. If the click unchecked it, it is checked again.
            if (mnuImageTile.IsChecked) mnuImageNone.IsChecked = false;
            else mnuImageTile.IsChecked = true;
            // 4 is TileMode.Tile in WPF's TileMode enum, and the setting is cast straight to
            // TileMode in MainImageChange.
            Garbenix.Properties.Settings.Default.MainWindowBackgroundTileMode = 4;
            Garbenix.Properties.Settings.Default.Save();
            MainImageChange();
        }

        private void mnuImageNone_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the tile handler. 0 is TileMode.None, which centers one copy of the image.
            if (mnuImageNone.IsChecked) mnuImageTile.IsChecked = false;
            else mnuImageNone.IsChecked = true;
            Garbenix.Properties.Settings.Default.MainWindowBackgroundTileMode = 0;
            Garbenix.Properties.Settings.Default.Save();
            MainImageChange();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only an untiled image is re-centered. For example, a 341 by 208 image in a 1000 by
            // 600 dock area starts at (329.5, 196). A tiled grid keeps its top-left origin.
            if ((imgBrush.TileMode == TileMode.None))
                imgBrush.Viewport = new Rect(((dockManager.ActualWidth - dImgBrushWidth) / 2), ((dockManager.ActualHeight - dImgBrushHeight) / 2), dImgBrushWidth, dImgBrushHeight);
        }

        private void mnuImageColorChange_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
                if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A named color saves as its name. Any other color's Name is its ARGB hex
                    // text, so a "#" is prefixed. Either form can be parsed by BrushConverter in
                    // MainImageChange.
                    if (colorDialog.Color.IsNamedColor)
                        Garbenix.Properties.Settings.Default.MainWindowBackgroundColor = colorDialog.Color.Name.ToString();
                    else
                        Garbenix.Properties.Settings.Default.MainWindowBackgroundColor = "#" + colorDialog.Color.Name.ToString();
                    Garbenix.Properties.Settings.Default.Save();
                    // The color is saved first and applied only if the image is not tiled or the
                    // image is off. Under a tiled image the user is told, and the saved color
                    // takes effect once tiling is turned off.
                    if ((imgBrush.TileMode == TileMode.Tile) && Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear)
                    {
                        MjLib.MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06628, ""); //배경 변경은 그림 배경이 타일이 아닐때 사용 가능합니다.
                        return;
                    };
                    dockPanel.Background = new SolidColorBrush(Color.FromArgb(colorDialog.Color.A, colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B));
                }
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
            }
        }

        private void mnuImageNomalColor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The default gray is saved as #FFEEEEEE. As with a picked color, it is saved even
                // when a tiled image keeps it from showing now.
                Garbenix.Properties.Settings.Default.MainWindowBackgroundColor = nomalDockPanelColor.ToString();
                Garbenix.Properties.Settings.Default.Save();
                if ((imgBrush.TileMode == TileMode.Tile) && Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear)
                {
                    MjLib.MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06628, ""); //배경 변경은 그림 배경이 타일이 아닐때 사용 가능합니다.
                    return;
                };
                dockPanel.Background = nomalDockPanelColor;
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
            }
        }
        #endregion

        /// <summary>
        /// Applies the background settings to imgBrush and dockPanel. The flag marks the first call
        /// from DoWindowLoaded. That call records the starting image as the default and syncs the
        /// tile menu checks. Later calls come from the image and tile handlers after they save a
        /// setting.
        /// </summary>
        private void MainImageChange(Boolean bFirstImageChange = false)
        {
            try
            {
                if (bFirstImageChange)
                {
                    // Must run before any image is assigned, because mainImageSource is the only
                    // copy of the default image used when no custom file exists.
                    mainImageSource = imgBrush.ImageSource;
                    if (Garbenix.Properties.Settings.Default.MainWindowBackgroundTileMode == 0)
                    {
                        mnuImageNone.IsChecked = true;
                        mnuImageTile.IsChecked = false;
                    }
                }
                Boolean bBackGroundSet = false;
                Boolean bImgExists = false;
                String sImgFileName = String.Empty;
                // With the image turned off, the brush is emptied. Tile mode, viewport and
                // background color stay as they were.
                if (!Garbenix.Properties.Settings.Default.MainWindowBackgroundImgClear)
                {
                    imgBrush.ImageSource = null;
                    return;
                }
                // The first call with tiling on and no custom path keeps the brush's starting
                // image and layout as they are.
                if (bFirstImageChange && Garbenix.Properties.Settings.Default.MainWindowBackgroundTileMode == 4 && Garbenix.Properties.Settings.Default.MainWindowBackgroundImg == String.Empty) {
                    // 이미지 로드 하지 않음: 속도개선 (배경 공백)
                    return;
                }
                // A custom path counts only while its file exists. A stale path falls through to
                // the default image at the default size.
                if (Garbenix.Properties.Settings.Default.MainWindowBackgroundImg != String.Empty && System.IO.File.Exists(Garbenix.Properties.Settings.Default.MainWindowBackgroundImg))
                {
                    bBackGroundSet = true;
                    sImgFileName = Garbenix.Properties.Settings.Default.MainWindowBackgroundImg;
                }
                // File.Exists on an empty string is false, so bImgExists ends with the same value
                // as bBackGroundSet.
                if (System.IO.File.Exists(sImgFileName))
                { // 일반 배경 파일이미지
                    bImgExists = true;
                }
                BitmapImage bitImg = new BitmapImage();
                if (bImgExists)
                {
                    bitImg.BeginInit();
                    bitImg.UriSource = new Uri(sImgFileName, UriKind.Absolute);
                    // OnLoad reads the whole file during EndInit, so the file is not kept open
                    // afterwards.
                    bitImg.CacheOption = BitmapCacheOption.OnLoad;
                    bitImg.EndInit();
                }
                imgBrush.Stretch = Stretch.Fill;
                // The stored integer is cast directly, so only values that are defined TileMode
                // members make sense here.
                imgBrush.TileMode = (TileMode)Garbenix.Properties.Settings.Default.MainWindowBackgroundTileMode;
                imgBrush.ViewportUnits = BrushMappingMode.Absolute;
                if (bBackGroundSet)
                {
                    // DelayCreation avoids decoding pixels here. Only PixelWidth and PixelHeight
                    // are read, so a 1024 by 768 file gives a 1024 by 768 viewport.
                    BitmapFrame bf = BitmapFrame.Create(new Uri(sImgFileName), BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    dImgBrushWidth = GMod.ConvertToDouble(bf.PixelWidth.ToString());
                    dImgBrushHeight = GMod.ConvertToDouble(bf.PixelHeight.ToString());
                }
                else
                {
                    dImgBrushWidth = 341;
                    dImgBrushHeight = 208;
                }
                // Tiling restores the default gray and anchors the tile grid at the top-left
                // corner. The color handlers check for this mode before applying a color.
                if ((imgBrush.TileMode) == System.Windows.Media.TileMode.Tile)
                {
                    dockPanel.Background = nomalDockPanelColor;
                    imgBrush.Viewport = new Rect(0, 0, dImgBrushWidth, dImgBrushHeight);
                }
                else
                {
                    // A saved color is applied only when the setting is not empty. Otherwise the
                    // panel keeps its current background.
                    if (Garbenix.Properties.Settings.Default.MainWindowBackgroundColor != String.Empty)
                    {
                        SolidColorBrush s = (SolidColorBrush)new BrushConverter().ConvertFromString(Garbenix.Properties.Settings.Default.MainWindowBackgroundColor);
                        dockPanel.Background = s;
                    }
                    // Centers one untiled copy of the image at its pixel size. An image larger
                    // than the dock area gets negative offsets and is clipped on all sides.
                    imgBrush.Viewport = new Rect(
                    (dockManager.ActualWidth - dImgBrushWidth) / 2,
                    (dockManager.ActualHeight - dImgBrushHeight) / 2,
                    dImgBrushWidth,
                    dImgBrushHeight);
                }
                if (bImgExists)
                {
                    imgBrush.ImageSource = bitImg;
                }
                else
                {
                    // With no usable custom file, the starting image recorded on the first call is
                    // put back.
                    imgBrush.ImageSource = mainImageSource;
                }
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
            }
        }
        #endregion

        #region UserFunction
        #region UserLogo
        private void mnuOptionsManage_Click(object sender, RoutedEventArgs e)
        {
            // Reset before the dialog, so a true value afterwards can only come from the options
            // session that just ended.
            m_isForceExit = false;
            OptionsWindow win = new OptionsWindow();
            win.Owner = this;
            // The application closes only when the dialog returns true and the flag was set. The
            // user is told to restart, and a tab that refuses to close stops the shutdown.
            if (win.ShowDialog() == true && m_isForceExit)
            {
                MsgBox.ShowInformation(Garbenix.Properties.Resources.Str04592, "");  //환경 설정 변경시 자동 종료됩니다. 재시작 바랍니다.
                if (!CloseAllWindows()) return;
                Close();
            }
        }

        private void mnuAddonRegister_Click(object sender, RoutedEventArgs e)
        {
            // 등록/해제 후에는 창이 프로그램 재시작을 안내함
            AddonRegisterWindow win = new AddonRegisterWindow();
            win.Owner = this;
            win.ShowDialog();
        }

        private void mnuLogo_Click(object sender, RoutedEventArgs e)
        {
            // Three answers: Yes picks a new logo file, No resets to the built-in logo, and Cancel
            // does nothing.
            MessageBoxResult result = MsgBox.ShowYesNoCancel(Garbenix.Properties.Resources.Str06538 + "\n\n" +
                Garbenix.Properties.Resources.Str06539 + "\n\n" +
                "- 아니요: 기본 아이콘으로 변경됩니다.", "", 3);
            if (result == MessageBoxResult.Cancel) return;
            if (result == MessageBoxResult.No)
            {
                // The reset runs only with no modifier key held, following the same rules as the
                // right-click on the logo area.
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    if (MsgBox.ShowYesNo(Garbenix.Properties.Resources.Str06546, "", false) == MessageBoxResult.No) return;
                    if (m_cfgForm.GetValue("메인창_아이콘경로", String.Empty) == String.Empty)
                    {
                        MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06541, "");
                    }
                    else
                    {
                        m_cfgForm.SetValue("메인창_아이콘경로", String.Empty);
                        LoadUserLogoImage();
                    }
                }
            }
            else
            {

                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.DefaultExt = ".png";
                openFileDialog.Filter = "Images |*.jpg; *.gif; *.bmp; *.png;|JPEG |*.jpg|GIF |*.gif|BMP |*.bmp|PNG |*.png|All files|*.*";
                if (openFileDialog.ShowDialog(this) == true)
                {
                    m_cfgForm.SetValue("메인창_아이콘경로", openFileDialog.FileName);
                    LoadUserLogoImage();
                }
            }
        }
        private void LoadUserLogoImage()
        {
            // The configured path is compared with the path stored in imgLogo.Tag. An unchanged
            // path returns early, so repeated calls do not reload the image.
            String strImgFilePath = m_cfgForm.GetValue("메인창_아이콘경로", String.Empty);
            string currImgFilePath = imgLogo.Tag == null ? String.Empty : imgLogo.Tag.ToString();
            if (strImgFilePath == currImgFilePath) return;
            // The Tag records the configured path, even when it is empty or missing, rather than
            // the fallback that is actually shown.
            imgLogo.Tag = strImgFilePath;
            // An empty path or a missing file switches to the built-in logo resource. The relative
            // form resolves against the application's own resources.
            if (strImgFilePath == String.Empty || !System.IO.File.Exists(strImgFilePath)) strImgFilePath = "/Images/galbelio_로고_32.png";
            BitmapImage bitImg = new BitmapImage();
            try
            {
                bitImg.BeginInit();
                bitImg.UriSource = new Uri(strImgFilePath, UriKind.RelativeOrAbsolute);
                bitImg.EndInit();
                imgLogo.Source = bitImg;
            }
            catch (Exception)
            {
                // A file that exists but cannot be loaded shows a message and falls back to the
                // built-in logo. The Tag keeps the failing path, so the next call with that path
                // returns early.
                MessageBox.Show(Garbenix.Properties.Resources.Str06584);
                bitImg = null;
                bitImg = new BitmapImage();
                strImgFilePath = "/Images/galbelio_로고_32.png";
                bitImg.BeginInit();
                bitImg.UriSource = new Uri(strImgFilePath, UriKind.RelativeOrAbsolute);
                bitImg.EndInit();
                imgLogo.Source = bitImg;
            }
        }
        #endregion

        #region MenuEvent

        #endregion

        private void mnuSimplePackingWindow_Click(object sender, RoutedEventArgs e)
        {
            // At most one SimplePackingWindow is created. The main window is minimized either way,
            // and the existing or new window is activated.
            Window TargetWindow = Garbenix.Modules.ControlsUtil.GetExistWindow(typeof(SimplePackingWindow));
            ((MainWindow)(Application.Current.MainWindow)).WindowState = WindowState.Minimized;
            if (TargetWindow == null)
            {
                TargetWindow = new SimplePackingWindow();
                TargetWindow.Owner = Owner;
                TargetWindow.Show();
            }
            TargetWindow.Activate();
        }
        #endregion

        #region UserMethod
        #region For Window Event
        private void DoWindowLoaded()
        {
            // Order matters. SetAuthority collapses forbidden menu items before LoadTreeViewMenu
            // and LoadToolbarMenu copy the menu, and both skip items that are not visible.
            // MainImageChange(true) must run once before any background handler so the default
            // image is recorded.
            SetTitle();
            RefreshStatus();
            InitAppMenu();
            RefreshRegistedDesign();
            LoadUserLogoImage();
            MainImageChange(true);
            SetAuthority();
            LoadTreeViewMenu();
            LoadToolbarMenu();
            CustomDockLayoutManager();
            CreateSettingsBackManager();

            // Subscribed last, after loading completes. DoWindowClosing removes it again.
            GVar.Db.DbOpend += Db_DbOpend;
        }

        private void CreateSettingsBackManager() {
            
            // The backup manager works on the shared database connection.
            mainSettingsBackupManager = new SettingsBackupManager(GVar.Db);
            // On the first run against a new database, settings are restored before the observer
            // starts, so the restore is not itself reported as a change.
            if (GVar.IsFirstRunThisApp) // 신규 DB 저장시, 환경설정 동기화
                mainSettingsBackupManager.Restore(true);
            mainSettingsBackupManager.StartObserver();
        }

        private void Db_DbOpend(object sender, MjLib.DB.Database.DbOpendEventArgs e)
        {
            // Acts only when the database reopened and replaced an older connection id. The old
            // connection is killed, the new one is registered in the connection list, and then the
            // license user count is checked.
            if (e.OldConnectionID > 0)
            {
                GVar.ConnectMng.KillConnection(e.OldConnectionID);
                GVar.ConnectMng.InsertConnectionList();

                if (isCheckingLicenseUserCount)
                    return;
                isCheckingLicenseUserCount = true;

                // The check gets this window as its owner. A false result returns with the guard
                // flag still set.
                if (!GVar.ConnectMng.CheckLicenseUserCount(this))
                    return;
                isCheckingLicenseUserCount = false;
            }
        }

        private void InitAppMenu()
        {
        }
        private void CustomDockLayoutManager()
        {
            // Removes the tab-pin item from the dock manager's context menu for every document
            // tab.
            var mgr = dockManager.ContextMenuCustomizations;
            mgr.Add(new RemoveBarItemAndLinkAction() { ItemName = "MenuItemPinTab" });
        }

        private void SetTitle()
        {
            string version = GVar.AppVer;
            string productName = GMod.GetApplicationProductName();
            string ver = String.Empty;
            // The OS name gets a suffix from the resources when the OS is 64-bit.
            var OSName = MjLib.MyPC.GetOSName(GVar.MyPC.OS);
            if (GVar.MyPC.Is64bitOS) OSName += Garbenix.Properties.Resources.Str06567;
            // Five values fill the format: product name, version, an empty string, another empty
            // string, and the OS name.
            this.Title = String.Format(Garbenix.Properties.Resources.Str06585, productName, version, ver, String.Empty, OSName);
        }

        private void SetAuthority()
        {
            // Admins and office admins keep the whole menu. Everyone else goes through the
            // permission walk starting at the top-level menu.
            if (GVar.LoginUser.IsAdminOrOfficeAdmin)
            {
            }
            else
                SetMenuItemsAuth(mainMenu.Items, mainMenu);
        }

        /// <summary>
        /// Walks the menu tree depth first. A leaf whose Tag is a permission key is collapsed when
        /// the user lacks VIEW_OR_USE. The options leaf and empty keys are exempt. Submenus are
        /// processed before their parent's pass, so a fully hidden submenu already counts as
        /// hidden.
        /// </summary>
        private void SetMenuItemsAuth(ItemCollection _items, object _parentItem)
        {
            MenuItem mnu;
            foreach (Control item in _items)
            {
                mnu = item as MenuItem;
                if (mnu == null) continue;
                if (mnu.HasItems)
                {
                    SetMenuItemsAuth(mnu.Items, mnu);
                }
                else if (mnu.Tag != null)
                {
                    string authKey = mnu.Tag.ToString();
                    if (authKey != "OptionsManageUC" && authKey != string.Empty)
                    {
                        if (!GVar.Auth.GetValue(mnu.Tag.ToString(), AuthorityType.VIEW_OR_USE, false, true))
                            mnu.Visibility = Visibility.Collapsed;
                    }
                }
            }
            // The tidy-up pass runs only for submenus, not for the top-level menu. prevItem
            // changes only on separators and visible items, so a separator preceded by another
            // separator with only hidden items between them is collapsed. For example, in Sep,
            // hidden A, Sep, B the second Sep is hidden.
            if (_parentItem is MenuItem)
            {
                Boolean hasVisibleItem = false;
                Control prevItem = null;
                foreach (Control item in _items)
                {
                    if (item is Separator)
                    {
                        if (prevItem != null && prevItem is Separator)
                            item.Visibility = Visibility.Collapsed;
                        else
                            prevItem = item;
                    }
                    else
                    {
                        mnu = item as MenuItem;
                        if (mnu == null) continue;
                        if (mnu.Visibility == Visibility.Visible)
                        {
                            hasVisibleItem = true;
                            prevItem = item;
                        }
                    }
                }
                // A submenu left with no visible MenuItem is collapsed, which in turn hides it in
                // the parent's own pass.
                if (!hasVisibleItem) ((MenuItem)_parentItem).Visibility = Visibility.Collapsed;
            }
        }

        private void RefreshStatus()
        {
            GVar.is64Bit = Environment.Is64BitProcess;
            int lastDotIndex = GVar.Db.DbHost.LastIndexOf('.');
            string hostTail = GVar.Db.DbHost;
            if (lastDotIndex >= 0) hostTail = hostTail.Substring(lastDotIndex + 1);
            // The bitness label follows the running process, not the OS.
            if (GVar.is64Bit)
                txtHost.Text = String.Format("MJ DB {0} v:{1}", hostTail, GVar.DbVer + " [64비트]");
            else
                txtHost.Text = String.Format("MJ DB {0} v:{1}", hostTail, GVar.DbVer + " [32비트]");
            txtDbUser.Text = GVar.Db.DbUser;
            txtLicenseNum.Visibility = Visibility.Visible;
            // The license number is shown with a resource suffix.
            txtLicenseNum.Text = GVar.License.UserLicenseNum.ToString() + Garbenix.Properties.Resources.Str03215;
            txtLoginID.Text = String.Format("[{0}] {1}", GVar.LoginUser.UserCode, GVar.LoginUser.UserID);
            txtLoginName.Text = GVar.LoginUser.UserName;
        }

        public void RefreshRegistedDesign()
        {
            // Demo users get a resource prefix before the office name. Registered users see the
            // office name, or a fallback text when it is empty.
            if (GVar.License.IsDemoUser)
            {
                txtCompanyName.Text = Garbenix.Properties.Resources.Str06569 + GVar.LoginUser.OfficeName;
            }
            else
            {
                txtCompanyName.Text = GVar.LoginUser.OfficeName;
                if (txtCompanyName.Text == String.Empty)
                    txtCompanyName.Text = Garbenix.Properties.Resources.Str06571;
            }
        }
        #endregion

        #region For Toolbar
        /// <summary>
        /// Rebuilds the toolbar from the config list. The list holds semicolon-separated entries
        /// that are either "btn" plus a menu name or the word separator. Buttons are created in
        /// list order and then filtered by permission.
        /// </summary>
        private void LoadToolbarMenu()
        {
            string _showItemList = m_cfgForm.GetValue("ToolbarMenu_ShowItems_P", String.Empty);
            // The alias map is filled only once per window. Later rebuilds reuse it.
            if (menuItemsALias.Count <= 0)
                LoadToolbarMenuAlias(mainMenu.Items);
            if (_showItemList.Length <= 0) {
                _showItemList = MakeDefaultShowItemList();
                // Removes one trailing semicolon if present. The default list built here has none,
                // so it is saved unchanged.
                _showItemList = (_showItemList.Substring(0, _showItemList.Length - 1)) + (_showItemList.Substring(_showItemList.Length - 1, 1).Replace(";", ""));
                m_cfgForm.SetValue("ToolbarMenu_ShowItems_P", _showItemList);
            }
            // Empty entries are dropped, so ";;" or a trailing ";" produces no extra buttons.
            string[] sLst = _showItemList.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (mainToolBar.Items.Count > 0) mainToolBar.Items.Clear();
            for (int i = 0; i < sLst.Length; i++)
            {
                MakeToolbarButton(mainMenu.Items, sLst[i]);
            }
            ShowToolbarButton(sLst);
        }
        public string MakeDefaultShowItemList()
        {
            string sViewList = string.Empty;
            // Default toolbar: the packing screen, the packing report, a separator and the exit
            // command, each as "btn" plus the item's Name.
            sViewList = "btn" + mnuPackingWindow.Name + ";btn" + mnuPackingReprot.Name + ";separator;btn" + mnuClose.Name;
            return sViewList;
        }
        /// <summary>
        /// Searches the whole visible menu tree for a leaf whose "btn"+Name equals the entry. A
        /// name with no visible match adds nothing, so items hidden by SetAuthority never get a
        /// button.
        /// </summary>
        private void MakeToolbarButton(ItemCollection _items, string _btnName)
        {
            MenuItem mnu = null;
            if (_btnName == "separator")
            {
                Separator spr = new Separator();
                spr.Background = new SolidColorBrush(Color.FromRgb(112, 112, 112));
                spr.Width = 1;
                // Separators are one pixel wide and as tall as the toolbar.
                spr.Height = mainToolBar.Height;
                mainToolBar.Items.Add(spr);
            }
            else
            {
                foreach (Control item in _items)
                {
                    mnu = item as MenuItem;
                    if (mnu == null) continue;
                    if (item.Visibility != Visibility.Visible) continue;
                    if (mnu.HasItems)
                        MakeToolbarButton(mnu.Items, _btnName);
                    else
                    {
                        if (("btn" + mnu.Name) == _btnName)
                        {
                            // The click handler maps the button back to its menu item through its
                            // name, and the Tag is copied for the permission check in
                            // ShowToolbarButton.
                            Button btn = CreateToolbarButton(mnu);
                            mainToolBar.Items.Add(btn);
                            btn.Click += new RoutedEventHandler(MainToolBarItem_Click); ;
                        }
                    }
                }
            }
        }
        private Button CreateToolbarButton(MenuItem _item)
        {
            Button btn = new Button();
            btn.Name = "btn" + _item.Name;
            btn.Tag = _item.Tag;
            StackPanel stackPanel = new StackPanel();
            string itemName = String.Empty;
            if (_item.Icon != null)
            {
                ImageSource bsiSource = ((Image)_item.Icon).Source;
                // The 32-pixel icon name is derived from the menu icon's 16-pixel file name. For
                // example, x_16.png becomes /Images/x_32.png. Replace changes every "16" in the
                // name.
                string[] sName = ((Image)_item.Icon).Source.ToString().Split(new char[] { '/' });
                itemName = sName[sName.Length - 1];
            }
            if (itemName != String.Empty) itemName = itemName.Replace("16", "32"); //iconSize
            Image image = null;
            Uri uriSource = null;
            if (itemName != String.Empty) uriSource = new Uri("/Images/" + itemName, UriKind.Relative);
            image = new Image();
            if (uriSource != null) image.Source = new BitmapImage(uriSource);
            else
                image.Source = new BitmapImage(new Uri("/Images/상위표시_아이콘_32.png", UriKind.Relative));
            // Three commands use fixed 32-pixel icons regardless of their menu icon.
            if (_item.Name == "mnuClose") {
                image.Source = new BitmapImage(new Uri("/Images/종료_32.png", UriKind.Relative));
            }
            if (_item.Name == "mnuRemote") {
                image.Source = new BitmapImage(new Uri("/Images/원격지원_32.png", UriKind.Relative));
            }
            if (_item.Name == "mnuRequest2") {
                image.Source = new BitmapImage(new Uri("/Images/의견등록_32.png", UriKind.Relative));
            }
            image.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            image.Width = 32;
            image.Height = 32;
            String sFirstText = String.Empty;
            String sLastText = String.Empty;
            TextBlock textBlock = new TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            TextBlock textBlock2 = new TextBlock();
            textBlock2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Label text comes from the fixed resource table first. Without an entry, the alias or
            // the header is used: the first word goes on line one and the remaining words on line
            // two, joined without spaces. "Daily Sales Report" gives "Daily" and "SalesReport".
            sFirstText = GetTolBarItemName(_item.Name);
            if (sFirstText == string.Empty)
            {
                if (menuItemsALias.ContainsKey(_item.Name) && menuItemsALias[_item.Name] != string.Empty)
                    sFirstText = menuItemsALias[_item.Name];
                else
                    sFirstText = _item.Header.ToString();
                String[] str = sFirstText.Split(new char[] { ' ' });
                for (int i = 0; i < str.Length; i++)
                {
                    if (i == 0)
                    {
                        if (str.Length == 1)
                        {
                            sFirstText = str[i];
                        }
                        else
                        {
                            sFirstText = str[i];
                        }
                    }
                    else
                    {
                        sLastText += str[i];
                    }
                }
            }
            else
            {
                // A resource text is split at CR and LF. Only the first two non-empty parts are
                // used, so "A\r\nB" shows A over B, and a third line is ignored.
                String[] str = sFirstText.Split(new char[] { '\r', '\n' });
                sFirstText = string.Empty;

                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i].ToString() != string.Empty)
                    {
                        if (sFirstText == string.Empty)
                        {
                            sFirstText = str[i];
                        }
                        else
                        {
                            if (sLastText == string.Empty)
                                sLastText = str[i];
                        }
                    }
                }
            }
            textBlock.Text = sFirstText;
            textBlock2.Text = sLastText;
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(textBlock);
            // The second line is added only when it has text, so one-word labels stay one line
            // high.
            if (sLastText != string.Empty) stackPanel.Children.Add(textBlock2);
            btn.Content = stackPanel;
            return btn;
        }
        /// <summary>
        /// Fixed map from menu name to a two-line toolbar resource text. Unlisted names return an
        /// empty string, which makes CreateToolbarButton fall back to the alias or header.
        /// </summary>
        private string GetTolBarItemName(string _sItem)
        {

            string sToolBarText = string.Empty;
            switch (_sItem)
            {
                //상품/거래처
                case "mnuOfficeManage": sToolBarText = Garbenix.Properties.Resources.Tol00309; break;
                case "mnuEmployeeManage": sToolBarText = Garbenix.Properties.Resources.Tol00777; break;
                case "mnuStoreHouseManage": sToolBarText = Garbenix.Properties.Resources.Tol03325; break;
                case "mnuCustomerManage": sToolBarText = Garbenix.Properties.Resources.Tol03523; break;
                case "mnuCustomerManage2": sToolBarText = Garbenix.Properties.Resources.Tol01491; break;
                case "mnuProdManage": sToolBarText = Garbenix.Properties.Resources.Str02991; break;
                case "mnuAuthoritySetManage": sToolBarText = Garbenix.Properties.Resources.Tol03521; break;
                case "mnuOfficeXProdct": sToolBarText = Garbenix.Properties.Resources.Tol01915; break;
                case "mnuOfficeXProdctCategory": sToolBarText = Garbenix.Properties.Resources.Tol01909; break;
                case "mnuCustomerXProdct": sToolBarText = Garbenix.Properties.Resources.Tol01805; break;
                case "mnuCustomerXProdctCategory": sToolBarText = Garbenix.Properties.Resources.Tol01809; break;
                case "mnuStockBeginManage": sToolBarText = Garbenix.Properties.Resources.Tol01300; break;
                case "mnuMultiPriceManage": sToolBarText = Garbenix.Properties.Resources.Tol01869; break;
                case "mnuEventPriceManage": sToolBarText = Garbenix.Properties.Resources.Tol02587; break;
                case "mnuSpecialpriceBuyingManage": sToolBarText = Garbenix.Properties.Resources.Tol03524; break;
                case "mnuSpecialpriceSellingManage": sToolBarText = Garbenix.Properties.Resources.Tol03525; break;
                case "mnuSpecialpriceProductBuyingManage": sToolBarText = Garbenix.Properties.Resources.Tol03532; break;
                case "mnuSpecialpriceProductSellingManage": sToolBarText = Garbenix.Properties.Resources.Tol03530; break;
                case "mnuProductCategoryDcManage": sToolBarText = Garbenix.Properties.Resources.Tol01933; break;
                case "mnuSpecialDcBuyingManage": sToolBarText = Garbenix.Properties.Resources.Tol03529; break;
                case "mnuSpecialDcSellingManage": sToolBarText = Garbenix.Properties.Resources.Tol03527; break;
                case "mnuSpecialDcProductBuyingManage": sToolBarText = Garbenix.Properties.Resources.Tol03531; break;
                case "mnuSpecialDcProductSellingManage": sToolBarText = Garbenix.Properties.Resources.Tol03539; break;
                case "mnuCustPriceCondition": sToolBarText = Garbenix.Properties.Resources.Tol02514; break;
                case "mnuBankbookManage": sToolBarText = Garbenix.Properties.Resources.Tol02350; break;
                case "mnuCreditCardManage": sToolBarText = Garbenix.Properties.Resources.Tol02495; break;
                case "mnuBillnoteManage": sToolBarText = Garbenix.Properties.Resources.Tol02409; break;
                case "mnuProjectManage": sToolBarText = Garbenix.Properties.Resources.Tol02339; break;
                case "mnuBarCodePrintManage": sToolBarText = Garbenix.Properties.Resources.Tol00225; break;
                //setting
                case "mnuPdaDataSendReceive": sToolBarText = Garbenix.Properties.Resources.Tol03541; break;
                case "mnuSecurityManage": sToolBarText = Garbenix.Properties.Resources.Tol01012; break;
                case "mnuOptions": sToolBarText = Garbenix.Properties.Resources.Tol00340; break;
                case "mnuLoginPasswdChangeWindow": sToolBarText = Garbenix.Properties.Resources.Tol00809; break;
                case "mnuLoginOtherID": sToolBarText = Garbenix.Properties.Resources.Tol00234; break;
                //buy
                case "mnuBuyManage": sToolBarText = Garbenix.Properties.Resources.Tol03534; break;
                case "mnuBuySave": sToolBarText = Garbenix.Properties.Resources.Tol03537; break;
                case "mnuBuyChangePriceWindow": sToolBarText = Garbenix.Properties.Resources.Tol03533; break;
                case "mnuPaySave": sToolBarText = Garbenix.Properties.Resources.Tol03535; break;
                case "mnuBuyImport": sToolBarText = Garbenix.Properties.Resources.Tol03536; break;
                case "mnuBuyTaxManage": sToolBarText = Garbenix.Properties.Resources.Tol02446; break;
                case "mnuBuyImmdTaxManage": sToolBarText = Garbenix.Properties.Resources.Tol03538; break;
                case "mnuBuyTaxReport": sToolBarText = Garbenix.Properties.Resources.Tol03542; break;
                case "mnuTaxReportTotal_Buy": sToolBarText = Garbenix.Properties.Resources.Tol06598; break;
                case "mnuBuyTypeReport": sToolBarText = Garbenix.Properties.Resources.Tol03547; break;
                case "mnuBuyCustomerLedgerReport": sToolBarText = Garbenix.Properties.Resources.Tol03546; break;
                case "mnuBuyCustomerBalanceReport": sToolBarText = Garbenix.Properties.Resources.Tol03548; break;
                case "mnuBuyCustomerLedgerInformality": sToolBarText = Garbenix.Properties.Resources.Tol03544; break;
                case "mnuBuyAnalysisGraph": sToolBarText = Garbenix.Properties.Resources.Tol03545; break;
                case "mnuMonthTermBuyReport": sToolBarText = Garbenix.Properties.Resources.Tol03552; break;
                case "mnuBuyProductSetReport": sToolBarText = Garbenix.Properties.Resources.Tol03550; break;
                case "mnuPayReport": sToolBarText = Garbenix.Properties.Resources.Tol03549; break;
                case "mnuBuyBillnoteReport": sToolBarText = Garbenix.Properties.Resources.Tol03553; break;
                case "mnuBankbookTransferSaveUC": sToolBarText = Garbenix.Properties.Resources.Tol01536; break;
                case "mnuBankbookTransferAdminSaveUC": sToolBarText = Garbenix.Properties.Resources.Tol01510; break;
                //sale
                case "mnuEstimateSave": sToolBarText = Garbenix.Properties.Resources.Tol00252; break;
                case "mnuSaleManage": sToolBarText = Garbenix.Properties.Resources.Tol03556; break;
                case "mnuSaleSave": sToolBarText = Garbenix.Properties.Resources.Tol03554; break;
                case "mnuSaleChangePriceWindow": sToolBarText = Garbenix.Properties.Resources.Tol00371; break;
                case "mnuProductWasteManageUC": sToolBarText = Garbenix.Properties.Resources.Tol01934; break;
                case "mnuRecvSave": sToolBarText = Garbenix.Properties.Resources.Tol03555; break;
                case "mnuRecvPaySlipManage": sToolBarText = Garbenix.Properties.Resources.Tol03201; break;
                case "mnuSaleImport": sToolBarText = Garbenix.Properties.Resources.Tol03558; break;
                case "mnuASListSave": sToolBarText = Garbenix.Properties.Resources.Tol01464; break;
                case "mnuReceiptPrint": sToolBarText = Garbenix.Properties.Resources.Tol01950; break;
                case "mnuBillPrint": sToolBarText = Garbenix.Properties.Resources.Tol03559; break;
                case "mnuSaleTaxManage": sToolBarText = Garbenix.Properties.Resources.Tol03236; break;
                case "mnuReceiveTaxManage": sToolBarText = Garbenix.Properties.Resources.Tol03121; break;
                case "mnuSaleImmdTaxManage": sToolBarText = Garbenix.Properties.Resources.Tol03561; break;
                case "mnuSaleTaxReport": sToolBarText = Garbenix.Properties.Resources.Tol03562; break;
                case "mnuTaxReportTotal_Sale": sToolBarText = Garbenix.Properties.Resources.Tol06608; break;
                case "mnuETaxV3Manage": sToolBarText = Garbenix.Properties.Resources.Tol03560; break;
                case "mnuPOSReportWindow": sToolBarText = Garbenix.Properties.Resources.Tol03563; break;
                case "mnuPOSCustomerChangeUC": sToolBarText = Garbenix.Properties.Resources.Tol00889; break;
                //sale report
                case "mnuSaleTypeReport": sToolBarText = Garbenix.Properties.Resources.Tol02174; break;
                case "mnuSaleCustomerLedgerReport": sToolBarText = Garbenix.Properties.Resources.Tol03565; break;
                case "mnuSaleCustomerBalanceReport": sToolBarText = Garbenix.Properties.Resources.Tol02190; break;
                case "mnuSaleCustomerLedgerInformality": sToolBarText = Garbenix.Properties.Resources.Tol03566; break;
                case "mnuSaleAnalysisGraph": sToolBarText = Garbenix.Properties.Resources.Tol03567; break;
                case "mnuMonthTermSaleReport": sToolBarText = Garbenix.Properties.Resources.Tol02250; break;
                case "mnuProductReleaseReport": sToolBarText = Garbenix.Properties.Resources.Tol02304; break;
                case "mnuProductCustomerReport": sToolBarText = Garbenix.Properties.Resources.Tol02319; break;
                case "mnuNonDealCustomerReport": sToolBarText = Garbenix.Properties.Resources.Tol02264; break;
                case "mnuNonDealProductReport": sToolBarText = Garbenix.Properties.Resources.Tol02255; break;
                case "mnuSaleProductSetReport": sToolBarText = Garbenix.Properties.Resources.Tol02320; break;
                case "mnuPointReport": sToolBarText = Garbenix.Properties.Resources.Tol03568; break;
                case "mnuRecvReport": sToolBarText = Garbenix.Properties.Resources.Tol03571; break;
                case "mnuSaleBillnoteReport": sToolBarText = Garbenix.Properties.Resources.Tol03569; break;
                //sale and buy
                case "mnuDailySumReport": sToolBarText = Garbenix.Properties.Resources.Tol00676; break;
                case "mnuDailyWeeklyReport": sToolBarText = Garbenix.Properties.Resources.Tol01839; break;
                case "mnuFundAccountsReport": sToolBarText = Garbenix.Properties.Resources.Tol00794; break;
                case "mnuCashTellerReport": sToolBarText = Garbenix.Properties.Resources.Tol03576; break;
                case "mnuBankStatementReport": sToolBarText = Garbenix.Properties.Resources.Tol03575; break;
                case "mnuBuySaleCombineReport": sToolBarText = Garbenix.Properties.Resources.Tol02136; break;
                case "mnuProfitReport": sToolBarText = Garbenix.Properties.Resources.Tol03120; break;
                case "mnuCustLastPriceReport": sToolBarText = Garbenix.Properties.Resources.Tol01621; break;
                //order
                case "mnuSaleOrderSave": sToolBarText = Garbenix.Properties.Resources.Tol03574; break;
                case "mnuSaleOrderImport": sToolBarText = Garbenix.Properties.Resources.Tol03581; break;
                case "mnuSaleOrderDaily": sToolBarText = Garbenix.Properties.Resources.Tol03579; break;
                case "mnuSaleOrderProduct": sToolBarText = Garbenix.Properties.Resources.Tol03578; break;
                case "mnuBuyOrderSave": sToolBarText = Garbenix.Properties.Resources.Tol03582; break;
                case "mnuBuyOrderImport": sToolBarText = Garbenix.Properties.Resources.Tol03577; break;
                case "mnuBuyOrderDaily": sToolBarText = Garbenix.Properties.Resources.Tol03583; break;
                case "mnuBuyOrderProduct": sToolBarText = Garbenix.Properties.Resources.Tol03587; break;
                case "mnuOrderBalance": sToolBarText = Garbenix.Properties.Resources.Tol03584; break;
                case "mnuSaleOrderRemaining": sToolBarText = Garbenix.Properties.Resources.Tol02340; break;
                case "mnuBuyOrderLIstReportUC": sToolBarText = Garbenix.Properties.Resources.Tol03585; break;
                case "mnuSaleOrderLIstReportUC": sToolBarText = Garbenix.Properties.Resources.Tol03586; break;
                case "mnuOrderBuyReportUC": sToolBarText = Garbenix.Properties.Resources.Tol02287; break;
                case "mnuOrderNoticeManageUC": sToolBarText = Garbenix.Properties.Resources.Tol01922; break;
                //rePort
                case "mnuBuySaleOrderTypeReportUC_BUY": sToolBarText = Garbenix.Properties.Resources.Tol03592; break;
                case "mnuBuySaleOrderTypeReportUC_SALE": sToolBarText = Garbenix.Properties.Resources.Tol03590; break;
                //Inventory
                case "mnuStockMove": sToolBarText = Garbenix.Properties.Resources.Tol03588; break;
                case "mnuStockMovePlan": sToolBarText = Garbenix.Properties.Resources.Tol03591; break;
                case "mnuStockMoveImport": sToolBarText = Garbenix.Properties.Resources.Tol01067; break;
                case "mnuStockMoveReceipt": sToolBarText = Garbenix.Properties.Resources.Tol03594; break;
                case "mnuStockCheck": sToolBarText = Garbenix.Properties.Resources.Tol03593; break;
                case "mnuStockCheckImport": sToolBarText = Garbenix.Properties.Resources.Tol09003; break;
                case "mnuStockDaily": sToolBarText = Garbenix.Properties.Resources.Tol01425; break;
                case "mnuStockFinal": sToolBarText = Garbenix.Properties.Resources.Tol01385; break;
                case "mnuStockToday": sToolBarText = Garbenix.Properties.Resources.Tol01451; break;
                case "mnuProductIO": sToolBarText = Garbenix.Properties.Resources.Tol01303; break;
                case "mnuStockSafe": sToolBarText = Garbenix.Properties.Resources.Tol03595; break;
                //Account
                case "mnuAcntManage": sToolBarText = Garbenix.Properties.Resources.Tol03598; break;
                case "mnuAcntYearlyBs": sToolBarText = Garbenix.Properties.Resources.Tol01190; break;
                case "mnuAcntYearlyIs": sToolBarText = Garbenix.Properties.Resources.Tol01219; break;
                case "mnuAcntYearlyCust": sToolBarText = Garbenix.Properties.Resources.Tol03596; break;
                case "mnuAcntBoltup": sToolBarText = Garbenix.Properties.Resources.Tol01108; break;
                case "mnuAcntBookManage": sToolBarText = Garbenix.Properties.Resources.Tol01129; break;
                case "mnuAcntBookSave": sToolBarText = Garbenix.Properties.Resources.Tol01145; break;
                case "mnuAcntBookImport": sToolBarText = Garbenix.Properties.Resources.Tol00682; break;
                case "mnuAcntDailyBalanceSheet": sToolBarText = Garbenix.Properties.Resources.Tol01161; break;
                case "mnuAcntMonthlyBalanceSheet": sToolBarText = Garbenix.Properties.Resources.Tol01162; break;
                case "mnuAcntAccountLedger": sToolBarText = Garbenix.Properties.Resources.Tol01094; break;
                case "mnuAcntCustomerLedger": sToolBarText = Garbenix.Properties.Resources.Tol01152; break;
                case "mnuAcntGeneralLedger": sToolBarText = Garbenix.Properties.Resources.Tol01176; break;
                case "mnuAcntCashTeller": sToolBarText = Garbenix.Properties.Resources.Tol01151; break;
                case "mnuAcntTotalTrialBalance": sToolBarText = Garbenix.Properties.Resources.Tol01182; break;
                case "mnuAcntBalanceSheet": sToolBarText = Garbenix.Properties.Resources.Tol01101; break;
                case "mnuAcntIncomeStatement": sToolBarText = Garbenix.Properties.Resources.Tol01184; break;
                case "mnuBankAccountLink": sToolBarText = Garbenix.Properties.Resources.Tol01477; break;
                //Sevice
                case "mnuCashBookSave": sToolBarText = Garbenix.Properties.Resources.Tol01277; break;
                case "mnuSendMessage": sToolBarText = Garbenix.Properties.Resources.Tol00045; break;
                case "mnuSchedules": sToolBarText = Garbenix.Properties.Resources.Tol03601; break;
                case "mnuDataRepair": sToolBarText = Garbenix.Properties.Resources.Tol01327; break;
                case "mnuClosingBooks": sToolBarText = Garbenix.Properties.Resources.Tol00186; break;
                case "mnuDataBoltUp": sToolBarText = Garbenix.Properties.Resources.Tol03602; break;
                case "mnuProfitCalc": sToolBarText = Garbenix.Properties.Resources.Tol03106; break;
                case "mnuDataClear": sToolBarText = Garbenix.Properties.Resources.Tol01283; break;
                case "mnuDataClearPart": sToolBarText = Garbenix.Properties.Resources.Tol03603; break;
                case "mnuEditedLog": sToolBarText = Garbenix.Properties.Resources.Tol00750; break;
                case "mnuDataBackUp": sToolBarText = Garbenix.Properties.Resources.Tol03604; break;
                case "mnuDataRestore": sToolBarText = Garbenix.Properties.Resources.Tol03613; break;
                case "mnuOffLine": sToolBarText = Garbenix.Properties.Resources.Tol03616; break;
                case "mnuOffLineStart": sToolBarText = Garbenix.Properties.Resources.Tol03612; break;
                case "mnuNewVerUpdate": sToolBarText = Garbenix.Properties.Resources.Tol03614; break;
                case "mnuRequest": sToolBarText = Garbenix.Properties.Resources.Tol03611; break;
                case "mnuUseAfter": sToolBarText = Garbenix.Properties.Resources.Tol03615; break;
                case "mnuHomepage": sToolBarText = Garbenix.Properties.Resources.Tol03617; break;
                case "mnuAsFileUpload": sToolBarText = Garbenix.Properties.Resources.Tol03619; break;
                //mobile
                case "mnuSgfNoticeBoardManage": sToolBarText = Garbenix.Properties.Resources.Tol03279; break;
                case "mnuShopMallManageUC": sToolBarText = Garbenix.Properties.Resources.Tol01803; break;
                case "mnuOpenMarketLiteManage": sToolBarText = Garbenix.Properties.Resources.Tol03649; break;
                case "mnuSLinkerProdcutManage": sToolBarText = Garbenix.Properties.Resources.Tol02991; break;
                case "mnuSLinkerOrderManage": sToolBarText = Garbenix.Properties.Resources.Tol03274; break;
                //Register
                case "mnuRegRoot": sToolBarText = Garbenix.Properties.Resources.Tol03208; break;
                case "mnuRegBaseWindow": sToolBarText = Garbenix.Properties.Resources.Tol03618; break;
                case "mnuRegNetWorkWindow": sToolBarText = Garbenix.Properties.Resources.Tol03624; break;
                case "mnuRegNetWorkManageWindow": sToolBarText = Garbenix.Properties.Resources.Tol03623; break;
                case "mnuRegPdaWindow": sToolBarText = Garbenix.Properties.Resources.Tol03621; break;
                case "mnuRegPosWindow": sToolBarText = Garbenix.Properties.Resources.Tol03625; break;
                case "mnuRegAcntWindow": sToolBarText = Garbenix.Properties.Resources.Tol03622; break;
                default: break;
            }
            return sToolBarText;
        }
        private void ShowToolbarButton(string[] _showItemList)
        {
            foreach (Control item in mainToolBar.Items)
            {
                Button btn = item as Button;
                if (btn != null)
                {
                    // A tagged button is hidden when the user lacks VIEW_OR_USE permission unless
                    // the user is an admin. Any button whose name is not in the list is hidden as
                    // well.
                    if ((btn.Tag != null) && !GVar.Auth.CheckAuth(btn.Tag.ToString(), AuthorityType.VIEW_OR_USE, false, true, false) && !GVar.Auth.IsAdmin)
                        btn.Visibility = System.Windows.Visibility.Collapsed;
                    else if (!_showItemList.Contains(btn.Name.ToString()))
                        btn.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Walks visible menu items in the same way MakeToolbarButton does. Each leaf gets an
        /// entry, and names without a short label map to an empty string, which CreateToolbarButton
        /// treats as no alias.
        /// </summary>
        private void LoadToolbarMenuAlias(ItemCollection _items)
        {
            MenuItem mnu = null;
            foreach (Control item in _items)
            {
                mnu = item as MenuItem;
                if (mnu == null) continue;
                if (item.Visibility != Visibility.Visible) continue;
                if (mnu.HasItems) LoadToolbarMenuAlias(mnu.Items);
                else
                {
                    String ButtonText = string.Empty;

                    switch (mnu.Name)
                    {
                        #region switch..
                        case "mnuCustomerManage": ButtonText = Garbenix.Properties.Resources.Str00705; break;
                        case "mnuProdManage": ButtonText = Garbenix.Properties.Resources.Str02991; break;
                        case "mnuAuthoritySetManage": ButtonText = Garbenix.Properties.Resources.Str00776; break;
                        case "mnuBankbookManage": ButtonText = Garbenix.Properties.Resources.Str06591; break;
                        case "mnuCreditCardManage": ButtonText = Garbenix.Properties.Resources.Str02436; break;
                        case "mnuLoginPasswdChangeWindow": ButtonText = Garbenix.Properties.Resources.Str06595; break;
                        case "mnuSaleManage": ButtonText = Garbenix.Properties.Resources.Str00005; break;
                        case "mnuSaleSave": ButtonText = Garbenix.Properties.Resources.Str02247; break;
                        case "mnuRecvSave": ButtonText = Garbenix.Properties.Resources.Str00744; break;
                        case "mnuSaleOrderSave": ButtonText = Garbenix.Properties.Resources.Str06612; break;
                        case "mnuOrderBalance": ButtonText = Garbenix.Properties.Resources.Str06607; break;
                        case "mnuSaleOrderRemaining": ButtonText = Garbenix.Properties.Resources.Str06602; break;
                        case "mnuReceiptPrint": ButtonText = Garbenix.Properties.Resources.Str01969; break;
                        case "mnuBillPrint": ButtonText = Garbenix.Properties.Resources.Str00011; break;
                        case "mnuSaleTaxManage": ButtonText = Garbenix.Properties.Resources.Str06609; break;
                        case "mnuSaleImmdTaxManage": ButtonText = Garbenix.Properties.Resources.Str06611; break;
                        case "mnuSaleTaxReport": ButtonText = Garbenix.Properties.Resources.Str06610; break;
                        case "mnuTaxReportTotal_Sale": ButtonText = Garbenix.Properties.Resources.Str06608; break;
                        case "mnuPOSWindow": ButtonText = "POS"; break;
                        case "mnuSaleCustomerLedgerReport": ButtonText = Garbenix.Properties.Resources.Str06613; break;
                        case "mnuSaleCustomerBalanceReport": ButtonText = Garbenix.Properties.Resources.Str06621; break;
                        case "mnuSaleCustomerLedgerInformality": ButtonText = Garbenix.Properties.Resources.Str06620; break;
                        case "mnuSaleAnalysisGraph": ButtonText = Garbenix.Properties.Resources.Str06615; break;
                        case "mnuSaleBillnoteReport": ButtonText = Garbenix.Properties.Resources.Str06622; break;
                        case "mnuPointReport": ButtonText = Garbenix.Properties.Resources.Str06614; break;
                        case "mnuStockMove": ButtonText = Garbenix.Properties.Resources.Str03840; break;
                        case "mnuStockMovePlan": ButtonText = Garbenix.Properties.Resources.Str06616; break;
                        case "mnuStockCheck": ButtonText = Garbenix.Properties.Resources.Str01352; break;
                        case "mnuStockDaily": ButtonText = Garbenix.Properties.Resources.Str06617; break;
                        case "mnuStockFinal": ButtonText = Garbenix.Properties.Resources.Str01364; break;
                        case "mnuProductIO": ButtonText = Garbenix.Properties.Resources.Str06618; break;
                        case "mnuStockSafe": ButtonText = Garbenix.Properties.Resources.Str06619; break;
                        case "mnuCashBookSave": ButtonText = Garbenix.Properties.Resources.Str03739; break;
                        case "mnuSendMessage": ButtonText = Garbenix.Properties.Resources.Str00045; break;
                        case "mnuSchedules": ButtonText = Garbenix.Properties.Resources.Str06570; break;
                        case "mnuDataRepair": ButtonText = Garbenix.Properties.Resources.Str06573; break;
                        case "mnuClose": ButtonText = Garbenix.Properties.Resources.Str04042; break;
                        //sale and buy
                        case "mnuDailySumReport": ButtonText = Garbenix.Properties.Resources.Str00676; break;
                        //basic info
                        case "mnuOfficeXProdctCategory": ButtonText = Garbenix.Properties.Resources.Str06572; break;
                        //init data
                        case "mnuSaleOrderImport": ButtonText = Garbenix.Properties.Resources.Str06577; break;
                        #endregion
                    }

                    // Add throws on a repeated key. LoadToolbarMenu calls this only while the map
                    // is empty.
                    menuItemsALias.Add(mnu.Name, ButtonText);
                }
            }
        }
        #endregion

        #region treeview
        private void LoadTreeViewMenu()
        {
            // The left expander opens unless the user last closed it. The default is "True".
            expLeftMenu.IsExpanded = m_cfgForm.GetValue("expLeftMenu.IsExpanded_P", "True") == "True";
            CopyMenuToTreeView(mainMenu.Items, null);
            // Hidden marks need the finished tree, so they are applied after copying.
            SetTreeViewItemsCustomHidden();
        }
        private void SaveTreeViewItemExpanded(TreeViewItem item)
        {
            if (item == null) return;
            // Expansion changes during loading are not stored, so restoring states cannot write
            // back the values being read.
            if (!m_isFinishLoadedEvent) return;
            // The key is the node name plus "_IsExpanded_P_". Node names are "trv" plus the menu
            // name, so trvmnuX_IsExpanded_P_ stores the state for mnuX.
            m_cfgForm.SetValue(item.Name + "_IsExpanded_P_", item.IsExpanded.ToString());
        }

        private void CopyMenuToTreeView(ItemCollection _items, TreeViewItem _parentTrvItem)
        {
            MenuItem mnu;
            foreach (Control item in _items)
            {
                mnu = item as MenuItem;
                if (mnu == null) continue;
                // Only visible menu items are copied, so items collapsed by SetAuthority are
                // absent from the tree. The exit command is always left out.
                if (mnu.Visibility != Visibility.Visible) continue;
                if (mnu.Name == "mnuClose")
                {
                    continue;
                }
                var trvItem = CreateTreeViewItem(mnu);
                if (_parentTrvItem == null)
                    trvMenu.Items.Add(trvItem);
                else
                    _parentTrvItem.Items.Add(trvItem);
                if (mnu.HasItems)
                {
                    CopyMenuToTreeView(mnu.Items, trvItem);
                    // A submenu node whose items were all skipped is removed again, so the tree
                    // has no empty folders.
                    if (!trvItem.HasItems)
                    {
                        if (_parentTrvItem == null)
                            trvMenu.Items.Remove(trvItem);
                        else _parentTrvItem.Items.Remove(trvItem);
                    }
                    else
                    {
                        // The stored state is applied before the handlers are attached, so
                        // restoring it raises no save. Nodes default to collapsed.
                        trvItem.IsExpanded = m_cfgForm.GetValue(trvItem.Name + "_IsExpanded_P_", "False") == "True";
                        trvItem.Expanded += new RoutedEventHandler(treeViewItem_Expanded);
                        trvItem.Collapsed += new RoutedEventHandler(treeViewItem_Collapsed);
                    }
                }
                else
                trvItem.MouseLeftButtonUp += new MouseButtonEventHandler(treeViewItem_MouseLeftButtonUp);
            }
        }
        /// <summary>
        /// Builds a node named "trv" plus the menu name, with a 16-pixel icon and the header in a
        /// Label. The Tag keeps the plain menu name for the click handler. SetTreeViewItemHidden
        /// later finds that Label to color it.
        /// </summary>
        private TreeViewItem CreateTreeViewItem(MenuItem _menu)
        {
            TreeViewItem tvItem = new TreeViewItem();
            tvItem.Name = "trv" + _menu.Name;
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Horizontal;
            Image image = null;
            Uri uriSource = null;
            if (_menu.HasItems)
            {
                // Submenu nodes always use the generic folder icon, whatever their menu icon is.
                uriSource = new Uri("/Images/상위표시_아이콘_16.png", UriKind.Relative);
            }
            else
            {
                if (_menu.Icon == null)
                {
                    // Two known headers without an icon get fixed images. Any other icon-less item
                    // gets the generic icon.
                    if (_menu.Header.ToString() == "원격지원")
                    {
                        uriSource = new Uri("/Images/원격지원_16.png", UriKind.Relative);
                    }
                    else if (_menu.Header.ToString() == "의견등록")
                    {
                        uriSource = new Uri("/Images/의견등록_16.png", UriKind.Relative);
                    }
                    else
                    {
                        uriSource = new Uri("/Images/상위표시_아이콘_16.png", UriKind.Relative);
                    }
                }
                else
                {
                    if ((((Image)_menu.Icon).Source) == null)
                    {
                        uriSource = new Uri("/Images/상위표시_아이콘_16.png", UriKind.Relative);
                    }
                    else
                    {
                        uriSource = new Uri(((BitmapFrame)((Image)_menu.Icon).Source).Decoder.ToString());
                    }
                }
            }
            if (uriSource != null)
            {
                image = new Image();
                image.Source = new BitmapImage(uriSource);
                image.Width = 16;
                image.Height = 16;
            }
            Label label = new Label();
            label.Content = _menu.Header;
            if (image != null) stackPanel.Children.Add(image);
            stackPanel.Children.Add(label);
            tvItem.Header = stackPanel;
            tvItem.Tag = _menu.Name;
            return tvItem;
        }
        private void SetTreeViewItemsCustomHidden()
        {
            // The config holds comma-separated node names. An empty list skips the walk only
            // during loading. After loading, an empty list still walks the tree so nodes hidden
            // earlier are shown again.
            String itemsHidden = m_cfgForm.GetValue("TreeViewMenu_HiddenItems_P", String.Empty);
            if (itemsHidden == String.Empty && !m_isFinishLoadedEvent) return;
            // Splitting an empty string gives one empty entry, which matches no node name.
            string[] hiddenItems = itemsHidden.Split(new char[] { ',' });
            SetTreeViewItemsCustomHidden(trvMenu.Items, hiddenItems);
        }
        private void SetTreeViewItemsCustomHidden(ItemCollection _parentItems, string[] _hiddenItems)
        {
            TreeViewItem tvItem;
            foreach (Control item in _parentItems)
            {
                tvItem = item as TreeViewItem;
                // Children are processed before their parent, and each node is marked hidden or
                // shown independently. A hidden folder shown in red keeps its own child marks.
                if (tvItem.HasItems) SetTreeViewItemsCustomHidden(tvItem.Items, _hiddenItems);
                if (_hiddenItems.Contains(tvItem.Name))
                {
                    SetTreeViewItemHidden(tvItem, true);
                }
                else
                {
                    SetTreeViewItemHidden(tvItem, false);
                }
            }
        }
        private void SetTreeViewItemHidden(TreeViewItem _item, Boolean _isHidden)
        {
            var stackPanel = _item.Header as StackPanel;
            if (stackPanel == null) return;
            var label = stackPanel.Children.OfType<Label>().FirstOrDefault();
            if (label == null) return;
            if (_isHidden)
            {
                // Hidden nodes get a red label and a "D" tag. The checkbox decides whether they
                // stay visible for editing or are collapsed.
                label.Foreground = Brushes.Red;
                label.Tag = "D";
                if (chkHiddenMenuView.IsChecked == true)
                {
                    _item.Visibility = Visibility.Visible;
                }
                else
                {
                    _item.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // ClearValue removes the red override, so the label takes its normal foreground
                // again.
                label.ClearValue(Control.ForegroundProperty);
                label.Tag = null;
                _item.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region Registration
        private void ShowRegistrationWindow(Int32 _appID)
        {
            // The helper program must sit next to the application. If it is missing, a message is
            // shown and no registration window opens.
            if (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "AppAssistNet.exe"))
            {
                // Passes the app id and the running executable's file name. App id 7 with
                // Garbenix.exe gives "/inst;p=7;e=Garbenix.exe".
                var param = $"/inst;p={_appID};e={System.IO.Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)}";
                System.Diagnostics.Process.Start(
                    System.AppDomain.CurrentDomain.BaseDirectory + "AppAssistNet.exe",
                    param);
            }
            else
            {
                MessageBox.Show(Garbenix.Properties.Resources.Str06581,
                                Garbenix.Properties.Resources.Str01055);
                return;
            }

            // After the helper starts, the registration window also opens modally with the same
            // app id.
            var win = new RegistrationWindow();
            win.m_iAppid = _appID;
            win.Owner = this;
            win.ShowDialog();
        }
        #endregion

        #region extension
        /// <summary>
        /// 지정된 사용자의 시작시 할일 리스트를 체크한 후 필요시 알림 창을 표시함
        /// </summary>
        private void DoWindowContentRendered()
        {
            // The PC setting defaults to "True", and only that exact text enables the reminder
            // check.
            if (GVar.ConfigPC.GetValue("스케줄관리_시작시알림", true.ToString()) == true.ToString())
            {
                CheckSchedules();
            }

            // 시작화면 (옵션 시스템 › 시작과 종료): 권한으로 숨긴 메뉴는 MenuClickByName 이 건너뛴다.
            foreach (string menuName in GVar.ConfigPC.GetValue("프로그램시작화면_천년패킹", "mnuPackingWindow").Split(';'))
            {
                if (menuName != string.Empty) MenuClickByName(menuName);
            }
        }
        public bool DoWindowClosing()
        {
            // With ko-KR and the quit-skip setting off, no question is asked before closing child
            // windows. In every other case the user is asked first unless m_isForceExit is set.
            if (Garbenix.Properties.Settings.Default.Language == "ko-KR" && !Garbenix.Properties.Settings.Default.AppQuitSkip)
            {
                if (LoadingDialog != null)
                    LoadingDialog.Close();
                if (!CloseAllWindows()) return false;
            }
            else
            {
                if (!m_isForceExit)
                    if (MsgBox.ShowYesNo(Garbenix.Properties.Resources.Str04044, Garbenix.Properties.Resources.Str04042, true) == MessageBoxResult.No) return false; //프로그램을 종료 하시겠습니까?
                if (LoadingDialog != null)
                    LoadingDialog.Close();
                if (!CloseAllWindows()) return false;
            }

            // State is saved only after every child window agreed to close, so a refused close
            // changes nothing.
            m_cfgForm.SetValue("expLeftMenu.IsExpanded_P", expLeftMenu.IsExpanded.ToString());
            mainSettingsBackupManager.Backup();
            // The closed window stops handling reconnects; a MainWindow opened by the login switch subscribes its own.
            GVar.Db.DbOpend -= Db_DbOpend;
            return true;
        }
        private void CloseWindowsFromBackupWindow()
        {
            // The result is discarded, so a tab that refuses to close simply stays open.
            CloseAllWindows();
        }

        private Boolean CloseAllWindows()
        {
            // Each document tab is closed through the dock controller. The first one that refuses
            // stops the method with false, leaving later tabs and all windows open.
            DevExpress.Xpf.Docking.BaseLayoutItem[] items = DevExpress.Xpf.Docking.DockLayoutManagerExtension.GetItems(dockManager);
            foreach (DevExpress.Xpf.Docking.BaseLayoutItem item in items)
            {
                DocumentPanel doc = item as DocumentPanel;
                if (doc != null)
                    if (!dockManager.DockController.Close(doc)) return false;
            }
            foreach (Window window in Application.Current.Windows)
            {
                // Every other window whose type differs from MainWindow and whose Tag is null is
                // closed. Tagged windows stay open, as does any MainWindow, including the new one
                // created by the login switch.
                if (window.GetType() != GetType())
                    if (window.Tag == null) window.Close();
            }
            return true;
        }
        private void ShowLoadingDialog()
        {
        }
        /// <summary>
        /// Kept only for compatibility. MenuClickByName already uses ControlsUtil.PerformClick.
        /// </summary>
        [Obsolete("사용 중단 되었으니, ControlsUtil.PerformClick()을 사용해주세요.")]
        private void PerformClick(MenuItem _mnu)
        {
            _mnu.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        public MdiChildCommon MdiChildShow(MdiChildCommon _control)
        {
            if (LoadingDialog != null)
                LoadingDialog.Close();
            ShowLoadingDialog();
            // Opens a single-instance tab appended at the end of the group.
            return MdiChildShow(_control, false, false);
        }
        public MdiChildCommon MdiChildShow(MdiChildCommon _control, Boolean _allowMultiInstance)
        {
            if (LoadingDialog != null)
                LoadingDialog.Close();
            ShowLoadingDialog();
            // Lets the caller allow several tabs of the same screen. The tab is still appended.
            return MdiChildShow(_control, _allowMultiInstance, false);
        }
        public MdiChildCommon MdiChildShow(MdiChildCommon _control, Boolean _allowMultiInstance, Boolean _isInsertTab)
        {
            try
            {
                DevExpress.Xpf.Docking.DocumentGroup docGrp = null;
                // The key is the control's type name, an underscore and its Name. A control named
                // Report1 of type PackingReprotUC gives PackingReprotUC_Report1, and an empty Name
                // gives PackingReprotUC_.
                String newName = String.Format("{0}_{1}", _control.GetType().Name, _control.Name);
                if (dockManager.DecomposedItems.Count > 0)
                {
                    // Any decomposed items the dock manager holds are cleared before each open.
                    dockManager.DecomposedItems.Clear();
                }
                if (dockManager.LayoutRoot.HasVisibleItems)
                {
                    try
                    {
                        // The target group is the group of the active item, or the group named
                        // BaseDocumentGroup when nothing is active. If the active item's parent is
                        // not a DocumentGroup, the cast throws and the named group is used
                        // instead.
                        if (dockManager.DockController.ActiveItem == null)
                        {
                            docGrp = DockLayoutManagerExtension.GetItem(dockManager, "BaseDocumentGroup") as DocumentGroup;
                        }
                        else
                        {
                            docGrp = (DocumentGroup)dockManager.DockController.ActiveItem.Parent;
                        }
                    }
                    catch
                    {
                        docGrp = DockLayoutManagerExtension.GetItem(dockManager, "BaseDocumentGroup") as DocumentGroup;
                    }
                }
                if (docGrp == null)
                {
                    // Created when no group was found, with every tab's content cached and close
                    // buttons on all tab headers. Later opens find it by its name.
                    docGrp = new DocumentGroup();
                    docGrp.Name = "BaseDocumentGroup";
                    docGrp.TabContentCacheMode = DevExpress.Xpf.Core.TabContentCacheMode.CacheAllTabs;
                    docGrp.ClosePageButtonShowMode = DevExpress.Xpf.Docking.ClosePageButtonShowMode.InAllTabPageHeaders;
                    dockManager.LayoutRoot.Add(docGrp);
                }
                if (!_allowMultiInstance)
                {
                    // For single-instance screens an open tab with the same key is activated
                    // instead. The control passed in is discarded, and the existing content is
                    // returned, so callers must use the return value.
                    DocumentPanel existDoc = DevExpress.Xpf.Docking.DockLayoutManagerExtension.GetItem(dockManager, newName) as DocumentPanel;
                    if (existDoc != null)
                    {
                        dockManager.DockController.Activate(existDoc);
                        if (LoadingDialog != null) LoadingDialog.Close();
                        return existDoc.Content as MdiChildCommon;
                    }
                }

                var doc = new DocumentPanel();
                doc.Content = _control;
                doc.Name = newName;
                doc.Caption = _control.Title;
                if (!_isInsertTab)
                {
                    docGrp.Add(doc);
                }
                else
                {
                    // With _isInsertTab the new tab goes right after the selected one, so selected
                    // index 2 places it at index 3.
                    docGrp.Insert(docGrp.SelectedTabIndex + 1, doc);
                }
                // The control gets its panel and this window before the tab is activated.
                _control.SetPanel(doc, this);
                dockManager.DockController.Activate(doc);
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
            }
            // The passed control is returned even when an exception was logged, so a non-null
            // argument never yields null.
            return _control;
        }

        /// <summary>
        /// 메뉴 이름으로 메뉴 선택하기
        /// </summary>
        /// <param name="_menuName">메뉴 이름</param>
        public void MenuClickByName(string _menuName)
        {
            // Unknown names show a message that includes the name. Found items that are not
            // Visible, such as ones collapsed by SetAuthority, are skipped without a message.
            var menu = this.FindName(_menuName) as MenuItem;
            if (menu == null)
            {
                MsgBox.ShowInformation(Garbenix.Properties.Resources.Str06580 + "\n" + _menuName); //메뉴리스트에 아이템을 찾을 수 없습니다.
                return;
            }
            if (menu.Visibility != Visibility.Visible) return;
            Garbenix.Modules.ControlsUtil.PerformClick(menu);

        }

        /// <summary>
        /// MDIChildCommon 클래스의 인스턴스를 활성화 하여 리턴
        /// </summary>
        /// <param name="_newUC"></param>
        /// <param name="_bAct">true: 활성화</param>
        /// <returns></returns>
        public MdiChildCommon GetPanelByTagName(MdiChildCommon _newUC, Boolean _bAct = true)
        {
            // Builds the same type_name key MdiChildShow uses from a control instance.
            return GetPanelByTagName(String.Format("{0}_{1}", _newUC.GetType().Name, _newUC.Name), _bAct);
        }
        /// <summary>
        /// Finds an open tab by key, optionally activates it, and returns its control as
        /// MdiChildCommon. It returns null when no tab has that key.
        /// </summary>
        public MdiChildCommon GetPanelByTagName(String _sControlKeyName, Boolean _bAct = true)
        {
            MdiChildCommon mc = null;
            DocumentPanel existDoc = DevExpress.Xpf.Docking.DockLayoutManagerExtension.GetItem(dockManager, _sControlKeyName) as DocumentPanel;
            if (existDoc != null)
            {
                if (_bAct) //활성화
                {
                    dockManager.DockController.Activate(existDoc);
                }
                mc = (MdiChildCommon)existDoc.Control;
            }
            else
            {
                mc = null;
            }
            return mc;
        }

        public void MdiChildClose(MdiChildCommon _newUC)
        {
            // Closes the open tab whose key matches the given control's type and name, not
            // necessarily that very instance.
            MdiChildClose(String.Format("{0}_{1}", _newUC.GetType().Name, _newUC.Name));
        }
        public void MdiChildClose(String _ucKeyName)
        {
            // The lookup does not activate the tab, so a background tab closes without coming to
            // the front. An unknown key does nothing.
            MdiChildCommon mc = GetPanelByTagName(_ucKeyName, false); //닫기
            if (mc != null) mc.Close();
        }

        /// <summary>
        /// Collects today's schedule reminders for the logged-in user into one table and offers
        /// them in a modal window. Ordinary rows come from the first query. Cycle 4 rows whose
        /// reminder falls on today are copied in from a second query. A query error is logged and
        /// nothing is shown.
        /// </summary>
        private void CheckSchedules()
        {
            String sSql = String.Empty;
            String sOfficeWhere = String.Empty;
            DataTable dt = null;
            sSql = "SELECT *";
            sSql += " FROM schedules";
            // The filter reads ((start_date is today OR cycle > 0) OR (start_date is today AND
            // cycle = 0)) AND cycle <> 4. That keeps every repeating row except cycle 4, plus
            // one-off rows dated today.
            sSql += String.Format(" WHERE ((start_date = '{0:yyyy-MM-dd}'", DateTime.Today.ToString("yyyy-MM-dd"));
            sSql += " OR cycle > 0)";
            sSql += String.Format(" OR (start_date = '{0:yyyy-MM-dd}' AND cycle = 0 ))", DateTime.Today.ToString("yyyy-MM-dd"));
            sSql += " AND cycle <> 4";//반복없음, 월별, 년별 2일전 알람용
            // Ownership filter shared by both queries: rows assigned to this user, or unassigned
            // rows (charge_code 0) for the user's office or office 0. Hidden rows are excluded.
            sOfficeWhere = " AND (charge_code = " + GVar.LoginUser.UserCode.ToString() + " OR ( charge_code = 0 AND (ocode = " + GVar.LoginUser.OfficeCode.ToString() + " OR ocode = 0)))";
            sOfficeWhere += " AND hidden = 0";
            sSql += sOfficeWhere;
            sSql += " ORDER BY ocode, charge_code, start_date, start_time";
            try
            {
                dt = GVar.Db.GetDataTable(sSql, true, false);
                if (dt != null){
                    //년별, 월별 알람을 2일전에 알려주기 위한 기능(cycle = 4)은 알람일자가 오늘인 것만 추가
                    sSql = " SELECT *";
                    sSql += " FROM schedules WHERE cycle = 4 ";
                    // Only cycle 4 rows that have already started are read. The loop below decides
                    // which of them fall on today.
                    sSql += String.Format(" AND start_date <= '{0:yyyy-MM-dd}'", DateTime.Today.ToString("yyyy-MM-dd"));
                    sSql += sOfficeWhere;//반복없음, 월별 2일전 알람용
                    DataTable dt2 = GVar.Db.GetDataTable(sSql, true, false);
                    if(dt2 != null && dt2.Rows.Count > 0){
                        foreach (DataRow row in dt2.Rows)
                        {
                            // A row starting today is copied into dt as is. ItemArray copies its
                            // values by position, which relies on both queries selecting the same
                            // columns from the same table.
                            DateTime od = DateTime.Parse(row["start_date"].ToString());
                            if (od.Date.ToShortDateString() == DateTime.Today.ToShortDateString())
                            {//2일전 반복없음 월별은 알람일자 업데이트, 년별이 일일경우 일별 스케줄과 동일함
                                row["start_date"] = od;
                                dt.Rows.Add(row.ItemArray);
                                continue;
                            }
                            DateTime nd = DateTime.Today;
                            // Counts calendar months and ignores days, so a start in January and
                            // today in April give 3 whatever the days are.
                            int monthsElapsed = (nd.Year-od.Year)*12 + nd.Month-od.Month;
                            int periodMonths = int.Parse(row["period"].ToString());
                            if(monthsElapsed > 0){
                                if (periodMonths != 0)
                                {//월 2일전 체크
                                    // The row qualifies only when the month distance is a whole
                                    // multiple of the row's "period" value. With monthsElapsed 3 and
                                    // periodMonths 3 it passes; with periodMonths 2 it does not. A
                                    // periodMonths of 0 is excluded above, so this modulo never
                                    // divides by zero.
                                    if (monthsElapsed % periodMonths == 0)
                                    {
                                        // The reminder is due only when adding those months lands
                                        // exactly on today. AddMonths clamps to a month's last
                                        // day, so a start on the 31st checked in a 30-day month
                                        // lands on the 30th.
                                        DateTime newPeriodDate = od.AddMonths(monthsElapsed);
                                        if (newPeriodDate.Date.ToShortDateString() == DateTime.Today.ToShortDateString())
                                        {
                                            row["start_date"] = newPeriodDate;
                                            dt.Rows.Add(row.ItemArray);
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
                return;
            }
            // A failed first query gives no table and nothing is shown. The window is still shown
            // only when its own GetIsNeedShow agrees.
            if (dt != null && dt.Rows.Count > 0)
            {
                // The window gets the combined table and reports through GetIsNeedShow whether it
                // should appear.
                var scheduleWindow = new TodaySchedulesWindow();
                scheduleWindow.m_SchedulesTable = dt;
                var isNeedShow = scheduleWindow.GetIsNeedShow();
                if (isNeedShow)
                {
                    // Owned by the window that contains this one, so the modal dialog stays above
                    // it.
                    scheduleWindow.Owner = MainWindow.GetWindow(this);
                    scheduleWindow.ShowDialog();
                }
            }
        }
        #endregion
        #endregion
    }
}
