/*
 * Carries a lookup window's options (search text, single or multi select, which add paths are
 * offered, the customer-code filter, the theme) and room for its result; FindWindowHelper reads
 * FindText, IsAllowMultiSelect, IsAllowAddNew, IsAllowProdAddNew and IsFilterCCode.
 */
using System.Data;

namespace Garbenix.BaseClasses
{
    public class FindWindowParamsBase
    {
        public FindResult m_FindResultReturn;

        public string FindText { get; set; }
        public bool IsAllowMultiSelect { get; set; }
        public bool IsAllowAddNew { get; set; }
        public bool IsAllowProdAddNew { get; set; }
        public DataTable IsProdAddDtTable { get; set; }
        public string ResultMutiCode { get; set; }
        public bool IsMultiButtonOnly { get; set; }
        public string sCallType { get; set; }
        public string CustomExtra1 { get; set; }
        public string CustomExtra2 { get; set; }
        public bool m_FindResultReturnYn { get; set; }
        public bool IsMootoProdSerch { get; set; }

        public FindWindowParamsBase(string _findText = "", string _sErrorMessage = "")
        {
            FindText = _findText;
        }
        public bool IsFilterCCode { get;  set; }

        /// <summary>
        /// Nested here, so m_FindResultReturn uses this enum, not FindWindowHelper.FindResult.
        /// </summary>
        public enum FindResult
        {
            NONE, CLOSE, SELECTED, SHOW_DIALOG, SHOW_ADDNEW, SHOW_PRODADDNEW
        }

        /// <summary>
        /// 윈도우 테마 타입 ex) BLACK, LIGHTGRAY, GRAY, BLUE, BLUEGRAY
        /// </summary>
        public string ThemeName { get; set; }
    }
}
