/*
 * Holds settable query values for sale rows: a customer code and name, and a DateFrom to DateTo
 * range.
 */
using System;
using System.Windows;

namespace Garbenix.Modules.FormParms
{
    /// <summary>
    /// 판매 그리드 가져오기 Parameter
    /// </summary>
    class SaleSelectParams
    {
        public int CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
