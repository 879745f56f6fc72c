/*
 * Loads, caches and writes the key/value rows of the options table and turns them into typed
 * settings fields. LoadAllOptions reads every optname/optvalue pair into the m_data dictionary,
 * then parses each known key through GetValue with a per-key default. It must run before the
 * fields are read; until then they hold their C# defaults. GetValue serves values from that cache
 * or, on request, straight from the database, and records whether the default was returned so
 * IsLastValueDefault can report it. SetValue and DeleteKey change the database row and the cache
 * together, and the static GetLastBeginMonth combines the static LastBeginMonth with a query on
 * customer_begin_balance.
 */
using MjLib.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace Garbenix.DbObject
{
    /// <summary>
    /// Settings for the one Database passed to the constructor; the public fields are plain mutable
    /// fields refreshed in place by each LoadAllOptions call, so code holding this instance sees
    /// the new values after a reload.
    /// </summary>
    public class Options : MjLib.IConfigManager
    {
        /// <summary>
        /// Connection used by every read and write on the options table except the static
        /// GetLastBeginMonth, which takes its own Database argument.
        /// </summary>
        private Database m_db;
        /// <summary>
        /// In-memory copy of the options table keyed by optname; filled by LoadAllOptions, kept in
        /// step by SetValue and DeleteKey, and not touched by real-time GetValue reads.
        /// </summary>
        private Dictionary<string, string> m_data;
        /// <summary>
        /// Result flag of the most recent GetValue call, shared by every caller of this instance,
        /// so it must be read through IsLastValueDefault right after the GetValue call it refers
        /// to.
        /// </summary>
        private bool m_IsLastValueDefault;

        public int OptQtyDecNum;        //수량소수점수
        public int OptPriceDecNum;      //단가소수점수
        public int OptAmtDecNum;        //금액소수점수
        public int OptWgtDecNum;        //무게소수점수
        public bool OptUseSpecialPrice; //특별단가사용
        public int OptSpecialPriceType; //특별단가적용방식
        public bool OptUseSpecialDc;    //특별DC사용
        public int OptSpecialDcInputType;   //전표DC입력방식
        public int OptDcApplyAmtType;   //DC계산금액필드
        public bool OptUseCustDcToPrice; //일괄DC적용방식
        public bool OptUseSpPriceAndBatchDC; //특별단가거래처할인
        public bool OptUseSpPriceTermMsgDC; //특별단가적용기간메세지
        public int g_iSpPriceTermMsgDC; //특별할인에 대한 기간 메시지 활성조건
        public bool OptUseMultiPriceAndBatchDC; //다중단가수동거래처할인
        public int OptPriceInputType;   //전표단가입력방식
        public bool OptPricePercentAlert;   //전표단가입력방식알림
        public bool OptFixUserStore;    //사용자기본창고고정
        public bool OptLowPriceAlarm;   //매출가낮을경우알림
        public bool OptLowPriceAlarmBuy;//매입가낮을경우알림
        public bool OptCngBasicUnit_Buy;    // 기초단가변경Buy
        public bool OptCngBasicUnit_BuyOrd; // 기초단가변경BuyOrd
        public bool OptCngBasicUnit_Sale;   // 기초단가변경Sale
        public bool OptCngBasicUnit_SaleOrd;    // 기초단가변경SaleOrd
        public bool OptAllowTStop;  // 기능제한_거래중단
        public int g_iMultiPriceNo = 0; //선택가능한 다중단가
        public int g_iMPriceSelection;  //납품서 다중단가선택 강제여부
        public int g_iMPriceSelectionOnPos; //포스 다중단가선택 강제여부
        public int OptBarcodeAutoLen;   //바코드자동생성길이
        public int OptTaxRoundType;     //부가세반올림처리
        public int OptProfitFormulaType;    //이익률계산방식
        public int OptStockAlert;       //적정재고부족알림
        public int OptDecStandard;       //할인원단위기준설정
        /// <summary>
        /// Static, so it is shared by every Options instance and holds whatever the most recent
        /// LoadAllOptions on any instance stored; GetLastBeginMonth depends on it being a six-digit
        /// yyyyMM string or "000000".
        /// </summary>
        public static string LastBeginMonth;//최종기초년월
        public MultiPriceBaseType BuyMultiPriceBaseType;//다중단가계산기준Buy
        public MultiPriceBaseType SaleMultiPriceBaseType;//다중단가계산기준Sale
        /// <summary>
        /// Falls back to 1900-01-01 when the stored value is missing or not a valid date.
        /// </summary>
        public DateTime LastClosingDate;    //최종마감일자
        public bool OptBoxInput;    //박스직접입력
        public bool OptLockAmount;    //공급가액입력잠금
        public string OptCountry;       // 국가 (KR:대한민국, US:미국, AU:호주, VN:비엣남, RU:러시아)
        /// <summary>
        /// Backing field for OptVatPercent; set it only through that property so VAT_C and SUPPLY_C
        /// stay derived from it.
        /// </summary>
        private double vatPercent;       //부가세율 (0 ~ 100를 실제로 사용하려면 0~1으로 변환해야함)
        #region [ addon ] -------------------------
        public bool OptReturnStoreHouseUse;//반품창고자동등록
        public int OptReturnStoreHouseCode;//반품창고코드
        public bool OptUseStockShare;      // 사업장재고공유
        public string g_sCardAccount_Buy;              //신용카드계정과목(매입)
        public string g_sCardAccount_Sale;             //신용카드계정과목(매출)
        public bool OptRealBalanceYn;   //실시간 잔액여부
        public bool OptLockTaxedSale;	//계산서발행매출잠금
        public bool OptRepairCollectYn;	//점검복구대상수집여부
        public bool OptPosSettingScroll;   //포스설정창스크롤여부
        public bool OptEtaxOnlyYn; // 전자발행만가능
        public bool OptSaleOfficeBigoYn; // 사업장입출고비고남기기

        public bool AddonProductSet;
        public int ProductSetType;  //세트상품처리방식
        public int ProductSetType_BoxManage2;  //세트상품처리방식_신박스관리

        public bool AddonBoxManage2;        //박스관리2
        public bool AddonPointManage;       //포인트관리
        public bool AddonProjectManage;     //프로젝트상품관리
        public bool AddonWMS;       //WMS
        public bool AddonSaleDelivery;      //매출배송
        public bool AddonCustShare;  // 거래처통합관리 여부
        public bool AddonAutoBuyOrder; // 자동발주
        public bool AddonPosCustomerChange; // POS매출거래처일괄변경
        public int OptUseSmartPhoneCount; //스마트폰 연동 수
        public bool OptDemoSmartPhone;
        public bool AddonSoltelio;
        public bool AddonShopManage;  // 쇼핑몰(스마트스토어 등)
        public bool AddonChukSan;
        public bool AddonCMSLink;
        public bool AddonShopLinker;  // 오픈마켓Pro
        public bool AddonOpenMarketLite;  // 오픈마켓Lite
        public bool AddonIsProdSetMulti_BoxManage2;
        public int OptDcRateType;//퍼센트DC기준금액
        public bool AddonHomeTax;   //국세청홈텍스
        public bool AddonOfficesDirector;   //총판관리옵션
        public int g_iCCode2MAXLength;  //거래처관리코드길이
        public bool AddonWeblink;
        public bool AddonTalraVio;
        public bool AddonJejoPro;    //제조관리옵션
        public bool AddonCID_Centrex;   //CID(센트릭스)
        public bool AddonShopOrderManageYn; //쇼핑몰연동(쇼핑주문관리)
        public bool AddonAllalor;
        public bool AddonGodo5; // godo5연동옵션
        public bool AddonSaleTaxBatchYn;    //매출세금계산서일괄
        public bool AddonDeliveryilogen;     //아이로젠택배
        public bool AddonSerialManager;  // 시리얼관리
        public bool AddonLedgerReportMultiEmail;  // 원장다중메일
        public bool AddonSaleOutResult; // 출고확정기능
        public bool AddonUserLog; // 사용자 로그기록
        public bool AddonAutoCRCardRecv; // 신용카드 자동정산
        public bool AddonIxradex;
        public bool AddonExpirationDate; // 유통기한
        public bool AddonExpirationDate2; // 유통기한 운영 반영 전 옵션 추가
        public bool AddonCopyCustomer;  // 거래처 복사
        public bool AddonBundleDisCount; //묶음할인
        public bool AddonCardBuyReport; // 카드매입내역조회
        public bool AddonCardSaleReport; // 카드입금내역조회
        public bool AddonMelsavia;
        public bool AddonElectronSign;
        public bool AddonBoxPrice; // 박스단가
        public bool AddonDaltelioYn;
        public bool AddonBramezaYn;
        public bool AddonCafe24;
        public bool AddonCp2201Yn;
        public bool AddonOffline; // 오프라인
        public bool AddonOrderCheck; // 카페24 주문확인
        public bool AddonMidaviaYn;
        public bool AddonWms;
        public bool AddonBritetiaCST;
        public bool AddonAnimalTrace;
        public bool AddonDeliveryCj;        //택배 - cj대한통운
        public bool AddonMdeq;              //의료기기공급내역보고
        public bool AddonExpriation; // 소비기한관리
        public bool OptSearchSpaceCut; // 검색시 띄어쓰기로 구분

        public bool OptUdiStockAlert; //UDI재고부족알림
        public bool OptUdiEasy; //UDI간편처리
        public bool OptUdiNoStock; //UDI재고관리안함
        public bool OptUdiCopy;
        public bool OptOverCompSn;  // 해외사업자번호입력여부(기본값 0)
        
        public bool AddonChangeReturnDate;//반품일자변경

        public bool OptAutoCalMoveAvgYN;        //자동원가계산_이동평균사용
        public string OptAutoCalMoveAvgTime;    //자동원가계산_이동평균체크시간

        public bool AddonPlayAuto;     //플레이오토연동
        public bool AddonGarmelin;
        public bool AddonOnlineOrderAlert; // 온라인주문알림
        public bool AddonHmh563Yn;
        public bool AddonMarsaYn;   // 간편패킹처리 메뉴 (옵션 키 없음: 항상 false)
        public bool AddonMjOpenMarket; // 오픈마켓 연결
        public bool AddonSpecialPriceSetHidden; // 특별단가지정 숨기기
        public int OptBasePackingData; //패킹처리기준구분

        public int OptAmtOneRoundType; //공급가액 원단위 반올림 처리
        public int OptTaxOneRoundType; //부가세 원단위 반올림 처리
        public int OptVatTypeFix; //부가세구분고정
        #endregion  

        /// <summary>
        /// Setting the rate recomputes both factors at once: a value of 10 gives VAT_C = 10 / 100 =
        /// 0.1 and SUPPLY_C = 1 + 0.1 = 1.1.
        /// </summary>
        public double OptVatPercent
        {
            /* 로컬 VAT 퍼센트를 처리하여 0-100과 0-1 범위 모두에서 VAT를 쉽게 계산할 수 있도록 합니다. */
            get
            {
                return vatPercent;
            }
            set
            {
                vatPercent = value;
                VAT_C = value / 100;
                SUPPLY_C = 1 + VAT_C;
            }
        }

        /// <summary>
        /// Only the OptVatPercent setter assigns this, so it stays 0 until a rate has been set, for
        /// example by LoadAllOptions.
        /// </summary>
        public double SUPPLY_C // 부가세율에 의해 자동으로 설정됩니다.
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the rate as a fraction, so a rate of 10 is stored here as 0.1.
        /// </summary>
        public double VAT_C // SUPPLY_C와 동일
        {
            get;
            private set;
        }



        /// <summary>
        /// Only stores the connection and creates an empty cache; no option is read until
        /// LoadAllOptions is called.
        /// </summary>
        public Options( Database _db )
        {
            m_db = _db;
            m_data = new Dictionary<string, string>();
        }


        /// <summary>
        /// Returns false without parsing anything when the reader cannot be opened or any exception
        /// is raised while reading rows; in those cases every field keeps its previous value, and
        /// the cache may be empty or only partly filled.
        /// </summary>
        public bool LoadAllOptions()
        {
            // The cache is emptied first so keys deleted from the table since the last load do not
            // survive a reload.
            m_data.Clear();
            string sql = "SELECT optname, optvalue FROM options";

            // Shared scratch value for every TryParse below; each field is assigned only when its
            // own parse succeeds, so an unparsable stored value leaves that field unchanged rather
            // than resetting it.
            int tempNum;
            double tempDouble;

            try
            {
                DbDataReader reader;
                if( !m_db.ExecuteReader( sql, out reader, true ) )
                    return false;

                // Each row becomes one cache entry; a NULL column yields an empty string through
                // ToString.
                while( reader.Read() )
                {
                    // Dictionary.Add throws on a repeated optname, which sends control to the
                    // catch block and makes the whole load return false.
                    m_data.Add( reader[0].ToString(), reader[1].ToString() );
                }
                reader.Dispose();
            }
            catch( Exception ex )
            {
                // Exceptions are passed to the shared handler and reported as a false return
                // rather than thrown to the caller.
                GMod.ExceptionCommon( ex );
                return false;
            }

            // 파싱
            if( int.TryParse( GetValue( "수량소수점수", "0" ), out tempNum ) )		//수량소수점수
                OptQtyDecNum = tempNum;

            if( int.TryParse( GetValue( "단가소수점수", "0" ), out tempNum ) )		//단가소수점수
                OptPriceDecNum = tempNum;

            if( int.TryParse( GetValue( "금액소수점수", "0" ), out tempNum ) )		//금액소수점수
                OptAmtDecNum = tempNum;

            if( int.TryParse( GetValue( "무게소수점수", "2" ), out tempNum ) )		//무게소수점수
                OptWgtDecNum = tempNum;

            // Boolean options count as on only for the exact value 1, so a stored "2" or "-1"
            // reads as false, while a value that fails to parse leaves the field unchanged.
            if( int.TryParse( GetValue( "특별단가사용", "1" ), out tempNum ) )	//특별단가사용
                OptUseSpecialPrice = tempNum == 1;

            if( int.TryParse( GetValue( "특별단가적용방식", "0" ), out tempNum ) )	//특별단가적용방식
                OptSpecialPriceType = tempNum;

            if( int.TryParse( GetValue( "특별DC사용", "1" ), out tempNum ) )		//특별DC사용
                OptUseSpecialDc = tempNum == 1;

            if( int.TryParse( GetValue( "전표DC입력방식", "0" ), out tempNum ) )	//전표DC입력방식
                OptSpecialDcInputType = tempNum;

            if( int.TryParse( GetValue( "DC계산금액필드", "0" ), out tempNum ) )	//DC계산금액필드
                OptDcApplyAmtType = tempNum;

            if( int.TryParse( GetValue( "일괄DC적용방식", "0" ), out tempNum ) )	//일괄DC적용방식
                OptUseCustDcToPrice = tempNum == 1;

            if( int.TryParse( GetValue( "특별단가거래처할인", "0" ), out tempNum ) )	//특별단가거래처할인
                OptUseSpPriceAndBatchDC = tempNum == 1;

            if( int.TryParse( GetValue( "특별단가적용기간메세지", "0" ), out tempNum ) )	//특별단가적용기간메세지
                OptUseSpPriceTermMsgDC = tempNum == 1;

            if( int.TryParse( GetValue( "부가세반올림처리", "0" ), out tempNum ) )	//부가세반올림처리
                OptTaxRoundType = tempNum;

            if( int.TryParse( GetValue( "공급가액원단위반올림처리", "0" ), out tempNum ) )	//공급가액원단위반올림처리
                OptAmtOneRoundType = tempNum;

            if( int.TryParse( GetValue( "부가세원단위반올림처리", "0" ), out tempNum ) )	//부가세원단위반올림처리
                OptTaxOneRoundType = tempNum;

            if( int.TryParse( GetValue( "부가세구분고정", "0" ), out tempNum ) )	//부가세구분고정
                OptVatTypeFix = tempNum;

            if( int.TryParse( GetValue( "전표단가입력방식", "0" ), out tempNum ) )	//전표단가입력방식
                OptPriceInputType = tempNum;

            if( int.TryParse( GetValue( "전표단가입력방식알림", "0" ), out tempNum ) )	//전표단가입력방식알림
                OptPricePercentAlert = tempNum == 1;

            if( int.TryParse( GetValue( "사용자기본창고고정", "0" ), out tempNum ) )	//사용자기본창고고정
                OptFixUserStore = tempNum == 1;

            if( int.TryParse( GetValue( "매출가낮을경우알림", "0" ), out tempNum ) )	//매출가낮을경우알림
                OptLowPriceAlarm = tempNum == 1;

            if( int.TryParse( GetValue( "매입가낮을경우알림", "0" ), out tempNum ) )   //매입가낮을경우알림
                OptLowPriceAlarmBuy = tempNum == 1;

            if( int.TryParse( GetValue( "기초단가변경Buy", "0" ), out tempNum ) )	// 기초단가변경Buy
                OptCngBasicUnit_Buy = tempNum == 1;

            if( int.TryParse( GetValue( "기초단가변경BuyOrd", "0" ), out tempNum ) )	// 기초단가변경BuyOrd
                OptCngBasicUnit_BuyOrd = tempNum == 1;

            if( int.TryParse( GetValue( "기초단가변경Sale", "0" ), out tempNum ) )	// 기초단가변경Sale
                OptCngBasicUnit_Sale = tempNum == 1;

            if( int.TryParse( GetValue( "기초단가변경SaleOrd", "0" ), out tempNum ) )	// 기초단가변경SaleOrd
                OptCngBasicUnit_SaleOrd = tempNum == 1;

            if( int.TryParse( GetValue( "기능제한_거래중지", "0" ), out tempNum ) )	// 기능제한_거래중단
                OptAllowTStop = tempNum == 1;

            if( int.TryParse( GetValue( "다중단가선택창", "0" ), out tempNum ) )	//다중단가선택창
                g_iMPriceSelection = tempNum;

            if( int.TryParse( GetValue( "다중단가선택창POS", "0" ), out tempNum ) )	//다중단가선택창POS
                g_iMPriceSelectionOnPos = tempNum;

            // Stored numbers are used as they are; no range check is applied, so a negative or
            // zero length passes through unchanged.
            if( int.TryParse( GetValue( "바코드자동생성길이", "6" ), out tempNum ) )	//바코드자동생성길이
                OptBarcodeAutoLen = tempNum;

            if( int.TryParse( GetValue( "이익률계산방식", "0" ), out tempNum ) )	//이익률계산방식
                OptProfitFormulaType = tempNum;

            if( int.TryParse( GetValue( "적정재고부족알림", "3" ), out tempNum ) )	//적정재고부족알림
                OptStockAlert = tempNum;

            // The integer is cast straight to the enum, so a stored number with no matching
            // MultiPriceBaseType member is still kept as that raw value.
            if( int.TryParse( GetValue( "다중단가계산기준Buy", "0" ), out tempNum ) )	//다중단가계산기준Buy
                BuyMultiPriceBaseType = (MultiPriceBaseType)tempNum;

            if( int.TryParse( GetValue( "다중단가계산기준Sale", "0" ), out tempNum ) )	//다중단가계산기준Sale
                SaleMultiPriceBaseType = (MultiPriceBaseType)tempNum;

            // Stored without validation; GetLastBeginMonth later calls int.Parse on it, so a
            // non-numeric stored value makes that method throw.
            LastBeginMonth = GetValue( "최종기초년월", "000000" );

            // DateTime.TryParse writes DateTime.MinValue into the out field on failure, so the
            // explicit 1900-01-01 assignment is what gives a bad stored value the same fallback as
            // a missing one.
            if( !DateTime.TryParse( GetValue( "최종마감일자", "1900-01-01" ), out LastClosingDate ) )
                LastClosingDate = new DateTime( 1900, 1, 1 );

            if( int.TryParse( GetValue( "박스직접입력", "0" ), out tempNum ) )	//박스직접입력
                OptBoxInput = tempNum == 1;

            // Account codes are kept as strings with fixed defaults and are not parsed or checked.
            g_sCardAccount_Buy = GetValue( "신용카드계정과목(매입)", "25300" );	//신용카드계정과목(매입)

            g_sCardAccount_Sale = GetValue( "신용카드계정과목(매출)", "12000" );	//신용카드계정과목(매출)

            if( int.TryParse( GetValue( "실시간잔액여부", "1" ), out tempNum ) )	//실시간 잔액여부
                OptRealBalanceYn = tempNum == 1;

            if( int.TryParse( GetValue( "계산서발행매출잠금", "0" ), out tempNum ) )	//계산서발행매출잠금
                OptLockTaxedSale = tempNum == 1;

            if( int.TryParse( GetValue( "공급가입력잠금", "0" ), out tempNum ) )	//공급가입력잠금
                OptLockAmount = tempNum == 1;

            if( int.TryParse( GetValue( "반품창고자동등록", "0" ), out tempNum ) )	//반품창고자동등록
                OptReturnStoreHouseUse = tempNum == 1;

            if( int.TryParse( GetValue( "반품창고코드", "1" ), out tempNum ) )	//반품창고코드
                OptReturnStoreHouseCode = tempNum;

            if( int.TryParse( GetValue( "사업장재고공유", "0" ), out tempNum ) )	// 사업장재고공유
                OptUseStockShare = tempNum == 1;

            if( int.TryParse( GetValue( "전자발행만가능", "0" ), out tempNum ) )	// 전자발행만가능
                OptEtaxOnlyYn = tempNum == 1;

            if( int.TryParse( GetValue( "사업장입출고비고남기기", "0" ), out tempNum ) )	// 사업장입출고비고남기기
                OptSaleOfficeBigoYn = tempNum == 1;


            // 할인 원단위 기준 설정
            if( int.TryParse( GetValue( "할인원단위기준설정", "0" ), out tempNum ) )
                OptDecStandard = tempNum;

            // Always false after a load, whatever the options table contains.
            OptUseMultiPriceAndBatchDC = false;

            OptCountry = GetValue("국가", "KR");

            // 부가세율 관련 설정
            if (double.TryParse(GetValue("부가세율", "10"), out tempDouble))          
                OptVatPercent = tempDouble;
            else
                OptVatPercent = 10;
            // 점검복구대상수집여부
            if (int.TryParse(GetValue("점검복구대상수집여부", "1"), out tempNum))
                OptRepairCollectYn = (tempNum == 1);

            // 포스설정창스크롤여부
            if (int.TryParse(GetValue("포스설정창스크롤여부", "1"), out tempNum))
                OptPosSettingScroll = tempNum == 1;

            // 검색시 띄어쓰기로 구분
            if (int.TryParse(GetValue("검색시띄어쓰기로구분", "0"), out tempNum))
                OptSearchSpaceCut = (tempNum == 1);

            if (int.TryParse(GetValue("해외사업자번호입력여부", "0"), out tempNum))
                OptOverCompSn = (tempNum == 1);


            //자동원가계산_이동평균사용
            if (int.TryParse(GetValue("자동원가계산_이동평균사용", "1"), out tempNum))
                OptAutoCalMoveAvgYN = tempNum == 1;

            //자동원가계산_이동평균체크시간
            OptAutoCalMoveAvgTime  = GetValue("자동원가계산_이동평균체크시간", "1900-01-01");
            #region [ addon ] ---------------------
            // Addon switches are on only when the stored integer equals one specific number; the
            // default 0 or any other integer turns the flag off, and an unparsable value leaves
            // the previous state.
            if (int.TryParse(GetValue("addon_세트관리", "0"), out tempNum))         //세트관리
                AddonProductSet = (tempNum == 652852);
            // The set handling mode is read only while the set addon is on; otherwise
            // ProductSetType keeps whatever value it had before this load.
            if (AddonProductSet)
            {
                if (int.TryParse(GetValue("세트상품처리방식", "0"), out tempNum))   //세트상품처리방식
                    ProductSetType = tempNum;
            }
            if (int.TryParse(GetValue("addon_박스관리2", "0"), out tempNum))         //박스관리2
                AddonBoxManage2 = (tempNum == 475813);
            if (int.TryParse(GetValue("addon_포인트관리", "0"), out tempNum))        //포인트관리
                AddonPointManage = (tempNum == 931745);
            if (int.TryParse(GetValue("addon_프로젝트관리", "0"), out tempNum))     //프로젝트관리
                AddonProjectManage = (tempNum == 518981);
            if (int.TryParse(GetValue("addon_WMS", "0"), out tempNum))              //WMS
                AddonWMS = (tempNum == 739749);
            if (int.TryParse(GetValue("addon_매출배송", "0"), out tempNum))         //매출배송
                AddonSaleDelivery = (tempNum == 491753);
            if (int.TryParse(GetValue("addon_거래처통합관리", "0"), out tempNum))   // 거래처통합관리
                AddonCustShare = (tempNum == 330524);
            if (int.TryParse(GetValue("addon_POS매출거래처일괄변경", "0"), out tempNum))   // POS매출거래처일괄변경
                AddonPosCustomerChange = (tempNum == 137912);
            if (int.TryParse(GetValue("addon_생산관리(대일CST)", "0"), out tempNum))   // 생산관리
                AddonBritetiaCST = (tempNum == 200622);
            if (int.TryParse(GetValue("addon_축산물관리", "0"), out tempNum))   // 축산물관리
                AddonAnimalTrace = (tempNum == 200623);
            if (int.TryParse(GetValue("addon_자동발주", "0"), out tempNum))   // 자동발주
                AddonAutoBuyOrder = (tempNum == 814787);
            if (int.TryParse(GetValue("addon_피플앤피쉬", "0"), out tempNum))
                AddonSoltelio = (tempNum == 138396);
            if (int.TryParse(GetValue("addon_대성활어", "0"), out tempNum))
                AddonWeblink = (tempNum == 138497);
            if (int.TryParse(GetValue("addon_툴스마트", "0"), out tempNum))
                AddonTalraVio = (tempNum == 138598);
            if (int.TryParse(GetValue("addon_사용자로그기록", "0"), out tempNum))   // 사용자 로그기록
                AddonUserLog = (tempNum == 214778);

            if (int.TryParse(GetValue("addon_신용카드자동정산", "0"), out tempNum))   // 신용카드 자동정산
                AddonAutoCRCardRecv = (tempNum == 792849);
            if (int.TryParse(GetValue("addon_PDA-R 전자서명", "0"), out tempNum))   // PDA-R 전자서명
                AddonElectronSign = (tempNum == 231857);

            if (int.TryParse(GetValue("addon_쇼핑몰연동", "0"), out tempNum))   //쇼핑몰연동(기존 오픈마켓)
                AddonShopManage = (tempNum == 180514);

            if (int.TryParse(GetValue("addon_CMS연동", "0"), out tempNum))   //CMS연동
                AddonCMSLink = (tempNum == 178896);

            if (int.TryParse(GetValue("addon_오픈마켓Pro", "0"), out tempNum))   //오픈마켓Pro
                AddonShopLinker = (tempNum == 181205);

            if (int.TryParse(GetValue("addon_오픈마켓Lite", "0"), out tempNum))   //오픈마켓Lite
                AddonOpenMarketLite = (tempNum == 190227);

            if (int.TryParse(GetValue("addon_축산물이력제", "0"), out tempNum))
                AddonChukSan = (tempNum == 146684);

            // 거래처관리코드길이
            if (int.TryParse(GetValue("거래처관리코드길이", "20"), out tempNum))
                g_iCCode2MAXLength = tempNum;

            if (int.TryParse(GetValue("퍼센트DC기준금액", "0"), out tempNum))	//퍼센트DC기준금액
                OptDcRateType = tempNum;

            if (int.TryParse(GetValue("addon_볼박스관리", "0"), out tempNum))         //볼박스관리
                AddonIsProdSetMulti_BoxManage2 = (tempNum == 157535);
            // This condition reads AddonIsProdSetMulti_BoxManage2 from the GVar.ConfigDB object,
            // not from the field just assigned above, so ProductSetType_BoxManage2 depends on that
            // object's state at this moment.
            if (AddonBoxManage2 && GVar.ConfigDB.AddonIsProdSetMulti_BoxManage2) //볼박스관리에서 사용
            {
                if (int.TryParse(GetValue("세트상품처리방식_신박스관리", "0"), out tempNum))  //세트상품처리방식_신박스관리
                    ProductSetType_BoxManage2 = tempNum;
            }
            if (int.TryParse(GetValue("addon_국세청홈텍스연동", "0"), out tempNum))   //국세청홈텍스
                AddonHomeTax = (tempNum == 190424);

            if (int.TryParse(GetValue("addon_총판관리옵션", "0"), out tempNum))   //총판관리옵션
                AddonOfficesDirector = (tempNum == 190426);

            if (int.TryParse(GetValue("addon_제조관리옵션", "0"), out tempNum))   //제조관리옵션
                AddonJejoPro = (tempNum == 200611);

            if (int.TryParse(GetValue("addon_CID(센트릭스)", "0"), out tempNum))   //CID(센트릭스)
                AddonCID_Centrex = (tempNum == 300200);
            
            //쇼핑몰 연동(쇼핑주문관리)
                if(GVar.License.RegisterID == "customer_a01" || GVar.License.RegisterID == "customer_a02")
                    AddonShopOrderManageYn = true;
                else
                    AddonShopOrderManageYn = false;

            // For this register ID the three flags are forced on and their option rows are not
            // read at all; every other ID reads them from the table.
            if (GVar.License.RegisterID == "zalbereltest")
            {
                AddonAllalor = true;
                AddonIxradex = true;
                AddonMelsavia = true;
            }
            else
            {
           
                if (int.TryParse(GetValue("addon_무토주문개발", "0"), out tempNum))
                    AddonAllalor = (tempNum == 200413);
                if (int.TryParse(GetValue("addon_푸드랩주문개발", "0"), out tempNum))
                    AddonIxradex = (tempNum == 201527);
                if (int.TryParse(GetValue("addon_현동주문개발", "0"), out tempNum))
                    AddonMelsavia = (tempNum == 200702);
            }

            if (int.TryParse(GetValue("addon_고도몰5연동", "0"), out tempNum))   //고도몰5연동 godo5
                AddonGodo5 = (tempNum == 900429);

            // The same option row is compared against two different numbers, so AddonCafe24 and
            // AddonOrderCheck are each on only when the stored value equals their own number.
            if (int.TryParse(GetValue("addon_카페24연동", "0"), out tempNum))   // 카페24연동 cafe24
                AddonCafe24 = (tempNum == 519021);

            if (int.TryParse(GetValue("addon_카페24연동", "0"), out tempNum))   // 카페24 주문확인
                AddonOrderCheck = (tempNum == 785599);

            if (int.TryParse(GetValue("addon_매출세금계산서일괄", "0"), out tempNum))   //매출세금계산서일괄
                AddonSaleTaxBatchYn = (tempNum == 960707);

            if (int.TryParse(GetValue("addon_고도몰5로젠택배", "0"), out tempNum))   //아이로젠택배
                AddonDeliveryilogen = (tempNum == 270611);

            if (int.TryParse(GetValue("addon_시리얼관리", "0"), out tempNum))   // 시리얼관리
                AddonSerialManager = (tempNum == 200911);

            if (int.TryParse(GetValue("addon_원장다중메일", "0"), out tempNum))   // 원장다중메일
                AddonLedgerReportMultiEmail = (tempNum == 210112);

            if (int.TryParse(GetValue("addon_출고확정기능", "0"), out tempNum))   // 출고확정기능
                AddonSaleOutResult = (tempNum == 210215);

            if (int.TryParse(GetValue("addon_유통기한관리", "0"), out tempNum))  // 유통기한관리
                AddonExpirationDate = (tempNum == 210531);

            if (int.TryParse(GetValue("addon_유통기한관리2", "0"), out tempNum))  // 유통기한관리2
                AddonExpirationDate2 = (tempNum == 220512);

            if (int.TryParse(GetValue("addon_묶음할인", "0"), out tempNum))   // 묶음할인
                AddonBundleDisCount = (tempNum == 210504);


            if (int.TryParse(GetValue("addon_카드매입내역조회", "0"), out tempNum))   // 카드매입내역조회
                AddonCardBuyReport = (tempNum == 210614);

            if (int.TryParse(GetValue("addon_카드입금내역조회", "0"), out tempNum))   // 카드입금내역조회
                AddonCardSaleReport = (tempNum == 210615);

            if (int.TryParse(GetValue("addon_박스단가", "0"), out tempNum))   // 박스단가
                AddonBoxPrice = (tempNum == 210825);
           
            if (int.TryParse(GetValue("addon_오프라인", "0"), out tempNum))   // 오프라인
                AddonOffline = (tempNum == 211105);


            // The license check runs after the table read, so for this register ID AddonBoxPrice
            // ends up true whatever the table holds.
            if (GVar.License.RegisterID == "zalberel_")
            {
                AddonBoxPrice = true;
            }

            // Set from the register ID alone, so it is recomputed on every load and has no option
            // row.
            if (GVar.License.RegisterID == "daltelio2396")
            {
                AddonDaltelioYn = true;
            }
            else
            {
                AddonDaltelioYn = false;
            }

            // For this register ID the flag is forced on; for any other ID it comes from its
            // option row, and an unparsable stored value leaves the previous state.
            if (GVar.License.RegisterID == "zalberel_")
            {
                AddonBramezaYn = true;
            }
            else
            {
                if (int.TryParse(GetValue("addon_향천주문개발", "0"), out tempNum))
                    AddonBramezaYn = (tempNum == 211004);
            }

            // Set from the register ID alone; every other ID gets false.
            if (GVar.License.RegisterID == "midavia")
            {
                AddonMidaviaYn = true;
            }
            else
            {
                AddonMidaviaYn = false;
            }


            // For this register ID the flag is forced on; for any other ID it comes from its
            // option row.
            if (GVar.License.RegisterID == "zalberel_")
            {
                AddonCp2201Yn = true;
            }
            else
            {
                if (int.TryParse(GetValue("addon_지얼주문개발", "0"), out tempNum))
                    AddonCp2201Yn = (tempNum == 211018);
            }

            if (int.TryParse(GetValue("addon_WMS관리옵션", "0"), out tempNum))   //WMS
                AddonWms = (tempNum == 202201);

            // Placed after the table read so that, for this register ID, the forced true overrides
            // whatever AddonWms got from the options table.
            if (GVar.License.RegisterID == "zalberel_")
            {
                AddonWms = true;
            }

            if (int.TryParse(GetValue("addon_거래처복사", "0"), out tempNum))   //거래처복사
                AddonCopyCustomer = (tempNum == 220502);

            if (int.TryParse(GetValue("addon_CJ택배연동", "0"), out tempNum))   //택배-CJ대한통운 
                AddonDeliveryCj = (tempNum == 220525);

            // The three UDI options are read whenever the addon value parses as an integer, which
            // includes the default "0", so they are loaded independently of whether AddonMdeq ends
            // up true.
            if (int.TryParse(GetValue("addon_의료기기공급내역보고", "0"), out tempNum))
            {
                AddonMdeq = (tempNum == 510475);

                if (int.TryParse(GetValue("UDI재고부족알림", "0"), out tempNum))
                    OptUdiStockAlert = (tempNum == 1);
                if (int.TryParse(GetValue("UDI간편처리", "0"), out tempNum))
                    OptUdiEasy = (tempNum == 1);
                if (int.TryParse(GetValue("UDI재고관리안함", "0"), out tempNum))
                    OptUdiNoStock = (tempNum == 1);
            }

            if (int.TryParse(GetValue("addon_소비기한관리", "0"), out tempNum))   // 소비기한관리
                AddonExpriation = (tempNum == 202301);

            if (int.TryParse(GetValue("addon_플레이오토연동", "0"), out tempNum))   // 플레이오토연동
                AddonPlayAuto = (tempNum == 230118);

            if (int.TryParse(GetValue("addon_반품일자변경", "0"), out tempNum))   // 반품일자변경
                AddonChangeReturnDate = (tempNum == 230119);

            
            // Set from a list of register IDs only; no option row is consulted.
            if (GVar.License.RegisterID == "zalberel" || GVar.License.RegisterID == "customer_b01" || GVar.License.RegisterID == "garmelin")
            {
                AddonGarmelin = true;
            }
            else
            {
                AddonGarmelin = false;
            }
            
            if (int.TryParse(GetValue("addon_온라인주문알림", "0"), out tempNum))   // 온라인주문알림
                AddonOnlineOrderAlert = (tempNum == 230221);

            // Set from a list of register IDs only; no option row is consulted.
            if (GVar.License.RegisterID == "evbeto" || GVar.License.RegisterID == "customer_c01" || GVar.License.RegisterID == "customer_c02")
            {
                AddonHmh563Yn = true;
            }
          else
            {
                AddonHmh563Yn = false;
            }

            if (int.TryParse(GetValue("addon_천년오픈마켓", "0"), out tempNum))   // 오픈마켓 연결
                AddonMjOpenMarket = (tempNum == 230410);
            // Runs after the table read, so for this register ID the flag is on whatever the table
            // holds.
            if (GVar.License.RegisterID == "zalberel") AddonMjOpenMarket = true;

            if (int.TryParse(GetValue("addon_특별단가지정", "0"), out tempNum))   // 특별단가지정 숨기기
                AddonSpecialPriceSetHidden = (tempNum == 230629);


            if (int.TryParse(GetValue("패킹처리기준구분", "0"), out tempNum))
                OptBasePackingData = tempNum;
            #endregion  

            // Reaching this point means the rows were read; individual values that failed to parse
            // do not turn the result into false.
            return true;
        }


        /// <summary>
        /// A call with two arguments binds to this overload rather than to the one with the
        /// optional parameter, and it always reads from the cache.
        /// </summary>
        public string GetValue( string _key, string _defaultValue )
        {
            return GetValue( _key, _defaultValue, false );
        }

        /// <summary>
        /// With _isRealTime true the value is fetched from the options table on every call and the
        /// cache is neither read nor updated; otherwise only m_data is consulted, so values written
        /// by another process are not seen until the next LoadAllOptions.
        /// </summary>
        public string GetValue( string _key, string _defaultValue, bool _isRealTime = false)
        {
            /* 만약 _defaultValue가 반환된 경우, m_IsLastValueDefault는 true가 아니면 false가 됩니다. */
            m_IsLastValueDefault = true;

            string retVal;
            if( _isRealTime )
            {
                // The key's single quotes are doubled by EscapeSql before it is placed inside the
                // quoted condition.
                retVal = m_db.GetMaxData( "options", "optvalue", "optname = '" + EscapeSql( _key ) + "'" );

                // An empty result is treated as a missing row, so a row whose stored value is the
                // empty string also yields the default.
                if( retVal == string.Empty )
                    return _defaultValue;
                else
                {
                    // A value that exists but equals the default still counts as default: looking
                    // up "부가세율" with default "10" when the row holds "10" leaves the flag true.
                    m_IsLastValueDefault = retVal == _defaultValue;
                    return retVal;
                }
            }
            else
            {
                if( !m_data.TryGetValue( _key, out retVal ) )
                    return _defaultValue;
                else
                {
                    m_IsLastValueDefault = retVal == _defaultValue;
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Reflects only the last GetValue call on this instance, including the many calls made
        /// inside LoadAllOptions.
        /// </summary>
        public bool IsLastValueDefault()
        {
            return m_IsLastValueDefault;
        }

        /// <summary>
        /// Writes to the database first and updates the cache only when the statement reports at
        /// least one affected row, so a failed write leaves the cache unchanged and returns false.
        /// </summary>
        public bool SetValue( string _key, string _value )
        {
            string sql = string.Empty;

            // The existence check decides between UPDATE and INSERT; it and the write are two
            // separate statements, with nothing here holding them together.
            if( m_db.IsExistRow( "options", string.Format( "optname='{0}'", EscapeSql( _key ) ) ) )	//Update
            {
                StringBuilder sb = new StringBuilder();

                sql = "UPDATE options SET ";
                // The value text is added through the Database helper; only the key in the WHERE
                // clause goes through EscapeSql.
                m_db.UpdateAppendA( sb, "optvalue", _value );
                sb.AppendFormat( " WHERE optname = '{0}'", EscapeSql( _key ) );
                sql += sb.ToString();
                // Zero affected rows counts as failure as well as an error result.
                if( m_db.ExecuteNonQuery( sql ) <= 0 )
                    return false;
            }
            else	//Insert
            {
                StringBuilder sb = new StringBuilder();

                sql = "INSERT INTO options (optname, optvalue) VALUES (";
                // Key and value are added through the same helper so they appear in the order of
                // the column list (optname, optvalue).
                m_db.InsertAppendA( sb, _key );
                m_db.InsertAppendA( sb, _value );

                sb.Append( ")" );
                sql += sb.ToString();

                if( m_db.ExecuteNonQuery( sql ) <= 0 )
                    return false;
            }

            // Adds the key when it was absent from the cache, covering both a new row and a row
            // that existed in the table but was not loaded.
            if( m_data.ContainsKey( _key ) )
                m_data[_key] = _value;
            else
                m_data.Add( _key, _value );

            return true;
        }

        /// <summary>
        /// Returns a "yyyy-MM" string. For example, with LastBeginMonth "202301", a target of May
        /// 2023 gives 202305 &gt; 202301 and returns "2023-01" without a query, while a target of
        /// December 2022 gives 202212 and asks customer_begin_balance for the latest month at or
        /// before it.
        /// </summary>
        public static string GetLastBeginMonth( Database _db, DateTime _destDate )
        {
            // "000000" is the load default, meaning no value was stored, and maps to the "0000-00"
            // marker.
            if( LastBeginMonth == "000000" )
                return "0000-00";
            else
            {
                // The target month is turned into a yyyyMM integer, for example 15 March 2024
                // becomes 202403.
                int iDestYyyymm = int.Parse( _destDate.ToString( "yyyyMM" ) );
                if
                (
                    _destDate == DateTime.MinValue ||
                    iDestYyyymm > int.Parse( LastBeginMonth )
                )
                    return string.Format( "{0}-{1}", LastBeginMonth.Substring( 0, 4 ), LastBeginMonth.Substring( 4, 2 ) );

                // The integer is written into the SQL as a number, so no quoting is needed.
                string sql = string.Format( "SELECT MAX(yyyymm) FROM customer_begin_balance WHERE yyyymm <= {0}", iDestYyyymm );
                string retVal = _db.ExecuteScalar( sql, false );

                // Both an empty result and "0" map to "0000-00"; any other result has a dash
                // inserted after four characters, so "202207" becomes "2022-07".
                if( retVal == string.Empty || retVal == "0" )
                    retVal = "0000-00";
                else
                    retVal = retVal.Insert( 4, "-" );

                return retVal;
            }
        }

        public void LoadSmartPhoneOption()
        {
        }

        /// <summary>
        /// 데이터베이스 이름을 ID로 반환하는 IConfigManager 함수
        /// </summary>
        public string GetID()
        {
            return m_db.DbName;
        }

        /// <summary>
        /// 주어진 키에 대한 옵션 항목을 삭제하는 IConfigManager 함수
        /// </summary>
        public void DeleteKey( string _configKey )
        {
            try
            {
                // Only keys present in the cache are deleted, so a row added to the table after
                // the last load is left in the database.
                if( !m_data.ContainsKey( _configKey ) )
                    return;

                // The cache entry is removed before the database delete; if that delete throws,
                // the exception goes to the handler and the cache no longer holds the key while
                // the row may remain.
                m_data.Remove( _configKey );

                DeleteConfigOneItem( _configKey );
            }
            catch( Exception ex )
            {
                GMod.ExceptionCommon( ex );
            }
        }

        /// <summary>
        /// options 테이블에서 주어진 옵션 키에 대한 항목을 삭제합니다.
        /// </summary>
        /// <param name="_configKey">The configuration key.</param>
        private void DeleteConfigOneItem( string _configKey )
        {
            StringBuilder sb = new StringBuilder();

            sb.Append( "DELETE FROM options" );
            sb.AppendFormat( " WHERE optname = '{0}'", EscapeSql( _configKey ) );

            // The affected-row count is ignored, so deleting a row that is already gone is
            // silently accepted.
            m_db.ExecuteNonQuery( sb.ToString() );
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// it's becomes it''s; null is returned as null.
        /// </summary>
        private static string EscapeSql( string _value )
        {
            return _value == null ? null : _value.Replace( "'", "''" );
        }

    }
}
