using System.Data;

namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 검색창의 결과
    /// </summary>
    public interface IFindWindow
    {
        /// <summary>선택한 행 (단일 선택)</summary>
        DataRow GetResultRow();
        /// <summary>선택한 행들 (다중 선택)</summary>
        DataTable GetResultTable();
    }
}
