using System.Windows;

namespace Garbenix.Modules.FormParms
{
    /// <summary>
    /// 상품 조회 팝업창에서 상품 등록 후 저장시 넘겨줄 Params
    /// </summary>
    public class SaveParams
    {
        /// <summary>
        /// 한번의 입력 후 계속 입력할지 여부
        /// </summary>
        public bool IsAllowMultiInsert { get; set; }
    }
}
