/*
 * Shows a caller-supplied table of saved settings in a grid and returns the "settings" value of
 * the row the user picks. The Select button, a left double-click on a row and the Enter key in the
 * grid all lead to DataSelect, which stores the value in ResultData and closes the window with
 * DialogResult true. If the window is closed any other way, ResultData stays an empty string.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using MjLib;
using MjWpfControls;
using Garbenix.Modules;

namespace Garbenix {
 /// <summary>
 /// SettingsRestoreWindow.xaml에 대한 상호 작용 논리
 /// </summary>
 public partial class SettingsRestoreWindow : Window {
  DataTable m_dtTable;
  public string ResultData { get; private set; }

  public SettingsRestoreWindow(DataTable _tbl) {
   InitializeComponent();

   m_dtTable = _tbl;
   ResultData = string.Empty;
  }

  private void Window_Loaded(object sender, RoutedEventArgs e) {
   InitSpread();
   dataGrid1.ItemsSource = m_dtTable;
  }

  private void Window_ContentRendered(object sender, EventArgs e) {
   
  }

  private void InitSpread() {
  }

  private void btnSelect_Click(object sender, System.Windows.RoutedEventArgs e) {
   DataSelect();
  }

  private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e) {
   this.Close();
  }

  private void dataview_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
   // Only a left-button double-click selects, and it goes through the Select button so there is
   // one selection path.
   if(e.ChangedButton != System.Windows.Input.MouseButton.Left)
    return;

   ControlsUtil.PerformClick(btnSelect);
  }

  private void dataGrid1_PreviewKeyDown(object sender, KeyEventArgs e) {
   if(e.Key == Key.Return) {
    // Marking Enter as handled stops the grid from also processing the key, for example by moving
    // focus to the next row.
    e.Handled = true;
    ControlsUtil.PerformClick(btnSelect);
   }
  }

  private void DataSelect() {
   int rowHandle = dataview.FocusedRowHandle;
   // A negative focused row handle is treated as no selection, and the window stays open.
   if(rowHandle < 0) {
    MessageBox.Show(Properties.Resources.MSG_NOT_SELECT);
    return;
   }

   var rowView = dataGrid1.GetRow(rowHandle) as DataRowView;
   if(rowView == null) {
    MessageBox.Show(Properties.Resources.MSG_NOT_SELECT);
    return;
   }

   // Reads the "settings" column of the underlying DataRow as text; the table must have that
   // column.
   ResultData = rowView.Row["settings"].ToString();
   DialogResult = true;
  }
 }
}
