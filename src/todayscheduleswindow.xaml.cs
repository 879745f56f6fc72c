/*
 * Shows the schedules from m_SchedulesTable that fall on today, both as label blocks in
 * bodyStackPanel and as rows of a printable grid. GetIsNeedShow needs m_SchedulesTable to be set
 * first. It compares each row's start_date with today according to its cycle value and copies the
 * rows that match into m_PrintTable, which becomes the grid's source. A false result means nothing
 * is due today. Window_Loaded applies the saved grid configuration and today's heading, and F7 or
 * the print button prints the grid in landscape.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using MjLib;
using MjWpfControls;
using Garbenix.Modules;

namespace Garbenix {
 /// <summary>
 /// TodaySchedulesWindow.xaml에 대한 상호 작용 논리
 /// </summary>
 [DesignTimeVisible(false)]
 public partial class TodaySchedulesWindow : Window {
  IConfigManager m_cfgForm;
  IConfigManager m_cfgGrid;

  DataRow[] m_dtRow; //출력대상 데이터 Row
  public DataTable m_SchedulesTable { get; set; } 
  DataTable m_PrintTable = null;

  public TodaySchedulesWindow() {
   InitializeComponent();
  }

  private void Window_Loaded(object sender, RoutedEventArgs e) {
   // Init FormUI
   m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
   m_cfgGrid = GMod.GetUserGridConfig(m_cfgForm.GetID());
   dataGrid1.SetMjStyle(m_cfgGrid, this, MjDataGrid.MjDataGridStyle.ImlsMode | MjDataGrid.MjDataGridStyle.FilterOn, MjDataGrid.CustomSummaryType.TextSummary);
   
   LabelSubject.Content = DateTime.Today.ToString("yyyy-MM-dd") + Properties.Resources.Str04796;
  }

  /// <summary>
  /// 현재 Row에서 일정 출력 필요시 True 반환
  /// START_DATE와 CYCLE 비교하여 True, False 여부 결정 
  /// </summary>
  public bool GetIsNeedShow() {
   bool isNeedShow = false;
   // An empty table returns false without building any labels or binding the grid.
   if(m_SchedulesTable.Rows.Count <= 0)
    return isNeedShow;

   m_dtRow = new DataRow[m_SchedulesTable.Rows.Count];
   int showIdx = 0;
   // Clone copies only the column layout, so the print table starts empty and has the same columns
   // as the source.
   m_PrintTable = m_SchedulesTable.Clone();

   for(int i = 0; i < m_SchedulesTable.Rows.Count; i++) {
    bool isToday = true;
    DateTime startDate = (DateTime)m_SchedulesTable.Rows[i]["start_date"];
    // The cycle value is parsed from its text form, so a value that is not an integer string makes
    // int.Parse throw. Cycle 0 and any unknown value leave isToday true, so those rows are shown
    // every day.
    switch(int.Parse(m_SchedulesTable.Rows[i]["cycle"].ToString())) {
     case 0: // 일정없음
      break;
     case 1: // 매주 반복
      // For a weekly cycle only the weekday matters; for example, a start date on a Wednesday
      // matches every Wednesday.
      if(startDate.DayOfWeek != DateTime.Today.DayOfWeek)
       isToday = false;
      break;
     case 2: // 매월 반복
      // For a monthly cycle only the day of the month matters, so a start day of 31 matches only
      // in months that have a 31st.
      if(startDate.Day != DateTime.Today.Day)
       isToday = false;
      break;
     case 3: //매년 반복
      // For a yearly cycle both month and day must match today; the year of start_date is ignored.
      if(startDate.Month == DateTime.Today.Month && startDate.Day == DateTime.Today.Day)
       isToday = true;
      else
       isToday = false;
      break;
     default:
      break;
    }

    if(isToday) {
     Label labelSubject = new Label();
     Label labelNode = new Label();
     Label labelTime = new Label();
     SolidColorBrush color = new SolidColorBrush(Color.FromRgb(112, 112, 112));
     Separator sp = new Separator();
     sp.Background = color;
     // The null-conditional only guards a null value; a DBNull column value becomes an empty
     // string here.
     labelSubject.Content = " - " + Properties.Resources.Str01006 + "   " + m_SchedulesTable.Rows[i]["subject"]?.ToString(); // 일정 제목
     labelSubject.Margin = new Thickness(0, 2, 0, 0);
     labelSubject.FontFamily = new FontFamily("Segoe UI");
     labelNode.Content = " - " + Properties.Resources.Str01007 + "   " + m_SchedulesTable.Rows[i]["note"]?.ToString(); // 일정 내용
     labelNode.Margin = new Thickness(0, 2, 0, 0);
     labelNode.FontFamily = new FontFamily("Segoe UI");
     labelTime.Content = " - " + Properties.Resources.Str01001 + "   " + m_SchedulesTable.Rows[i]["start_time"]?.ToString(); // 일정 시간
     labelTime.Margin = new Thickness(0, 2, 0, 0);
     labelTime.FontFamily = new FontFamily("Segoe UI");
     bodyStackPanel.Children.Add(labelSubject);
     bodyStackPanel.Children.Add(labelNode);
     bodyStackPanel.Children.Add(labelTime);
     // The separator after each label group divides one schedule from the next.
     bodyStackPanel.Children.Add(sp);

     DataRow newRow = m_PrintTable.NewRow();
     for(int j = 0; j < m_SchedulesTable.Columns.Count; j++) {
      newRow[j] = m_SchedulesTable.Rows[i][j];
     }
     // showIdx always equals the current row count, so matching rows are appended in their source
     // order.
     m_PrintTable.Rows.InsertAt(newRow, showIdx++);
    }
   }

   dataGrid1.ItemsSource = m_PrintTable;

   // The result depends on rows copied to the print table, not on the labels, so it is true
   // exactly when at least one schedule matched today.
   if(m_PrintTable.Rows.Count > 0)
    isNeedShow = true;
   return isNeedShow;
  }

  private void Window_Closing(object sender, CancelEventArgs e) {
  }

  private void btnClose_Click( object sender, System.Windows.RoutedEventArgs e ) {
  }

  private void btnPrint_Click(object sender, System.Windows.RoutedEventArgs e) {
   MjDataGridPrintContent printContent = new MjDataGridPrintContent();
   // The title is today's date followed by the resource text formatted with today's weekday name
   // in the current culture.
   printContent.Header.Title = DateTime.Now.ToString("yyyy-MM-dd") + 
    string.Format(Properties.Resources.Str04816, DateTime.Now.ToString("dddd"));
   printContent.Header.LeftText = GVar.LoginUser.OfficeName;
   printContent.IsLandscape = true;
   ((TableView)dataGrid1.View).BestFitColumns();
   dataGrid1.PrintDialog(printContent, false, null, true);
  }

  private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
   switch(e.Key) {
    case Key.F7:
     if(e.KeyboardDevice.Modifiers == ModifierKeys.None) {
      ControlsUtil.PerformClick(btnPrint);
      e.Handled = true;
     }
     break;
   }
  }

  private void dataGrid1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
   if(e.Column.FieldName != "charge_code") return;
   var row = e.Row as DataRowView;
   // Only the charge_code column is rewritten. The text depends on two tests: both ocode and
   // charge_code are "0"; ocode is not "0" while charge_code is "0"; or charge_code is not "0",
   // whatever ocode is.
   if(row["ocode"].ToString() == "0" && row["charge_code"].ToString() == "0")
    e.DisplayText = Properties.Resources.Str04728;
   else if(row["ocode"].ToString() != "0" && row["charge_code"].ToString() == "0")
    e.DisplayText = Properties.Resources.Str04729;
   else
    e.DisplayText = Properties.Resources.Str04756;
  }
 }
}
