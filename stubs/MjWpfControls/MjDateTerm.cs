// Stand-in for MjWpfControls.MjDateTerm (MjWpfControls library): a date range (from ~ to) made of two
// WPF DatePickers. Text1/Text2 give the dates as yyyy-MM-dd for SQL.
using System;
using System.Windows;
using System.Windows.Controls;

namespace MjWpfControls
{
    public class MjDateTerm : UserControl
    {
        private readonly DatePicker m_date1;
        private readonly DatePicker m_date2;

        public MjDateTerm()
        {
            m_date1 = new DatePicker() { SelectedDate = DateTime.Today, Width = 110 };
            m_date2 = new DatePicker() { SelectedDate = DateTime.Today, Width = 110 };
            StackPanel panel = new StackPanel() { Orientation = Orientation.Horizontal };
            panel.Children.Add(m_date1);
            panel.Children.Add(new TextBlock() { Text = " ~ ", VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(m_date2);
            Content = panel;
        }

        public DateTime SelectedDate1
        {
            get { return m_date1.SelectedDate ?? DateTime.Today; }
            set { m_date1.SelectedDate = value; }
        }

        public DateTime SelectedDate2
        {
            get { return m_date2.SelectedDate ?? DateTime.Today; }
            set { m_date2.SelectedDate = value; }
        }

        /// <summary>시작일 (yyyy-MM-dd)</summary>
        public string Text1
        {
            get { return SelectedDate1.ToString("yyyy-MM-dd"); }
        }

        /// <summary>종료일 (yyyy-MM-dd)</summary>
        public string Text2
        {
            get { return SelectedDate2.ToString("yyyy-MM-dd"); }
        }

        public void ToDay()
        {
            SelectedDate1 = DateTime.Today;
            SelectedDate2 = DateTime.Today;
        }

        public void ThisMonth()
        {
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            SelectedDate1 = first;
            SelectedDate2 = first.AddMonths(1).AddDays(-1);
        }
    }
}
