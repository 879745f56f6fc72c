/*
 * Lets the user flag entries of the main menu tree as hidden or in use on a separate copy of that
 * tree, and saves the hidden entries as one config value. On load the main TreeView is deep-copied
 * into trvMenu and every copied node is made visible. The hide and use buttons (also F4 and F5)
 * then flag nodes by tagging their header Label, spreading the flag to children and, by different
 * rules, to parents. Any flag change after loading sets trvMenu.Tag to "Y", which IsChanged reads
 * for the save and close prompts. Saving writes the Name of each flagged node as a comma-separated
 * list and clears that mark.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using MjLib;
using MjLib.DB;
using MjWpfControls;
using MjWpfForms;
using Garbenix.BaseClasses;
using Garbenix.Modules;

namespace Garbenix {
	public partial class MainTreeViewOptionWindow : Window {
		OptionWindowHelper m_helper;

		IConfigManager m_cfgForm;

		TreeView m_mainTreeView;

		/// <summary>
		/// Stays false while controls are being built so that SetTreeViewItemHidden does not count
		/// setup work as a user change.
		/// </summary>
		bool m_isFinishedLoading = false;

		#region 생성자

		public MainTreeViewOptionWindow(IConfigManager _cfgForm, TreeView _trView) {
			InitializeComponent();

			m_helper = new OptionWindowHelper(_cfgForm);

			m_cfgForm = _cfgForm;
			m_mainTreeView = _trView;
		}
		#endregion

		#region 이벤트 핸들러
		void Window_Loaded(object sender, RoutedEventArgs e) {
			// If the shared load routine rejects the window, it closes before any tree is copied.
			if(!GMod.WindowLoadedCommon(this, m_cfgForm)) {
				Close();
				return;
			}
			
			InitControls();
			m_isFinishedLoading = true;
		}

		void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// The prompt appears only for a close that did not come from a successful save and
			// only when changes are pending; answering No cancels the close.
			if(DialogResult != true && IsChanged()) {
				if(MsgBox.ShowYesNo(this, Properties.Resources.MSG_NOT_SAVED_CLOSE) == MessageBoxResult.No) {
					e.Cancel = true;
					return;
				}
			}

			GMod.WindowClosingCommon(this, m_cfgForm);
		}

		void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
			switch(e.Key) {
				// Each shortcut acts only with no modifier keys held, and marks the key handled so
				// the focused control does not also process it.
				case Key.F2:
					if(e.KeyboardDevice.Modifiers == ModifierKeys.None) {
						ControlsUtil.PerformClick(btnSave);
						e.Handled = true;
					}
					break;
				
				case Key.F4:
					if(e.KeyboardDevice.Modifiers == ModifierKeys.None) {
						ControlsUtil.PerformClick(btnHideMenu);
						e.Handled = true;
					}
					break;
				
				case Key.F5:
					if(e.KeyboardDevice.Modifiers == ModifierKeys.None) {
						ControlsUtil.PerformClick(btnUseMenu);
						e.Handled = true;
					}
					break;
			}
		}

		void btnSave_Click(object sender, RoutedEventArgs e)
		{
			// When nothing has changed, an information message is shown and nothing is written.
			if(!IsChanged()) {
				MsgBox.ShowInformation(Properties.Resources.Str00813);
				return;
			}
			
			// If saving fails, the window stays open with its changes still pending.
			if(!SaveSettings()) {
				return;
			}

			FloatMsg.Show(Properties.Resources.MSG_SAVE_SUCC, this.Owner, false, 1000);

			// Setting DialogResult to true closes the window, and Window_Closing then skips the
			// unsaved-changes prompt.
			DialogResult = true;
		}
		#endregion

		#region 메서드
		bool InitControls() {
			LoadTreeView();
			LoadSettings();

			return true;
		}
		
		void LoadTreeView() {
			CopyTreeView(m_mainTreeView, this.trvMenu);
			ShowAllHiddenTreeViewItem(this.trvMenu.Items);
		}
		
		/// <summary>
		/// Copies each top-level item together with its whole subtree, so flagging nodes in the
		/// dialog never touches the main tree; if a clone comes back null, a warning is shown and
		/// copying stops there.
		/// </summary>
		void CopyTreeView(TreeView _tv1, TreeView _tv2) {
			TreeViewItem tvtemClone;

			foreach (TreeViewItem tvtem in _tv1.Items) {
				tvtemClone = CreateTreeViewItemWithChildren(tvtem);
				if(tvtemClone == null) {
					MsgBox.ShowExclamation(Properties.Resources.Str06660);
					return;
				}

				_tv2.Items.Add(tvtemClone);
			}
		}

		TreeViewItem CreateTreeViewItemWithChildren(TreeViewItem _tvtem) {
			// A XAML round trip creates a new, separate TreeViewItem that keeps the header
			// content, Name, Visibility and all child items of the source.
			String strTemp = XamlWriter.Save(_tvtem);
			StringReader stringReader = new StringReader(strTemp);
			System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(stringReader);
			return (TreeViewItem)XamlReader.Load(xmlReader);
		}

		void ShowAllHiddenTreeViewItem(ItemCollection _items) {
			foreach(TreeViewItem item in _items) {
				// Copied items keep the Visibility they had in the main tree, so they are all
				// shown here to let hidden entries be flagged back into use.
				if(item.Visibility != Visibility.Visible){
					item.Visibility = Visibility.Visible;
				}
				if(item.HasItems)
					ShowAllHiddenTreeViewItem(item.Items);
			}
		}

		void SetTreeViewItemHidden(TreeViewItem _item, bool _isHidden) {
			Label header = GetLabelInTreeViewItem(_item);
			// Only items whose header is a StackPanel containing a Label can be flagged; any other
			// item is left as it is.
			if(header == null)
				return;

			bool isHidden = IsRemovedItem(header);
			// Returning when the state is already the requested one keeps a repeated click from
			// marking the tree as changed.
			if(_isHidden == isHidden)
				return;

			if(_isHidden) {
				header.Foreground = Brushes.Red;
				header.Tag = "D"; // Deleted
			}
			else {
				// ClearValue, rather than setting a colour, gives the label back its inherited or
				// styled foreground.
				header.ClearValue(Control.ForegroundProperty);
				header.Tag = null;
			}

			if(m_isFinishedLoading)
				trvMenu.Tag = "Y";
		}

		Label GetLabelInTreeViewItem(TreeViewItem _item) {
			var stackpanel = _item.Header as StackPanel;
			if(stackpanel == null) return null;

			// Uses the first Label in the header panel, which is also the label that holds the "D"
			// tag read by IsRemovedItem.
			return stackpanel.Children.OfType<Label>().FirstOrDefault();
		}

		void btnHideMenu_Click(object sender, RoutedEventArgs e) {
			TreeViewItem item = trvMenu.SelectedItem as TreeViewItem;
			if(item == null) {
				MsgBox.ShowInformation(Properties.Resources.Str06656, Properties.Resources.Str06658);
				return;
			}
			
			SetTreeViewItemHidden(item, true);

			if(item.HasItems)
				SetAllTreeViewItemsHidden(item.Items, true);

			// 부모 노드가 모두 숨기기 상태이면 부모 노드도 숨기기한다.
			TreeViewItem curItem = item;
			TreeViewItem parentItem;
			while(curItem.Parent is TreeViewItem) {
				parentItem = (TreeViewItem)curItem.Parent;
				
				// 부모 노드의 자식 중 삭제되지 않은 자식이 하나라도 있으면 부모 노드는 삭제하지
				// 않는다.
				bool hasUndeletedItem = false;
				foreach(var child in parentItem.Items) {
					var childTvi = child as TreeViewItem;
					// The item just hidden is skipped; only its siblings decide whether the parent
					// is flagged.
					if(childTvi != null && childTvi != curItem) {
						if(!IsRemovedItem(childTvi)) {
							hasUndeletedItem = true;
							break;
						}
					}
				}
				
				// The walk stops at the first ancestor that still has an unflagged child, so
				// higher levels stay in use.
				if(!hasUndeletedItem) 
					SetTreeViewItemHidden(parentItem, true);
				else
					break;
				
				curItem = parentItem;
			}
		}

		void btnUseMenu_Click(object sender, RoutedEventArgs e) {
			TreeViewItem item = trvMenu.SelectedItem as TreeViewItem;
			if(item == null) {
				MsgBox.ShowInformation(Properties.Resources.Str06659, Properties.Resources.Str06662);
				return;
			}

			SetTreeViewItemHidden(item, false);

			if(item.HasItems)
				SetAllTreeViewItemsHidden(item.Items, false);

			// 상위 노드도 모두 사용 상태로 변경한다.
			TreeViewItem parentItem = item;
			while(parentItem.Parent is TreeViewItem) {
				parentItem = (TreeViewItem)parentItem.Parent;
				SetTreeViewItemHidden(parentItem, false);
			}
		}

		void btnHideAllMenu_Click(object sender, RoutedEventArgs e) {
			// Both whole-tree actions ask for confirmation first, because they flag or restore
			// every node at once.
			if(MsgBox.ShowYesNo(Properties.Resources.Str06661, Properties.Resources.Str00264) == MessageBoxResult.No)
				return;

			SetAllTreeViewItemsHidden(trvMenu.Items, true);
		}

		void btnUseAllMenu_Click(object sender, RoutedEventArgs e) {
			if(MsgBox.ShowYesNo(Properties.Resources.Str06657, Properties.Resources.Str00265) == MessageBoxResult.No)
				return;

			SetAllTreeViewItemsHidden(trvMenu.Items, false);
		}

		void SetAllTreeViewItemsHidden(ItemCollection _parentItems, bool _isHidden) {
			foreach(TreeViewItem item in _parentItems) {
				SetTreeViewItemHidden(item, _isHidden);

				if(item.HasItems)
					SetAllTreeViewItemsHidden(item.Items, _isHidden);
			}
		}

		void GetTreeViewHiddenSettings(ItemCollection _parentItems, System.Text.StringBuilder _sb) {
			foreach(TreeViewItem item in _parentItems) {
				// 상위 아이템이 숨겨지는 경우 무시한다.
				if(item.Visibility != Visibility.Visible) {
					continue;
				}

				if(IsRemovedItem(item)) {
					// A comma goes before every name except the first; for example, flagged nodes
					// named a then b give "a,b". A flagged node with no Name adds an empty entry.
					if(_sb.Length > 0) _sb.Append(",");
					_sb.Append(item.Name);
				}

				if(item.HasItems)
					GetTreeViewHiddenSettings(item.Items, _sb);
			}
		}
		
		bool IsRemovedItem(TreeViewItem _item) {
			Label header = GetLabelInTreeViewItem(_item);
			// An item counts as flagged only when its header Label exists and has the Tag "D" set
			// by SetTreeViewItemHidden.
			return header != null && header.Tag != null && header.Tag.ToString() == "D";
		}

		bool IsRemovedItem(Label _lbl) {
			return _lbl != null && _lbl.Tag != null && _lbl.Tag.ToString() == "D";
		}

		void LoadSettings() {			
		}

		bool IsChanged() {
			// trvMenu.Tag 값이 Y일 때 변경된 것 
			if(trvMenu.Tag != null && trvMenu.Tag.ToString() == "Y")
				return true;
			
			return false;
		}

		/// <summary>
		/// 데이터가 유효하면 true 반환, 유효하지 않으면 false 반환.
		/// </summary>
		bool IsValid() {
			return true;
		}

		bool SaveSettings() {
			if(!IsValid()) 
				return false;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			GetTreeViewHiddenSettings(trvMenu.Items, sb);
			string hiddenItems = sb.ToString();

			// When no node is flagged, an empty string is stored.
			m_cfgForm.SetValue("TreeViewMenu_HiddenItems_P", hiddenItems);

			// Clearing the marker makes IsChanged false, so Window_Closing does not prompt after a
			// save.
			trvMenu.Tag = null;
			return true;
		}
		#endregion
	}
}
