using System.Windows;

namespace Garbenix.Modules.FormParms
{
    /// <summary>
    /// 사업장 검색 그리드 가져오기 Parameter
    /// </summary>
    class OfficeSelectParams : SelectParams
    {
        public bool IsShowHiddenData { get; set; }
        /// <summary>
        /// The search text is handed to SelectParams, which stores it as FindText.
        /// </summary>
        public OfficeSelectParams(string _findText = "")
            : base(_findText)
        {

        }
    }
}
