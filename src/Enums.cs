namespace Garbenix
{
    /// <summary>
    /// 프로그램 종류 (뮤텍스 이름 등에 ToString()으로 쓰임)
    /// </summary>
    public enum AppKinds
    {
        CS
    }

    /// <summary>
    /// 저장 방법
    /// </summary>
    public enum SaveMode
    {
        NONE,
        ADDNEW,     // 신규
        EDIT,       // 수정
        COPY        // 복사
    }

    /// <summary>
    /// 거래처 구분 (GVar.BizModeTitle의 인덱스, multi_price.biztype)
    /// </summary>
    public enum BizMode
    {
        SALE = 0,       // 매출처
        BUY = 1,        // 매입처
        MAKER = 2       // 제조사 (단가는 매입처 것을 씀)
    }

    /// <summary>
    /// 계정 장부 구분
    /// </summary>
    public enum AccountBookType
    {
        None,
        Debit,
        Credit,
        CloseDr,
        CloseCr,
        PaymentVoucher,     // 출금전표
        DepositSlip         // 입금전표
    }

    /// <summary>
    /// 차변/대변
    /// </summary>
    public enum AccountDrCrType
    {
        Debit,
        Credit
    }

    /// <summary>
    /// 판매 구분 (sale_type)
    /// </summary>
    public enum SaleType
    {
        SaleOfMoney,
        SaleOfCredit,
        ReturnOfMoney,
        ReturnOfCredit,
        FreeOfMoney,
        FreeOfCredit,
        FreeOther
    }

    /// <summary>
    /// 판매 구분 분류 (판매/반품/무상)
    /// </summary>
    public enum SaleTypesCategory
    {
        NormalCategory,
        ReturnCategory,
        FreeCategory
    }

    /// <summary>
    /// 조회 기간 설정
    /// </summary>
    public enum TermSettingType
    {
        TODAY,
        FROM_YESTERDAY,
        ONE_MONTH,
        THIS_MONTH,
        LAST_MONTH
    }
}
