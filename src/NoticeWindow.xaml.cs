/*
 * Shows a notice page for one user id in an embedded web viewer, with a checkbox whose state is
 * kept in this window's user config under a key built from that id. Loading builds the key,
 * restores the checkbox and navigates to the page, and closing saves the checkbox back under the
 * same key.
 */
using Garbenix.BaseClasses;
using Garbenix.Modules;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System;
using static Garbenix.GMod;
using MjLib;
using System.Windows.Forms;
using Button = System.Windows.Controls.Button;

namespace Garbenix
{
	/// <summary>
	/// NoticeWindow.xaml 的互動邏輯
	/// </summary>
	public partial class NoticeWindow : Window
	{
		private IConfigManager m_cfgForm;
		private OptionWindowHelper m_helper;
		public string m_uid { get; set; }
		public string force_show { get; set; }

		readonly string uri = "https://notices.example/html/millennium/customernotice_cs.php?nuid=";
		private string sShowState = "";
		public NoticeWindow()
		{
			InitializeComponent();
			m_cfgForm = GetUserConfig(GetType().Name);
			m_helper = new OptionWindowHelper(m_cfgForm);
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (!WindowLoadedCommon(this))
			{
				Close();
				return;
			}
			Title = string.Format("{0} {1}", GetApplicationProductName(), this.Title); ;
			ControlsUtil.CenterWindowOnPrimaryScreen(this);
			// A user id of "42" gives the key "SKIP_42", so each id keeps its own setting.
			sShowState = string.Format("SKIP_{0}", m_uid);
			// Only hides the checkbox; its setting is still loaded here and saved on close.
			if (force_show.Equals("1")) {
				chkSkip.Visibility = Visibility.Collapsed;
			}
			m_helper.LoadSettingCheckBox(chkSkip, sShowState, false);

			// The address is the fixed prefix with the user id appended as the query value.
			this.WebViewerNotice.Navigate(uri + m_uid);
			
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			m_helper.SaveSettingCheckBox(chkSkip, sShowState);
			WindowClosingCommon(this);
		}

		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
