/*
 * Schema-upgrade steps for the add-on register window. Each private method builds MySQL DDL or
 * seed INSERT text by string concatenation and passes each statement separately to
 * GVar.Db.ExecuteNonQuerySilent. The steps create new tables, add columns and foreign keys to
 * existing tables, or insert fixed rows. No statement uses IF NOT EXISTS, and every method returns
 * true without reading any call's result. Inside a method the order of statements matters, because
 * later tables declare foreign keys to tables created earlier in the same method, and seed inserts
 * follow the creation of their tables.
 */
using System.Windows;
using MjWpfForms;
using MjWpfControls;
using MjLib;

namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow : Window
    {
        /// <summary>
        /// Creates cafe24_key first because cafe24_prod, cafe24_sale_m, cafe24_ord_m and
        /// cafe24_cust all point their c24_kcode foreign key at cafe24_key.shop_no. MySQL needs the
        /// referenced table, and an index on shop_no, to exist before those constraints can be
        /// created. The two seed inserts likewise come only after cafe24_code and cafe24_delivery
        /// are created. The method returns true whatever the individual calls did.
        /// </summary>
        private bool DbUpdate_Cafe24Manage()
        {
            // 카페24 인증정보 관리
            string sql = string.Empty;
            sql = "";
            // One row per shop number: the UNIQUE index on shop_no rejects a second row with the
            // same shop_no and also serves as the index the child tables' foreign keys require.
            // Child tables store this shop_no, not the auto-increment code, in their c24_kcode
            // columns.
            sql += "CREATE TABLE `cafe24_key` (";
            sql += " `code` INT NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            sql += " `shop_no` INT(11) NOT NULL COMMENT '멀티쇼핑몰 번호',";
            sql += " `name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '사이트명',";
            sql += " `mall_id` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24몰생성ID',";
            sql += " `redirect` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '리다이렉트URI',";
            sql += " `client_id` VARCHAR(200) NOT NULL DEFAULT '' COMMENT 'Client ID',";
            sql += " `secret_key` VARCHAR(200) NOT NULL DEFAULT '' COMMENT 'Client Secret Key',";
            sql += " `ccode` INT(11) NULL DEFAULT NULL COMMENT '거래처코드',";
            sql += " `ocode` INT(11) NULL DEFAULT NULL COMMENT '사업장코드',";
            // sync_type selects which unit price order sync uses, 0 or 1 as the column comment
            // lists; TINYINT(4) by itself does not stop other values from being stored.
            sql += " `sync_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주문동기화구분(0:카페24상품단가, 1:천년상품단가)',";
            sql += " `accesstoken` VARCHAR(200) NOT NULL DEFAULT '' COMMENT 'access 인증 토큰',";
            sql += " `refreshtoken` VARCHAR(200) NOT NULL DEFAULT '' COMMENT 'refresh 인증 토큰',";
            // Both expiry columns are nullable, so a credential row can be saved with no token
            // expiry times set, while the token text columns fall back to empty strings instead of
            // NULL.
            sql += " `expires_at` DATETIME NULL DEFAULT NULL COMMENT 'access 토큰 만료일시',";
            sql += " `refresh_expires_at` DATETIME NULL DEFAULT NULL COMMENT 'refresh 토큰 만료일시',";
            sql += " PRIMARY KEY (`code`),";
            sql += " UNIQUE INDEX `shop_no` (`shop_no`)";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='카페24 인증키 관리'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // 판매거래처 자체상품코드
            sql = "";
            // Adds a nullable product-code column to product_m with no index or constraint; it is
            // separate from the per-shop mapping rows kept in cafe24_prod.
            sql += "ALTER TABLE `product_m`";
            sql += " ADD COLUMN `cafe24_code` VARCHAR(50) NULL DEFAULT NULL COMMENT '카페24 자체상품코드'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // 카페24 상품 매핑 테이블
            sql = "";
            // The key spans shop, pcode, product_no, product_code and option_code, so one product
            // can map to several shop items. For shop 1 and pcode 10, the rows ('P1','C1','') and
            // ('P1','C1','O1') coexist, but inserting the same five values twice is rejected.
            // Since option_code defaults to '' and key columns cannot be NULL, an item without
            // options is stored with the empty option code.
            sql += "CREATE TABLE `cafe24_prod` (";
            sql += " `c24_kcode` INT(11) NOT NULL COMMENT '카페24쇼핑몰코드',";
            sql += " `pcode` INT(11) NOT NULL COMMENT  '상품코드',";
            sql += " `product_no` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카페24 상품번호',";
            sql += " `product_code` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카페24 상품코드',";
            sql += " `product_name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24 상품명',";
            sql += " `option_code` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카페24 옵션코드',";
            sql += " `option_name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24 옵션명',";
            sql += " `retail_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '판매가',";
            sql += " `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '정가',";
            sql += " `supply_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '매입가',";
            sql += " `additional_amount` DOUBLE NOT NULL DEFAULT '0' COMMENT '옵션가',";
            sql += " `tax_type` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '카페24 과면세구분',";
            // autoyn follows the column comment: 0 marks a mapping made automatically, 1 one made
            // by hand.
            sql += " `autoyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '자동매핑여부(0:자동, 1:수동)',";
            // data_created has no default, so every insert must supply it, while data_updated is
            // filled by MySQL and refreshed on each update of the row.
            sql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            sql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            sql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            sql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            sql += " PRIMARY KEY (`c24_kcode`, `pcode`, `product_no`, `product_code`, `option_code`),";
            sql += " INDEX `fk_cafe24_prod__c24_kcode` (`c24_kcode`),";
            sql += " INDEX `fk_cafe24_prod__pcode` (`pcode`),";
            sql += " INDEX `idx_cafe24_prod__product_no` (`product_no`),";
            sql += " INDEX `idx_cafe24_prod__product_code` (`product_code`),";
            sql += " INDEX `idx_cafe24_option_code` (`option_code`),";
            // Both foreign keys cascade. Deleting a cafe24_key or product_m row removes its
            // mapping rows, and changing a shop_no or product code rewrites c24_kcode or pcode
            // here. product_m must already exist with an indexed code column for this constraint
            // to be created.
            sql += " CONSTRAINT `fk_cafe24_prod__c24_kcode` FOREIGN KEY (`c24_kcode`) REFERENCES `cafe24_key` (`shop_no`) ON UPDATE CASCADE ON DELETE CASCADE,";
            sql += " CONSTRAINT `fk_cafe24_prod__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='카페24 상품 매핑 테이블'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // 카페24 코드사전
            sql = "";
            // The key is the pair (cate_code, code), so the same code string can appear under
            // several categories; the seed below puts 'mobile' under both 2 and 4, and 'pc' under
            // 4 and 6.
            sql += "CREATE TABLE `cafe24_code` (";
            sql += " `cate_code` INT(11) NOT NULL COMMENT '카테고리 코드',";
            sql += " `code` VARCHAR(50) NOT NULL COMMENT '코드',";
            sql += " `name` VARCHAR(100) NOT NULL COMMENT '코드명',";
            sql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            sql += " PRIMARY KEY (`cate_code`, `code`)";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='카페24 코드사전'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            // Links a sale_m master row, by midx, to a shop order id. The three-column key lets
            // one midx carry several order ids and one order id sit under several midx values, but
            // each triple only once. Deleting the sale_m row or the shop's cafe24_key row deletes
            // the link.
            sql += "CREATE TABLE `cafe24_sale_m` (";
            sql += " `c24_kcode` INT(11) NOT NULL COMMENT '카페24쇼핑몰코드',";
            sql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            sql += " `order_id` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카페24 주문번호',";
            sql += " PRIMARY KEY (`c24_kcode`, `midx`, `order_id`),";
            sql += " CONSTRAINT `fk_cafe24_sale_m__c24_kcode` FOREIGN KEY (`c24_kcode`) REFERENCES `cafe24_key` (`shop_no`) ON UPDATE CASCADE ON DELETE CASCADE,";
            sql += " CONSTRAINT `fk_cafe24_sale_m__midx` FOREIGN KEY (`midx`) REFERENCES `sale_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='매출 카페24 동기화'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            // Same layout as cafe24_sale_m but midx references sale_ord_m, so order documents and
            // sales documents each keep their own link table to shop order ids.
            sql += "CREATE TABLE `cafe24_ord_m` (";
            sql += " `c24_kcode` INT(11) NOT NULL COMMENT '카페24쇼핑몰코드',";
            sql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            sql += " `order_id` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카페24 주문번호',";
            sql += " PRIMARY KEY (`c24_kcode`, `midx`, `order_id`),";
            sql += " CONSTRAINT `fk_cafe24_ord_m__c24_kcode` FOREIGN KEY (`c24_kcode`) REFERENCES `cafe24_key` (`shop_no`) ON UPDATE CASCADE ON DELETE CASCADE,";
            sql += " CONSTRAINT `fk_cafe24_ord_m__midx` FOREIGN KEY (`midx`) REFERENCES `sale_ord_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='주문 카페24 동기화'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            // Maps a customers row to the buyer identity seen in shop orders. ordername,
            // member_email and member_id each get their own index so a lookup by any one of them
            // can use it. Nothing here makes those values unique, so several rows may share a
            // name, email or member id.
            sql += "CREATE TABLE `cafe24_cust` (";
            sql += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            sql += " `ccode` INT(11) NOT NULL COMMENT '거래처코드',";
            sql += " `c24_kcode` INT(11) NOT NULL COMMENT '카페24쇼핑몰코드',";
            sql += " `ordername` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24 주문자명',";
            sql += " `member_email` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24 회원이메일',";
            sql += " `member_id` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '카페24 회원아이디',";
            sql += " PRIMARY KEY (`code`),";
            sql += " INDEX `fk_cafe24_cust__ccode` (`ccode`),";
            sql += " INDEX `fk_cafe24_cust__c24_kcode` (`c24_kcode`),";
            sql += " INDEX `idx_cafe24_cust__ordername` (`ordername`),";
            sql += " INDEX `idx_cafe24_cust__member_email` (`member_email`),";
            sql += " INDEX `idx_cafe24_cust__member_id` (`member_id`),";
            sql += " CONSTRAINT `fk_cafe24_cust__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            sql += " CONSTRAINT `fk_cafe24_cust__c24_kcode` FOREIGN KEY (`c24_kcode`) REFERENCES `cafe24_key` (`shop_no`) ON UPDATE CASCADE ON DELETE CASCADE";
            sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='카페24 거래처 매핑 테이블'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            sql += "CREATE TABLE `cafe24_delivery` (";
            // scode is text so courier codes keep their leading zeros, e.g. '0001' stays '0001'
            // rather than becoming 1; the row key is the separate auto-increment code.
            sql += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '코드',";
            sql += " `scode` VARCHAR(10) NOT NULL COMMENT '택배사코드',";
            sql += " `name` VARCHAR(100) NOT NULL COMMENT '코드명',";
            sql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            sql += " PRIMARY KEY (`code`)";
            // MySQL accepts table options in any order, so putting COMMENT before CHARSET and
            // ENGINE gives the same result as the ordering used for the other tables.
            sql += " ) COMMENT='카페24 배송업체' CHARSET=UTF8 ENGINE=INNODB";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            // Seeds the code dictionary in one multi-row INSERT. cate_code groups rows by the
            // field named in remarks: 0 dateType, 1 orderStatus, 2 orderChannel, 3 searchType, 4
            // orderTypeFl, 5 firstSaleFl, 6 settleKind, 7 deliveryFixFl. The tab after each comma
            // is only whitespace to MySQL.
            sql += "INSERT INTO `cafe24_code` (`cate_code`, `code`, `name`, `remarks`)";
            sql += " VALUES";
            sql += " (0, 'modify', '수정일', 'dateType 코드값'),\t";
            sql += " (0, 'order', '주문일', 'dateType 코드값'),\t";
            sql += " (1, 'N00', '입금전', 'orderStatus 코드값'),\t";
            sql += " (1, 'N10', '상품준비중', 'orderStatus 코드값'),\t";
            sql += " (1, 'N20', '배송준비중', 'orderStatus 코드값'),\t";
            sql += " (1, 'N21', '배송대기', 'orderStatus 코드값'),\t";
            sql += " (1, 'N22', '배송보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'N30', '배송중', 'orderStatus 코드값'),\t";
            sql += " (1, 'N40', '배송완료', 'orderStatus 코드값'),\t";
            sql += " (1, 'C00', '취소신청', 'orderStatus 코드값'),\t";
            sql += " (1, 'C10', '취소접수-관리자', 'orderStatus 코드값'),\t";
            sql += " (1, 'C34', '취소처리중-환불전', 'orderStatus 코드값'),\t";
            sql += " (1, 'C36', '취소처리중-환불보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'C40', '취소완료', 'orderStatus 코드값'),\t";
            sql += " (1, 'C47', '입금전취소-구매자', 'orderStatus 코드값'),\t";
            sql += " (1, 'C48', '입금전취소-자동취소', 'orderStatus 코드값'),\t";
            sql += " (1, 'C49', '입금전취소-관리자', 'orderStatus 코드값'),\t";
            sql += " (1, 'R00', '반품신청', 'orderStatus 코드값'),\t";
            sql += " (1, 'R10', '반품접수', 'orderStatus 코드값'),\t";
            sql += " (1, 'R12', '반품보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'R13', '반품접수-수거완료(자동)', 'orderStatus 코드값'),\t";
            sql += " (1, 'R30', '반품처리중-수거전', 'orderStatus 코드값'),\t";
            sql += " (1, 'R34', '반품처리중-환불전', 'orderStatus 코드값'),\t";
            sql += " (1, 'R36', '반품처리중-환불보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'R40', '반품완료-환불완료', 'orderStatus 코드값'),\t";
            sql += " (1, 'E00', '교환신청', 'orderStatus 코드값'),\t";
            sql += " (1, 'E10', '교환접수', 'orderStatus 코드값'),\t";
            sql += " (1, 'N01', '교환접수-교환상품', 'orderStatus 코드값'),\t";
            sql += " (1, 'E12', '교환보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'E13', '교환접수-수거완료(자동)', 'orderStatus 코드값'),\t";
            sql += " (1, 'E20', '교환준비', 'orderStatus 코드값'),\t";
            sql += " (1, 'E30', '교환처리중-수거전', 'orderStatus 코드값'),\t";
            sql += " (1, 'E32', '교환처리중-입금전', 'orderStatus 코드값'),\t";
            sql += " (1, 'E34', '교환처리중-환불전', 'orderStatus 코드값'),\t";
            sql += " (1, 'E36', '교환처리중-환불보류', 'orderStatus 코드값'),\t";
            sql += " (1, 'E40', '교환완료', 'orderStatus 코드값'),\t";
            sql += " (2, 'cafe24', '카페24 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'mobile', '모바일웹 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'mobile_d', '모바일앱 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'NCHECKOUT', '네이버페이 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'inpark', '인터파크 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'auction', '옥션 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'sk11st', '11번가 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'gmarket', 'G마켓 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'coupang', '쿠팡 주문', 'orderChannel 코드값'),\t";
            sql += " (2, 'shopn', '스마트스토어 주문', 'orderChannel 코드값'),\t";
            sql += " (3, 'orderCellPhone', '주문자 휴대폰번호', 'searchType 코드값'),\t";
            sql += " (3, 'orderPhone', '주문자 전화번호', 'searchType 코드값'),\t";
            sql += " (3, 'receiverCellPhone', '수령자 휴대폰번호', 'searchType 코드값'),\t";
            sql += " (3, 'receiverPhone', '수령자 전화번호', 'searchType 코드값'),\t";
            sql += " (4, 'mobile', '모바일', 'orderTypeFl 코드값'),\t";
            sql += " (4, 'pc', 'PC', 'orderTypeFl 코드값'),\t";
            sql += " (4, 'write', '수기', 'orderTypeFl 코드값'),\t";
            sql += " (5, 'y', '첫구매', 'firstSaleFl 코드값'),\t";
            sql += " (6, 'eb', '에스크로 계좌이체', 'settleKind 코드값'),\t";
            sql += " (6, 'ec', '에스크로 신용카드', 'settleKind 코드값'),\t";
            sql += " (6, 'ev', '에스크로 가상계좌', 'settleKind 코드값'),\t";
            sql += " (6, 'fa', '간편결제 무통장입금', 'settleKind 코드값'),\t";
            sql += " (6, 'fb', '간편결제 계좌이체', 'settleKind 코드값'),\t";
            sql += " (6, 'fc', '간편결제 신용카드', 'settleKind 코드값'),\t";
            sql += " (6, 'fh', '간편결제 휴대폰', 'settleKind 코드값'),\t";
            sql += " (6, 'fp', '간편결제 포인트', 'settleKind 코드값'),\t";
            sql += " (6, 'fv', '간편결제 가상계좌', 'settleKind 코드값'),\t";
            sql += " (6, 'gb', '무통장 입금', 'settleKind 코드값'),\t";
            sql += " (6, 'gd', '예치금', 'settleKind 코드값'),\t";
            sql += " (6, 'gm', '마일리지', 'settleKind 코드값'),\t";
            sql += " (6, 'gr', '기타', 'settleKind 코드값'),\t";
            sql += " (6, 'gz', '전액할인', 'settleKind 코드값'),\t";
            sql += " (6, 'pb', '계좌이체', 'settleKind 코드값'),\t";
            sql += " (6, 'pc', '신용카드', 'settleKind 코드값'),\t";
            sql += " (6, 'ph', '휴대폰', 'settleKind 코드값'),\t";
            sql += " (6, 'pv', '가상계좌', 'settleKind 코드값'),\t";
            sql += " (7, 'count', '수량별', 'deliveryFixFl 코드값'),\t";
            sql += " (7, 'fixed', '고정', 'deliveryFixFl 코드값'),\t";
            sql += " (7, 'free', '무료', 'deliveryFixFl 코드값'),\t";
            sql += " (7, 'price', '가격별', 'deliveryFixFl 코드값'),\t";
            sql += " (7, 'weight', '무게별', 'deliveryFixFl 코드값');\t";
            GVar.Db.ExecuteNonQuerySilent(sql);
            GVar.Db.ExecuteNonQuerySilent(sql);

            // Supplies only scode and name; code is assigned by auto-increment in listing order,
            // and remarks takes its '' default.
            sql = "INSERT INTO `cafe24_delivery` (`scode`, `name`) ";
            sql += "VALUES ";
            sql += "('0001','자체배송'),";
            sql += "('0002','건영택배'),";
            sql += "('0004','로젠택배'),";
            sql += "('0005','삼성택배(HTH)'),";
            sql += "('0006','CJ대한통운'),";
            sql += "('0007','아주택배'),";
            sql += "('0009','오렌지택배'),";
            sql += "('0010','오세기고구려'),";
            sql += "('0011','용마로지스'),";
            sql += "('0012','우체국택배'),";
            sql += "('0013','우체국(등기소포우편)'),";
            sql += "('0014','이젠택배'),";
            sql += "('0015','이클라인'),";
            sql += "('0016','일양택배'),";
            sql += "('0017','트라넷'),";
            sql += "('0018','한진택배'),";
            sql += "('0019','롯데택배'),";
            sql += "('0021','KGB특급택배'),";
            sql += "('0022','KGB택배'),";
            sql += "('0023','KL-Net 택배'),";
            sql += "('0024','LOEX 택배'),";
            sql += "('0025','일반택배'),";
            sql += "('0026','DHL'),";
            sql += "('0027','FedEx [Federal Corporation]'),";
            sql += "('0028','UPS [United Parcel Service of America Inc.]'),";
            sql += "('0029','국제특급 EMS'),";
            sql += "('0030','국제특급 EMS 프리미엄'),";
            sql += "('0031','국제항공소포'),";
            sql += "('0032','국제선편소포'),";
            sql += "('0033','선편소형포장물'),";
            sql += "('0034','항공소형포장물'),";
            sql += "('0035','SAL소포'),";
            sql += "('0036','벨익스프레스'),";
            sql += "('0037','우리택배'),";
            sql += "('0038','코덱스택배'),";
            sql += "('0039','경동택배'),";
            sql += "('0040','스피디익스프레스'),";
            sql += "('0041','고구려택배'),";
            sql += "('0042','양양택배'),";
            sql += "('0043','대신택배'),";
            sql += "('0044','천일택배'),";
            sql += "('0045','하이브랜로지스'),";
            sql += "('0046','호남택배'),";
            sql += "('0047','동서택배'),";
            sql += "('0048','한국택배'),";
            sql += "('0049','이트랜스택배'),";
            sql += "('0050','이패밀리'),";
            sql += "('0051','하나로택배'),";
            sql += "('0052','WPX택배'),";
            sql += "('0053','메일렉스코리아'),";
            sql += "('0055','SEDEX(신세계)'),";
            sql += "('0056','SC로지스'),";
            sql += "('0057','굿모닝택배'),";
            sql += "('0058','정안CLS'),";
            sql += "('0059','AirboyExpress'),";
            sql += "('0060','퀵퀵닷컴'),";
            sql += "('0061','이노지스'),";
            sql += "('0062','CVSnet(편의점택배)'),";
            sql += "('0063','위즈와'),";
            sql += "('0064','포시즌익스프레스'),";
            sql += "('0065','인로스'),";
            sql += "('0066','USX 국제특송'),";
            sql += "('0067','한진화물'),";
            sql += "('0068','ACI Express'),";
            sql += "('0069','바익스'),";
            sql += "('0070','인티박스'),";
            sql += "('0071','USPS'),";
            sql += "('0072','First Air Express'),";
            sql += "('0073','hddt(HDL)'),";
            sql += "('0074','GTX 로지스'),";
            sql += "('0075','TNT 익스프레스'),";
            sql += "('0076','GSM'),";
            sql += "('0077','합동택배'),";
            sql += "('0078','GPS lgx'),";
            sql += "('0079','현대로지스틱스국제특송'),";
            sql += "('0080','MIT EXPRESS CO. LTD'),";
            sql += "('0081','FASTBOX'),";
            sql += "('0082','CAINIAO'),";
            sql += "('0083','사가와 익스프레스(SAGAWA EXPRESS)'),";
            sql += "('0084','야마토 운송(YAMATO TRANSPORT)'),";
            sql += "('0085','순평(SF)'),";
            sql += "('0086','범한판토스'),";
            sql += "('0087','RINCOS'),";
            sql += "('0088','야마토택배'),";
            sql += "('0089','STO Express'),";
            sql += "('0090','한진 Fedex'),";
            sql += "('0091','사가와택배(飛脚宅配便)'),";
            sql += "('0093','중통택배'),";
            sql += "('0094','OCS'),";
            sql += "('0095','WEX24(SMART POST)'),";
            sql += "('0096','야마토(黑?宅急便)'),";
            sql += "('1003','CATS YTO express logistics'),";
            sql += "('1040','CJ대한통운(연동)'),";
            sql += "('1060','롯데택배(연동)'),";
            sql += "('1070','FASTBOX(연동)'),";
            sql += "('1071','Fastbox Mail'),";
            sql += "('1072','Fastbox Economy'),";
            sql += "('1073','Fastbox Standard'),";
            sql += "('1074','Fastbox Premium'),";
            sql += "('1075','세방택배'),";
            sql += "('1076','농협택배'),";
            sql += "('1077','FamilyMart Pickup'),";
            sql += "('9997','퀵배송'),";
            sql += "('9998','당일배송'),";
            sql += "('9999','직접등록');";
            GVar.Db.ExecuteNonQuerySilent(sql);

            return true;
        }



        /// <summary>
        /// Adds the Cp2201 columns to existing product, order and sales tables, one ALTER per
        /// table, each sent as its own call. Every new column is NOT NULL with a default, so
        /// existing rows receive '', '00:00' or 0 when the column is added.
        /// </summary>
        private bool DbUpdate_Cp2201Manage()
        {
            // 지얼주문개발 필드추가
            string sql = string.Empty;
            sql = "ALTER TABLE `product_m` ADD COLUMN `cp2201_lot` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '지얼주문개발건(로트)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // dealtime holds a five-character text such as '09:30', exactly the width of HH:MM. It
            // is not a TIME column, so the database does not check the format.
            sql = "ALTER TABLE `sale_ord_m` ADD COLUMN `dealtime` VARCHAR(5) NOT NULL DEFAULT '00:00' COMMENT '지얼주문개발(납품시간)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // Same column on buy_ord_m, so purchase orders carry the same HH:MM text as sales
            // orders.
            sql = "ALTER TABLE `buy_ord_m` ADD COLUMN `dealtime` VARCHAR(5) NOT NULL DEFAULT '00:00' COMMENT '지얼주문개발(납품시간)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // progress is free text up to 10 characters, empty by default; no list of allowed
            // values is enforced by the schema.
            sql = "ALTER TABLE `sale_ord_d` ADD COLUMN `progress` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '지얼주문개발건(진행상태)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "ALTER TABLE `buy_ord_d` ADD COLUMN `progress` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '지얼주문개발건(진행상태)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // The column and its foreign key are added in one ALTER, so the constraint refers to a
            // column created by the same statement. ON DELETE RESTRICT blocks deleting an
            // employees row that charge_code_cp still references, while ON UPDATE CASCADE carries
            // a changed employee code into sale_d.
            sql = "ALTER TABLE `sale_d`";
            sql += " ADD COLUMN `charge_code_cp` INT(11) NOT NULL DEFAULT '0' COMMENT '지얼주문개발건(담당자1)',";
            sql += " ADD CONSTRAINT `fk_sale_d__charge_code_cp` FOREIGN KEY(`charge_code_cp`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // Same change on buy_d under its own constraint name, because InnoDB foreign key names
            // must be unique within a database.
            sql = "ALTER TABLE `buy_d`";
            sql += " ADD COLUMN `charge_code_cp` INT(11) NOT NULL DEFAULT '0' COMMENT '지얼주문개발건(담당자1)',";
            sql += " ADD CONSTRAINT `fk_buy_d__charge_code_cp` FOREIGN KEY(`charge_code_cp`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            GVar.Db.ExecuteNonQuerySilent(sql);


            return true;
        }

        /// <summary>
        /// Writes one options row, optname '오프라인_테스트' with optvalue 1, through a plain INSERT; the
        /// method returns true whatever the insert did.
        /// </summary>
        private bool DbUpdate_Offline()
        {
            string sql = "";
            sql = "INSERT INTO options (optname, optvalue) values ('오프라인_테스트', 1)";
            GVar.Db.ExecuteNonQuerySilent(sql);

            return true;
        }

        /// <summary>
        /// Creates card_log for card approval records. Approval fields such as cardno and authamt
        /// are VARCHAR(50) with '' defaults, so amounts are kept as text, not numbers. linkcode
        /// defaults to 0 and linktype may be NULL, so a row can exist with no linked voucher set.
        /// </summary>
        private bool DbUpdate_CardReport()
        {
            string sql = string.Empty;
            sql = "CREATE TABLE `card_log` (";
            sql += "\t`code` INT(11) NOT NULL AUTO_INCREMENT,";
            sql += "\t`authno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '승인번호',";
            sql += "\t`authclassnm` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '구분',";
            sql += "\t`trnsdate` DATE NOT NULL COMMENT '거래일자',";
            sql += "\t`trnstime` TIME NOT NULL COMMENT '거래시간',";
            sql += "\t`cardnm` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카드사',";
            sql += "\t`afficardnm` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '제휴카드사',";
            sql += "\t`cardno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카드번호',";
            sql += "\t`authamt` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '승인금액',";
            sql += "\t`instrmnm` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '할부기간',";
            sql += "\t`merno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '가맹점번호',";
            sql += "\t`linkcode` INT(11) NOT NULL DEFAULT '0' COMMENT '연결된 전표코드',";
            sql += "\t`linktype` TINYINT(4) NULL DEFAULT NULL COMMENT '연결된 전표 type',";
            // Audit columns match those in cafe24_prod: data_created must be given on insert, and
            // data_updated is set and refreshed by MySQL on each update.
            sql += "\t`data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            sql += "\t`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            sql += "\t`data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            sql += "\t`data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            sql += "    PRIMARY KEY(`code`)";
            sql += ")";
            sql += "COMMENT = '카드승인내역 log'";
            sql += "COLLATE = 'utf8_general_ci'";
            sql += "ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sql);


            // The result is fixed at true and does not reflect whether card_log was created.
            return true;
        }
    }
}
