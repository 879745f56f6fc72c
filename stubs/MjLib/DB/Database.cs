// Stand-in for MjLib.DB.Database, the vendor's database base class (see README).
// Written from the calls in src/: one connection per object, every statement under one lock,
// failures logged and returned as "no result" (-1, "", null or false) instead of thrown.
// The ADO.NET work is here; DbMySQL supplies the connection (MySqlConnector).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace MjLib.DB
{
    /// <summary>
    /// SQL 로그 기록 방식 (options 의 LogWriteType 값을 그대로 형변환한다)
    /// </summary>
    public enum SqlLogWriteType
    {
        None = 0,
        File = 1
    }

    /// <summary>
    /// 데이터베이스 종류 (FindSetupWindow 가 SQL 방언을 고를 때 쓴다)
    /// </summary>
    public enum DataBaseKind
    {
        MySQL = 0
    }

    public abstract class Database
    {
        /// <summary>
        /// DbOpend 이벤트 인자. OldConnectionID 가 0보다 크면 재연결이다.
        /// </summary>
        public class DbOpendEventArgs : EventArgs
        {
            public int OldConnectionID { get; private set; }

            public DbOpendEventArgs(int _oldConnectionID)
            {
                OldConnectionID = _oldConnectionID;
            }
        }

        /// <summary>
        /// 연결(재연결 포함)이 열린 뒤에 발생한다.
        /// </summary>
        public event EventHandler<DbOpendEventArgs> DbOpend;

        private readonly object m_lock = new object();
        private DbConnection m_conn;
        private string m_connString = string.Empty;
        private int m_connectionID;
        private DateTime m_lastUsed = DateTime.Now;
        private DbDataReader m_openReader;

        private Timer m_pingTimer;
        private SynchronizationContext m_pingContext;
        private TimeSpan m_keepAliveSpan;

        private readonly object m_logLock = new object();
        private SqlLogWriteType m_logWriteType = SqlLogWriteType.None;
        private string m_logDir = string.Empty;
        private StreamWriter m_logWriter;
        private string m_logFile = string.Empty;
        private Timer m_logCloseTimer;
        private TimeSpan m_logHangingSpan = TimeSpan.FromMinutes(3);

        public string DbHost { get; private set; } = string.Empty;
        public string DbName { get; private set; } = string.Empty;
        public string DbUser { get; private set; } = string.Empty;

        public abstract DataBaseKind DataBaseKind { get; }

        protected abstract DbConnection CreateConnection(string _connString);
        protected abstract DbDataAdapter CreateDataAdapter(DbCommand _cmd);
        protected abstract string MakeConnectionString(string _host, string _dbName, string _user, string _passwd, string _addConnString);
        protected abstract int ReadConnectionID(DbConnection _conn);

        #region 연결

        /// <summary>
        /// DB 연결. 실패하면 오류창 없이 로그만 남긴다.
        /// </summary>
        public bool OpenDB(string _host, string _dbName, string _user, string _passwd)
        {
            return Open(_host, _dbName, _user, _passwd, string.Empty, false);
        }

        /// <summary>
        /// DB 연결. _addConnString 은 연결문자열 뒤에 덧붙는다 (예: ";allow user variables=true;").
        /// 실패하면 연결 오류를 오류창으로 알린다.
        /// </summary>
        public bool OpenDB(string _host, string _dbName, string _user, string _passwd, string _addConnString)
        {
            return Open(_host, _dbName, _user, _passwd, _addConnString, true);
        }

        private bool Open(string _host, string _dbName, string _user, string _passwd, string _addConnString, bool _isShowErrMsg)
        {
            CloseDB(false);

            DbHost = _host ?? string.Empty;
            DbName = _dbName ?? string.Empty;
            DbUser = _user ?? string.Empty;

            try
            {
                m_connString = MakeConnectionString(DbHost, DbName, DbUser, _passwd ?? string.Empty, _addConnString ?? string.Empty);
            }
            catch (Exception ex)
            {
                WriteLog("#[OPEN ERROR] " + ex.Message);
                if (_isShowErrMsg) ShowOpenError(ex.Message, DbHost);
                return false;
            }

            string err;
            if (!Connect(out err))
            {
                if (_isShowErrMsg) ShowOpenError(err, DbHost);
                return false;
            }

            RaiseDbOpend(0);
            return true;
        }

        public void CloseDB(bool _isStopPing)
        {
            if (_isStopPing) StopAutoDbPing();

            lock (m_lock)
            {
                if (m_conn != null)
                {
                    try { m_conn.Dispose(); }
                    catch (Exception) { }
                    m_conn = null;
                }
            }
        }

        public bool IsOpenedDB
        {
            get
            {
                lock (m_lock)
                {
                    return m_conn != null && m_conn.State == ConnectionState.Open;
                }
            }
        }

        /// <summary>
        /// 현재 연결의 서버측 ID (CONNECTION_ID())
        /// </summary>
        public int GetConnectionID()
        {
            lock (m_lock)
            {
                return m_connectionID;
            }
        }

        private bool Connect(out string _err)
        {
            _err = string.Empty;
            lock (m_lock)
            {
                DbConnection conn = null;
                try
                {
                    conn = CreateConnection(m_connString);
                    conn.Open();
                    m_conn = conn;
                    m_connectionID = ReadConnectionID(conn);
                    m_lastUsed = DateTime.Now;
                    WriteLog(string.Format("#[OPEN] {0}@{1}/{2} id={3}", DbUser, DbHost, DbName, m_connectionID));
                    return true;
                }
                catch (Exception ex)
                {
                    if (conn != null) conn.Dispose();
                    m_conn = null;
                    _err = ex.Message;
                    WriteLog("#[OPEN ERROR] " + ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// 끊긴 연결을 다시 연다. 성공하면 이전 연결 ID 로 DbOpend 를 발생시킨다.
        /// </summary>
        private bool Reconnect()
        {
            int oldID;
            lock (m_lock)
            {
                if (m_connString == string.Empty) return false;
                oldID = m_connectionID;
                if (m_conn != null)
                {
                    try { m_conn.Dispose(); }
                    catch (Exception) { }
                    m_conn = null;
                }
                string err;
                if (!Connect(out err)) return false;
            }

            RaiseDbOpend(oldID);
            return true;
        }

        private void RaiseDbOpend(int _oldConnectionID)
        {
            EventHandler<DbOpendEventArgs> handler = DbOpend;
            if (handler != null) handler(this, new DbOpendEventArgs(_oldConnectionID));
        }

        private bool Ping()
        {
            lock (m_lock)
            {
                if (m_conn == null || m_conn.State != ConnectionState.Open) return false;
                // 호출한 쪽이 아직 읽고 있는 리더가 있으면 연결은 살아 있고, 다른 문장을 보낼 수 없다.
                if (m_openReader != null && !m_openReader.IsClosed) return true;
                try
                {
                    using (DbCommand cmd = m_conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT 1";
                        cmd.ExecuteScalar();
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 문장을 보내기 전: 닫혔거나, 오래 쉬어서 서버가 끊었을 수 있으면 확인하고 다시 연결한다.
        /// </summary>
        private void EnsureConnected()
        {
            bool needCheck;
            lock (m_lock)
            {
                if (m_connString == string.Empty) return;
                needCheck = m_conn == null || m_conn.State != ConnectionState.Open
                    || (m_pingTimer != null && DateTime.Now - m_lastUsed > m_keepAliveSpan);
                if (!needCheck) return;
                if (Ping()) return;
            }
            Reconnect();
        }

        /// <summary>
        /// 자동 Ping. _interval 마다 연결을 확인하고, 끊겼으면 다시 연결한다(DbOpend 발생).
        /// 마지막 사용 후 _keepAlive 가 지나면 Ping 을 멈추어 쉬는 연결을 서버가 정리하게 두고,
        /// 다시 쓸 때 연결을 확인한다. 호출한 스레드에 SynchronizationContext(WPF)가 있으면 그 스레드에서 돈다.
        /// </summary>
        public void StartAutoDbPing(TimeSpan _interval, TimeSpan _keepAlive)
        {
            StopAutoDbPing();
            if (_interval <= TimeSpan.Zero) return;

            lock (m_lock)
            {
                m_keepAliveSpan = _keepAlive > TimeSpan.Zero ? _keepAlive : TimeSpan.MaxValue;
                m_pingContext = SynchronizationContext.Current;
                m_pingTimer = new Timer(PingTimerCallback, null, _interval, _interval);
            }
        }

        private void StopAutoDbPing()
        {
            lock (m_lock)
            {
                if (m_pingTimer != null)
                {
                    m_pingTimer.Dispose();
                    m_pingTimer = null;
                }
            }
        }

        private void PingTimerCallback(object _state)
        {
            SynchronizationContext ctx = m_pingContext;
            if (ctx != null) ctx.Post(o => AutoPing(), null);
            else AutoPing();
        }

        private void AutoPing()
        {
            lock (m_lock)
            {
                if (m_pingTimer == null || m_connString == string.Empty) return;
                if (m_conn != null && m_conn.State == ConnectionState.Open && DateTime.Now - m_lastUsed > m_keepAliveSpan) return;
                if (Ping()) return;
            }
            WriteLog("#[PING] connection lost, reconnecting");
            Reconnect();
        }

        #endregion

        #region 로그

        /// <summary>
        /// SQL 로그 설정. File 이면 실행파일 폴더의 DBS\SqlLog\sql_yyyyMMdd.log 에 기록한다.
        /// _fileHangingMinutes: 기록이 없으면 이 시간 뒤에 파일을 닫는다. _deletePastContents: 지난 날짜의 로그를 지운다.
        /// </summary>
        public void InitLogWriter(SqlLogWriteType _type, int _fileHangingMinutes, bool _deletePastContents)
        {
            lock (m_logLock)
            {
                CloseLogFile();
                m_logWriteType = _type;
                m_logHangingSpan = TimeSpan.FromMinutes(_fileHangingMinutes > 0 ? _fileHangingMinutes : 1);
                if (_type != SqlLogWriteType.File) return;

                try
                {
                    m_logDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBS", "SqlLog");
                    Directory.CreateDirectory(m_logDir);
                    if (_deletePastContents)
                    {
                        string today = LogFileName(DateTime.Now);
                        foreach (string f in Directory.GetFiles(m_logDir, "sql_*.log"))
                        {
                            if (!string.Equals(Path.GetFileName(f), today, StringComparison.OrdinalIgnoreCase))
                            {
                                try { File.Delete(f); }
                                catch (Exception) { }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    m_logWriteType = SqlLogWriteType.None;
                }
            }
        }

        public void MsgLogWrite(string _msg)
        {
            WriteLog(_msg);
        }

        private static string LogFileName(DateTime _dt)
        {
            return "sql_" + _dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ".log";
        }

        private void WriteLog(string _msg)
        {
            lock (m_logLock)
            {
                if (m_logWriteType != SqlLogWriteType.File) return;
                try
                {
                    DateTime now = DateTime.Now;
                    string file = Path.Combine(m_logDir, LogFileName(now));
                    if (m_logWriter == null || file != m_logFile)
                    {
                        CloseLogFile();
                        m_logWriter = new StreamWriter(new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false));
                        m_logWriter.AutoFlush = true;
                        m_logFile = file;
                    }
                    m_logWriter.WriteLine("{0} [{1}] {2}", now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), m_connectionID, _msg);

                    if (m_logCloseTimer == null)
                        m_logCloseTimer = new Timer(o => { lock (m_logLock) { CloseLogFile(); } }, null, m_logHangingSpan, Timeout.InfiniteTimeSpan);
                    else
                        m_logCloseTimer.Change(m_logHangingSpan, Timeout.InfiniteTimeSpan);
                }
                catch (Exception)
                {
                    CloseLogFile();
                }
            }
        }

        private void CloseLogFile()
        {
            if (m_logWriter != null)
            {
                try { m_logWriter.Dispose(); }
                catch (Exception) { }
                m_logWriter = null;
            }
            m_logFile = string.Empty;
        }

        #endregion

        #region 실행

        private DbCommand NewCommand(string _sql, object[] _params)
        {
            DbCommand cmd = m_conn.CreateCommand();
            cmd.CommandText = _sql;
            if (_params != null)
            {
                for (int i = 0; i < _params.Length; i++)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@p" + i.ToString(CultureInfo.InvariantCulture);
                    p.Value = _params[i] ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }

        /// <summary>
        /// 공통 실행. 실패하면 예외 대신 false 와 오류문을 돌려준다.
        /// _isWriteLog 가 false 면 성공한 문장은 로그에 남기지 않는다. _keepCommand 면 명령을 닫지 않는다(리더용).
        /// </summary>
        private bool Run(string _sql, object[] _params, Func<DbCommand, object> _work, bool _isWriteLog, bool _keepCommand,
            out object _result, out string _err)
        {
            _result = null;
            _err = string.Empty;
            EnsureConnected();

            lock (m_lock)
            {
                if (m_conn == null || m_conn.State != ConnectionState.Open)
                {
                    _err = "Database is not connected.";
                    WriteLog("#[ERROR] " + _err + " : " + _sql);
                    return false;
                }
                m_lastUsed = DateTime.Now;
                DbCommand cmd = null;
                try
                {
                    cmd = NewCommand(_sql, _params);
                    _result = _work(cmd);
                    if (_isWriteLog) WriteLog(_sql);
                    return true;
                }
                catch (Exception ex)
                {
                    _keepCommand = false;
                    _err = ex.Message;
                    WriteLog("#[ERROR] " + ex.Message + " : " + _sql);
                    return false;
                }
                finally
                {
                    if (cmd != null && !_keepCommand) cmd.Dispose();
                }
            }
        }

        private bool Run(string _sql, object[] _params, Func<DbCommand, object> _work, out object _result, out string _err)
        {
            return Run(_sql, _params, _work, true, false, out _result, out _err);
        }

        /// <summary>
        /// 오류를 사용자에게 알린다. WPF 형식은 이 메서드 안에서만 쓴다(조용한 경로는 WPF 없이 돈다).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowSqlError(string _err, string _sql)
        {
            MsgBox.ShowError(_err + "\n\n" + _sql, "SQL Error");
        }

        /// <summary>
        /// 연결 실패를 사용자에게 알린다. WPF 형식은 이 메서드 안에서만 쓴다.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowOpenError(string _err, string _host)
        {
            MsgBox.ShowError(_err + "\n\n" + _host, "DB Connection Error");
        }

        private int NonQuery(string _sql, bool _isShowErrMsg, object[] _params = null)
        {
            object result;
            string err;
            if (!Run(_sql, _params, cmd => cmd.ExecuteNonQuery(), out result, out err))
            {
                if (_isShowErrMsg) ShowSqlError(err, _sql);
                return -1;
            }
            return (int)result;
        }

        /// <summary>
        /// 실행 후 영향받은(일치한) 행 수. 실패하면 오류창을 띄우고 -1.
        /// </summary>
        public int ExecuteNonQuery(string _sql)
        {
            return NonQuery(_sql, true);
        }

        /// <summary>
        /// ExecuteNonQuery 와 같되 오류창 없이 로그만 남긴다.
        /// </summary>
        public int ExecuteNonQuerySilent(string _sql)
        {
            return NonQuery(_sql, false);
        }

        /// <summary>
        /// 값을 매개변수 @p0, @p1 … 로 넘긴다.
        /// </summary>
        public int ExecuteNonQuerySilent(string _sql, params object[] _params)
        {
            return NonQuery(_sql, false, _params);
        }

        public object ExecuteScalarObject(string _sql)
        {
            return ScalarObject(_sql, null, false);
        }

        private object ScalarObject(string _sql, object[] _params, bool _isShowErrMsg)
        {
            object result;
            string err;
            if (!Run(_sql, _params, cmd => cmd.ExecuteScalar(), out result, out err))
            {
                if (_isShowErrMsg) ShowSqlError(err, _sql);
                return null;
            }
            return result;
        }

        private static string ToText(object _value)
        {
            if (_value == null || _value == DBNull.Value) return string.Empty;
            if (_value is DateTime) return ((DateTime)_value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (_value is IFormattable) return ((IFormattable)_value).ToString(null, CultureInfo.InvariantCulture);
            return _value.ToString();
        }

        /// <summary>
        /// 첫 행 첫 열을 문자열로. 행이 없거나 NULL 이거나 실패하면 "".
        /// </summary>
        public string ExecuteScalar(string _sql)
        {
            return ExecuteScalar(_sql, true);
        }

        public string ExecuteScalar(string _sql, bool _isShowErrMsg)
        {
            return ToText(ScalarObject(_sql, null, _isShowErrMsg));
        }

        public bool ExecuteReader(string _sql, out DbDataReader _reader)
        {
            return ExecuteReader(_sql, out _reader, true);
        }

        /// <summary>
        /// 리더를 연다. 호출한 쪽이 읽고 Close 한다 (그동안 이 연결로 다른 문장은 보낼 수 없다).
        /// </summary>
        public bool ExecuteReader(string _sql, out DbDataReader _reader, bool _isShowErrMsg)
        {
            object result;
            string err;
            _reader = null;
            // 명령 객체는 리더가 쓰는 동안 살아 있어야 하므로 닫지 않는다.
            if (!Run(_sql, null, cmd => cmd.ExecuteReader(), true, true, out result, out err))
            {
                if (_isShowErrMsg) ShowSqlError(err, _sql);
                return false;
            }
            _reader = (DbDataReader)result;
            lock (m_lock)
            {
                m_openReader = _reader;
            }
            return true;
        }

        private DataTable Table(string _sql, object[] _params, bool _isShowErrMsg, bool _isWriteLog = true)
        {
            object result;
            string err;
            if (!Run(_sql, _params, cmd =>
                {
                    DataTable dt = new DataTable();
                    using (DbDataAdapter da = CreateDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                    return dt;
                }, _isWriteLog, false, out result, out err))
            {
                if (_isShowErrMsg) ShowSqlError(err, _sql);
                return null;
            }
            return (DataTable)result;
        }

        /// <summary>
        /// 조회 결과 테이블. 실패하면 오류창을 띄우고 null.
        /// </summary>
        public DataTable GetDataTable(string _sql)
        {
            return Table(_sql, null, true);
        }

        public DataTable GetDataTable(string _sql, bool _isShowErrMsg)
        {
            return Table(_sql, null, _isShowErrMsg);
        }

        /// <summary>
        /// _isWriteLog 가 false 면 성공한 문장은 SQL 로그에 남기지 않는다(자주 도는 조회용). 오류는 남긴다.
        /// </summary>
        public DataTable GetDataTable(string _sql, bool _isShowErrMsg, bool _isWriteLog)
        {
            return Table(_sql, null, _isShowErrMsg, _isWriteLog);
        }

        /// <summary>
        /// 값을 매개변수 @p0, @p1 … 로 넘긴다.
        /// </summary>
        public DataTable GetDataTable(string _sql, bool _isShowErrMsg, bool _isWriteLog, params object[] _params)
        {
            return Table(_sql, _params, _isShowErrMsg, _isWriteLog);
        }

        /// <summary>
        /// 첫 행. 행이 없거나 실패하면 null.
        /// </summary>
        public DataRow GetDataRow(string _sql)
        {
            DataTable dt = Table(_sql, null, true);
            if (dt == null || dt.Rows.Count == 0) return null;
            return dt.Rows[0];
        }

        public DataRow GetDataRow(string _table, string _keyField, string _key, bool _isNumericKey)
        {
            return KeyRow(_table, new string[] { _keyField }, new string[] { _key }, new bool[] { _isNumericKey });
        }

        public DataRow GetDataRow(string _table, string _keyField, string _key, bool _isNumericKey,
            string _keyField2, string _key2, bool _isNumericKey2)
        {
            return KeyRow(_table, new string[] { _keyField, _keyField2 }, new string[] { _key, _key2 }, new bool[] { _isNumericKey, _isNumericKey2 });
        }

        public DataRow GetDataRow(string _table, string _keyField, string _key, bool _isNumericKey,
            string _keyField2, string _key2, bool _isNumericKey2,
            string _keyField3, string _key3, bool _isNumericKey3)
        {
            return KeyRow(_table, new string[] { _keyField, _keyField2, _keyField3 }, new string[] { _key, _key2, _key3 },
                new bool[] { _isNumericKey, _isNumericKey2, _isNumericKey3 });
        }

        private DataRow KeyRow(string _table, string[] _fields, string[] _keys, bool[] _isNumeric)
        {
            StringBuilder sb = new StringBuilder();
            object[] prms = new object[_fields.Length];
            sb.AppendFormat("SELECT * FROM {0} WHERE ", _table);
            for (int i = 0; i < _fields.Length; i++)
            {
                if (i > 0) sb.Append(" AND ");
                sb.AppendFormat("{0} = @p{1}", _fields[i], i);
                prms[i] = KeyValue(_keys[i], _isNumeric[i]);
            }
            sb.Append(" LIMIT 1");
            DataTable dt = Table(sb.ToString(), prms, true);
            if (dt == null || dt.Rows.Count == 0) return null;
            return dt.Rows[0];
        }

        private static object KeyValue(string _value, bool _isNumeric)
        {
            decimal d;
            if (_isNumeric && decimal.TryParse(_value, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) return d;
            return _value ?? string.Empty;
        }

        /// <summary>
        /// 열 구성만 있는 빈 테이블. 실패하면 null.
        /// </summary>
        public DataTable GetEmptyDataTable(string _table)
        {
            return Table(string.Format("SELECT * FROM {0} LIMIT 0", _table), null, true);
        }

        private static string WhereClause(string _where)
        {
            if (_where == null || _where.Trim() == string.Empty) return string.Empty;
            return " WHERE " + _where;
        }

        private static string AndClause(string _where)
        {
            if (_where == null || _where.Trim() == string.Empty) return string.Empty;
            return " AND (" + _where + ")";
        }

        /// <summary>
        /// 조건에 맞는 행 수. 실패하면 -1.
        /// </summary>
        public int GetRowCount(string _table, string _where)
        {
            return GetRowCount(_table, _where, true);
        }

        public int GetRowCount(string _table, string _where, bool _isShowErrMsg)
        {
            object o = ScalarObject(string.Format("SELECT COUNT(*) FROM {0}{1}", _table, WhereClause(_where)), null, _isShowErrMsg);
            if (o == null || o == DBNull.Value) return -1;
            return Convert.ToInt32(o, CultureInfo.InvariantCulture);
        }

        public bool IsExistRow(string _table, string _where)
        {
            object o = ScalarObject(string.Format("SELECT 1 FROM {0}{1} LIMIT 1", _table, WhereClause(_where)), null, false);
            return o != null && o != DBNull.Value;
        }

        /// <summary>
        /// _field 값이 _value 인 행이 (_where 범위에서) 없으면 true. 실패하면 false.
        /// </summary>
        public bool IsUniq(string _table, string _field, string _value, string _where)
        {
            return IsUniq(_table, _field, _value, _where, false);
        }

        public bool IsUniq(string _table, string _field, string _value, string _where, bool _isNumericField)
        {
            string sql = string.Format("SELECT COUNT(*) FROM {0} WHERE {1} = @p0{2}", _table, _field, AndClause(_where));
            object o = ScalarObject(sql, new object[] { KeyValue(_value, _isNumericField) }, false);
            if (o == null || o == DBNull.Value) return false;
            return Convert.ToInt64(o, CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// MAX(_field)+1 (행이 없으면 1). 실패하면 -1.
        /// </summary>
        public int GetNextSeq(string _table, string _field, string _where)
        {
            object o = ScalarObject(string.Format("SELECT IFNULL(MAX({1}), 0) + 1 FROM {0}{2}", _table, _field, WhereClause(_where)), null, true);
            if (o == null || o == DBNull.Value) return -1;
            return Convert.ToInt32(o, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// GetNextSeq 와 같되 다음 값이 _max 를 넘으면 0 (더 만들 수 없음).
        /// </summary>
        public int GetNextSeq(string _table, string _field, string _where, int _max)
        {
            int seq = GetNextSeq(_table, _field, _where);
            if (seq > 0 && _max > 0 && seq > _max) return 0;
            return seq;
        }

        /// <summary>
        /// MAX(_field) 를 문자열로. 없으면 "".
        /// </summary>
        public string GetMaxData(string _table, string _field, string _where)
        {
            return ToText(ScalarObject(string.Format("SELECT MAX({1}) FROM {0}{2}", _table, _field, WhereClause(_where)), null, true));
        }

        /// <summary>
        /// DELETE FROM _table WHERE _field = _numericValue. 숫자가 아니거나 실패하면 -1, 아니면 지운 행 수.
        /// </summary>
        public int ExecuteDeleteN(string _table, string _field, string _numericValue)
        {
            decimal d;
            if (!decimal.TryParse(_numericValue, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) return -1;

            object result;
            string err;
            if (!Run(string.Format("DELETE FROM {0} WHERE {1} = @p0", _table, _field), new object[] { d },
                cmd => cmd.ExecuteNonQuery(), out result, out err))
                return -1;
            return (int)result;
        }

        #endregion

        #region SQL 문자열

        /// <summary>
        /// MySQL 문자열 리터럴용 이스케이프 (\, ', ", NUL, 줄바꿈, Ctrl-Z)
        /// </summary>
        public string AddSlashes(string _text)
        {
            if (string.IsNullOrEmpty(_text)) return string.Empty;
            StringBuilder sb = new StringBuilder(_text.Length + 8);
            foreach (char c in _text)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\0': sb.Append("\\0"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\x1a': sb.Append("\\Z"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 값을 그대로(따옴표 없이) SQL 로: NULL/DBNull/"" 은 NULL, bool 은 1/0, 숫자는 고정 형식,
        /// 문자열은 식으로 본다(예: "NOW()", "seq+1").
        /// </summary>
        private string SqlRaw(object _value)
        {
            if (_value == null || _value == DBNull.Value) return "NULL";
            if (_value is bool) return (bool)_value ? "1" : "0";
            if (_value is DateTime) return SqlQuote(_value);
            string s = ToText(_value);
            return s == string.Empty ? "NULL" : s;
        }

        /// <summary>
        /// 값을 따옴표 문자열로: NULL/DBNull 은 '', 날짜는 'yyyy-MM-dd HH:mm:ss'.
        /// </summary>
        private string SqlQuote(object _value)
        {
            if (_value is bool) return (bool)_value ? "'1'" : "'0'";
            return "'" + AddSlashes(ToText(_value)) + "'";
        }

        private static void AppendSeparator(StringBuilder _sb)
        {
            if (_sb.Length > 0) _sb.Append(", ");
        }

        /// <summary>
        /// VALUES 목록에 값(따옴표 없이)을 추가. 둘째 항목부터 ", " 를 앞에 붙인다.
        /// </summary>
        public void InsertAppendN(StringBuilder _sb, object _value)
        {
            AppendSeparator(_sb);
            _sb.Append(SqlRaw(_value));
        }

        /// <summary>
        /// VALUES 목록에 값(따옴표, 이스케이프)을 추가.
        /// </summary>
        public void InsertAppendA(StringBuilder _sb, object _value)
        {
            AppendSeparator(_sb);
            _sb.Append(SqlQuote(_value));
        }

        /// <summary>
        /// SET 목록에 field=값(따옴표 없이)을 추가.
        /// </summary>
        public void UpdateAppendN(StringBuilder _sb, string _field, object _value)
        {
            AppendSeparator(_sb);
            _sb.Append(_field).Append('=').Append(SqlRaw(_value));
        }

        public void UpdateAppendN(StringBuilder _sb, DataRow _row, string _field)
        {
            UpdateAppendN(_sb, _field, _row[_field]);
        }

        /// <summary>
        /// SET 목록에 field='값' 을 추가.
        /// </summary>
        public void UpdateAppendA(StringBuilder _sb, string _field, object _value)
        {
            AppendSeparator(_sb);
            _sb.Append(_field).Append('=').Append(SqlQuote(_value));
        }

        public void UpdateAppendA(StringBuilder _sb, DataRow _row, string _field)
        {
            UpdateAppendA(_sb, _field, _row[_field]);
        }

        /// <summary>
        /// 조회문 끝에 LIMIT n 을 붙인다 (n 이 0 이하이면 그대로).
        /// </summary>
        public string MakeSqlLimit(string _sql, int _limit)
        {
            if (_limit <= 0) return _sql;
            return _sql.TrimEnd().TrimEnd(';') + " LIMIT " + _limit.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region DataTable

        public bool CreateTablePrimaryKey(DataTable _table, string _keyField)
        {
            return CreateTablePrimaryKey(_table, new string[] { _keyField });
        }

        /// <summary>
        /// 기본키 설정. 열이 없거나 값이 겹치면 false (기본키는 그대로).
        /// </summary>
        public bool CreateTablePrimaryKey(DataTable _table, string[] _keyFields)
        {
            if (_table == null || _keyFields == null || _keyFields.Length == 0) return false;
            List<DataColumn> cols = new List<DataColumn>();
            foreach (string f in _keyFields)
            {
                if (!_table.Columns.Contains(f)) return false;
                cols.Add(_table.Columns[f]);
            }
            try
            {
                _table.PrimaryKey = cols.ToArray();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 기본키로 찾은 행을 테이블에서 떼어낸다 (Deleted 표시가 아니라 제거). 기본키가 없거나 못 찾으면 false.
        /// </summary>
        public bool DataRowDelete(DataTable _table, object _key)
        {
            if (_table == null || _table.PrimaryKey.Length == 0) return false;
            DataRow row = _table.Rows.Find(_key);
            if (row == null) return false;
            _table.Rows.Remove(row);
            return true;
        }

        public bool DataRowDelete(DataTable _table, object[] _keys)
        {
            if (_table == null || _table.PrimaryKey.Length == 0) return false;
            DataRow row = _table.Rows.Find(_keys);
            if (row == null) return false;
            _table.Rows.Remove(row);
            return true;
        }

        /// <summary>
        /// _row 와 기본키가 같은 _table 의 행에 _row 의 값을 덮어쓰고 확정한다. 못 찾으면 false.
        /// </summary>
        public bool DataRowOverwrite(DataRow _row, DataTable _table)
        {
            if (_row == null || _table == null || _table.PrimaryKey.Length == 0) return false;

            object[] keys = new object[_table.PrimaryKey.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                string name = _table.PrimaryKey[i].ColumnName;
                if (!_row.Table.Columns.Contains(name)) return false;
                keys[i] = _row[name];
            }

            DataRow target = _table.Rows.Find(keys);
            if (target == null) return false;

            foreach (DataColumn col in _table.Columns)
            {
                if (col.ReadOnly || col.Expression != string.Empty) continue;
                if (!_row.Table.Columns.Contains(col.ColumnName)) continue;
                target[col] = _row[col.ColumnName];
            }
            target.AcceptChanges();
            return true;
        }

        #endregion
    }
}
