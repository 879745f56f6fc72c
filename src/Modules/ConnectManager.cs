using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Windows;

using MjLib;
using MjLib.DB;
using Garbenix.Properties;
using Garbenix.DbObject;
using Garbenix.Modules;


namespace Garbenix.Modules
{
  /// <summary>
  /// 접속(연결) 관리
  /// </summary>
  class ConnectManager
  {
    LicenseInfo m_license;   // 회사 라이센스 정보
    Database m_db;           // 현재 사용중 DB
    bool m_mjConnectExclude;   // Connection List 유저 수 제한 제외

    /// <summary>
    /// _license 정보에 따라 db.KillSleepProcess(_license.DbSleepTimeOut, 1)가 실행되므로..
    /// connectionManager.CheckLicenseUserCount 이후에 로그인 정보가 준비되어 있어야 한다.
    /// 기존에 준비되어 있으면 connectionManager.CheckLicenseUserCount 이후 로그인 정보의 수정이 있으면 안된다.
    /// 2015-10-14
    /// </summary>
    public ConnectManager(LicenseInfo _license, Database _db, bool _mjConnectExclude)
    {
      m_license = _license;
      m_db = _db;
      m_mjConnectExclude = _mjConnectExclude;
      LastInsertedConnectionID = -1;

      // Clean old connection data
      DeleteOldConnectionList();
    }



    /// <summary>
    ///  최대 접속 가능 수 비교
    ///  주의!!! 로그인 이후에 실행해야 한다.
    /// </summary>
    public bool CheckLicenseUserCount(Window _win)
    {
        // 별도의 과정없이 사용가능
        if (m_mjConnectExclude)
        {
            // The exclusion only applies together with this office check; otherwise the normal
            // license count still runs.
            if (GMod.IsRalnetiaOffice())
            {
                return true;
            }
        }

      // DB 연결이 단일 DB(SQLite 등)일 경우 항상 true
      if (m_db.GetType() != typeof(DbMySQL)) return true;


      DbMySQL db = (DbMySQL)m_db;
      int nConnectionCount = db.GetConnectUsersCount(0, true);  // 1은 포함

      // 접속자가 허용횟수 이하이면
      if (nConnectionCount <= m_license.UserLicenseNum) return true;

      // 접속시간 오버된 유저 연결 삭제
      int nKilled = db.KillSleepProcess(m_license.DbSleepTimeOut, nConnectionCount - m_license.UserLicenseNum, true);

      // Passes when the kills bring the count within the license, e.g. 12 - 2 = 10 against 10.
      if (nConnectionCount - nKilled <= m_license.UserLicenseNum)
      {
          db.MsgLogWrite(string.Format(Resources.Str06302, nConnectionCount, m_license.UserLicenseNum, nKilled));
          return true;
      }
      else
      {
          // Kill Process 후에도 license 초과시, 유저수 초과 경고창 팝업
          db.MsgLogWrite(string.Format(Resources.Str06318, nConnectionCount, m_license.UserLicenseNum, nKilled));

          // 유저수 초과 경고 팝업창
          ConnectedUsersExceedDialog dlg = new ConnectedUsersExceedDialog(nConnectionCount - nKilled);
          dlg.Owner = _win;
          bool? result = dlg.ShowDialog();
          // Any result other than true shuts the application down; true lets the user continue
          // while over the limit.
          if (result != true)
          {
              // 프로그램 종료
              Application.Current.Shutdown();
              return false;
          }
          return true;
      }
    }


    /// <summary>
    /// 마지막으로 삽입한 Connection ID
    /// </summary>
    public int LastInsertedConnectionID { get; private set; }


    /// <summary>
    /// 로그인 접속 데이터 입력(최초)
    /// 2015-06-06
    /// </summary>
    public bool InsertConnectionList()
    {
      int nConnID = m_db.GetConnectionID();
      int nEmpCode = (GVar.LoginUser == null ? 0 : GVar.LoginUser.UserCode);

      string sSql;
      StringBuilder sbValue = new StringBuilder();

      sSql = "INSERT INTO connection_list (conn_id, emp_code, login_dttm, pc_mac, pc_ip, pc_name, app_ver, app_code) VALUES (";
      m_db.InsertAppendN(sbValue, nConnID);
      m_db.InsertAppendN(sbValue, nEmpCode);
      m_db.InsertAppendN(sbValue, "NOW()");
      m_db.InsertAppendA(sbValue, GVar.MyPC.MacAddress);
      m_db.InsertAppendA(sbValue, GVar.MyPC.ExternalIPAddress);
      m_db.InsertAppendA(sbValue, GVar.MyPC.MyComputerName);
      m_db.InsertAppendA(sbValue, GVar.AppVer);
      m_db.InsertAppendN(sbValue, 0);
      sbValue.Append(")");    // 마지막 괄호 제거
      sSql += sbValue.ToString();
      // The ID is recorded only after a successful insert, so a failed insert leaves the old value
      // in place.
      if (m_db.ExecuteNonQuerySilent(sSql) <= 0) return false;

      LastInsertedConnectionID = nConnID;
      return true;
    }

    /// <summary>
    /// 로그인시 정보 업데이트 (로그인 ID 1회만 가능)
    /// 2015-06-15
    /// </summary>
    public bool UpdateLoginInfo()
    {
      // 연결DB가 바꼈으면 저장
      int nConnID = m_db.GetConnectionID();
      // A changed connection ID means there is no row for this connection yet, so a fresh one is
      // inserted instead.
      if (nConnID != LastInsertedConnectionID) return InsertConnectionList();

      // 로그인 정보만 저장
      string sSql;
      StringBuilder sbValue = new StringBuilder();

      sSql = "UPDATE connection_list SET ";
      // Needs a logged-in user; unlike InsertConnectionList, there is no null fallback here.
      m_db.UpdateAppendN(sbValue, "emp_code", GVar.LoginUser.UserCode);
      m_db.UpdateAppendN(sbValue, "login_dttm", "NOW()");
      sbValue.AppendFormat(" WHERE conn_id={0}", nConnID);
      sSql += sbValue.ToString();
      if (m_db.ExecuteNonQuery(sSql) <= 0) return false;

      return true;
    }

    /// <summary>
    /// 접속 정보 삭제
    /// 2015-06-08
    /// </summary>
    public int DeleteConnectionList(int _connID)
    {
      // 로그아웃
      int n = m_db.ExecuteNonQuerySilent(string.Format("DELETE FROM connection_list WHERE conn_id = {0}", _connID));
      return n;
    }

    /// <summary>
    /// 10일 경과 된 오래된 데이터 삭제
    /// 2018-12-19
    /// </summary>
    public int DeleteOldConnectionList()
    {
      // Clean old connection data
      int n = m_db.ExecuteNonQuerySilent("DELETE FROM connection_list WHERE login_dttm < NOW() - INTERVAL 10 DAY");
      return n;
    }

    /// <summary>
    /// 강제로 연결 킬
    /// 2015-07-16
    /// </summary>
    public bool KillConnection(int _connID)
    {
      StringBuilder sbWhere = new StringBuilder();
      sbWhere.AppendFormat("`id` = {0}", _connID);
      sbWhere.Append(" AND `COMMAND` = 'Sleep'");
      // Kills only a connection whose process is sleeping; otherwise it returns false without
      // killing anything.
      if (m_db.GetRowCount("information_schema.PROCESSLIST", sbWhere.ToString(), false) <= 0) return false;

      m_db.ExecuteNonQuery("KILL " + _connID.ToString());
      return true;
    }
  }
}
