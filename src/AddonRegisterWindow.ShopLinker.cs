/*
 * Builds and applies three one-time MySQL schema upgrades for the partial AddonRegisterWindow
 * class, each handing hand-concatenated DDL and DML strings in order to Db.ExecuteNonQuery or
 * Db.ExecuteNonQuerySilent. DbUpdate_ShopLinker creates the slinker_* code, mapping and sync
 * tables, seeds the code dictionary and adds a unique code column to product_m.
 * DbUpdate_PointIndex indexes the point columns of sale_d and receive. DbUpdate_OfficesDirector
 * adds an office type, creates a parent/child office link table and fills it from the current
 * offices rows. Within each method the order matters, because later statements depend on tables or
 * columns that earlier ones create.
 */
using MjLib.DB;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using static Garbenix.GVar;

namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow
    {
        /// <summary>
        /// Returns true on every path that reaches the end; no branch returns false. The foreign
        /// keys it declares need customers, product_m, sale_ord_d and sale_d to exist already. The
        /// CREATE TABLE and ADD COLUMN statements are plain, without IF NOT EXISTS, so MySQL
        /// rejects them if the table or column is already present.
        /// </summary>
        private bool DbUpdate_ShopLinker()
        {
            #region 셔삽링커 코드사전

            // The one string variable is rebuilt from scratch (plain assignment, then +=) before
            // each statement, so no text carries over from one statement to the next.
            string query = string.Empty;

            // The composite key (cate_code, code) lets the same code string repeat across
            // categories. For example, '001' is stored under categories 0, 1 and 2 as three
            // distinct rows.
            query = " CREATE TABLE `slinker_code` (";
            query += " `cate_code` INT(11) NOT NULL COMMENT '카테고리 코드',";
            query += " `code` VARCHAR(20) NOT NULL COMMENT '코드',";
            query += " `name` VARCHAR(100) NOT NULL COMMENT '코드명',";
            query += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            query += " PRIMARY KEY (`cate_code`, `code`)";
            query += " )";
            query += " COMMENT='샵링커 코드사전'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            // The table must exist before the seed INSERT below runs against it.
            Db.ExecuteNonQuery(query);

            #region # 기본 코드 입력

            // All seed rows go in one multi-row INSERT. A repeated (cate_code, code) pair would
            // make MySQL reject the whole statement, so a new row needs a code not yet used in its
            // category. Repeated names are allowed because name is not part of the key.
            query = " INSERT INTO `slinker_code` (`cate_code`, `code`, `name`, `remarks`) ";
            query += " VALUES ";
            // Category 0 holds six sale-status codes, '001' to '006'; the remarks column repeats
            // the category label on every row.
            query += " (0, '001', '판매중', '샵링커상품판매상태'),";
            query += " (0, '002', '대기중', '샵링커상품판매상태'),";
            query += " (0, '003', '판매중지', '샵링커상품판매상태'),";
            query += " (0, '004', '품절', '샵링커상품판매상태'),";
            query += " (0, '005', '삭제', '샵링커상품판매상태'),";
            query += " (0, '006', '판매종료', '샵링커상품판매상태'),";
            // Category 1 uses codes '001' to '012' for delivery-charge forms; the free-shipping
            // threshold lives only in the name text, not in a numeric column.
            query += " (1, '001', '무료', '샵링커배송비형태'),";
            query += " (1, '002', '착불', '샵링커배송비형태'),";
            query += " (1, '003', '착불 선결제', '샵링커배송비형태'),";
            query += " (1, '004', '3만원이상무료', '샵링커배송비형태'),";
            query += " (1, '005', '5만원이상무료', '샵링커배송비형태'),";
            query += " (1, '006', '7만원이상무료', '샵링커배송비형태'),";
            query += " (1, '007', '10만원이상무료', '샵링커배송비형태'),";
            query += " (1, '008', '4만원이상무료', '샵링커배송비형태'),";
            query += " (1, '009', '9800원이상무료', '샵링커배송비형태'),";
            query += " (1, '010', '2만원이상무료', '샵링커배송비형태'),";
            query += " (1, '011', '6만원이상무료', '샵링커배송비형태'),";
            query += " (1, '012', '수도권 무료배송', '샵링커배송비형태'),";
            // Category 2 holds five tax-type codes, '001' to '005'.
            query += " (2, '001', '과세', '샵링커과면세구분'),";
            query += " (2, '002', '면세', '샵링커과면세구분'),";
            query += " (2, '003', '영수증여부', '샵링커과면세구분'),";
            query += " (2, '004', '비과세', '샵링커과면세구분'),";
            query += " (2, '005', '영세', '샵링커과면세구분'),";
            // Category 3 uses 'delv'-prefixed codes. Several names appear more than once under
            // different codes, which the key permits.
            query += " (3, 'delv0001', 'HTH(삼성택배)', '샵링커택배사'),";
            query += " (3, 'delv0002', '우체국택배', '샵링커택배사'),";
            query += " (3, 'delv0003', '훼미리택배', '샵링커택배사'),";
            query += " (3, 'delv0004', 'CJGLS택배', '샵링커택배사'),";
            query += " (3, 'delv0005', 'KGB택배', '샵링커택배사'),";
            query += " (3, 'delv0006', '로젠택배', '샵링커택배사'),";
            query += " (3, 'delv0007', '트라넷', '샵링커택배사'),";
            query += " (3, 'delv0008', '롯데택배', '샵링커택배사'),";
            query += " (3, 'delv0009', 'KGB특급택배', '샵링커택배사'),";
            query += " (3, 'delv0010', '한진택배', '샵링커택배사'),";
            query += " (3, 'delv0011', '아주택배', '샵링커택배사'),";
            query += " (3, 'delv0012', '옐로우캡', '샵링커택배사'),";
            query += " (3, 'delv0013', 'KT로지스', '샵링커택배사'),";
            query += " (3, 'delv0014', '대한통운', '샵링커택배사'),";
            query += " (3, 'delv0015', '이클라인택배', '샵링커택배사'),";
            query += " (3, 'delv0016', '편의점택배', '샵링커택배사'),";
            query += " (3, 'delv0017', '에버런택배', '샵링커택배사'),";
            query += " (3, 'delv0018', '건영택배', '샵링커택배사'),";
            query += " (3, 'delv0019', '벨익스프레스', '샵링커택배사'),";
            query += " (3, 'delv0020', '양양택배', '샵링커택배사'),";
            query += " (3, 'delv0021', '일양택배', '샵링커택배사'),";
            query += " (3, 'delv0023', '고려택배', '샵링커택배사'),";
            query += " (3, 'delv0024', '사가와익스프레스', '샵링커택배사'),";
            query += " (3, 'delv0025', '오렌지택배', '샵링커택배사'),";
            query += " (3, 'delv0026', '경동택배', '샵링커택배사'),";
            query += " (3, 'delv0027', '동서택배', '샵링커택배사'),";
            query += " (3, 'delv0028', '한국택배', '샵링커택배사'),";
            query += " (3, 'delv0029', '천일택배', '샵링커택배사'),";
            query += " (3, 'delv0030', '중앙택배', '샵링커택배사'),";
            query += " (3, 'delv0031', '대신택배', '샵링커택배사'),";
            query += " (3, 'delv0032', '국제특송', '샵링커택배사'),";
            query += " (3, 'delv0033', '삼조택배', '샵링커택배사'),";
            query += " (3, 'delv0034', '쥬코택배', '샵링커택배사'),";
            query += " (3, 'delv0035', '호남택배', '샵링커택배사'),";
            query += " (3, 'delv0036', '현신택배', '샵링커택배사'),";
            query += " (3, 'delv0037', '해동청', '샵링커택배사'),";
            query += " (3, 'delv0038', '신세계', '샵링커택배사'),";
            query += " (3, 'delv0039', '용운통운', '샵링커택배사'),";
            query += " (3, 'delv0040', '인로스', '샵링커택배사'),";
            query += " (3, 'delv0041', '삼성택배(HTH)', '샵링커택배사'),";
            query += " (3, 'delv0042', '신세계택배(SEDEX)', '샵링커택배사'),";
            query += " (3, 'delv0043', '사가와택배', '샵링커택배사'),";
            query += " (3, 'delv0044', '벨익스프레스', '샵링커택배사'),";
            query += " (3, 'delv0045', 'WPX택배', '샵링커택배사'),";
            query += " (3, 'delv0046', '우체국택배', '샵링커택배사'),";
            query += " (3, 'delv0047', 'CJGLS', '샵링커택배사'),";
            query += " (3, 'delv0048', '삼영택배', '샵링커택배사'),";
            query += " (3, 'delv0049', '업체직송', '샵링커택배사'),";
            query += " (3, 'delv0050', '뉴한국택배물류', '샵링커택배사'),";
            query += " (3, 'delv0051', '이클라인', '샵링커택배사'),";
            query += " (3, 'delv0052', '우편등기', '샵링커택배사'),";
            query += " (3, 'delv0053', '주코택배', '샵링커택배사'),";
            query += " (3, 'delv0054', 'KGB', '샵링커택배사'),";
            query += " (3, 'delv0055', '후다닥(퀵)', '샵링커택배사'),";
            query += " (3, 'delv0056', '제니엘택배', '샵링커택배사'),";
            query += " (3, 'delv0057', '코덱스택배', '샵링커택배사'),";
            query += " (3, 'delv0058', '스마일택배', '샵링커택배사'),";
            query += " (3, 'delv0059', '대신화물택배', '샵링커택배사'),";
            query += " (3, 'delv0060', 'KT로직스택배', '샵링커택배사'),";
            query += " (3, 'delv0061', '꼬모택배', '샵링커택배사'),";
            query += " (3, 'delv0062', '리브로배송', '샵링커택배사'),";
            query += " (3, 'delv0063', 'CJGLS', '샵링커택배사'),";
            query += " (3, 'delv0064', '쎄덱스택배', '샵링커택배사'),";
            query += " (3, 'delv0065', 'wpx택배', '샵링커택배사'),";
            query += " (3, 'delv0066', '하나로택배', '샵링커택배사'),";
            query += " (3, 'delv0067', '동부익스프레스', '샵링커택배사'),";
            query += " (3, 'delv0068', '정안씨엘에스', '샵링커택배사'),";
            query += " (3, 'delv0069', '일반우편', '샵링커택배사'),";
            query += " (3, 'delv0070', '로엑스택배', '샵링커택배사'),";
            query += " (3, 'delv0071', '비즈메카', '샵링커택배사'),";
            query += " (3, 'delv0072', '평강물류', '샵링커택배사'),";
            query += " (3, 'delv0073', '부경물류', '샵링커택배사'),";
            query += " (3, 'delv0074', '밀양화물', '샵링커택배사'),";
            query += " (3, 'delv0075', '에이스물류', '샵링커택배사'),";
            query += " (3, 'delv0076', '호남화물', '샵링커택배사'),";
            query += " (3, 'delv0077', '성훈물류', '샵링커택배사'),";
            query += " (3, 'delv0078', '네덱스', '샵링커택배사'),";
            query += " (3, 'delv0079', '이노지스택배', '샵링커택배사'),";
            query += " (3, 'delv0080', '동원택배', '샵링커택배사'),";
            query += " (3, 'delv0081', '한의사랑', '샵링커택배사'),";
            query += " (3, 'delv0082', '선경물류', '샵링커택배사'),";
            query += " (3, 'delv0083', '백산물류', '샵링커택배사'),";
            query += " (3, 'delv0084', '영진물류', '샵링커택배사'),";
            query += " (3, 'delv0085', 'EMS', '샵링커택배사'),";
            query += " (3, 'delv0086', 'sc로지스', '샵링커택배사'),";
            query += " (3, 'delv0087', '지산물류', '샵링커택배사'),";
            query += " (3, 'delv0088', '방문수령', '샵링커택배사'),";
            query += " (3, 'delv0089', '퀵배송(퀵서비스)', '샵링커택배사'),";
            query += " (3, 'delv0090', '화물(가구직배송)', '샵링커택배사'),";
            query += " (3, 'delv0091', 'GTX택배', '샵링커택배사'),";
            query += " (3, 'delv0092', '한진정기화물', '샵링커택배사'),";
            query += " (3, 'delv0093', '한덱스', '샵링커택배사'),";
            query += " (3, 'delv0094', 'CJ대한통운', '샵링커택배사'),";
            query += " (3, 'delv0095', '굿모닝택배', '샵링커택배사'),";
            query += " (3, 'delv0096', '국제등기', '샵링커택배사'),";
            query += " (3, 'delv0097', 'ACI', '샵링커택배사'),";
            query += " (3, 'delv0098', 'TNT', '샵링커택배사'),";
            query += " (3, 'delv0099', '익스델', '샵링커택배사'),";
            query += " (3, 'delv0100', 'UPS', '샵링커택배사'),";
            query += " (3, 'delv0101', '합동택배', '샵링커택배사'),";
            query += " (3, 'delv0102', '지하철택배', '샵링커택배사'),";
            query += " (3, 'delv0103', '드림택배(구:KG로지스택배)', '샵링커택배사'),";
            query += " (3, 'delv0104', '드림택배(구:KG로지스)', '샵링커택배사'),";
            query += " (3, 'delv0105', '용마로지스', '샵링커택배사'),";
            query += " (3, 'delv0106', 'GSI Express', '샵링커택배사'),";
            query += " (3, 'delv0107', 'CJ KOREA (Global)', '샵링커택배사'),";
            query += " (3, 'delv0108', '페덱스(FEDEX)', '샵링커택배사'),";
            query += " (3, 'delv0109', 'CJ GLS(HTH통합)', '샵링커택배사'),";
            query += " (3, 'delv0110', 'GTX로지스', '샵링커택배사'),";
            query += " (3, 'delv0111', '배송없음', '샵링커택배사'),";
            query += " (3, 'delv0112', 'CJ대한통운(국제특송)', '샵링커택배사'),";
            query += " (3, 'delv0113', '현대로지스틱스(국제특송)', '샵링커택배사'),";
            query += " (3, 'delv0114', '동부대우전자', '샵링커택배사'),";
            query += " (3, 'delv0115', '.', '샵링커택배사'),";
            query += " (3, 'delv0116', '우체국 EMS', '샵링커택배사'),";
            query += " (3, 'delv0117', '범한판토스', '샵링커택배사'),";
            query += " (3, 'delv0118', '세방택배', '샵링커택배사'),";
            query += " (3, 'delv0119', '농협택배', '샵링커택배사'),";
            query += " (3, 'delv0120', 'SLX택배', '샵링커택배사'),";
            query += " (3, 'delv0121', '성원글로벌', '샵링커택배사'),";
            query += " (3, 'delv0122', 'HI택배', '샵링커택배사'),";
            // The last tuple has no trailing comma, unlike the rows before it; a row appended
            // after it must add one here.
            query += " (3, 'delv9999', '기타', '샵링커택배사')";

            Db.ExecuteNonQuery(query);

            #endregion

            #endregion

            #region 샵링커 거래처 매핑 테이블

            // code is a surrogate auto-increment key. ccode is indexed but not unique, so one
            // customer can be linked to several custname values. ON DELETE CASCADE removes these
            // links when the customer row is deleted.
            query = " CREATE TABLE `slinker_cust` (";
            query += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            query += " `ccode` INT(11) NOT NULL COMMENT '거래처코드',";
            query += " `custname` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '샵링커거래처명',";
            query += " PRIMARY KEY (`code`),";
            query += " INDEX `idx_slinker_cust__ccode` (`ccode`),";
            query += " INDEX `idx_slinker_cust__custname` (`custname`),";
            query += " CONSTRAINT `fk_slinker_cust__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT='샵링커 거래처 매핑 테이블'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 샵링커 쇼핑몰 매핑 테이블

            // mall_id is the sole primary key, so each mall maps to exactly one customer, while
            // one customer can own many malls.
            query = " CREATE TABLE `slinker_mall` (";
            query += " `mall_id` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '쇼핑몰ID',";
            query += " `mall_name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '쇼핑몰명',";
            query += " `ccode` INT(11) NOT NULL COMMENT '거래처코드',";
            query += " PRIMARY KEY (`mall_id`),";
            query += " INDEX `fk_slinker_mall__ccode` (`ccode`),";
            query += " CONSTRAINT `fk_slinker_mall__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT='샵링커 쇼핑몰 매핑 테이블'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 샵링커 상품 매핑 테이블

            // The key (synctype, pcode, product_id) lets one product map to several product_id
            // values, separately per synctype. data_created has no default, so every insert must
            // supply it. data_updated is refreshed by MySQL on each row update.
            query = " CREATE TABLE `slinker_prod` (";
            query += " `synctype` TINYINT(4) NOT NULL DEFAULT '1' COMMENT '매핑구분(1:상품코드, 2:지정코드)',";
            query += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            query += " `product_id` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '샵링커상품코드',";
            query += " `product_name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '샵링커상품명',";
            query += " `keyword` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '샵링커상품약어',";
            query += " `sale_status` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '샵링커판매상태',";
            // Prices are DOUBLE with default 0, so an unset price reads as 0 rather than NULL.
            query += " `sale_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '샵링커쇼핑몰판매가',";
            query += " `supply_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '샵링커쇼핑몰공급가',";
            query += " `delivery_charge_type` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '샵링커배송형태',";
            query += " `tax_yn` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '샵링커과면세구분',";
            query += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            query += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            query += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            query += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            query += " PRIMARY KEY (`synctype`, `pcode`, `product_id`),";
            query += " CONSTRAINT `fk_slinker_prod__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT='샵링커 상품 매핑 테이블'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 주문 샵링커 동기화

            // A detail line is identified by (midx, seq) in sale_ord_d. Because both external
            // order numbers are also in the key, one detail line can carry several linked order
            // numbers. Cascading on delete drops the links with the detail row.
            query = " CREATE TABLE `slinker_ord_d` (";
            query += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            query += " `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            query += " `shoplinkerid` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '샵링커주문번호',";
            query += " `mallid` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '쇼핑몰주문번호',";
            query += " PRIMARY KEY (`midx`, `seq`, `shoplinkerid`, `mallid`),";
            query += " CONSTRAINT `fk_slinker_ord_d__midx_seq` FOREIGN KEY (`midx`, `seq`) REFERENCES `sale_ord_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT='주문 샵링커 동기화'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 매출 샵링커 동기화

            // Same shape as slinker_ord_d, but keyed against sale_d detail rows instead of
            // sale_ord_d.
            query = " CREATE TABLE `slinker_sale_d` (";
            query += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            query += " `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            query += " `shoplinkerid` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '샵링커주문번호',";
            query += " `mallid` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '쇼핑몰주문번호',";
            query += " PRIMARY KEY (`midx`, `seq`, `shoplinkerid`, `mallid`),";
            query += " CONSTRAINT `fk_slinker_sale_d__midx_seq` FOREIGN KEY (`midx`, `seq`) REFERENCES `sale_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT='매출 샵링커 동기화'";
            query += " CHARSET = utf8";
            query += " ENGINE=InnoDB";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 상품에 샵링커용 고유상품 코드 설정

            // The column is nullable with a UNIQUE index. MySQL allows many NULLs under a unique
            // index, so only products that are given a value must differ from one another.
            query = " ALTER TABLE `product_m`";
            query += " ADD COLUMN `slinkercode` VARCHAR(50) NULL DEFAULT NULL COMMENT '샵링커 관리코드',";
            query += " ADD UNIQUE INDEX `uniq_product_m__slinkercode` (`slinkercode`)";

            Db.ExecuteNonQuery(query);

            #endregion

            #region 상품코드와 상품명의 공급가로 샵링커 상품과 매핑하는 테이블

            // Rows are unique per (pcode, pname, pname_op), so one product can be matched to
            // several name/option pairs. Deleting the product removes them by cascade.
            query = " CREATE TABLE `slinker_prod_nosku` (";
            query += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            query += " `pname` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '상품명',";
            query += " `pname_op` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '옵션명',";
            query += " PRIMARY KEY(`pcode`, `pname`, `pname_op`),";
            query += " CONSTRAINT `fk_slinker_prod_nosku__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            query += " )";
            query += " COMMENT = '샵링커 상품 매핑 테이블(일반방식 NO_SKU방식)'";
            query += " CHARSET = utf8";
            query += " ENGINE = INNODB";

            Db.ExecuteNonQuery(query);

            #endregion

            // Reaching here means every statement above was handed to Db.ExecuteNonQuery in order;
            // nothing is checked before the return.
            return true;
        }

        /// <summary>
        /// Adds indexes only, so sale_d.savepoint, receive.savepoint and receive.usepoint must
        /// already exist. It returns true on every path that reaches the end.
        /// </summary>
        private bool DbUpdate_PointIndex()
        {
            string query = string.Empty;

            // In MySQL, adding an index whose name already exists on the table is rejected, so
            // this statement can take effect only once.
            query = "ALTER TABLE `sale_d` ADD INDEX `idx_sale_d__savepoint` (`savepoint`)";

            Db.ExecuteNonQuery(query);

            // Both receive indexes are added in a single ALTER TABLE statement.
            query = "ALTER TABLE `receive` ADD INDEX `idx_receive__savepoint` (`savepoint`), ADD INDEX `idx_receive__usepoint` (`usepoint`)";

            Db.ExecuteNonQuery(query);

            return true;
        }

        /// <summary>
        /// Statement order is required here. The officestype column must exist before the UPDATE
        /// that sets it and the SELECT that reads it, and office_x_office must exist before the
        /// link rows are inserted. The method returns true on every path that reaches the end.
        /// </summary>
        private bool DbUpdate_OfficesDirector()
        {
            #region 사업장 구분 : 본사 / 지점 / 총판

            string query = string.Empty;

            //사업장 테이블에 사업자 구분컬럼 추가
            query = "";
            // Because the new column is NOT NULL DEFAULT '2', MySQL fills every existing offices
            // row with 2 when it is added. The UPDATE below then changes only the row with code 1.
            query = "ALTER TABLE `offices`";
            query += " ADD COLUMN `officestype` TINYINT(4) NOT NULL DEFAULT '2' COMMENT '0:본사, 1:총판, 2:지점'";

            Db.ExecuteNonQuery(query);

            //상위사업장 - 하위사업장 매핑테이블 생성
            query = "";
            // The key (ocode, sub_ocode) allows each parent/child pair once. Both foreign keys
            // declare only ON UPDATE CASCADE, so InnoDB's default restrict rule blocks deleting an
            // office that still appears in a link.
            query = "CREATE TABLE `office_x_office` (";
            query += " `ocode` INT(11) NOT NULL DEFAULT '0' COMMENT '상위사업장코드',";
            query += " `sub_ocode` INT(11) NOT NULL DEFAULT '0' COMMENT '하위사업장코드',";
            query += " `maintype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '연결구분(0 : 기본, 1:지정연결)',";
            query += " PRIMARY KEY (`ocode`, `sub_ocode`),";
            query += " INDEX `fk_office_x_office__scode` (`sub_ocode`),";
            query += " CONSTRAINT `fk_office_x_office__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE,";
            query += " CONSTRAINT `fk_office_x_office__scode` FOREIGN KEY (`sub_ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE";
            query += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='사업장별 하위사업장지정'";

            Db.ExecuteNonQuery(query);

            //관리사업장을 본사로 지정
            query = "UPDATE `offices` SET `officestype` = 0 WHERE `code` = 1";

            // After this statement, only office code 1 (if it exists) has officestype 0, because
            // the column was just added with default 2 for all rows.
            Db.ExecuteNonQuery(query);

            //모든사업장 <-> 모든사업장 서로 소속여부 생성
            query = "SELECT a.code, a.officestype FROM offices AS a ORDER BY a.code ASC";

            // Rows come back in ascending code order. Each officestype is read later as text and
            // parsed as an integer.
            var dt = Db.GetDataTable(query, true, false);
            // temdt is a separate DataTable copy of the same rows, used as the list of children in
            // the inner loop while dt drives the outer loop.
            var temdt = dt.Copy();

            for(var i = 0; i < dt.Rows.Count; i++)
            {
                var dr = dt.Rows[i];

                // This branch is taken for rows with officestype 0. Following the UPDATE above,
                // that is only office 1, so at this point only that office is linked to every
                // office.
                if(int.Parse(dr["officestype"].ToString()) == 0)
                {
                    // Worked example with offices 1, 2 and 3: office 1 gets links (1,1), (1,2) and
                    // (1,3). This includes a link to itself, because temdt also contains office 1.
                    for(var j = 0; j < temdt.Rows.Count; j++)
                    {
                        var temdr = temdt.Rows[j];

                        query = "";
                        // The pair (ocode, sub_ocode) is the primary key, so repeating a pair
                        // would collide. These per-row inserts use the Silent variant of the call.
                        query += "INSERT INTO `office_x_office` (`ocode`, `sub_ocode`, `maintype`)";
                        query += "VALUES (";
                        // Codes are spliced in as unquoted text taken from the integer code
                        // column.
                        query += " " + dr["code"].ToString();
                        query += ", " + temdr["code"].ToString();
                        query += ", 0)";

                        Db.ExecuteNonQuerySilent(query);
                    }
                }
                else
                {
                    // Every office that is not type 0 gets only a self-link with maintype 0.
                    // Continuing the example, office 2 gets (2,2) and office 3 gets (3,3), giving
                    // five rows in all.
                    query = "";
                    query += "INSERT INTO `office_x_office` (`ocode`, `sub_ocode`, `maintype`)";
                    query += "VALUES (";
                    query += " " + dr["code"].ToString();
                    query += ", " + dr["code"].ToString();
                    query += ", 0)";

                    // Uses the same Silent call as the parent branch. The self-link pair (code,
                    // code) is distinct from the pairs already inserted for office 1's children,
                    // except for (1,1), which is produced only in the type-0 branch.
                    Db.ExecuteNonQuerySilent(query);
                }
            }

            #endregion

            // Returns true regardless of how many link rows were inserted.
            return true;
        }
    }
}
