// Stand-in for MjLib.DB.DbMySQL, the vendor's MySQL/MariaDB database class (see README).
// Written from the calls in src/, over MySqlConnector. Seat counting and the clean-up of sleeping
// connections read information_schema.PROCESSLIST for the connected DB user.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using MySqlConnector;

namespace MjLib.DB
{
    public class DbMySQL : Database
    {
        public override DataBaseKind DataBaseKind
        {
            get { return DataBaseKind.MySQL; }
        }

        /// <summary>
        /// 공급사 사무실 접속을 연결 수에서 뺄지 여부.
        /// 이 대용 라이브러리는 그 주소를 갖고 있지 않으므로(고정 IP 를 두지 않음) 값만 보관하고 빼는 연결은 없다.
        /// </summary>
        public bool ExcludeRalnetiaIP { get; set; }

        protected override string MakeConnectionString(string _host, string _dbName, string _user, string _passwd, string _addConnString)
        {
            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder();
            csb.Server = _host;
            csb.Database = _dbName;
            csb.UserID = _user;
            csb.Password = _passwd;
            // 연결 하나를 계속 쓰는 데스크톱 프로그램: 닫으면 서버 세션도 끝나야 좌석 수가 맞다.
            csb.Pooling = false;
            csb.AllowUserVariables = true;
            csb.ConvertZeroDateTime = true;
            csb.CharacterSet = "utf8mb4";

            string cs = csb.ConnectionString;
            if (_addConnString != string.Empty)
            {
                // 덧붙인 설정이 앞의 기본값보다 우선한다.
                MySqlConnectionStringBuilder add = new MySqlConnectionStringBuilder(_addConnString.Trim().Trim(';'));
                foreach (string key in add.Keys)
                {
                    object v;
                    if (add.TryGetValue(key, out v) && add.ShouldSerialize(key)) csb[key] = v;
                }
                cs = csb.ConnectionString;
            }
            return cs;
        }

        protected override DbConnection CreateConnection(string _connString)
        {
            return new MySqlConnection(_connString);
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand _cmd)
        {
            return new MySqlDataAdapter((MySqlCommand)_cmd);
        }

        protected override int ReadConnectionID(DbConnection _conn)
        {
            return ((MySqlConnection)_conn).ServerThread;
        }

        /// <summary>
        /// 같은 DB 사용자로 서버에 붙어 있는 연결 수.
        /// _maxSleepSeconds 가 0보다 크면 그보다 오래 쉬고 있는(Sleep) 연결은 세지 않는다.
        /// _isIncludeMe 가 false 면 이 연결은 세지 않는다.
        /// 세지 못하면 int.MaxValue: 자리가 남지 않은 것으로 보아 어떤 접속 허용 수로도 통과하지 않는다.
        /// </summary>
        public int GetConnectUsersCount(int _maxSleepSeconds, bool _isIncludeMe)
        {
            StringBuilder sql = new StringBuilder("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE `USER` = @p0");
            if (_maxSleepSeconds > 0)
                sql.Append(" AND NOT (`COMMAND` = 'Sleep' AND `TIME` > @p1)");
            if (!_isIncludeMe)
                sql.Append(" AND `ID` <> @p2");
            DataTable dt = GetDataTable(sql.ToString(), false, true, DbUser, _maxSleepSeconds, GetConnectionID());
            if (dt == null || dt.Rows.Count == 0) return int.MaxValue;
            return Convert.ToInt32(dt.Rows[0][0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 같은 DB 사용자의 연결 중 _sleepSeconds 초 이상 쉬고 있는 것을 오래된 순으로 최대 _maxKill 개 끊는다.
        /// _isExceptMe 면 이 연결은 끊지 않는다. 끊은 수를 돌려준다.
        /// </summary>
        public int KillSleepProcess(int _sleepSeconds, int _maxKill, bool _isExceptMe)
        {
            if (_maxKill <= 0) return 0;

            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT `ID` FROM information_schema.PROCESSLIST");
            sql.Append(" WHERE `USER` = @p0 AND `COMMAND` = 'Sleep' AND `TIME` >= @p1");
            if (_isExceptMe)
                sql.Append(" AND `ID` <> @p2");
            sql.Append(" ORDER BY `TIME` DESC LIMIT @p3");

            DataTable dt = GetDataTable(sql.ToString(), false, true, DbUser, Math.Max(0, _sleepSeconds), GetConnectionID(), _maxKill);
            if (dt == null) return 0;

            int killed = 0;
            foreach (DataRow row in dt.Rows)
            {
                long id = Convert.ToInt64(row[0], CultureInfo.InvariantCulture);
                // 그 사이 끊긴 연결이면 KILL 이 실패한다: 센 수에 넣지 않는다.
                if (ExecuteNonQuerySilent("KILL @p0", id) >= 0) killed++;
            }
            if (killed > 0) MsgLogWrite(string.Format("#[KILL] {0} sleep connection(s) over {1}s", killed, _sleepSeconds));
            return killed;
        }
    }
}
