using System.Windows;

namespace Garbenix.Modules.FormParms
{
    /// <summary>
    /// 사업장 검색 창에서 사업자 검색 및 그리드 가져오기. Parameter
    /// </summary>
    class SelectParams
    {
        public string FindText { get; set; }

        public bool IsAllowMultiSelect { get; set; }
        /// <summary>
        /// 찾는 값이 없을시 등록 버튼 활성화 여부
        /// </summary>
        public bool IsAllowAddNew { get; set; }
        /// <summary>
        /// Without an argument FindText starts as the empty string; IsAllowMultiSelect and
        /// IsAllowAddNew start false.
        /// </summary>
        public SelectParams(string _findText = "")
        {
            FindText = _findText;
        }
    }
}
