using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Windows;
using System.IO;
using System.Data;
using Garbenix.Properties;
using System.Xml.Linq;
using System.Xml.XPath;
using MjLib;
using MjLib.DB;

namespace Garbenix.Modules
{
  /// <summary>
  /// 사용자 환경 설정 자동 저장
  /// </summary>
  public class SettingsBackupManager
  {
    bool m_bPropertyChanged;
    bool m_bStartingObserve;
        
    public SettingsBackupManager(Database _db)
    {
      m_bPropertyChanged = false;
      m_bStartingObserve = false;
    }

    /// <summary>
    /// 저장할 준비가 되었는지 속성 변경 감지 시작
    /// </summary>
    public void StartObserver()
    {
      // 초기화
      m_bPropertyChanged = false;
      // The changed flag is cleared first, so only changes made after this call count toward the
      // next backup.
      if (IsSkipConditions()) return;
      // Guards against subscribing the handler twice, which would otherwise need two
      // unsubscriptions.
      if (m_bStartingObserve) return;

      // 옵저버 실행
      Settings.Default.SettingChanging += new SettingChangingEventHandler(Default_SettingChanging);
      m_bStartingObserve = true;
    }

    /// <summary>
    /// 속성 변경 감지 종료
    /// </summary>
    public void StopObserver()
    {
      if (!m_bStartingObserve) return;   // 실행중이 아님
      // A new delegate for the same instance method removes the one added in StartObserver.
      Settings.Default.SettingChanging -= new SettingChangingEventHandler(Default_SettingChanging);
      m_bStartingObserve = false;
    }

    #region "데이터 베이스 백업/복원"

    /// <summary>
    /// 백업 (경도 데드락 에러가 발생하여 update 전 체크 금지)
    /// </summary>
    public void Backup()
    {
      string sSql;
      StringBuilder sb = new StringBuilder();
    
      // 속성이 변경되지 않았으면
      if (!m_bPropertyChanged)
      {
        // With no setting changes, a backup is written only when this user has none at all.
        if (BackupCount() > 0) return;   // 데이터가 이미 존재할 경우
      }

      if (IsSkipConditions()) return;
      string settings = ReadAllSettings();
      if (settings == string.Empty) return;

      // 기본키
      string app_code = GVar.APP_CODE.ToString("D3");
      int user_code = GVar.LoginUser.UserCode;
      // The key combines MAC and today's date, so each machine keeps at most one row per user per
      // day.
      string wifi_mac = GVar.MyPC.MacAddress + "-" + DateTime.Today.ToString("yyMMdd");   // wifi맥 + 날짜

      bool bExists = GVar.Db.IsExistRow("androidsettings", string.Format("app_code='{0}' AND user_code={1} AND wifi_mac='{2}'", app_code, user_code, wifi_mac));

      // At most three dated rows are kept per user and MAC; with three or more, the one with the
      // earliest date suffix is removed before inserting.
      if (!bExists)
      {
        //사용자별 설정 데이터(USER_SETTINGS) 최대 갯수 3개
        // MAC 주소가 3개 이상이면 MIN() 값 삭제
        sSql = "SELECT MIN(wifi_mac) FROM androidsettings"
          + string.Format(" WHERE app_code='{0}' AND user_code={1} AND wifi_mac LIKE '{2}%'", app_code,user_code, GVar.MyPC.MacAddress)
          + " GROUP BY app_code, user_code HAVING COUNT(*) >= 3";
        // 최소값 데이터 1개 삭제
        var oMinMACObj = GVar.Db.ExecuteScalarObject(sSql);
        if (oMinMACObj != null && oMinMACObj != DBNull.Value)
        {
          sSql = "DELETE FROM androidsettings"
            + string.Format(" WHERE app_code='{0}' AND user_code={1} AND wifi_mac = '{2}'", app_code,user_code, oMinMACObj.ToString());
          GVar.Db.ExecuteNonQuery(sSql);
        }

        // 데이터 추가
        sSql = "INSERT INTO androidsettings (app_code, user_code, wifi_mac, devicename, settings, data_created) VALUES (";
        GVar.Db.InsertAppendA(sb, app_code);
        GVar.Db.InsertAppendN(sb, user_code);
        GVar.Db.InsertAppendA(sb, wifi_mac);
        GVar.Db.InsertAppendA(sb, GVar.MyPC.MyComputerName);
        GVar.Db.InsertAppendA(sb, settings);
        GVar.Db.InsertAppendN(sb, "NOW()");
        // Closes the VALUES list built by the append helpers.
        sb.Append(")");    // 마지막 괄호 제거
        sSql += sb.ToString();
        if (GVar.Db.ExecuteNonQuery(sSql) <= 0) return;
      }
      else
      {
        // 데이터 업데이트
        sSql = "UPDATE androidsettings SET ";
        GVar.Db.UpdateAppendA(sb, "devicename", GVar.MyPC.MyComputerName);
        GVar.Db.UpdateAppendA(sb, "settings", settings);
        // The same three-part key as the existence check, so only today's row for this machine
        // changes.
        sb.AppendFormat(" WHERE app_code='{0}' AND user_code={1} AND wifi_mac='{2}'", app_code,user_code,wifi_mac);
        sSql += sb.ToString();
        if (GVar.Db.ExecuteNonQuery(sSql) <= 0) return;
      }
    }

    /// <summary>
    /// 복구
    /// </summary>
    public bool Restore(bool _bSilent)
    {
        bool result = false;
        if (IsSkipConditions()) return result;

      string app_code = GVar.APP_CODE.ToString("D3");
      int user_code = GVar.LoginUser.UserCode;
      string sSql = "SELECT wifi_mac, devicename, settings, data_updated, LENGTH(settings) AS fsize FROM androidsettings"
          + string.Format(" WHERE app_code = '{0}' AND user_code = {1}", app_code, user_code)
          + " ORDER BY data_updated DESC";

      DataTable oDt = GVar.Db.GetDataTable(sSql);
      // A silent restore returns false when no backup row exists; otherwise the dialog lists them.
      if (_bSilent && (oDt == null || oDt.Rows.Count == 0)) return result;

      SettingsRestoreWindow win = new SettingsRestoreWindow(oDt);
      // With no active window, the owner is null and the dialog opens without an owner.
      win.Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
      bool? bResult = win.ShowDialog();
      if (bResult != true) return false;
      var sConfigValueToBase64 = win.ResultData;
      if (sConfigValueToBase64 == string.Empty) return result;
      string configValue = CompressUtil.UnZipFromBase64String(sConfigValueToBase64);
      if (configValue == string.Empty) return result;

      MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(configValue));
      Settings settings = Settings.Default;
      try
      {
        // 2. 설정 초기화
        Configuration configurationFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);

        // The backed-up XML is searched for the element named after this settings group; Single()
        // throws when it appears zero times or more than once, and that lands in the catch below.
        var userSettingsName = Settings.Default.Context["GroupName"].ToString();
        XDocument configDocument = XDocument.Load(stream);

          IEnumerable<XElement> settingElements = configDocument.XPathSelectElements("//" + userSettingsName);

        //userSettings
        configurationFile.GetSectionGroup("userSettings").
            Sections[userSettingsName].SectionInformation.SetRawXml(settingElements.Single().ToString());

        // 3. 저장
        configurationFile.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("userSettings");

        settings.Reload();
          result = true;
          MsgBox.ShowInformation(Properties.Resources.Str04613 + "\n" + Properties.Resources.Str06771, "");
      }
      catch (Exception)
      {
        // Reloading after a failure throws away any partly applied values and returns to what is
        // on disk.
        settings.Reload();
      }
      return result;
    }

    public int BackupCount()
    {
      int nRet = 0;
      // 설정 저장을 사용하지 않음
      if (IsSkipConditions()) return nRet;

      //Backup이 하나는 살아 있어야 한다. (MAC, user_code)
      string app_code = GVar.APP_CODE.ToString("D3");
      int user_code = GVar.LoginUser.UserCode;
      string strWhere = string.Format("app_code = '{0}' AND user_code = {1}", app_code, user_code);
      // Counts every row for this user on any machine or date.
      nRet = GVar.Db.GetRowCount("androidsettings", strWhere, false);
      
      return nRet;
    }

    /// <summary>
    /// 사용자별 전체 설정 읽기 (Base64 압축)
    /// </summary>
    private string ReadAllSettings()
    {
      Configuration configurationFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
      // Stores the whole per-user config file, compressed and Base64-encoded; an empty file means
      // nothing is backed up.
      var configValue = File.ReadAllText(configurationFile.FilePath);

      if (configValue == string.Empty) return string.Empty;
      return CompressUtil.ZipToBase64String(configValue);
    }

    #endregion


    #region "속성 변경시 이벤트"

    /// <summary>
    /// 사용자 개별 정보 속성 변경시 이벤트
    /// </summary>
    void Default_SettingChanging(object sender, SettingChangingEventArgs e)
    {
      string currentValue;
      try
      {
        // Reading the current value can throw, so it is treated as empty; any new value that is
        // not empty then counts as a change.
        currentValue = Settings.Default[e.SettingName].ToString();
      }
      catch
      {
        // 설정역에서 값 가져올 때 예외가 발생해도 동작하게 처리
        currentValue = string.Empty;
      }

      // 값이 변경되었는지 확인        
      if (e.NewValue.ToString() == currentValue) return;

      // 아래 항목은 백업 생성 제외
      string[] skipProperties = new string[]
        {
          "LastRunDate",      // 가장 마지막 런데이트
          "UpgradeRequired",  // 업그레이드 여부
          "AppIntroSkip",     // 앱 소개 프레젠테이션 스킵
          "QuickMenuSkip"     // 처음 시작 퀵메뉴 스킵
        };
      if (skipProperties.Contains(e.SettingName)) return;

      // 백업 하지 않음
      if (e.SettingName.StartsWith("ImportExcelPath_")) return;  // 일반적_엑셀폼_대량자료입력
      // Login1 and Login2 prefixes are never backed up.
      if (e.SettingName.StartsWith("Login1")) return;     // 로그인 프로팔 백업은 하지 않습니다.
      if (e.SettingName.StartsWith("Login2")) return;     // 로그인 프로팔 백업은 하지 않습니다.                   

      // 속성 변경 알림.
      // 백업 실행은 프로그램 종료 시점에..
      m_bPropertyChanged = true;
    }

    #endregion


    #region "유틸"

    /// <summary>
    /// 개별 설정 저장 필요 여부 반환
    /// </summary>
    private bool IsSkipConditions()
    {
      // 개발 서버는 저장 하지 않는다.
      if (GVar.Db.DbUser == "mj") return true;

      return false;
    }


    #endregion
  }
}
