/*
 * Base control for screens hosted as DevExpress DocumentPanel tabs, turning the shared
 * DockLayoutManager's events into per-screen Closing and tab activation events. SetPanel attaches
 * the manager handlers, but it hooks closing and activation only if those events already have
 * subscribers, so screens must subscribe before calling it. The manager raises its events for
 * every tab, so each handler checks the item against m_panel, and closing this panel removes all
 * three hooks. After Loaded, ContentRendered is raised at ContextIdle priority once the main
 * loading dialog has been closed. Logging on load and close and a grid focus helper are shared by
 * all screens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid;
using MjLib;
using MjLib.DB;
using MjWpfControls;
using Garbenix.Properties;
using Garbenix.Modules;

namespace Garbenix
{
    [DesignTimeVisible(false)]
    public class MdiChildCommon : UserControl
    {
        public delegate void ClosingEventHandler(object sender, ItemCancelEventArgs e);
        public delegate void ContentRenderedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Forwarded only when the item being closed is this screen's panel; the manager hook
        /// exists only if a handler was subscribed before SetPanel.
        /// </summary>
        public event ClosingEventHandler Closing;
        public event ContentRenderedEventHandler ContentRendered;
        public event DockItemActivatedEventHandler MdiTabActivated;
        public event DockItemActivatedEventHandler MdiTabDeActivated;

        public System.Windows.Window Owner { get; set; }
        public string Title { get; set; }

        private DocumentPanel m_panel = null;
        private IInputElement m_firstTabStopControl = null;

        public MdiChildCommon()          {
            // Makes the control its own focus scope, so FocusManager.GetFocusedElement(this) in
            // BugFixGridFocus reports the focused element within this screen.
            SetValue(FocusManager.IsFocusScopeProperty, true);
        }
        
        /// <summary>
        /// Call once per screen; each call adds the manager handlers and the Loaded handler again.
        /// </summary>
        public void SetPanel(DocumentPanel _panel, System.Windows.Window _owner)
        {
            m_panel = _panel;
            Owner = _owner;

            if (Closing != null && m_panel != null)
            {
                m_panel.GetDockLayoutManager().DockItemClosing += MdiChildCommon_DockItemClosing;
            }

            if ((MdiTabActivated != null || MdiTabDeActivated != null) && m_panel != null)
            {
                m_panel.GetDockLayoutManager().DockItemActivated += MdiChildCommon_DockItemActivated;
            }

            if (m_panel != null)
            {
                // Attached whenever a panel exists, so the hooks can be removed when this panel
                // closes even if no screen events were subscribed.
                m_panel.GetDockLayoutManager().DockItemClosed += MdiChildCommon_DockItemClosed;
            }

            this.Loaded += MdiChildCommon_Loaded;
        }

        private void MdiChildCommon_Loaded(object sender, RoutedEventArgs e)
        {
            this.RemoveRoutedEventHandlers(LoadedEvent);
            if (ContentRendered != null)
            {
                // ContextIdle runs below Render priority, so the handlers run after the pending
                // layout and drawing of the screen are done.
                this.Dispatcher.BeginInvoke(new Action(() => StartContentRendered()), DispatcherPriority.ContextIdle, null);
            }
        }

        private void StartContentRendered()
        {
            if (MainWindow.LoadingDialog != null) MainWindow.LoadingDialog.Close();
            ContentRendered(this, new EventArgs());
        }

        void MdiChildCommon_DockItemClosing(object sender, ItemCancelEventArgs e)
        {
            if (m_panel == e.Item && Closing != null)
            {
                // The manager's own args are passed on, so a handler that cancels them also
                // cancels the manager's close.
                Closing(sender, e);
            }
        }

        void MdiChildCommon_DockItemClosed(object sender, DockItemClosedEventArgs e)
        {
            // Closing other tabs leaves the hooks in place; removing a handler that was never
            // attached has no effect.
            if (m_panel != e.Item) return;
            DockLayoutManager manager = sender as DockLayoutManager;
            if (manager == null) return;
            manager.DockItemClosing -= MdiChildCommon_DockItemClosing;
            manager.DockItemActivated -= MdiChildCommon_DockItemActivated;
            manager.DockItemClosed -= MdiChildCommon_DockItemClosed;
        }

        void MdiChildCommon_DockItemActivated(object sender, DockItemActivatedEventArgs e)
        {
            // The Activated check comes first; DeActivated fires only when this panel is the item
            // losing activation.
            if (m_panel == e.Item && MdiTabActivated != null)
            {
                MdiTabActivated(sender, e);
            }
            else if (e.OldItem != null && m_panel == e.OldItem && MdiTabDeActivated != null)
            {
                MdiTabDeActivated(sender, e);
            }
        }

        public void Close()
        {
            // Returns without doing anything if there is no panel or the manager has no
            // DockController.
            if (m_panel == null || m_panel.GetDockLayoutManager().DockController == null) return;
            m_panel.GetDockLayoutManager().DockController.Close(m_panel);
        }


        #region [공통화면코드]

        //////////////////////////////////////////////////////////////////////////
        //
        // 공통화면 코드 -Start-
        //
        //////////////////////////////////////////////////////////////////////////

        public bool LoadedCommon(IConfigManager _cfgFile = null)
        {
            // Writes a log entry with the screen's type name and title, then a user log entry; the
            // method always returns true.
            GVar.Db.MsgLogWrite("#[LOAD] "+this.GetType().Name+"(" + Title + ")");
            GMod.WriteUserLog(Title);
            if (GVar.ConfigDB.AddonTalraVio)
            {
                // When AddonTalraVio (addon_툴스마트) is on, any control named "btnExcel" in this
                // screen is hidden; screens without one are unaffected.
                object excelBtnFind = this.FindName("btnExcel");
                if (excelBtnFind != null && excelBtnFind is Button)
                {
                    Button btnExcel = excelBtnFind as Button;
                    btnExcel.Visibility = Visibility.Collapsed;
                }
            }
           
            return true;
        }
        public void ClosingCommon(IConfigManager _cfgFile = null)
        {
            // Only logs the close; nothing else is released here.
            GVar.Db.MsgLogWrite("#[CLOSE] " + this.GetType().Name + "(" + Title + ")");
        }

        //////////////////////////////////////////////////////////////////////////
        //
        // 공통화면 코드 -Last-
        //
        //////////////////////////////////////////////////////////////////////////

        #endregion


        public void BugFixGridFocus(MjDataGrid _datagrid, IInputElement _firstTabStopControl)
        {
            // Moves focus into the grid and opens an editor, but only when focus sits on the first
            // tab stop and the grid has visible rows.
            IInputElement focusedControl = System.Windows.Input.FocusManager.GetFocusedElement(this);
            if (focusedControl == null) return;
            if (m_firstTabStopControl == null)
            {
                // Set on the first call only, so the _firstTabStopControl passed in later calls is
                // ignored.
                m_firstTabStopControl = _firstTabStopControl;
            }
            if (focusedControl == m_firstTabStopControl && _datagrid.VisibleRowCount > 0)
            {
                _datagrid.Focus();
                TableView view = _datagrid.View as TableView;
                if (view.ActiveEditor == null) view.ShowEditor();
            }
        }
    }
}
