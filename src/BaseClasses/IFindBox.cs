using System.Data;
using System.Windows;
using MjLib.DB;

namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 검색박스(FindBox)가 검색 대상마다 쓰는 조회/검색창 생성
    /// </summary>
    public interface IFindBox
    {
        /// <summary>코드로 이름 조회</summary>
        string GetNameByCode(string _code, Database _db);
        /// <summary>검색창에 넘길 기본 파라메터</summary>
        FindWindowParamsBase GetFindParams();
        /// <summary>검색 결과 행에서 코드, 서브코드, 이름을 꺼낸다</summary>
        void SetFindedData(out string _code, out string _subcode, out string _name, DataRow _row);
        /// <summary>검색창 생성 (IFindWindow를 구현한 창)</summary>
        Window GetFindWindow(FindWindowParamsBase _parms);
    }
}
