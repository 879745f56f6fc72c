namespace Garbenix.DbObject
{
    /// <summary>
    /// 다중단가계산기준 (옵션 "다중단가계산기준Buy/Sale"의 정수값, 기본값 0)
    /// </summary>
    public enum MultiPriceBaseType
    {
        Default = 0
    }
}
