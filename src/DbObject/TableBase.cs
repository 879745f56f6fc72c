using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using DevExpress.Xpf.Grid;

using MjLib;
using MjLib.DB;
using MjWpfControls;
using MjWpfForms;

using Garbenix.Properties;
using Garbenix.BaseClasses;

namespace Garbenix.DbObject
{
    /// <summary>
    /// 각 데이터베이스 테이블 컨트롤 작업을 위한 기본 추상 클래스
    /// </summary>
    abstract class TableBase
    {
        /// <summary>
        /// 유효하지 않은 데이터가 입력되었을 때 발생하는 오류코드타입
        /// </summary>
        public enum InvalidErrorType
        {
            /// <summary>
            /// 오류사항없음
            /// </summary>
            NONE,

            /// <summary>
            /// 필수 입력항목에 빈공백으로 입력된 경우
            /// </summary>
            IS_EMPTY,

            /// <summary>
            /// 데이터가 수정되지 않은 경우
            /// </summary>
            NOT_MODIFIED,

            /// <summary>
            /// 중복되지 않아야 할 항목이 중복된 경우
            /// </summary>
            NOT_UNIQ,

            /// <summary>
            /// 기대되는 값 범위를 벗어난 경우
            /// </summary>
            OVER_RANGE,

            /// <summary>
            /// 포멧이 맞지 않는 경우
            /// </summary>
            FORMAT_ERROR,

            /// <summary>
            /// 가능한 최대길이를 초과하는 경우
            /// </summary>
            OVER_MAXLENGTH,

            /// <summary>
            /// 시스템 데이터는 삭제할 수 없을 경우
            /// </summary>
            SYSTEM_DATA,

            /// <summary>
            /// 비즈니스 규칙에 의하여 오류가 발생한 경우
            /// </summary>
            BUSINESS_RULE_ERR
        }

        /// <summary>
        /// 목록 행 이동 방법
        /// </summary>
        public enum MoveRowDirection
        {
            /// <summary>
            /// 위로 이동
            /// </summary>
            UP,

            /// <summary>
            /// 아래로 이동
            /// </summary>
            DOWN,

            /// <summary>
            /// 지정한 위치로 이동
            /// </summary>
            DIRECT
        }

        /// <summary>
        /// 입력된 데이터의 유효성을 점검한 오류내용. InvalidErrorType 참조
        /// </summary>
        public InvalidErrorType LastInvalidErrCode { get; protected set; }

        /// <summary>
        /// 입력된 데이터의 유효성을 점검한 오류메시지
        /// </summary>
        public string LastInvalidErrMessage { get; protected set; }

        /// <summary>
        /// 입력된 데이터의 유효성을 점검한 오류가 발생한 필드명
        /// </summary>
        public string LastInvalidErrField { get; protected set; }

        /// <summary>
        /// 건너뛰어 검증을 하지 않기 위한 필드명 목록
        /// </summary>
        public string[] SkipValidations { protected get; set; }

        /// <summary>
        /// 각 테이블에 대응하는 데이터셋이 로딩된 DB 프로바이더 SWL연결 인스턴스
        /// </summary>
        protected Database m_db { get; private set; }

        /// <summary>
        /// 테이블명
        /// </summary>
        public string TableName;			// DB 테이블명

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 첫번째 필드명
        /// </summary>
        public readonly string KeyField;		// 키 필드명

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 첫번째 필드명이 숫자항목이면 true.
        /// 문자항목이면 false가 된다
        /// </summary>
        public readonly bool IsNumericKey;		// 키필드가 숫자형인지 여부

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 두번째 필드명
        /// </summary>
        public readonly string KeyField2;		// 키 필드2 명

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 두번째 필드명이 숫자항목이면 true.
        /// 문자항복이면 false가 된다
        /// </summary>
        public readonly bool IsNumericKey2;		// 키필드2가 숫자형인지 여부

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 세번째 필드명
        /// </summary>
        public readonly string KeyField3;		// 키 필드3 명

        /// <summary>
        /// 테이블의 기본 키 (프라이머리 키)의 세번째 필드명이 숫자항목이면 true.
        /// 문자항목이면 false가 된다
        /// </summary>
        public readonly bool IsNumericKey3;		// 키필드3가 숫자형인지 여부

        /// <summary>
        /// 파라메터로 주어진 데이타셋을 테이블에 입력하는 작업을 수행하는 함수
        /// </summary>
        /// <param name="_dt">입력할 데이터셋</param>
        /// <param name="_parm">기타 전달인자</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool InsertTable(DataTable _dt, object _parm, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 테이블에 입력하는 작업을 수행하는 함수
        /// </summary>
        /// <param name="_dtRow">쓰기작업할 데이터 로우</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool InsertRow(DataRow _dtRow, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 테이블에 입력하는 작업을 수행하는 함수
        /// </summary>
        /// <param name="_dtRow">쓰기작업할 데이터 로우</param>
        /// <param name="_parm">기타 전달인자</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool InsertRow(DataRow _dtRow, object _parm, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 수정하는 함수
        /// </summary>
        /// <param name="_dtRow">쓰기작업할 데이터 로우</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool UpdateRow(DataRow _dtRow, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 수정하는 함수
        /// </summary>
        /// <param name="_dtRow">쓰기작업할 데이터 로우</param>
        /// <param name="_parm">기타 전달인자</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool UpdateRow(DataRow _dtRow, object _parm, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 삭제하는 함수
        /// </summary>
        /// <param name="_code">삭제할 로우의 코드</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool DeleteRow(string _code, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 삭제하는 함수
        /// </summary>
        /// <param name="_mastCode">삭제할 마스트 로우의 코드</param>
        /// <param name="_detSeq">삭제할 서브로우의 코드</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool DeleteRow(string _mastCode, string _detSeq, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 삭제하는 함수
        /// </summary>
        /// <param name="_mastCode">삭제할 마스트 로우의 코드</param>
        /// <param name="_detSeq">삭제할 서브로우의 코드</param>
        /// <param name="_parm">기타 전달인자</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool DeleteRow(string _mastCode, string _detSeq, object _parm, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 파라메터로 주어진 하나의 로우를 삭제하는 함수
        /// </summary>
        /// <param name="_mastCode">삭제할 마스트 로우의 코드</param>
        /// <param name="_detSeq">삭제할 서브로우의 코드</param>
        /// <param name="_subDet">삭제할 서브서브로우 코드</param>
        /// <param name="_isCheckedValidity">유효성 점검여부. 입력전에 미리 유효성 체크했으면 true. 미체크시 false(default)</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        public virtual bool DeleteRow(string _mastCode, string _detSeq, string _subDet, bool _isCheckedValidity = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 생성자에 이용하는 키 필드가 하나인 테이블의 생성자
        /// </summary>
        /// <param name="_db">연결된 DB프로바이더 SQL연결 인스턴스</param>
        /// <param name="_tableName">테이블명</param>
        /// <param name="_keyFieldName">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명</param>
        /// <param name="_isNumericKeyField">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        public TableBase(Database _db, string _tableName, string _keyFieldName, bool _isNumericKeyField)
        {
            m_db = _db;

            TableName = _tableName;
            KeyField = _keyFieldName;
            IsNumericKey = _isNumericKeyField;
            KeyField2 = string.Empty;
            IsNumericKey2 = false;
        }

        /// <summary>
        /// 생성자에 이용하는 키 필드가 두개인 테이블의 생성자
        /// </summary>
        /// <param name="_db">연결된 DB프로바이더 SQL연결 인스턴스</param>
        /// <param name="_tableName">테이블명</param>
        /// <param name="_keyFieldName">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명</param>
        /// <param name="_isNumericKeyField">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        /// <param name="_keyFieldName2">테이블의 기본 키 (프라이머리 키)의 두번째 필드명</param>
        /// <param name="_isNumericKeyField2">테이블의 기본 키 (프라이머리 키)의 두번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        public TableBase(Database _db, string _tableName, string _keyFieldName, bool _isNumericKeyField, string _keyFieldName2, bool _isNumericKeyField2)
        {
            m_db = _db;

            TableName = _tableName;
            KeyField = _keyFieldName;
            IsNumericKey = _isNumericKeyField;
            KeyField2 = _keyFieldName2;
            IsNumericKey2 = _isNumericKeyField2;
        }

        /// <summary>
        /// 생성자에 이용하는 키 필드가 세개인 테이블의 생성자
        /// </summary>
        /// <param name="_db">연결된 DB프로바이더 SQL연결 인스턴스</param>
        /// <param name="_tableName">테이블명</param>
        /// <param name="_keyFieldName">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명</param>
        /// <param name="_isNumericKeyField">테이블의 기본 키 (프라이머리 키)의 첫번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        /// <param name="_keyFieldName2">테이블의 기본 키 (프라이머리 키)의 두번째 필드명</param>
        /// <param name="_isNumericKeyField2">테이블의 기본 키 (프라이머리 키)의 두번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        /// <param name="_keyFieldName3">테이블의 기본 키 (프라이머리 키)의 세번째 필드명</param>
        /// <param name="_isNumericKeyField3">테이블의 기본 키 (프라이머리 키)의 세번째 필드명이 숫자항목이면 true, 문자항목이면 false</param>
        public TableBase(Database _db, string _tableName, string _keyFieldName, bool _isNumericKeyField, string _keyFieldName2, bool _isNumericKeyField2, string _keyFieldName3, bool _isNumericKeyField3)
        {
            m_db = _db;

            TableName = _tableName;
            KeyField = _keyFieldName;
            IsNumericKey = _isNumericKeyField;
            KeyField2 = _keyFieldName2;
            IsNumericKey2 = _isNumericKeyField2;
            KeyField3 = _keyFieldName3;
            IsNumericKey3 = _isNumericKeyField3;
        }

        /// <summary>
        /// 지정한 필드의 값이 생성된 로우이거나 수정되어진 필드이면 true를 반환하는 함수
        /// </summary>
        /// <param name="_dtRow">등록/수정예정 로우</param>
        /// <param name="_field">비교할 필드</param>
        /// <returns>로우가 생성되었으면 true, 수정되었으면 true, 아니면 모두 false(원본과 값이 같으면 false)</returns>
        public bool IsModifiedRowItem(DataRow _dtRow, string _field)
        {
            // New rows count as modified for every field. Rows that are neither Added nor
            // Modified, such as Unchanged or Deleted, never do.
            if (_dtRow.RowState == DataRowState.Added) return true;
            else if (_dtRow.RowState != DataRowState.Modified) return false;

            // The comparison uses object Equals on boxed values, so an int 1 and a long 1 are
            // treated as different values.
            if (_dtRow[_field].Equals(_dtRow[_field, DataRowVersion.Original])) return false;
            else return true;
        }

        /// <summary>
        /// 지정한 필드에 값을 대입하고, 대입전에 비교해서 값이 바뀌었으면 true를 반환하는 함수
        /// </summary>
        /// <param name="_dtRow">대입하려는 로우</param>
        /// <param name="_field">대입하려는 필드</param>
        /// <param name="_value">대입하려는 값</param>
        /// <returns>값이 바뀌었으면 true, 아니면 모두 false(원본과 값이 같으면 false)</returns>
        public static bool ChangedAssign(DataRow _dtRow, string _field, object _value)
        {
            // A null value means "do not assign". Use DBNull.Value to clear a field instead.
            if (_value == null) return false;
            if (_dtRow == null) return false;

            // Doubles are compared numerically, so 1 and 1.0 do not count as a change. Other types
            // are compared by their string forms.
            if (_dtRow[_field] is double && _value != DBNull.Value)
            {
                if (Convert.ToDouble(_dtRow[_field]) == Convert.ToDouble(_value)) return false;
            }
            else
            {
                // Both sides being DBNull counts as unchanged. DBNull replacing a value, or a
                // value replacing DBNull, always counts as a change.
                if (_dtRow[_field] == DBNull.Value && _value == DBNull.Value) return false;
                if (_dtRow[_field] != DBNull.Value && _dtRow[_field].ToString() == _value.ToString()) return false;
            }

            _dtRow[_field] = _value;

            return true;
        }


        /// <summary>
        /// 지정한 필드에 값이 datatable 에 column 의 형식으로 들어가는지 check 하는것.
        /// </summary>
        /// <param name="_dtCol">Table 의 column</param>
        /// <param name="_value">다음 비교할 값. 값이 null 이면 true</param>
        /// <returns>값이 들어갈 수 있으면 true, 아니면 모두 false</returns>
        public static bool IsValidDataType(DataColumn _dtCol, object _value)
        {
            // Null passes this check. Callers treat it as "nothing to assign", consistent with
            // ChangedAssign.
            if (_value == null)
                return true;

            try
            {
                if (_dtCol.DataType == typeof(int))
                {
                    int val = 0;
                    return int.TryParse(_value.ToString(), out val);
                }
                else if (_dtCol.DataType == typeof(Int16))
                {
                    short val = 0;
                    return Int16.TryParse(_value.ToString(), out val);
                }
                else if (_dtCol.DataType == typeof(sbyte))
                {
                    sbyte val = 0;
                    return SByte.TryParse(_value.ToString(), out val);
                }
                else if (_dtCol.DataType == typeof(bool))
                {
                    // Booleans accept "true" or "false", or any numeric text equal to 0 or 1, such
                    // as "1" or "0.0".
                    bool val = false;
                    if (bool.TryParse(_value.ToString(), out val))
                    {
                        return true;
                    }
                    else
                    {
                        double tem = 0;
                        if (double.TryParse(_value.ToString(), out tem))
                        {
                            if (tem == 0 || tem == 1)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                }
                else if (_dtCol.DataType == typeof(double))
                {
                    double val = 0;
                    return double.TryParse(_value.ToString(), out val);
                }
                else if (_dtCol.DataType == typeof(decimal))
                {
                    // Decimal columns are checked with double parsing. Any text that parses as a
                    // double is accepted.
                    double val = 0;
                    return double.TryParse(_value.ToString(), out val);
                }
                else if (_dtCol.DataType == typeof(DateTime))
                {
                    DateTime val = DateTime.Now;
                    return DateTime.TryParse(_value.ToString(), out val);
                }
            }
            catch
            {
                return false;
            }

            // Column types not listed above accept any value.
            return true;
        }


        /// <summary>
        /// 서브로우에 대한 신규 데이터 로우를 생성하고, 마스트 테이블 참조키를 넣어줌
        /// </summary>
        /// <param name="_dtTable">데이터 로우가 포함될 테이블</param>
        /// <returns>생성된 데이터 로우 반환</returns>
        public virtual DataRow GetNewRow(DataTable _dtTable)
        {
            return GetNewRow(_dtTable, -1);
        }


        /// <summary>
        /// 서브로우에 대한 신규 데이터 로우를 생성하고, 마스트 테이블 참조키를 넣어줌
        /// </summary>
        /// <param name="_dtTable">데이터 로우가 포함될 테이블</param>
        /// <param name="_insertPos">삽입위치. 0부터시작, -1일때는 맨 끝에 삽입</param>
        /// <returns>생성된 데이터 로우 반환</returns>
        public virtual DataRow GetNewRow(DataTable _dtTable, int _insertPos)
        {
            DataRow nr = _dtTable.NewRow();

            // Numeric and boolean columns start at 0 and strings at empty, so grid editors and
            // comparisons never see DBNull in ordinary fields. Columns of other types, such as
            // DateTime, stay DBNull.
            Type[] tZeroDefault = { typeof(Int64), typeof(Int32), typeof(Int16), typeof(SByte), typeof(Boolean),typeof(double), typeof(byte) };
            Type tString = typeof(string);

            foreach (DataColumn dc in _dtTable.Columns)
            {
                if (tZeroDefault.Contains(dc.DataType))
                {
                    nr[dc.ColumnName] = 0;
                }
                else if (dc.DataType == tString)
                {
                    nr[dc.ColumnName] = string.Empty;
                }
            }

            // 신규추가 키필드는 invalid key로 부여함
            nr[KeyField] = DBNull.Value;

            // -1 appends at the end. Such a row keeps its sequence at 0 from the defaults above,
            // so GetNewDtlSeq assigns the next free number from the database.
            if (_insertPos == -1)
            {
                _dtTable.Rows.Add(nr);
            }
            else
            {
                if (KeyField2 != string.Empty)
                {
                    // A row inserted mid-list takes the negative of the sequence at the insert
                    // position. Example: inserting at a row with sequence 7 gives -7. The negative
                    // marks it as temporary, and GetNewDtlSeq later turns it back into 7 after
                    // InsertMidRow shifts 7 and above up by one.
                    int newKeyField2seq = (int)_dtTable.Rows[_insertPos][KeyField2] * -1;  // invalid key로 부여
                    nr[KeyField2] = newKeyField2seq;
                }
                
                _dtTable.Rows.InsertAt(nr, _insertPos);
            }

            return nr;
        }


        /// <summary>
        /// 3차서브로우에 대한 신규 데이터 로우를 생성하고, 마스트 테이블 참조키를 넣어줌
        /// </summary>
        /// <param name="_dtTable">데이터 로우가 포함될 테이블</param>
        /// <param name="_insertPos">삽입위치. 0부터시작, -1일때는 맨 끝에 삽입</param>
        /// <returns>생성된 데이터 로우 반환</returns>
        public virtual DataRow GetNewRow_Key3(DataTable _dtTable, int _insertPos)
        {
            DataRow nr = _dtTable.NewRow();

            Type[] tZeroDefault = { typeof(Int64), typeof(Int32), typeof(Int16), typeof(SByte), typeof(Boolean), typeof(double), typeof(byte) };
            Type tString = typeof(string);

            foreach (DataColumn dc in _dtTable.Columns)
            {
                if (tZeroDefault.Contains(dc.DataType))
                {
                    nr[dc.ColumnName] = 0;
                }
                else if (dc.DataType == tString)
                {
                    nr[dc.ColumnName] = string.Empty;
                }
            }

            // 신규추가 키필드는 invalid key로 부여함
            nr[KeyField] = DBNull.Value;
            // The second key is also cleared here. For three-key tables, only the third key is
            // used to mark a mid-inserted row.
            nr[KeyField2] = DBNull.Value;

            if (_insertPos == -1)
            {
                _dtTable.Rows.Add(nr);
            }
            else
            {
                if (KeyField3 != string.Empty)
                {
                    // The same negative-marker rule as GetNewRow, applied to the third key. A row
                    // inserted before sequence 4 gets -4, which GetNewDtlSeq_Key3 turns back into
                    // 4.
                    int newKeyField3seq = (int)_dtTable.Rows[_insertPos][KeyField3] * -1;  // invalid key로 부여
                    nr[KeyField3] = newKeyField3seq;
                }

                _dtTable.Rows.InsertAt(nr, _insertPos);
            }

            return nr;
        }


        /// <summary>
        /// 기본량의 키로 하나의(첫번째) 로우를 리턴받는 함수
        /// </summary>
        /// <param name="_key">기본키 값</param>
        /// <returns></returns>
        public virtual DataRow GetDataRow(string _key)
        {
            return m_db.GetDataRow(TableName, KeyField, _key, IsNumericKey);
        }

        /// <summary>
        /// 기본량의 키, 2차서브키로 하나의(첫번째) 로우를 리턴받는 함수
        /// </summary>
        /// <param name="_mastKey">마스트 테이블 키 값</param>
        /// <param name="_detKey">서브 테이블 키 값</param>
        /// <returns></returns>
        public virtual DataRow GetDataRow(string _mastKey, string _detKey)
        {
            return m_db.GetDataRow(TableName, KeyField, _mastKey, IsNumericKey, KeyField2, _detKey, IsNumericKey2);
        }

        /// <summary>
        /// 기본량의 키, 2차서브키, 2차서브키로 하나의(첫번째) 로우를 리턴받는 함수
        /// </summary>
        /// <param name="_mastKey">마스트 테이블 키 값</param>
        /// <param name="_detKey">서브 테이블 키 값</param>
        /// <param name="_subDetKey">서브 테이블 키 값</param>
        /// <returns></returns>
        public virtual DataRow GetDataRow(string _mastKey, string _detKey, string _subDetKey)
        {
            return m_db.GetDataRow(TableName, KeyField, _mastKey, IsNumericKey, KeyField2, _detKey, IsNumericKey2, KeyField3, _subDetKey, IsNumericKey3);
        }

        /// <summary>
        /// 기본키로 데이터 테이블(로우가 하나 혹은 없는)을 리턴받는 함수
        /// </summary>
        /// <param name="_key">기본키 값</param>
        /// <returns></returns>
        public virtual DataTable GetDataTable(string _key)
        {
            string sqlcmd;
            
            // The key value passes through SqlKeyValue, so strings are quoted and escaped and
            // numeric keys are checked as numbers before being placed in the query.
            sqlcmd = string.Format("select * from {0} where {1}={2}", TableName, KeyField, SqlKeyValue(_key, IsNumericKey));

            return m_db.GetDataTable(sqlcmd, true);
        }

        /// <summary>
        /// 키 값을 SQL 조건식에 넣을 리터럴로 변환. 숫자항목은 숫자로 해석된 값만, 문자항목은 따옴표로 감싼 값을 반환
        /// </summary>
        /// <param name="_value">키 값</param>
        /// <param name="_isNumeric">숫자항목이면 true</param>
        /// <returns>SQL 리터럴 문자열</returns>
        private string SqlKeyValue(string _value, bool _isNumeric)
        {
            // Numeric keys are emitted unquoted only when they parse as an invariant-culture
            // decimal. Anything else, including null or empty, falls back to a quoted and escaped
            // string literal.
            if (_isNumeric && decimal.TryParse(_value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal num))
            {
                return num.ToString(CultureInfo.InvariantCulture);
            }

            // A null value becomes an empty quoted literal, so callers always get a well-formed
            // SQL operand.
            return string.Format("'{0}'", m_db.AddSlashes(_value ?? string.Empty));
        }


        /// <summary>
        /// 기본키로 데이터 테이블(로우가 하나 혹은 없는)을 리턴받는 함수
        /// </summary>
        /// <param name="_mastKey">마스터키 값</param>
        /// <param name="_detKey">서브 마스터키 값</param>
        /// <returns></returns>
        public virtual DataTable GetDataTable(string _mastKey, string _detKey)
        {
            string mast = SqlKeyValue(_mastKey, IsNumericKey);
            string det = SqlKeyValue(_detKey, IsNumericKey2);

            string sqlcmd = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND {3} = {4}", TableName, KeyField, mast, KeyField2, det);

            return m_db.GetDataTable(sqlcmd, true);
        }

        /// <summary>
        /// 기본키로 데이터 테이블(로우가 하나 혹은 없는)을 리턴받는 함수
        /// </summary>
        /// <param name="_mastKey">마스터키 값</param>
        /// <param name="_detKey">서브 마스터키 값</param>
        /// <param name="_subDetKey">서브 마스터키 값</param>        
        /// <returns></returns>
        public virtual DataTable GetDataTable(string _mastKey, string _detKey, string _subDetKey)
        {
            string mast = SqlKeyValue(_mastKey, IsNumericKey);
            string det = SqlKeyValue(_detKey, IsNumericKey2);
            string subdet = SqlKeyValue(_subDetKey, IsNumericKey3);

            string sqlcmd = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND {3} = {4} AND {5} = {6}", 
                            TableName, KeyField, mast, KeyField2, det, KeyField3, subdet);

            return m_db.GetDataTable(sqlcmd, true);
        }


        /// <summary>
        /// 비어있는 로우들을 리턴받는 함수
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetEmptyDataTable()
        {
            return m_db.GetEmptyDataTable(TableName);
        }


        /// <summary>
        /// 데이터 유효성 체크 메소드가 실행되기전에 호출되는 메소드. 이전 에러코드를 클리어하기 위함
        /// </summary>
        private void ClearLastInvalidErr()
        {
            LastInvalidErrCode = InvalidErrorType.NONE;
            LastInvalidErrMessage = string.Empty;
            LastInvalidErrField = string.Empty;
        }


        /// <summary>
        /// (공통)저장하기 적합한지 여부 검사
        /// </summary>
        /// <param name="_saveMode">저장 모드</param>
        /// <param name="_dtRow">저장할 DataRow</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        public virtual bool IsValidInput(SaveMode _saveMode, DataRow _dtRow)
        {
            ClearLastInvalidErr();

            // Editing a row that has no changes is rejected with NOT_MODIFIED. Added rows are
            // accepted in any mode.
            if (_saveMode == SaveMode.EDIT && _dtRow.RowState != DataRowState.Modified)
            {
                LastInvalidErrCode = InvalidErrorType.NOT_MODIFIED;
                LastInvalidErrMessage = Resources.Str00813;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)삭제하기 적합한지 여부 검사
        /// </summary>
        /// <param name="_code">삭제할 코드</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        public virtual bool IsValidDelete(string _code)
        {
            ClearLastInvalidErr();

            return true;
        }


        public virtual bool IsValidDelete(string _mastCode, string _detCode)
        {
            ClearLastInvalidErr();

            return true;
        }


        public virtual bool IsValidDelete(string _mastCode, string _detCode, int updateMode = 0)
        {
            ClearLastInvalidErr();

            return true;
        }


        public virtual bool IsValidDelete(string _mastCode, string _detCode, string _subDetCode)
        {
            ClearLastInvalidErr();

            return true;
        }


        /// <summary>
        /// 외부키에 대해 모두 검사. 키 필드 숫자조건 옵션 없이 1개 키에 대해 검사할 때 사용
        /// </summary>
        /// <param name="_code">검사할 코드</param>
        /// <param name="_foreignKeyArray">전체 검사 배열</param>
        /// <param name="_bMessageYn"></param>
        /// <returns></returns>
        protected bool IsOkForeignKeyChecks(string _code, string[,] _foreignKeyArray, bool _bMessageYn = true)
        {
            string where;

            // Each array row lists a table, a column and a display name. The first table that
            // references the code blocks the delete, and its name is shown when messages are
            // enabled.
            for (int i = 0; i < _foreignKeyArray.GetLength(0); i++)
            {
                where = string.Format("{0} = {1}", _foreignKeyArray[i, 1], SqlKeyValue(_code, IsNumericKey));

                if (m_db.IsExistRow(_foreignKeyArray[i, 0], where))
                {
                    if (_bMessageYn)
                    {
                        MessageBox.Show(string.Format(Resources.Str03988, _foreignKeyArray[i, 2]));
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 외부키에 대해 모두 검사. 복합키 1개 필드명만으로 검사할 때 사용, 모든 필드의 숫자조건 여부가 같을 때.
        /// </summary>
        /// <param name="_pkey1">검사할 복합키1</param>
        /// <param name="_pkey2">검사할 복합키2</param>
        /// <param name="_pkey3">검사할 복합키3</param>
        /// <param name="_foreignKeyArray">전체 검사 배열</param>
        /// <returns></returns>
        protected bool IsOkForeignKeyChecks(string _pkey1, string _pkey2, string _pkey3, string[,] _foreignKeyArray)
        {
            string where;

            for (int i = 0; i < _foreignKeyArray.GetLength(0); i++)
            {
                where = string.Format("{0} = {1}", _foreignKeyArray[i, 1], SqlKeyValue(_pkey1, IsNumericKey));

                where += string.Format(" AND {0} = {1}", _foreignKeyArray[i, 2], SqlKeyValue(_pkey2, IsNumericKey2));

                where += string.Format(" AND {0} = {1}", _foreignKeyArray[i, 3], SqlKeyValue(_pkey3, IsNumericKey3));

                if (m_db.IsExistRow(_foreignKeyArray[i, 0], where))
                {
                    MessageBox.Show(string.Format(Resources.Str03988, _foreignKeyArray[i, 4]));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 외부키에 대해 모두 검사. 복합키 1개 필드명만으로 검사할 때 사용
        /// </summary>
        /// <param name="_pkey1">검사할 복합키1</param>
        /// <param name="_pkey2">검사할 복합키2</param>
        /// <param name="_foreignKeyArray">전체 검사 배열</param>
        /// <param name="_bOnlyNumericKey">다른 모든 필드의 숫자조건 여부</param>
        /// <returns></returns>
        protected bool IsOkForeignKeyChecks(string _pkey1, string _pkey2, string[,] _foreignKeyArray, bool _bOnlyNumericKey = false)
        {
            string where;

            for (int i = 0; i < _foreignKeyArray.GetLength(0); i++)
            {
                where = string.Format("{0} = {1}", _foreignKeyArray[i, 1], SqlKeyValue(_pkey1, IsNumericKey || _bOnlyNumericKey));

                where += string.Format(" AND {0} = {1}", _foreignKeyArray[i, 2], SqlKeyValue(_pkey2, IsNumericKey2 || _bOnlyNumericKey));

                if (m_db.IsExistRow(_foreignKeyArray[i, 0], where))
                {
                    MessageBox.Show(string.Format(Resources.Str03988, _foreignKeyArray[i, 3]));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 필수 항목인지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <returns>올바르면 true, 잘못되면 false</returns>
        protected bool IsValidCaseRequired(string _title, string _field, DataRow _dtRow)
        {
            // DBNull converts to empty text, so a null field also fails the required check.
            if (_dtRow[_field].ToString() == string.Empty)
            {
                LastInvalidErrCode = InvalidErrorType.IS_EMPTY;
                LastInvalidErrMessage = string.Format(Resources.Str03986, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 숫자 범위를 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_min">최소값</param>
        /// <param name="_max">최대값</param>
        /// <returns>올바르면 true, 잘못되면 false</returns>
        protected bool IsValidCaseRange(string _title, string _field, DataRow _dtRow, int _min, int _max)
        {
            int val;

            // DBNull is treated as -1, so a null field fails any range whose minimum is 0 or
            // higher and reports -1 as the value.
            if (_dtRow[_field] == DBNull.Value) val = -1;
            else val = Convert.ToInt32(_dtRow[_field]);

            if (val < _min || val > _max)
            {
                LastInvalidErrCode = InvalidErrorType.OVER_RANGE;
                LastInvalidErrMessage = string.Format(Resources.Str03989, _title, _min, _max, val);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용) 지정한 항목이 숫자 범위를 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_min">최소값</param>
        /// <param name="_max">최대값</param>
        /// <returns>올바르면 true, 잘못되면 false</returns>
        protected bool IsValidCaseRange(string _title, string _field, DataRow _dtRow, double _min, double _max)
        {
            double val;

            // The same DBNull-as-minus-one rule as the int overload applies here.
            if (_dtRow[_field] == DBNull.Value) val = -1;
            else val = Convert.ToDouble(_dtRow[_field]);

            if (val < _min || val > _max)
            {
                LastInvalidErrCode = InvalidErrorType.OVER_RANGE;
                LastInvalidErrMessage = string.Format(Resources.Str03987, _title, _min, _max, val);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목영이 테이블 내에 중복되는지 체크. 만약 중복이 발견되면 yesno 메지시 박스를 띄움
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">고유한 값이어야 할 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isShowYesNoMsg">중복발견시 yesno 메시지박스를 띄우고, 사용자 Yes 응답이면 true. No면 false반환이면 true, 중복되면 false</param>
        /// <param name="_isCheckModified">True면 지정한 항목값이 수정되지 않았으면 중복여부를 체크하지 않고 true반환</param>
        /// <param name="_saveMode">ADDNEW 또는 ADD</param>
        /// <param name="_sWhere">추가 where 조건</param>
        /// <param name="_IsNumericfield">true if field is numeric type</param>
        /// <returns>지정한 필드 항목값이 고유하면 true, 중복되면 false</returns>
        protected bool IsValidCaseUniq(string _title, string _field, DataRow _dtRow, bool _isShowYesNoMsg, bool _isCheckModified, SaveMode _saveMode, string _sWhere = "", bool _IsNumericfield = false)
        {
            return IsValidCaseUniq(_title, TableName, KeyField, _field, _dtRow, _isShowYesNoMsg, _isCheckModified, _saveMode, _sWhere, _IsNumericfield);
        }

        /// <summary>
        /// (공용)지정한 항목영이 테이블 내에 중복되는지 체크. 만약 중복이 발견되면 yesno 메지시 박스를 띄움
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_table">항목명 테이블</param>
        /// <param name="_keyfield">항목명 테이블 키명</param>
        /// <param name="_field">고유한 값이어야 할 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isShowYesNoMsg">중복발견시 yesno 메시지박스를 띄우고, 사용자 Yes 응답이면 true. No면 false반환이면 true, 중복되면 false</param>
        /// <param name="_isCheckModified">True면 지정한 항목값이 수정되지 않았으면 중복여부를 체크하지 않고 true반환</param>
        /// <param name="_sWhere">추가 where 조건</param>
        /// <param name="_IsNumericfield">true if field is numeric type</param>
        /// <param name="_saveMode">ADDNEW 또는 ADD</param>
        /// <returns>지정한 필드 항목값이 고유하면 true, 중복되면 false</returns>
        protected bool IsValidCaseUniq(string _title, string _table, string _keyfield, string _field, DataRow _dtRow, bool _isShowYesNoMsg, bool _isCheckModified, SaveMode _saveMode, string _sWhere = "", bool _IsNumericfield = false)
        {
            // With the modified check on, unchanged values of existing rows skip the database
            // lookup. Added rows are always checked.
            if (_isCheckModified && !IsModifiedRowItem(_dtRow, _field)) return true;

            string sWhere = string.Empty;

            if (_saveMode == SaveMode.EDIT)
            {
                // When editing, the row's own key is excluded so the value it already holds does
                // not count as a duplicate of itself.
                sWhere = string.Format("{0} <> {1}", _keyfield, SqlKeyValue(_dtRow[KeyField].ToString(), IsNumericKey));

                if (_sWhere != string.Empty)
                {
                    sWhere += string.Format(" AND {0}", _sWhere);
                }
            }

            if (_saveMode == SaveMode.ADDNEW)
            {
                if (_sWhere != string.Empty)
                {
                    // With ADDNEW there is no key exclusion, so the extra condition is appended
                    // with a leading space and no AND. It must form a valid clause on its own.
                    // Other modes ignore it.
                    sWhere += string.Format(" {0}", _sWhere);
                }
            }

            string val = _dtRow[_field].ToString();

            if (m_db.IsUniq(_table, _field, val, sWhere, _IsNumericfield))
            {
                return true;
            }
            else
            {
                // When the user answers Yes the duplicate is accepted and no error state is
                // recorded. The default button is No.
                if (_isShowYesNoMsg)
                {
                    if (MessageBox.Show(string.Format(Resources.Str03913, val, _title),
                                        string.Format(Resources.Str03914, _title),
                                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No)
                                        == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                }
                else
                {
                    // The message is stored only in the non-interactive path. After a No answer
                    // the code and field are set, but the message stays as cleared at the start of
                    // validation.
                    LastInvalidErrMessage = string.Format(Resources.Str03962, val, _title);
                }

                LastInvalidErrCode = InvalidErrorType.NOT_UNIQ;
                LastInvalidErrField = _field;
                return false;
            }
        }


        /// <summary>
        /// (공용)지정한 날짜 문자열이 날짜 형식으로 변환 가능한지 체크. 빈 값이면 통과
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="date">검사할 날짜 문자열</param>
        /// <returns>날짜 형식이 올바르면 true, 잘못되면 false</returns>
        protected bool IsValidCaseEventPriceDate(string _title, string _field, string date)
        {
            bool bResult = true;
            try
            {
                if (!string.IsNullOrEmpty(date))
                {
                    // Only parsing is checked. Any exception, not just a format error, marks the
                    // field invalid. An empty or null string passes.
                    DateTime chkdate = Convert.ToDateTime(date);
                }
            }
            catch (Exception ex)
            {
                bResult = false;
                // This failure is recorded with the IS_EMPTY code rather than FORMAT_ERROR.
                LastInvalidErrCode = InvalidErrorType.IS_EMPTY;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
            }
            return bResult;
        }


        /// <summary>
        /// (공용)지정한 항목이 허용된 최대글씨수 보다 넘쳤는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_maxlength">최대 문자길이</param>
        /// <returns>최대길이 이하면 true, 최대길이보다 초과하면 false</returns>
        protected bool IsValidCaseMaxLength(string _title, string _field, DataRow _dtRow, int _maxlength)
        {
            // Empty and DBNull values always pass, so a required field also needs
            // IsValidCaseRequired.
            if (_dtRow[_field] == DBNull.Value || _dtRow[_field].ToString() == string.Empty)
            {
                return true;
            }

            int len = _dtRow[_field].ToString().Length;

            if (len > _maxlength)
            {
                LastInvalidErrCode = InvalidErrorType.OVER_MAXLENGTH;
                LastInvalidErrMessage = string.Format(Resources.Str03963, _title, _maxlength, len);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// 포멧이 올바른지를 체크하는 핸들러 정의
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        protected delegate bool IsValidHandler(string val);


        /// <summary>
        /// (공용) 포멧이 올바른지를 체크하는 함수
        /// </summary>
        /// <param name="_isValid">검사를 할 핸들러</param>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>올바르면 true, 잘못되면 false</returns>
        protected bool IsValidFormat(IsValidHandler _isValid, string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            // The allow-empty flag decides the result for blank values without calling the
            // handler. DBNull also renders as empty text here.
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!_isValid(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                // 포멧이 잘못되었습니다.
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 우편번호 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatZipcode(string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!DataVerify.IsValidZipCode(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 email 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatEmail(string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!DataVerify.IsValidEmail(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 사업자 번호 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatSaUpNumb(string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!DataVerify.IsValidSaUpNumb(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 주민등록번호 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatJuMinNumb(string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!DataVerify.IsValidJuMinNumb(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 사업자주민미정번호 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <param name="_isAllowEmpty">빈공백 허용 여부. 허용하면 true, 아니면 false</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatSaUpJuMinNumb(string _title, string _field, DataRow _dtRow, bool _isAllowEmpty)
        {
            if (_dtRow[_field].ToString() == string.Empty) return _isAllowEmpty;

            if (!DataVerify.IsValidSaUpJuMinNumb(_dtRow[_field].ToString()))
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03960, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공용)지정한 항목이 하청업체 순번 포멧이 맞는지 체크
        /// </summary>
        /// <param name="_title">항목명 타이틀</param>
        /// <param name="_field">검사 필드명</param>
        /// <param name="_dtRow">검사 대상</param>
        /// <returns>적합하면 true, 부적합하면 false</returns>
        protected bool IsValidFormatSubCompSn(string _title, string _field, DataRow _dtRow)
        {
            // Blank passes. Otherwise the value must be exactly 4 characters, and the characters
            // themselves are not checked.
            if (_dtRow[_field].ToString() != string.Empty && _dtRow[_field].ToString().Length != 4)
            {
                LastInvalidErrCode = InvalidErrorType.FORMAT_ERROR;
                LastInvalidErrMessage = string.Format(Resources.Str03964, _title);
                LastInvalidErrField = _field;
                return false;
            }

            return true;
        }


        /// <summary>
        /// (공통) 새로운 데이터에 대해 관리번호를 리턴하는 함수. KeyField필드에 값이 부여됨
        /// </summary>
        /// <param name="_dtRow">신규 데이터 로우</param>
        /// <param name="_max">관리번호 최대값</param>
        /// <param name="_sqlWhere">사용자 정의 조건</param>
        /// <returns></returns>
        protected int GetNewCode(DataRow _dtRow, int _max, string _sqlWhere = "")
        {
            int code;

            // A row that already has a code keeps it. Calling this again on the same row does not
            // draw a second number from the database.
            if (_dtRow[KeyField] == DBNull.Value)
            {
                code = m_db.GetNextSeq(TableName, KeyField, _sqlWhere, _max);
                _dtRow[KeyField] = code;
            }
            else
            {
                // This cast assumes the key column holds an int. Other numeric column types would
                // throw an InvalidCastException here.
                code = (int)_dtRow[KeyField];
            }

            return code;
        }


        /// <summary>
        /// (공통) 삽입으로 생성한 신규 로우인지. - 신규 서브 사번 순번이면 참
        /// </summary>
        /// <param name="_dtRow">검사 로우</param>
        /// <returns>삽입 신규 로우면 true, 아니면 false</returns>
        protected bool IsMidInsertedRow(DataRow _dtRow)
        {
            // A negative second key identifies a row created by GetNewRow with an insert position.
            // Appended rows carry 0 and existing rows carry positive values.
            return _dtRow[KeyField2] != DBNull.Value && (int)_dtRow[KeyField2] < 0;
        }


        /// <summary>
        /// (공통) 서브사번에 부여할 신규 번호를 채번
        /// </summary>
        /// <param name="_dtRow">대상 로우</param>
        /// <param name="_KeyField1">키1 입력 - 없어도 됨 </param>
        /// <param name="_KeyField2">키2 입력 - 없어도 됨 </param>
        /// <returns>서브사번 최대값 + 1</returns>
        protected int GetNewDtlSeq(DataRow _dtRow, string _KeyField1 = "", string _KeyField2 = "")
        {
            if (_KeyField1 == "")
            {
                _KeyField1 = this.KeyField;
            }

            if (_KeyField2 == "")
            {
                _KeyField2 = this.KeyField2;
            }

            // A DBNull or 0 sequence means a new appended row, which gets the next free number
            // under its master key. A negative sequence means a mid-inserted row, which reclaims
            // the absolute value. A positive sequence is an existing row and is returned
            // unchanged.
            int seq = _dtRow[_KeyField2] == DBNull.Value ? 0 : (int)_dtRow[_KeyField2];

            if (seq == 0)
            {
                string main = SqlKeyValue(_dtRow[_KeyField1].ToString(), IsNumericKey);
                string sqlwhere = string.Format("{0} = {1}", _KeyField1, main);
                seq = m_db.GetNextSeq(TableName, _KeyField2, sqlwhere);
            }
            else if (seq < 0)
            {
                // Example: -7 becomes 7. This is correct only after InsertMidRow has moved the
                // existing 7 and above out of the way.
                seq *= -1;
            }

            return seq;
        }


        /// <summary>
        /// (공통) 서브서브사번에 부여할 신규 번호를 채번
        /// </summary>
        /// <param name="_dtRow">대상 로우</param>
        /// <returns>서브서브사번 최대값 + 1</returns>
        protected int GetNewSubDtlSeq(DataRow _dtRow)
        {
            int subseq;

            // Zero and DBNull both mean the row has no third-level sequence yet. In that case the
            // next free number is looked up within the same first and second key.
            if (_dtRow[KeyField3] == DBNull.Value || (int)_dtRow[KeyField3] == 0)
            {
                string main = SqlKeyValue(_dtRow[KeyField].ToString(), IsNumericKey);
                string det = SqlKeyValue(_dtRow[KeyField2].ToString(), IsNumericKey2);
                string sqlwhere = string.Format("{0} = {1} AND {2} = {3}", KeyField, main, KeyField2, det);
                subseq = m_db.GetNextSeq(TableName, KeyField3, sqlwhere);
            }
            else
            {
                subseq = (int)_dtRow[KeyField3];
            }

            return subseq;
        }


        /// <summary>
        /// (공통) 삽입으로 생성한 신규 로우인지. - 신규 서브 사번 순번이면 참
        /// </summary>
        /// <param name="_dtRow">검사 로우</param>
        /// <returns>삽입 신규 로우면 true, 아니면 false</returns>
        protected bool IsMidInsertedRow_Key3(DataRow _dtRow)
        {
            return _dtRow[KeyField3] != DBNull.Value && (int)_dtRow[KeyField3] < 0;
        }


        /// <summary>
        /// (공통) 서브사번2에 부여할 신규 번호를 채번
        /// </summary>
        /// <param name="_dtRow">대상 로우</param>
        /// <param name="_KeyField1">키1 입력 - 없어도 됨</param>
        /// <param name="_KeyField2">키2 입력 - 없어도 됨</param>
        /// <param name="_KeyField3">키2 입력 - 없어도 됨</param>
        /// <returns>서브사번2 최대값 + 1</returns>
        protected int GetNewDtlSeq_Key3(DataRow _dtRow, string _KeyField1 = "", string _KeyField2 = "", string _KeyField3 = "")
        {
            if (_KeyField1 == "")
            {
                _KeyField1 = this.KeyField;
            }

            if (_KeyField2 == "")
            {
                _KeyField2 = this.KeyField2;
            }

            if (_KeyField3 == "")
            {
                _KeyField3 = this.KeyField3;
            }

            // The same three-way rule as GetNewDtlSeq, applied to the third key: 0 means draw a
            // new number, a negative value reclaims its absolute value, and a positive value is
            // kept.
            int seq = _dtRow[_KeyField3] == DBNull.Value ? 0 : (int)_dtRow[_KeyField3];

            if (seq == 0)
            {
                string mast = SqlKeyValue(_dtRow[_KeyField1].ToString(), IsNumericKey);
                string det = SqlKeyValue(_dtRow[_KeyField2].ToString(), IsNumericKey2);
                string sqlwhere = string.Format("{0} = {1} AND {2} = {3}", _KeyField1, mast, _KeyField2, det);
                seq = m_db.GetNextSeq(TableName, _KeyField3, sqlwhere);
            }
            else if (seq < 0)
            {
                seq *= -1;
            }

            return seq;
        }


        /// <summary>
        /// (공통) 검색창 윈도우를 몰달창으로 띄우고 결과값을 리턴하는 함수
        /// </summary>
        /// <param name="_ifb">각 검색을 수행할 검색박스</param>
        /// <param name="_parms">검색 윈도우 전달 파라메터</param>
        /// <param name="_owner">검색 윈도우 소프로그램상 부모 윈도우</param>
        /// <returns>검색수행 후 결과를 리턴함. null인 경우는 사용자가 검색을 취소한 것임</returns>
        public static DataRow ShowFindWindow(IFindBox _ifb, FindWindowParamsBase _parms, Window _owner)
        {
            var ifw = _ifb.GetFindWindow(_parms);
            ifw.Owner = _owner;
            IFindWindow ifw2 = ifw as IFindWindow;

            // The window returned must also implement IFindWindow. Otherwise an error is shown and
            // null is returned without opening it.
            if (ifw2 == null)
            {
                MessageBox.Show(Resources.Str03965);
                return null;
            }

            DataRow ret;

            // Anything but an explicit true, including closing the window, counts as a cancel and
            // returns null.
            if (ifw.ShowDialog() != true)
            {
                return null;
            }

            ret = ifw2.GetResultRow();

            return ret;
        }


        /// <summary>
        /// (공통) 검색창 윈도우를 몰달창으로 띄우고 결과값을 리턴하는 함수
        /// </summary>
        /// <param name="_ifb">각 검색을 수행할 검색박스</param>
        /// <param name="_parms">검색 윈도우 전달 파라메터</param>
        /// <param name="_owner">검색 윈도우 소프로그램상 부모 윈도우</param>
        /// <returns>검색수행 후 결과를 리턴함. null인 경우는 사용자가 검색을 취소한 것임</returns>
        public static DataTable ShowMuitiFindWindow(IFindBox _ifb, FindWindowParamsBase _parms, Window _owner)
        {
            var ifw = _ifb.GetFindWindow(_parms);
            ifw.Owner = _owner;
            IFindWindow ifw2 = ifw as IFindWindow;

            if (ifw2 == null)
            {
                MessageBox.Show(Resources.Str03965);
                return null;
            }

            DataTable ret;

            if (ifw.ShowDialog() != true)
            {
                return null;
            }

            ret = ifw2.GetResultTable();

            return ret;
        }


        /// <summary>
        /// (공통) 숨기고 싶은 코드값에 대해 조회해보고 이미 사용하고 있다면 막는 함수
        /// </summary>
        /// <param name="_code">검사할 코드원본값</param>
        /// <param name="_foreignKeyArray">검사 대상 배열</param>
        /// <returns></returns>
        protected bool IsOkHiddenChecks(string _code, string[,] _foreignKeyArray)
        {
            string where;

            for (int i = 0; i < _foreignKeyArray.GetLength(0); i++)
            {
                where = string.Format("{0} = {1}", _foreignKeyArray[i, 1], SqlKeyValue(_code, IsNumericKey));

                if (m_db.IsExistRow(_foreignKeyArray[i, 0], where))
                {
                    MessageBox.Show(string.Format(Resources.Str03970, _foreignKeyArray[i, 2]));
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// (공용) 지정한 필드가 EmptyRow InsertEmptyRow 등을 이용하여 데이터테이블에 입력되었던 가상 ROW 이면 True, 진짜 ROW 이면 False 를 Return 함
        /// </summary>
        /// <param name="_fieldName">검사할 필드명</param>
        /// <returns>가상 ROW 이면 True, 진짜 ROW 이면 False</returns>
        protected bool IsSkipValidation(string _fieldName)
        {
            // A null skip list means every field is validated.
            if (SkipValidations == null) return false;
            if (SkipValidations.Contains(_fieldName)) return true;
            return false;
        }

        /// <summary>
        /// (공통) 목록 그리드에 새로운 행을 일시적으로 추가하는 SubRow 라인을 삽입함.
        /// 데이터를 일시적으로 삽입하고, 커서를 이동하고, 그리드 컬럼을 처음으로 포커스를 준다.
        /// 삽입되는 행은 참조키 값이 음수이며, 참조키 값은 위 행의 참조키 값의 음수값으로 채워진다.
        /// 라인 추가 조건은, 기존에 추가된 empty 행이 없어야 하고, 목록 그리드에 사용자 정렬이 없어야 한다.
        /// </summary>
        /// <param name="_dtTable">열 추가대상 단일데이터테이블. 목록그리드와는 1:1 관계</param>
        /// <param name="_dataGrid">열 추가대상 데이터그리드</param>
        /// <param name="_addNewRow">열이 추가될 때 호출할 메소드 핸들러. 프로그램상에서 이 파라메터를 구현해야 열 추가할 수 있음</param>
        /// <param name="_isTabStopColumn">탭순회시 해당 컬럼에서 포커스할지 아닌지 구별하는 메소드 핸들러. true 일 때만 포커스</param>
        /// <returns>작업의 성공여부 리턴</returns>
        public bool InsertEmptyRow(DataTable _dtTable, MjDataGrid _dataGrid, AddNewRowHandler _addNewRow, MjDataGrid.IsTabStopColumnDelegate _isTabStopColumn)
        {
            int listIndex = GetListIndexValidInsertRow(_dtTable, _dataGrid, _dataGrid.View.FocusedRowHandle);

            if (listIndex < 0) return false;

            return InsertEmptyRow(listIndex, _dataGrid, _addNewRow, _isTabStopColumn);
        }

        /// <summary>
        /// (공통) 목록 그리드에 새로운 행을 일시적으로 추가하는 SubRow 라인을 삽입함.
        /// 데이터를 일시적으로 삽입하고, 커서를 이동하고, 그리드 컬럼을 처음으로 포커스를 준다.
        /// 삽입되는 행은 참조키 값이 음수이며, 참조키 값은 위 행의 참조키 값의 음수값으로 채워진다.
        /// 라인 추가 조건은, 기존에 추가된 empty 행이 없어야 하고, 목록 그리드에 사용자 정렬이 없어야 한다.
        /// </summary>
        /// <param name="_listindex">삽입할 라인 번호</param>
        /// <param name="_dataGrid">열 추가대상 데이터그리드</param>
        /// <param name="_addNewRow">열이 추가될 때 호출할 메소드 핸들러. 프로그램상에서 이 파라메터를 구현해야 열 추가할 수 있음</param>
        /// <param name="_isTabStopColumn">탭순회시 해당 컬럼에서 포커스할지 아닌지 구별하는 메소드 핸들러. true 일 때만 포커스</param>
        /// <returns>작업의 성공여부 리턴</returns>

        public bool InsertEmptyRow(int _listindex, MjDataGrid _dataGrid, AddNewRowHandler _addNewRow, MjDataGrid.IsTabStopColumnDelegate _isTabStopColumn)
        {
            _addNewRow(_listindex);
            // The handle is looked up after the insert, because adding a row changes the mapping
            // between list indexes and handles.
            _dataGrid.View.FocusedRowHandle = _dataGrid.GetRowHandleByListIndex(_listindex);
            _dataGrid.CurrentColumn = _dataGrid.GetFirstTabColumn(_isTabStopColumn);
            _dataGrid.UnselectAll();
            _dataGrid.SelectItem(_dataGrid.View.FocusedRowHandle);
            // The editor opens only if none is active, so an editor already open is not restarted.
            if (_dataGrid.View.ActiveEditor == null) _dataGrid.View.ShowEditor();
            return true;
        }


        /// <summary>
        /// (공통) 목록 그리드에 새로운 행을 일시적으로 추가하는 SubRow 라인을 삽입함.
        /// 라인 추가 조건은, 기존에 추가된 empty 행이 없어야 하고, 목록 그리드에 사용자 정렬이 없어야 한다.
        /// 여러 조건 체크후 오류가 발견되면 사용자에게 메시지로 제공한다.
        /// </summary>
        /// <param name="_dtTable">열 추가대상 단일데이터테이블. 목록그리드와는 1:1 관계</param>
        /// <param name="_dataGrid">열 추가대상 데이터그리드</param>
        /// <param name="_insPosRowHandle">삽입될 라인위치. 데이터그리드 컨트롤 RowHandle 으로서 View.FocusedRowHandle 에서 얻는다. 삽입 후 리턴된 listIndex 값에서 이 라인 다음이 삽입된다. https://www.devexpress.com/Support/Center/Question/Details/A1512 </param>
        /// <returns>열 삽입이 가능하면 삽입되는 ListIndex 리턴. 삽입 불가능한 조건이면 -1 리턴</returns>
		
        public int GetListIndexValidInsertRow(DataTable _dtTable, MjDataGrid _dataGrid, int _insPosRowHandle)
        {
            //모델 테이블 행없으면 삽입불가
            if (_dtTable == null || _dtTable.Rows.Count <= 1)
            {
                MsgBox.ShowInformation(Resources.Str03966, "");
                return -1;
            }
            //모델테이블과 그리드 행개수가 동일하지 않으면 삽입불가
            //(사용자 정렬이 있으면 해당됨)
            if (_dtTable.Rows.Count != _dataGrid.VisibleRowCount)
            {
                MsgBox.ShowInformation(Resources.Str03967, "");
                return -1;
            }
            //참조키값이 음수인 경우(신규행) 삽입불가
            DataRowView drvInsPos = (DataRowView)_dataGrid.GetRow(_insPosRowHandle);
            // Only a positive sequence may be an insertion point. Negative or 0 means a temporary
            // or blank row, which has no sequence to take over.
            if (!((int)drvInsPos[KeyField2] > 0))
            {
                MsgBox.ShowInformation(Resources.Str03971, "");
                return -1;
            }
            //참조키값이 음수인 empty 행이 있는 경우 삽입불가
            DataRow[] nrows = _dtTable.Select(KeyField2 + " < 0");
            if (nrows.Length > 0)
            {
                MsgBox.ShowInformation(Resources.Str03968 + "\n\n" + Resources.Str03969, "");
                return -1;
            }
            // 삽입될 ListIndex 를 반환
            return _dataGrid.GetListIndexByRowHandle(_insPosRowHandle);
        }


        /// <summary>
        /// (공통) _dtTable 전체에 대해 - 참조키 음수인 empty 행을 전부 삭제함
        /// </summary>
        /// <param name="_dtTable">행 삭제대상 데이터테이블</param>
        /// <returns>삭제된 개수</returns>
        
		public int DeleteAllEmptyRows(DataTable _dtTable)
        {
            if (_dtTable == null) return 0;

            // Temporary rows are those with a negative second key. They are removed outright
            // rather than marked Deleted, so no delete reaches the database.
            DataRow[] nrows = _dtTable.Select(KeyField2 + " < 0");
            foreach (DataRow drModel in nrows)
            {
                _dtTable.Rows.Remove(drModel);
            }
            // The return value is the number of rows found, all of which are removed.
            return nrows.Length;
        }

        /// <summary>
        /// (공통) 목록 그리드에서 임시로 추가한 empty 행 중 사용자가 선택한 행만 삭제하는 메소드
        /// </summary>
        /// <param name="_dtTable">행 삭제대상 데이터테이블</param>
        /// <param name="_dataGrid">그리드 컨트롤</param>
        /// <returns>삭제된 개수 리턴</returns>
        public int DeleteSelectedEmptyRows(DataTable _dtTable, MjDataGrid _dataGrid)
        {
            // Counting first allows an early exit, and allows the loop to stop once every
            // temporary row is handled. SelectedItems changes while rows are removed.
            int cntempty = _dtTable.Select(KeyField + " < 0").Length;
            if (cntempty == 0) return 0;

            int removedCount = 0;
            foreach (DataRowView drvDet in _dataGrid.SelectedItems)
            {
                // This reads KeyField, the first key, while the other empty-row helpers use
                // KeyField2.
                int keyField1 = (int)drvDet[KeyField];
                if (keyField1 < 0) //삽입 추가한 행인 경우
                {
                    DataRowDelete(_dtTable, keyField1);
                    removedCount++;
                    //삭제 완료시 강제 탈출, 목록 그리드의 SelectedItems 목록이 변경됨에 따라 특별 break 조건 처리 함
                    if (removedCount >= cntempty) return removedCount;
                }
            }
            return removedCount;
        }

        /// <summary>
        /// (공통) 목록 그리드에 삽입행(empty rows)이 존재하는지 여부 확인 - 예) 서브차수 값이 음수인지 검사
        /// </summary>
        /// <param name="_dtTable">행 삭제대상 데이터테이블</param>
        /// <returns>참조키 음수인 empty 행이 1부터 있으면 true, 없으면 false 리턴</returns>
        public bool IsExistEmptyRow(DataTable _dtTable)
        {
            return _dtTable.Select(KeyField2 + " < 0").Length != 0;
        }


        /// <summary>
        /// (공통) 목록 그리드에서 임시로 추가한 empty 행 중 사용자가 선택한 행만 선택해제하여 저장이 안되는 메소드
        /// </summary>
        /// <param name="_dtTable">행 탐색 대상 데이터테이블</param>
        /// <param name="_dataGrid">그리드 컨트롤</param>
        /// <returns>선택해제된 개수 리턴</returns>
        public int UnSelectEmptyRows(DataTable _dtTable, MjDataGrid _dataGrid)
        {
            // The selection changes as items are deselected, so the loop stops as soon as all
            // temporary rows have been handled.
            int cntempty = _dtTable.Select(KeyField + " < 0").Length;
            if (cntempty == 0) return 0;

            int unselectedCount = 0;
            foreach (var id in _dataGrid.GetSelectedRowHandles())
            {
                int keyField1 = (int)_dataGrid.GetCellValue(id, KeyField);
                if (keyField1 < 0) //삽입 추가한 행인 경우
                {
                    _dataGrid.UnselectItem(id);
                    unselectedCount++;
                    //삭제 완료시 강제 탈출, 목록 그리드의 SelectedItems 목록이 변경됨에 따라 특별 break 조건 처리 함
                    if (unselectedCount >= cntempty) return unselectedCount;
                }
            }
            return unselectedCount;
        }


        /// <summary>
        /// (공통) _dtTable 데이블에서 _keyFieldName2 필드 값이 _insertSeq 보다 크거나 같은 것은 computed value 함수 때문에 UpdateRow 불가인 경우 이 함수로 처리 가능. 하나의 insert 행을 임시로 삽입하는 작업
        /// </summary>
        /// <param name="_insertSeq">_keyFieldName2 필드의 순번</param>
        /// <param name="_insertRow">삽입할 신규 추가행</param>
        /// <param name="_increase">필드값 증가량</param>
        /// <returns>작업 성공여부</returns>
        protected bool InsertMidRow(int _insertSeq, DataRow _insertRow, int _increase = 1)
        {
            string cmd;

            StringBuilder sb = new StringBuilder();

            cmd = string.Format("UPDATE {0} SET ", TableName);
            // Rows whose sequence is at or above the insert point are shifted up by the increase
            // to open a gap. The increase defaults to 1, the room needed for one inserted row.
            m_db.UpdateAppendN(sb, KeyField2, KeyField2 + "+" + _increase.ToString());
            // data_updated is set to itself, which appears in the statement only as a
            // self-assignment.
            m_db.UpdateAppendN(sb, "data_updated", "data_updated");
            sb.AppendFormat(" WHERE {0}={1} AND {2}>={3}", KeyField, SqlKeyValue(_insertRow[KeyField].ToString(), IsNumericKey), KeyField2, _insertSeq);
            // Descending order applies the shift from the highest sequence down, so no row is
            // moved onto a key that another row still holds.
            sb.AppendFormat(" ORDER BY {0} DESC", KeyField2);
            cmd += sb.ToString();

            // If no row was shifted, false is returned, which also covers inserting after the last
            // existing sequence. The DataTable is left untouched in that case.
            if (m_db.ExecuteNonQuery(cmd) <= 0) return false;

            // DML이 성공하면 _dtTable에 직접 반영함
            string filter = string.Format("{0}>={1}", KeyField2, _insertSeq);
            string sort = string.Format("{0} DESC", KeyField2);
            // The in-memory copy gets the same shift and is accepted, so the rows stay Unchanged
            // and match the database without being saved again. This filter is not scoped by
            // KeyField, so the table is expected to hold only one master's rows.
            DataRow[] shiftedRows = _insertRow.Table.Select(filter, sort);
            foreach (DataRow drTR2 in shiftedRows)
            {
                drTR2[KeyField2] = (int)drTR2[KeyField2] + _increase;
                drTR2.AcceptChanges();
            }

            return true;
        }

        /// <summary>
        /// (공통) _dtTable 데이블에서 서브서브사번(KeyField3) 필드 값이 _insertSeq 보다 크거나 같은 것은 computed value 함수 때문에 UpdateRow 불가인 경우 이 함수로 처리 가능. 하나의 insert 행을 임시로 삽입하는 작업
        /// </summary>
        /// <param name="_insertSeq">KeyField3 필드의 insert 값</param>
        /// <param name="_insertRow">삽입할 신규 추가행</param>
        /// <param name="_increase">필드값 증가량</param>
        /// <returns>작업 성공여부</returns>
        protected bool InsertMidRow_Key3(int _insertSeq, DataRow _insertRow, int _increase = 1)
        {
            string cmd;

            StringBuilder sb = new StringBuilder();

            cmd = string.Format("UPDATE {0} SET ", TableName);
            m_db.UpdateAppendN(sb, KeyField3, KeyField3 + "+" + _increase.ToString());
            m_db.UpdateAppendN(sb, "data_updated", "data_updated");
            // Unlike InsertMidRow, the shift is scoped by both the first and second key, so only
            // siblings under the same detail row move.
            sb.AppendFormat(" WHERE {0}={1} AND {2}={3} AND {4}>={5}", KeyField, SqlKeyValue(_insertRow[KeyField].ToString(), IsNumericKey), KeyField2, SqlKeyValue(_insertRow[KeyField2].ToString(), IsNumericKey2), KeyField3, _insertSeq);
            sb.AppendFormat(" ORDER BY {0} DESC", KeyField3);
            cmd += sb.ToString();

            if (m_db.ExecuteNonQuery(cmd) <= 0) return false;

            // DML이 성공하면 _dtTable에 직접 반영함
            string filter = string.Format("{0}>={1}", KeyField3, _insertSeq);
            string sort = string.Format("{0} DESC", KeyField3);
            DataRow[] shiftedRows = _insertRow.Table.Select(filter, sort);
            foreach (DataRow drTR2 in shiftedRows)
            {
                drTR2[KeyField3] = (int)drTR2[KeyField3] + _increase;
                drTR2.AcceptChanges();
            }

            return true;
        }


        /// <summary>
        /// (공통)사용자에게 목차순서를 이동할 행을 선택하도록 체크
        /// </summary>
        /// <param name="_dtTable">이동대상을 포함한 DataTable</param>
        /// <param name="_dataGrid">이동 대상 그리드</param>
        /// <returns>이동가능면 true, 이동 불가능하면 false</returns>
        public bool IsValidMoveRows1(DataTable _dtTable, MjDataGrid _dataGrid)
        {
            //데이터그리드에 하나은 데이터 행만 있으면 이동할 수 없음
            if (_dtTable.Rows.Count <= 1)
            {
                MsgBox.ShowInformation(Resources.Str03974, "");
                return false;
            }
            //모델테이블과 그리드 행개수가 동일하지 않으면 이동할 수 없음
            //(사용자 정렬이 있으면 해당됨)
            if (_dtTable.Rows.Count != _dataGrid.VisibleRowCount)
            {
                MsgBox.ShowInformation(Resources.Str03972, "");
                return false;
            }

            // Temporary negative-key rows are removed first, because the row-count comparisons and
            // the sequence renumbering assume only real rows plus the final blank row.
            DeleteAllEmptyRows(_dtTable);
            // The last list index is the blank entry row. It is never allowed to move and is
            // always deselected.
            int nLastRowHandle = _dataGrid.GetRowHandleByListIndex(_dtTable.Rows.Count - 1);
            //마지막 행을 선택한 경우
            if (_dataGrid.SelectedItems.Count == 1 && _dataGrid.GetSelectedRowHandles()[0] == nLastRowHandle)
            {
                MsgBox.ShowInformation(Resources.Str03973, "");
                return false;
            }
            _dataGrid.UnselectItem(nLastRowHandle);

            //선택 목록 점검
            if (_dataGrid.SelectedItems.Count == 0)
            {
                MsgBox.ShowInformation(Resources.Str03978, "");
                return false;
            }

            //모든 행을 선택한 경우
            if ((_dataGrid.SelectedItems.Count >= _dtTable.Rows.Count - 1))
            {
                MsgBox.ShowInformation(Resources.Str03980, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// (공통)사용자에게 목차순서를 이동할 행을 선택하도록 체크
        /// </summary>
        /// <param name="_dtTable">이동대상을 포함한 DataTable</param>
        /// <param name="_dataGrid">이동 대상 그리드</param>
        /// <param name="_moveDir">이동 방법타입</param>
        /// <param name="_destRowIndex">이동목적지에 대한 인덱스값</param>
        /// <returns>이동가능면 true, 이동 불가능하면 false</returns>
        public bool IsValidMoveRows2(DataTable _dtTable, MjDataGrid _dataGrid, MoveRowDirection _moveDir, out int _destRowIndex)
        {
            _destRowIndex = -1;

            //키값의 순서 점검
            int nLastKeyValue = -1, nKeyValue;
            // The sort check uses the last primary-key column, the sequence part of a composite
            // key. Rows must be in ascending sequence order in the grid for the renumbering in
            // MoveRowsBase to be correct.
            DataColumn dParentKey = _dtTable.PrimaryKey.Last(); //주 참조키
            // The loop stops before the last row because it is the blank entry row and its key
            // does not take part in the ordering.
            for (int i = 0; i < _dtTable.Rows.Count - 1; i++) //마지막 행 제외
            {
                int listIndex = _dataGrid.GetListIndexByRowHandle(i);
                nKeyValue = (int)_dtTable.Rows[listIndex][dParentKey];
                if (nLastKeyValue != -1 && nLastKeyValue > nKeyValue)
                {
                    MsgBox.ShowInformation(Resources.Str03979, "");
                    return false;
                }
                nLastKeyValue = nKeyValue;
            }

            //선택행이 하나 이상 붙어있지 않는 경우. 이동할 슈 없음
            int[] sel_rh = _dataGrid.GetSelectedRowHandles();
            // Row handles are sorted so the contiguity check can compare each handle with the
            // previous one plus one. A gap, such as handles 2, 3 and 5, rejects the move.
            Array.Sort(sel_rh);
            int nLastSelRow = -1;
            foreach (var nSelRowHandle in sel_rh) //오름차순으로 나옴
            {
                if (nLastSelRow != -1 && nSelRowHandle != nLastSelRow + 1)
                {
                    MsgBox.ShowInformation(Resources.Str03983, "");
                    return false;
                }
                nLastSelRow = nSelRowHandle;
            }

            int nSelFirstRow, nSelLastRow;
            nSelFirstRow = _dataGrid.GetListIndexByRowHandle(sel_rh[0]);
            nSelLastRow = _dataGrid.GetListIndexByRowHandle(sel_rh.Last());

            //사용자가 버튼을 직접 클릭했기 때문에 _moveDir 값은 0, 1, 2 중 하나임
            switch (_moveDir)
            {
                case MoveRowDirection.UP: //위로 이동하는 것임
                    {
                        if (nSelFirstRow == 0)
                        {
                            MsgBox.ShowInformation(Resources.Str03976, "");
                            return false;
                        }
                        // The destination is the row directly above the block. The value is a row
                        // handle, used as a list index, which matches only while the grid has no
                        // user sort; IsValidMoveRows1 requires that.
                        _destRowIndex = sel_rh[0] - 1;
                        break;
                    }
                case MoveRowDirection.DOWN: //밑으로 이동하는 것임
                    {
                        // Count - 2 is the last real row, because the final row is the blank entry
                        // row. A block that already ends there cannot move down.
                        if (nSelLastRow >= _dtTable.Rows.Count - 2)
                        {
                            MsgBox.ShowInformation(Resources.Str03977, "");
                            return false;
                        }
                        _destRowIndex = sel_rh.Last() + 1;
                        break;
                    }
                case MoveRowDirection.DIRECT: //직접 위치로 가져가는 것임
                    {
                        string msg = string.Format(Resources.Str03981, (_dtTable.Rows.Count - 1).ToString());
                        // The user enters a 1-based position between 1 and Count - 1. Cancel
                        // returns null and aborts the move.
                        double? direct = InputBox.ShowNumeric(null, msg, 0, Resources.Str00054);
                        if (direct == null) return false;

                        // The entry is converted to a 0-based index. Example: typing 3 in a table
                        // of 6 rows (5 real) gives index 2, valid range 0..4.
                        _destRowIndex = Convert.ToInt32(direct) - 1;
                        if (_destRowIndex < 0 || _destRowIndex >= _dtTable.Rows.Count - 1)
                        {
                            MsgBox.ShowInformation(string.Format(Resources.Str03975, (_destRowIndex + 1).ToString(), (_dtTable.Rows.Count - 1).ToString()), "");
                            return false;
                        }
                        //이동하려는 행들을 그 범위내 (또는 시작 행 무시하고) 직접 위치로 가져가려는 경우
                        if (_destRowIndex >= nSelFirstRow && _destRowIndex <= nSelLastRow)
                        {
                            MsgBox.ShowInformation(Resources.Str03982, "");
                            return false;
                        }
                        break;
                    }
            }
            return true;
        }


        /// <summary>
        /// (공통)사용자에게 목차순서를 이동할 행을 선택하도록 체크
        /// </summary>
        /// <param name="_dtTable">이동대상을 포함한 DataTable</param>
        /// <param name="_dataGrid">이동 대상 그리드</param>
        /// <param name="_moveDir">이동 방법타입</param>
        /// <param name="_destRowIndex">이동목적지에 대한 인덱스값</param>
        /// <returns>이동가능면 true, 이동 불가능하면 false</returns>
        public bool IsValidMoveRows(DataTable _dtTable, MjDataGrid _dataGrid, MoveRowDirection _moveDir, out int _destRowIndex)
        {
            _destRowIndex = -1;
            // Step 1 also deletes temporary empty rows and changes the selection, so it must run
            // before step 2 reads the selected handles.
            if (!IsValidMoveRows1(_dtTable, _dataGrid)) return false;
            if (!IsValidMoveRows2(_dtTable, _dataGrid, _moveDir, out _destRowIndex)) return false;
            return true;
        }

        /// <summary>
        /// (공용)DataTable 상에서 하나의 행을 지정한 위치로 옮기는 함수
        /// </summary>
        /// <param name="_dtTable">이동대상을 포함한 DataTable</param>
        /// <param name="_row">이동할 행</param>
        /// <param name="_destRowIndex">이동목적지에 대한 인덱스값</param>
        /// <returns>작업 성공여부</returns>
        private bool DataTableMoveRow(DataTable _dtTable, DataRow _row, int _destRowIndex)
        {
            // The index may equal Rows.Count - 1, which here means inserting before the current
            // last row. The caller removes the row first, so the upper bound is checked against
            // the count that existed before removal.
            if (_destRowIndex < 0 || _destRowIndex > _dtTable.Rows.Count - 1)
            {
                return false;
            }
            else
            {
                DataRow r = _row;
                // The row is recreated from its ItemArray because a DataRow cannot be reinserted
                // once removed. AcceptChanges on the copy makes it Unchanged, so a later save does
                // not treat it as an Added row.
                DataRow r2 = _dtTable.NewRow();
                r2.ItemArray = r.ItemArray;
                //AcceptChanges() 하지 않으면 입력됨
                _dtTable.Rows.Remove(r);
                _dtTable.Rows.InsertAt(r2, _destRowIndex);
                r2.AcceptChanges();
                return true;
            }
        }

        /// <summary>
        /// (공용)목록그리드에서 선택한 행들을 이동하는 함수
        /// </summary>
        /// <param name="_dtTable">이동대상을 포함한 DataTable</param>
        /// <param name="_dataGrid">이동 대상 그리드</param>
        /// <param name="_moveDir">이동 방법타입</param>
        /// <param name="_destRowIndex">이동목적지에 대한 인덱스값</param>
        /// <returns>작업 성공여부</returns>
        protected bool MoveRowsBase(DataTable _dtTable, MjDataGrid _dataGrid, MoveRowDirection _moveDir, int _destRowIndex)
        {
            // The master key is taken from the first DataTable row. Every row in this table is
            // assumed to share the same KeyField value, since all the SQL below is scoped by it.
            int key1 = (int)_dtTable.Rows[0][KeyField];
            string strcmd, str;
            StringBuilder sb = new StringBuilder();
            string strWhere;
            DataRow[] drs;

            // 선택행의 list index 배열 가져옴
            int[] sel_rh = _dataGrid.GetSelectedRowHandles();
            Array.Sort(sel_rh);
            int nSelFirstRow = _dataGrid.GetListIndexByRowHandle(sel_rh[0]);
            int nSelLastRow = _dataGrid.GetListIndexByRowHandle(sel_rh.Last());

            // 선택행의 순번들을 캐쉬해 놓는다
            int[] arrForeachKey = new int[sel_rh.Length];
            for (int i = 0; i < sel_rh.Length; i++)
            {
                // The selection's sequence numbers are cached before any edits, because the rows
                // are renumbered and reordered below. Rows are indexed by row handle, which
                // assumes handles equal list indexes when no user sort is applied.
                arrForeachKey[i] = (int)_dtTable.Rows[sel_rh[i]][KeyField2];
            }

            int nDestKey;
            // The last DataTable row is the trailing blank entry row and has no usable sequence. A
            // destination at or past it therefore maps to one more than the last real row's
            // sequence.
            if (_destRowIndex < _dtTable.Rows.Count - 1)
            {
                nDestKey = (int)_dtTable.Rows[_destRowIndex][KeyField2];
            }
            else
            {
                nDestKey = (int)_dtTable.Rows[_dtTable.Rows.Count - 2][KeyField2] + 1;
            }

            bool bUp;
            if (_moveDir == MoveRowDirection.UP) bUp = true;
            else if (_moveDir == MoveRowDirection.DOWN) bUp = false;
            else
            {
                // For a direct move the direction is inferred: a destination above the first
                // selected row moves up, and anything else moves down.
                if (_destRowIndex < nSelFirstRow) bUp = true;
                else bUp = false;
            }

            // 1. 선택행만 순번을 줄인다
            strWhere = string.Format("{0} >= {1} AND {0} <= {2}", KeyField2, arrForeachKey[0], arrForeachKey.Last());
            // Step 1 parks the selected rows on negative sequence numbers. Step 2 can then shift
            // the neighbouring rows into the vacated range without colliding with a key that is
            // still in use. For example, with selected sequences 5..7 they become -5..-7 before
            // rows 2..4 are shifted up to 5..7.
            drs = _dtTable.Select(strWhere);
            foreach (DataRow dr in drs)
            {
                dr[KeyField2] = (int)dr[KeyField2] * -1;
                dr.AcceptChanges();
            }
            sb.Clear();
            strcmd = string.Format("UPDATE {0} SET ", TableName);
            // The database gets the same negation as the in-memory rows just above. Both sides
            // must agree before step 2, because later steps find rows by their current sequence
            // values.
            m_db.UpdateAppendN(sb, KeyField2, KeyField2 + " * -1");
            sb.AppendFormat(" WHERE {0}={1} AND {2} BETWEEN {3} AND {4}", KeyField, key1, KeyField2, arrForeachKey[0], arrForeachKey.Last());
            strcmd += sb.ToString();
            // If no row was changed, the method stops here. The DataTable rows already negated
            // above keep their negative values.
            if (m_db.ExecuteNonQuery(strcmd) <= 0) return false;

            // 2. 순번이 줄어드는 하위(상위)순번의 값을 줄인다(높인다)
            if (bUp)
            {
                // Moving up: the rows from the destination key down to just above the selection
                // each shift by the selection size. The rows are taken in descending order so the
                // highest moves first and never lands on a key still held by another row.
                strWhere = string.Format("{0} >= {1} AND {0} <= {2}", KeyField2, nDestKey, arrForeachKey[0] - 1);
                str = string.Format("{0} DESC", KeyField2);
            }
            else
            {
                // Moving down: the rows just below the selection, up to the destination key, shift
                // toward lower numbers by the selection size. Ascending order frees each lower key
                // before the next row takes it.
                strWhere = string.Format("{0} >= {1} AND {0} <= {2}", KeyField2, arrForeachKey.Last() + 1, nDestKey);
                str = string.Format("{0}", KeyField2);
            }

            // DML이 성공하면 _dtTable에 직접 반영함
            drs = _dtTable.Select(strWhere, str);
            foreach (DataRow dr in drs)
            {
                // AcceptChanges after each edit makes the new value the row's Original version.
                // Step 3 relies on that when it reads the Original value to build its WHERE
                // clause.
                if (bUp) dr[KeyField2] = (int)dr[KeyField2] + arrForeachKey.Length;
                else dr[KeyField2] = (int)dr[KeyField2] - arrForeachKey.Length;
                dr["data_updated"] = DateTime.Now;
                dr["data_updater"] = GVar.LoginUser.UserCode;
                dr.AcceptChanges();
            }
            sb.Clear();
            strcmd = string.Format("UPDATE {0} SET ", TableName);
            m_db.UpdateAppendN(sb, "data_updater", GVar.LoginUser.UserCode);
            if (bUp)
            {
                // ORDER BY DESC makes the database apply the shift from the highest key downward.
                // This avoids a transient duplicate key while the rows are renumbered one by one.
                m_db.UpdateAppendN(sb, KeyField2, KeyField2 + string.Format("+{0}", arrForeachKey.Length));
                sb.AppendFormat(" WHERE {0}={1} AND {2} BETWEEN {3} AND {4}", KeyField, key1, KeyField2, nDestKey, arrForeachKey[0] - 1);
                sb.AppendFormat(" ORDER BY {0} DESC", KeyField2);
            }
            else
            {
                m_db.UpdateAppendN(sb, KeyField2, KeyField2 + string.Format("-{0}", arrForeachKey.Length));
                sb.AppendFormat(" WHERE {0}={1} AND {2} BETWEEN {3} AND {4}", KeyField, key1, KeyField2, arrForeachKey.Last() + 1, nDestKey);
                // Ascending order is the mirror case of the upward move: lower keys are freed
                // before higher rows drop onto them.
                sb.AppendFormat(" ORDER BY {0}", KeyField2);
            }
            strcmd += sb.ToString();
            if (m_db.ExecuteNonQuery(strcmd) <= 0) return false;

            // 3. 줄인 순번(minus 순번)에 해당하는 행들을 목적지 순번에 할당함
            strWhere = string.Format("{0} >= {1} AND {0} <= {2}", KeyField2, arrForeachKey.Last() * -1, arrForeachKey[0] * -1);
            str = string.Format("{0} DESC", KeyField2);
            // DML이 성공하면 _dtTable에 직접 반영함
            drs = _dtTable.Select(strWhere, str);
            int i2;
            i2 = 0;
            foreach (DataRow dr in drs)
            {
                // Up: selected rows take destKey, destKey+1, and so on. Down: they end on destKey,
                // so the first one starts at destKey - count + 1. Example: count 3, destKey 10
                // gives 8, 9, 10.
                if (bUp) dr[KeyField2] = nDestKey + i2;
                else dr[KeyField2] = nDestKey - arrForeachKey.Length + 1 + i2;
                dr["data_updated"] = DateTime.Now;
                dr["data_updater"] = GVar.LoginUser.UserCode;

                sb.Clear();
                strcmd = string.Format("UPDATE {0} SET ", TableName);
                m_db.UpdateAppendN(sb, KeyField2, dr[KeyField2]);
                m_db.UpdateAppendN(sb, dr, "data_updater");
                // The WHERE clause uses the Original version, which is still the negative parked
                // key, because the current value was just overwritten with the destination
                // sequence.
                sb.AppendFormat(" WHERE {0}={1} AND {2}={3}", KeyField, key1, KeyField2, dr[KeyField2, DataRowVersion.Original]);
                strcmd += sb.ToString();
                // Each parked row is written separately, and the method returns on the first
                // statement that changes no row. Rows already accepted earlier in this loop keep
                // their new values.
                if (m_db.ExecuteNonQuery(strcmd) <= 0) return false;
                else dr.AcceptChanges();

                i2++;
            }

            // 4. 해당 행들을 _dtTable상에서 이동시킴
            int i3 = -1;
            if (bUp)
            {
                // Moving up, rows are placed in ascending list order at destIndex, destIndex+1,
                // and so on. Each removal happens below the insert point, so indexes already
                // placed are not disturbed.
                foreach (int nSelRow in sel_rh) //list index 오름차순
                {
                    i3++;
                    DataTableMoveRow(_dtTable, _dtTable.Rows[nSelRow], _destRowIndex + i3);
                }
            }
            else
            {
                // Moving down, the rows are handled from the last one backwards and placed at
                // destIndex, destIndex-1, and so on. The order is reversed so that removing a row
                // does not shift the rows still waiting to move.
                foreach (int nSelRow in sel_rh.Reverse()) //list index 내림차순
                {
                    i3++;
                    DataTableMoveRow(_dtTable, _dtTable.Rows[nSelRow], _destRowIndex - i3);
                }
            }

            // 5. 데이터그리드 컨트롤을 갱신하고 목적지행으로 이동함
            ColumnBase currentColumn = _dataGrid.CurrentColumn;
            // Focus goes to the destination row and the previously current column is restored. The
            // focus change may reset the column, so it is saved first.
            _dataGrid.View.FocusedRowHandle = _dataGrid.GetRowHandleByListIndex(_destRowIndex);
            _dataGrid.CurrentColumn = currentColumn;
            _dataGrid.UnselectAll();
            for (int i = 0; i < arrForeachKey.Length; i++)
            {
                // The moved block is reselected so a repeated move acts on the same rows. Upward
                // blocks extend below destIndex and downward blocks extend above it.
                if (bUp) _dataGrid.SelectItem(_destRowIndex + i);
                else _dataGrid.SelectItem(_destRowIndex - i);
            }
            return true;
        }

        /// <summary>
        /// DataTable 의 특정 DataRow 를 삭제한다.
        /// DataTable 의 PrimaryKey 가 반드시 설정되어 있어야 한다.
        /// DataRow 의 변경요소가 유실되지 않도록. 읽기전용의 ItemArray 속성을 사용하지 않는다
        /// copy constructor 사용 가능. http://stackoverflow.com/questions/4896355/why-cant-you-move-a-datarow-from-one-datatable-to-another
        /// 행삭제시 DevExpress.Xpf.Grid.GridControl Editing 문제 https://www.devexpress.com/Support/Center/Question/Details/Q326963#59
        /// </summary>
        /// <param name="table">DataTable 객체</param>
        /// <param name="key">삭제할 Row 의 Primary Key</param>
        /// <returns>Row 의 삭제 성공 여부</returns>
        public static bool DataRowDelete(DataTable table, object key)
        {
            // Rows.Find needs a primary key. Without one the user is told and nothing is removed.
            if (table.PrimaryKey.Length == 0)
            {
                MessageBox.Show(Resources.Str03984);
                return false;
            }

            DataRow row = table.Rows.Find(key);
            if (row == null)
            {
                return false;
            }
            // Remove detaches the row instead of marking it Deleted, so the deletion is never sent
            // to the database.
            table.Rows.Remove(row);
            return true;
        }

        /// <summary>
        /// (공통) 목록 그리드에서 삭제할 행을 지정해주는 함수 - 마지막 empty 행은 삭제 못하도록
        /// 하위테이블 데이터 중 끝줄(dropdown으로 추가한 empty 행)을 제외하고는 _dataGrid.SelectedItems 에 있는 행을 삭제가능하도록 처리. 마지막 empty 행은 삭제 못하도록 함
        /// </summary>
        /// <param name="_dataGrid">MjDataGrid 객체</param>
        /// <param name="_dtTableDet">_dataGrid 의 데이터원본 DataTable 객체</param>
        /// <param name="isAutoSelected">삭제대상을 자동으로 선택하면 true, 실패시엔 false</param>
        /// <param name="_isAllDelete">선택대상을 해제하고 모든 행을 선택하고 싶으면 true, 사용자 선택대상이 있으면 삭제&false 인자 </param>
        /// <param name="_insertRowCheckColumn">모델테이블을 참조할 key 컬럼. 모델테이블에 수정된 임시행(음수)을 삭제하려면 지정해야 함. 아니면 빈 문자열 사용. 참조 컬럼은 숫자여야 작동함</param>
        /// <returns>하위테이블에서 진짜 DB에서 존재했던 행이 삭제되면 true, 가상 empty 행의 삭제는 false </returns>		
		public static bool SelectRowsToDelete(MjDataGrid _dataGrid, DataTable _dtTableDet, out bool isAutoSelected, bool _isAllDelete, string _insertRowCheckColumn)
        {
            isAutoSelected = false;

            // When nothing is selected, the focused row is selected automatically. The out flag
            // tells the caller to undo that selection if the delete is abandoned.
            if (!_isAllDelete) //사용자 선택한 행만 삭제가능하도록 처리
            {
                //목록 그리드에서 아무 행도 선택하지 않았을 때 현재행for문 자동 선택 처리
                if (_dataGrid.SelectedItems.Count == 0)
                {
                    _dataGrid.SelectItem(_dataGrid.View.FocusedRowHandle);
                    isAutoSelected = true;
                }
            }
            else
            {
                _dataGrid.SelectAll();
                isAutoSelected = true;
            }

            //Empty 행(마지막 행)은 삭제 못하도록 처리
            int nLastRowHandle = _dataGrid.GetRowHandleByListIndex(_dtTableDet.Rows.Count - 1);
            if (_dataGrid.SelectedItems.Count == 1)
            {
                if (_dataGrid.GetSelectedRowHandles()[0] == nLastRowHandle)
                {
                    MsgBox.ShowInformation(Resources.MSG_DEL_LAST_ROW, "");
                    // Only a selection made by this method is cleared. A selection the user made
                    // is left as it was.
                    if (isAutoSelected) _dataGrid.UnselectAll();
                    return false;
                }

                //탭 이동으로 삽입한 행(음수_)이면 DB 처리하지 않고 삭제하도록
                if (_insertRowCheckColumn != string.Empty)
                {
                    DataRowView drv1 = _dataGrid.SelectedItems[0] as DataRowView;
                    int addedrow = (int)drv1[_insertRowCheckColumn];
                    // A temporary row is removed from the DataTable right away and false is
                    // returned. The caller must not send a database delete for it.
                    if (addedrow < 0) //탭이동으로 생긴 행이면 바로 삭제함. 이 호출 이후 삭제하지 않아야 함
                    {
                        // With a single-column key, the negative check value itself is used as the
                        // key. This assumes the check column is the primary key.
                        if (_dtTableDet.PrimaryKey.Length == 1) GVar.Db.DataRowDelete(_dtTableDet, addedrow);
                        else
                        {
                            object[] key;
                            key = new object[_dtTableDet.PrimaryKey.Length];
                            for (int i = 0; i < key.Length; i++)
                            {
                                key[i] = drv1[_dtTableDet.PrimaryKey[i].ColumnName];
                            }
                            GVar.Db.DataRowDelete(_dtTableDet, key);
                        }
                        return false;
                    }
                }
            }
            else if (_dataGrid.SelectedItems.Count > 1)
            {
                if (_insertRowCheckColumn != string.Empty)
                {
                    foreach (var id in _dataGrid.GetSelectedRowHandles())
                    {
                        DataRowView drv1 = (DataRowView)_dataGrid.GetRow(id);
                        int addedrow = (int)drv1[_insertRowCheckColumn];
                        if (addedrow < 0) //탭이동으로 생긴 행이면 바로 삭제함. 이 호출 이후 삭제하지 않아야 함
                        {
                            if (_dtTableDet.PrimaryKey.Length == 1) GVar.Db.DataRowDelete(_dtTableDet, addedrow);
                            else
                            {
                                object[] key;
                                key = new object[_dtTableDet.PrimaryKey.Length];
                                for (int i = 0; i < key.Length; i++)
                                {
                                    key[i] = drv1[_dtTableDet.PrimaryKey[i].ColumnName];
                                }
                                GVar.Db.DataRowDelete(_dtTableDet, key);
                            }
                            // With several rows selected, only the first temporary row found is
                            // removed before the loop stops. The method then still returns true
                            // for the rest.
                            break;
                        }
                    }
                }
            }
            _dataGrid.UnselectItem(nLastRowHandle);

            return true;
        }


        public bool IsValidDeleteSelectedRows(MjDataGrid _dataGrid, int _midx)
        {
            // Each selected row is checked with the master index and its own second key. The first
            // failure stops the loop, showing the stored message or a general one.
            foreach (DataRowView drv in _dataGrid.SelectedItems)
            {
                if (!IsValidDelete(_midx.ToString(), drv[KeyField2].ToString()))
                {
                    if (LastInvalidErrMessage != string.Empty)
                    {
                        MessageBox.Show(LastInvalidErrMessage);
                    }
                    else
                    {
                        MessageBox.Show(Resources.Str03985);
                    }

                    return false;
                }
            }

            return true;
        }

        public bool IsValidDeleteSelectedRows(MjDataGrid _dataGrid, int _midx, int updateMode = 0)
        {
            // This is the same check as the overload above, passing the update mode through to
            // IsValidDelete.
            foreach (DataRowView drv in _dataGrid.SelectedItems)
            {
                if (!IsValidDelete(_midx.ToString(), drv[KeyField2].ToString(), updateMode))
                {
                    if (LastInvalidErrMessage != string.Empty)
                    {
                        MessageBox.Show(LastInvalidErrMessage);
                    }
                    else
                    {
                        MessageBox.Show(Resources.Str03985);
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// (공용) 목록 그리드에서 선택행(삽입,하향이동 용도) 목록을 삭제하는 함수 - 목표테이블 키로 삭제하는 경우(상향이동 등에 사용)는 DataRowDelete() 함수 사용할 것
        /// 하위테이블 데이터 중 끝줄(dropdown으로 추가한 empty 행)을 제외하고는 _dataGrid.SelectedItems 에 있는 행을 삭제가능하도록 처리. 마지막 empty 행은 삭제 못하도록 함
        /// https://www.devexpress.com/Support/Center/Question/Details/A1259
        /// </summary>
        /// <param name="_dataGrid">MjDataGrid 객체</param>
        /// <param name="_dtTableDet">_dataGrid 의 데이터원본 DataTable 객체</param>
        /// <param name="isAutoSelected">삭제대상을 자동으로 선택하면 true, 실패시엔 false</param>
        /// <returns>하위테이블의 참조키가 진짜 DB에서 존재했던 행이 삭제되면 true, 가상 참조키 empty 행의 삭제는 false </returns>
        public static bool SelectRowsToDelete(MjDataGrid _dataGrid, DataTable _dtTableDet, out bool isAutoSelected)
        {
            isAutoSelected = false;

            //목록 그리드에서 아무 행도 선택하지 않았을 때 현재행for문 자동 선택 처리
            if (_dataGrid.SelectedItems.Count == 0)
            {
                _dataGrid.SelectItem(_dataGrid.View.FocusedRowHandle);
                isAutoSelected = true;
            }

            //Empty 행(마지막 행)은 삭제 못하도록 처리
            int nLastRowHandle = _dataGrid.GetRowHandleByListIndex(_dtTableDet.Rows.Count - 1);
            if (_dataGrid.SelectedItems.Count == 1)
            {
                if (_dataGrid.GetSelectedRowHandles()[0] == nLastRowHandle)
                {
                    MsgBox.ShowInformation(Resources.MSG_DEL_LAST_ROW, "");
                    if (isAutoSelected) _dataGrid.UnselectAll();
                    return false;
                }
            }
            _dataGrid.UnselectItem(nLastRowHandle);

            return true;
        }


        /// <summary>
        /// (공통) _imgControl.Source 에 적용할 image 파일을 지정하고, 로드하는 함수
        /// </summary>
        /// <param name="_fileExt">Out 변수로, 이미지 파일 확장자</param>
        /// <param name="_title">옵션 변수로, FileDialog Form 의 타이틀 지정</param>
        /// <param name="_filter">옵션 변수로, FileDialog Form 의 "Image File Type" 을 텍스트 파일로 사용하기 위해 설정</param>
        /// <param name="_fileMaxSize">파일 최대 크기</param>
        /// <returns>로드에 성공하면 File 을 byte[] 로 읽은 byte 배열을 리턴, 전혀 처리를 하지 않았거나 로드에 실패하면 null 을 리턴</returns>
        public static byte[] OpenImageFileDialog(out string _fileExt, string _title = "", string _filter = @"Pictures (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.gif;*png", 
                                    long _fileMaxSize=65535)
        {
            _fileExt = string.Empty;

            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            if (_title != string.Empty)
                openFileDialog.Title = _title;
            openFileDialog.Filter = _filter;

            if (openFileDialog.ShowDialog() != true)
                return null;


            string fileFullPath = openFileDialog.FileName;
            string fileErr;
            // The size limit defaults to 65535 bytes. On failure the reason is shown to the user
            // and null is returned.
            var blob = FileDir.ReadFileAllBytes(fileFullPath, out fileErr, _fileMaxSize);
            if (blob == null)
            {
                MessageBox.Show(fileErr);
                return null;
            }

            // The extension is stored without its leading dot, for example "png".
            _fileExt = Path.GetExtension(fileFullPath).Substring(1);

            return blob;
        }

        /// <summary>
        /// (공통) _imgControl.Source 에 바이너리 데이터를 표시해주는 함수
        /// </summary>
        /// <param name="_blobBytes">바이너리 파일을 byte[] 배열로 변환한 것</param>
        /// <param name="_imgControl">이미지를 표시할 대상</param>
        public static void BlobToImage(byte[] _blobBytes, Image _imgControl)
        {
            // A null blob clears the image so a previous picture is not left showing.
            if (_blobBytes == null)
            {
                _imgControl.Source = null;
            }
            else
            {
                // byte[] - store as blob or stream; do not dispose the
                // stream while the image needs to be loaded!


                using (MemoryStream stream = new MemoryStream(_blobBytes))
                {
                    // now create the image
                    try
                    {
                        // OnLoad decodes the whole image while the stream is open, so disposing
                        // the MemoryStream afterwards does not affect the displayed image.
                        _imgControl.Source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    }
                    catch (System.NotSupportedException)
                    {
                        MsgBox.ShowExclamation("도장 이미지를 불러올수 없습니다. 다시 등록해 주시기 바랍니다.", "");
                        _imgControl.Source = null;
                        GVar.Db.ExecuteNonQuery("UPDATE offices SET seal_img1 = null, seal_img1_type = '' WHERE code = " + GVar.LoginUser.OfficeCode.ToString());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// (공통) _dataBytes 배열을 _fileFullPath 경로에 파일을 생성하는 함수
        /// </summary>
        /// <param name="_dataBytes">바이너리 파일을 byte[] 배열로 변환한 것</param>
        /// <param name="_fileFullPath">작업할 파일의 Full Path</param>
        /// <param name="_dataLastUpdated">서버 저장날짜</param>
        /// <returns>파일 생성에 성공하면 true, 실패하면 false 리턴</returns>
        public static bool GetFileFromBlob(byte[] _dataBytes, string _fileFullPath, DateTime _dataLastUpdated)
        {
            if (_dataBytes == null) return false;
            // The write is skipped when the local file is at least as new as the server's
            // timestamp, and counts as success.
            if (IsLastUpdatedFile(_fileFullPath, _dataLastUpdated)) return true;
            
            try
            {
                // Any write error is passed to the shared exception handler and reported as false
                // instead of being rethrown.
                File.WriteAllBytes(_fileFullPath, _dataBytes);
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex);
                return false;
            }

            return true;
        }

		/// <summary>
        /// (공통) _fileExtension 확장자를 포함하는 다운로드파일전체경로 문자열을 리턴. 파일저장할 폴더가 없으면 만들어서 리턴함
        /// </summary>
        /// <param name="_fileExtension">확장자</param>
        /// <param name="_dbName">DB이름</param>
        /// <param name="_tableName">테이블이름</param>
        /// <param name="_fieldName">필드이름</param>
        /// <param name="_dataKey">PK이름</param>
        /// <returns></returns>
        public static string GetDownloadFileFullPath(string _fileExtension, string _dbName, string _tableName, string _fieldName, string _dataKey)
        {
            // Download File Location
            string downloadDir = AppDomain.CurrentDomain.BaseDirectory + @"DownloadTemp"; //실시간이 아님, 처리가 오래걸리면 신규 호출하기전에 해당 폴더를 비우고 해야 함
            FileDir.CreateDirectoryIfNotExist(downloadDir);

            // File Name - filetype 명시 = dbname-tablename-fieldname(keydata).extention	
            string fileName = string.Format("{0}-{1}-{2}({3}).{4}", _dbName, _tableName, _fieldName, _dataKey, _fileExtension);
            // The path is a fixed DownloadTemp folder under the application directory. The file
            // name is built from the database, table, field and key, so the same record and field
            // always map to the same file.
            string fileFullPath = downloadDir + @"\" + fileName;
            return fileFullPath;
        }

        /// <summary>
        /// (공통) 서버파일 기준일보다 클라이언트에서 다운받은 파일의 수정일이 크면 true, 아니면 flase 반환함
        /// </summary>
        /// <param name="_fileFullPath">작업할 클라이언트 컴퓨터의 파일경로명</param>
        /// <param name="_dataLastUpdated">서버의 최근 저장날짜</param>
        /// <returns></returns>
        public static bool IsLastUpdatedFile(string _fileFullPath, DateTime _dataLastUpdated)
        {
            if (!File.Exists(_fileFullPath)) return false;
            var fileLastUpdate = File.GetLastWriteTime(_fileFullPath);
            // An equal timestamp also counts as up to date. Both values are compared as DateTime
            // values, so the server time must be in the same time basis as the local file time.
            if (_dataLastUpdated.CompareTo(fileLastUpdate) <= 0)
            {
                //file is already latest
                return true;
            }
            return false;
        }
    }
}
