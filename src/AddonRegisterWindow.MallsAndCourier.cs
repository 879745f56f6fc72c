/*
 * Extends the MySQL schema for optional add-on features by building DDL and seed statements as
 * strings and passing each one in turn to GVar.Db.ExecuteNonQuerySilent. One routine widens
 * existing product, order, notice and customer tables with columns. Another creates a set of
 * godo5_* tables for sites, mappings and sync links, and fills a code dictionary. A third creates
 * an invoice pool table and adds per-line invoice columns. The routines share no state beyond the
 * database, and no statement carries an IF NOT EXISTS guard. No routine checks a statement's
 * outcome before running the next one or before returning true.
 */
using MjWpfControls;
using System.Windows;

namespace Garbenix {
	public partial class AddonRegisterWindow : Window {
        #region ======================================== DbUpdate_* ========================================
        /// <summary>
        /// Only adds columns to tables it does not create, so product_m, product_d, sale_ord_m,
        /// buy_ord_m, ordnotice, sale_ord_d, buy_ord_d and customers must already exist. Every
        /// added column is NOT NULL with a default, so rows present at upgrade time are filled with
        /// '' or 0 and readers never see NULL in them. Nothing from the database calls is examined,
        /// and the method reaches return true whatever happened.
        /// </summary>
        private bool DbUpdate_AllalorManage() {
            string sql = string.Empty;

            sql = "";
            // All twelve product_m columns go into one ALTER TABLE, and MySQL applies such a
            // statement as a unit. If any one of them already exists, for example goods_kr, the
            // statement fails and none of the other eleven is added.
            sql += "ALTER TABLE `product_m`";
            sql += " ADD COLUMN `goods_kr` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발_제품명(한글)',";
            sql += " ADD COLUMN `goods_eng` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발_제품명(영문)',";
            sql += " ADD COLUMN `goods_color` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '무토주문개발_색상',";
            sql += " ADD COLUMN `goods_size` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '무토주문개발_사이즈',";
            sql += " ADD COLUMN `goods_origin` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '무토주문개발_원산지',";
            // goods_cbm keeps the figure as DOUBLE, while goods_cbm_s further down keeps a text
            // form of the same measure. MySQL converts the quoted '0' default to numeric 0.
            sql += " ADD COLUMN `goods_cbm` DOUBLE NOT NULL DEFAULT '0' COMMENT '무토주문개발_CBM',";
            // The value sets of the flag columns are given only in their column comments:
            // goods_zerostock 0/1, goods_stype 0/1, goods_saletype 0/1/2. The schema itself
            // accepts any TINYINT value.
            sql += " ADD COLUMN `goods_zerostock` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '무토주문개발_재고없음(0:재고있음, 1:재고없음)',";
            sql += " ADD COLUMN `goods_volume` DOUBLE NOT NULL DEFAULT '0' COMMENT '무토주문개발_부피',";
            sql += " ADD COLUMN `goods_cbm_s` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '무토주문개발_CBM(문자형)',";
            sql += " ADD COLUMN `goods_hscode` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '무토주문개발_hscode',";
            sql += " ADD COLUMN `goods_stype` TINYINT(4) NOT NULL DEFAULT 0 COMMENT '무토주문개발_제품상품콤보(0:제품, 1:상품)',";
            sql += " ADD COLUMN `goods_saletype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '무토주문개발_판매구분(0:판매, 1:미판매, 2:일시품절)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "";
            sql += "ALTER TABLE `product_d`";
            sql += " ADD COLUMN `goods_buyprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '무토주문개발_실매입가'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // sale_ord_m gets four columns, but buy_ord_m below gets only the attachment and
            // invoice pair. Code that reads addfield1_moto or addfield2_moto therefore works on
            // sales order masters only.
            sql = "ALTER TABLE `sale_ord_m`";
            sql += " ADD COLUMN `attachment_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(첨부파일)',";
            sql += " ADD COLUMN `invoiceno_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(송장번호)',";
            sql += " ADD COLUMN `addfield1_moto` VARCHAR(300) NOT NULL DEFAULT '' COMMENT '무토주문개발건(디자인원본파일경로)',";
            sql += " ADD COLUMN `addfield2_moto` VARCHAR(300) NOT NULL DEFAULT '' COMMENT '무토주문개발건(작업지시서경로)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "ALTER TABLE `buy_ord_m`";
            sql += " ADD COLUMN `attachment_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(첨부파일)',";
            sql += " ADD COLUMN `invoiceno_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(송장번호)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "ALTER TABLE `ordnotice` ADD COLUMN `attachment_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(첨부파일)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // The same delay_remarks column goes to the sale and buy detail tables in two separate
            // statements, so one table can end up with it while the other does not.
            sql = "ALTER TABLE `sale_ord_d`";
            sql += " ADD COLUMN `delay_remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(Delay일정)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            sql = "ALTER TABLE `buy_ord_d`";
            sql += " ADD COLUMN `delay_remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(Delay일정)'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            // The unquoted DEFAULT 0 here and the quoted '0' elsewhere give the same numeric
            // default.
            sql = "ALTER TABLE `customers` ADD COLUMN `goalsale_moto` DOUBLE NOT NULL DEFAULT 0 COMMENT '무토주문개발건_목표매출금액'";
            GVar.Db.ExecuteNonQuerySilent(sql);

            return true;
        }

        /// <summary>
        /// Statement order matters here. godo5_key is created first because five later tables
        /// declare foreign keys to its code column, and godo5_code must exist before the INSERT
        /// that seeds it. godo5_prod, godo5_sale_m, godo5_ord_m and godo5_cust also reference
        /// product_m, sale_m, sale_ord_m and customers, which this method does not create.
        /// </summary>
        private bool DbUpdate_Godo5Manage() {
            string sql = string.Empty;

			sql = "";
			// Each row is one site connection. Its auto-increment code is the value the other
			// godo5_* tables store as g5_kcode. ccode and ocode are nullable with a NULL default,
			// so a row can be stored before either code is assigned.
			sql += "CREATE TABLE `godo5_key` (";
			sql += " `code` INT NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
			sql += " `name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '사이트명',";
			sql += " `partner_key` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '제휴사고유키',";
			sql += " `api_key` VARCHAR(200) NOT NULL DEFAULT '' COMMENT 'API승인키', ";
			sql += " `ccode` INT(11) NULL DEFAULT NULL COMMENT '거래처코드',";
			sql += " `ocode` INT(11) NULL DEFAULT NULL COMMENT '사업장코드',";
			// Per its column comment, sync_type selects one of two unit-price sources (0 or 1) for
			// order synchronisation.
			sql += " `sync_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주문동기화구분(0:고도몰상품단가, 1:천년상품단가)',";
			sql += " PRIMARY KEY (`code`)";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='고도몰5 인증키 관리'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			sql += "ALTER TABLE `product_m`";
			// Unlike the columns added elsewhere, godo5_code is nullable with a NULL default, so
			// existing products start with NULL rather than an empty string.
			sql += " ADD COLUMN `godo5_code` VARCHAR(50) NULL DEFAULT NULL COMMENT '고도몰5 자체상품코드'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Maps a local product (pcode) to a site's master and option codes. The four-column
			// primary key lets one product map to several options or sites but rejects an exact
			// repeat. Because g5_pdcode defaults to '', a product without an option code fits only
			// once per site and master code. Cascading deletes remove the mappings when their
			// godo5_key or product_m row is deleted.
			sql += "CREATE TABLE `godo5_prod` (";
			sql += " `g5_kcode` INT(11) NOT NULL COMMENT  '고도몰5코드',";
			sql += " `pcode` INT(11) NOT NULL COMMENT  '상품코드',";
			sql += " `g5_pmcode` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '고도몰5 마스터코드',";
			sql += " `g5_pdcode` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '고도몰5 옵션코드',";
			sql += " `g5_pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '고도몰5 상품명',";
			sql += " `g5_opname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '고도몰5 옵션명',";
			sql += " `g5_goodsPrice` DOUBLE NOT NULL DEFAULT '0' COMMENT '판매가',";
			sql += " `g5_fixedPrice` DOUBLE NOT NULL DEFAULT '0' COMMENT '정가',";
			sql += " `g5_costPrice` DOUBLE NOT NULL DEFAULT '0' COMMENT '매입가',";
			sql += " `g5_optionPrice` DOUBLE NOT NULL DEFAULT '0' COMMENT '옵션가',";
			sql += " `g5_tax_yn` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '고도몰5과면세구분',";
			// data_created has no DEFAULT, so each INSERT has to supply it. data_updated is set by
			// MySQL on insert and on every row change.
			sql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
			sql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
			sql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
			sql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
			sql += " PRIMARY KEY (`g5_kcode`, `pcode`, `g5_pmcode`, `g5_pdcode`),";
			sql += " INDEX `fk_godo5_prod__g5_kcode` (`g5_kcode`),";
			sql += " INDEX `fk_godo5_prod__pcode` (`pcode`),";
			sql += " INDEX `idx_godo5_prod__g5_pmcode` (`g5_pmcode`),";
			sql += " INDEX `idx_godo5_prod__g5_pdcode` (`g5_pdcode`),";
			sql += " CONSTRAINT `fk_godo5_prod__g5_kcode` FOREIGN KEY (`g5_kcode`) REFERENCES `godo5_key` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
			sql += " CONSTRAINT `fk_godo5_prod__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='고도몰5 상품 매핑 테이블'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Dictionary keyed by (cate_code, code), so the same code string can recur under
			// different categories. For example, 'pc' appears both as (4, 'pc') and as (6, 'pc')
			// with different names, so a lookup needs both parts of the key.
			sql += "CREATE TABLE `godo5_code` (";
			sql += " `cate_code` INT(11) NOT NULL COMMENT '카테고리 코드',";
			sql += " `code` VARCHAR(50) NOT NULL COMMENT '코드',";
			sql += " `name` VARCHAR(100) NOT NULL COMMENT '코드명',";
			sql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
			sql += " PRIMARY KEY (`cate_code`, `code`)";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='고도몰5 코드사전'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Links a sale_m master (midx) to site order numbers. With all three columns in the
			// primary key, one midx can hold several orderNo values and one orderNo can sit under
			// several masters; only the exact triple is unique.
			sql += "CREATE TABLE `godo5_sale_m` (";
			sql += " `g5_kcode` INT(11) NOT NULL COMMENT '고도몰5코드',";
			sql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
			sql += " `orderNo` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '고도몰5 주문번호',";
			sql += " PRIMARY KEY (`g5_kcode`, `midx`, `orderNo`),";
			sql += " CONSTRAINT `fk_godo5_sale_m__g5_kcode` FOREIGN KEY (`g5_kcode`) REFERENCES `godo5_key` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
			sql += " CONSTRAINT `fk_godo5_sale_m__midx` FOREIGN KEY (`midx`) REFERENCES `sale_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='매출 고도몰5 동기화'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Same shape as godo5_sale_m, except that midx here references sale_ord_m. Deleting an
			// order master therefore removes its rows from this table.
			sql += "CREATE TABLE `godo5_ord_m` (";
			sql += " `g5_kcode` INT(11) NOT NULL COMMENT '고도몰5코드',";
			sql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
			sql += " `orderNo` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '고도몰5 주문번호',";
			sql += " PRIMARY KEY (`g5_kcode`, `midx`, `orderNo`),";
			sql += " CONSTRAINT `fk_godo5_ord_m__g5_kcode` FOREIGN KEY (`g5_kcode`) REFERENCES `godo5_key` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
			sql += " CONSTRAINT `fk_godo5_ord_m__midx` FOREIGN KEY (`midx`) REFERENCES `sale_ord_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='주문 고도몰5 동기화'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Maps a local customer (ccode) to a site's buyer identity. ordername, memno and memid
			// are indexed for lookup but not unique, so the schema does not stop the same member
			// from being mapped twice; only the auto-increment code is unique.
			sql += "CREATE TABLE `godo5_cust` (";
			sql += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
			sql += " `ccode` INT(11) NOT NULL COMMENT '거래처코드',";
			sql += " `g5_kcode` INT(11) NOT NULL COMMENT '고도몰5코드',";
			sql += " `ordername` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '고도몰5 주문자명',";
			sql += " `memno` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '고도몰5 회원번호',";
			sql += " `memid` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '고도몰5 회원아이디',";
			sql += " PRIMARY KEY (`code`),";
			sql += " INDEX `fk_godo5_cust__ccode` (`ccode`),";
			sql += " INDEX `fk_godo5_cust__g5_kcode` (`g5_kcode`),";
			sql += " INDEX `idx_godo5_cust__ordername` (`ordername`),";
			sql += " INDEX `idx_godo5_cust__memno` (`memno`),";
			sql += " INDEX `idx_godo5_cust__memid` (`memid`),";
			sql += " CONSTRAINT `fk_godo5_cust__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
			sql += " CONSTRAINT `fk_godo5_cust__g5_kcode` FOREIGN KEY (`g5_kcode`) REFERENCES `godo5_key` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='고도몰 거래처 매핑 테이블'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Delivery companies are kept per site. Because the key is (g5_kcode, code), two sites
			// can use the same code with different names.
			sql += "CREATE TABLE `godo5_delivery` (";
			sql += " `g5_kcode` INT(11) NOT NULL COMMENT '고도몰5코드',";
			sql += " `code` VARCHAR(50) NOT NULL COMMENT '코드',";
			sql += " `name` VARCHAR(100) NOT NULL COMMENT '코드명',";
			sql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
			sql += " PRIMARY KEY (`g5_kcode`, `code`),";
			sql += " INDEX `fk_godo5_delivery__g5_kcode` (`g5_kcode`),";
			sql += " CONSTRAINT `fk_godo5_delivery__g5_kcode` FOREIGN KEY (`g5_kcode`) REFERENCES `godo5_key` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='고도몰5 배송업체'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "";
			// Seeds categories 0 to 7, each named in the remarks column. This is a single
			// multi-row INSERT, so on a second run the first row's key (0, 'modify') is already
			// present, the statement fails, and InnoDB adds none of the rows.
			sql += "INSERT INTO `godo5_code` (`cate_code`, `code`, `name`, `remarks`)";
			sql += " VALUES";
			sql += " (0, 'modify', '수정일', 'dateType 코드값'),";
			sql += " (0, 'order', '주문일', 'dateType 코드값'),";
			sql += " (1, 'b1', '반품접수', 'orderStatus 코드값'),";
			sql += " (1, 'b2', '반송중', 'orderStatus 코드값'),";
			sql += " (1, 'b3', '반품보류', 'orderStatus 코드값'),";
			sql += " (1, 'b4', '반품회수완료', 'orderStatus 코드값'),";
			sql += " (1, 'c1', '자동취소', 'orderStatus 코드값'),";
			sql += " (1, 'c2', '품절취소', 'orderStatus 코드값'),";
			sql += " (1, 'c3', '관리자취소', 'orderStatus 코드값'),";
			sql += " (1, 'c4', '고객취소요청', 'orderStatus 코드값'),";
			sql += " (1, 'd1', '배송중', 'orderStatus 코드값'),";
			sql += " (1, 'd2', '배송완료', 'orderStatus 코드값'),";
			sql += " (1, 'e1', '교환접수', 'orderStatus 코드값'),";
			// e2 has the same name as b2 and differs only in code and meaning, so matching must be
			// done on code rather than on name.
			sql += " (1, 'e2', '반송중', 'orderStatus 코드값'),";
			sql += " (1, 'e3', '재배송중', 'orderStatus 코드값'),";
			sql += " (1, 'e4', '교환보류', 'orderStatus 코드값'),";
			sql += " (1, 'e5', '교환완료', 'orderStatus 코드값'),";
			sql += " (1, 'f1', '결제시도', 'orderStatus 코드값'),";
			sql += " (1, 'f2', '고객결제중단', 'orderStatus 코드값'),";
			sql += " (1, 'f3', '결제실패', 'orderStatus 코드값'),";
			sql += " (1, 'g1', '상품준비중', 'orderStatus 코드값'),";
			sql += " (1, 'g2', '구매발주', 'orderStatus 코드값'),";
			sql += " (1, 'g3', '상품입고', 'orderStatus 코드값'),";
			sql += " (1, 'g4', '상품출고', 'orderStatus 코드값'),";
			sql += " (1, 'o1', '입금대기', 'orderStatus 코드값'),";
			sql += " (1, 'p1', '결제완료', 'orderStatus 코드값'),";
			sql += " (1, 'r1', '환불접수', 'orderStatus 코드값'),";
			sql += " (1, 'r2', '환불보류', 'orderStatus 코드값'),";
			sql += " (1, 'r3', '환불완료', 'orderStatus 코드값'),";
			sql += " (1, 's1', '구매확정', 'orderStatus 코드값'),";
			sql += " (1, 'z1', '추가입금대기', 'orderStatus 코드값'),";
			sql += " (1, 'z2', '추가결제완료', 'orderStatus 코드값'),";
			sql += " (1, 'z3', '추가배송중', 'orderStatus 코드값'),";
			sql += " (1, 'z4', '추가배송완료', 'orderStatus 코드값'),";
			sql += " (1, 'z5', '교환추가완료', 'orderStatus 코드값'),";
			sql += " (2, 'naverpay', '네이버페이 주문', 'orderChannel 코드값'),";
			sql += " (2, 'payco', '페이코 주문', 'orderChannel 코드값'),";
			sql += " (2, 'shop', '쇼핑몰 주문', 'orderChannel 코드값'),";
			sql += " (3, 'orderCellPhone', '주문자 휴대폰번호', 'searchType 코드값'),";
			sql += " (3, 'orderPhone', '주문자 전화번호', 'searchType 코드값'),";
			sql += " (3, 'receiverCellPhone', '수령자 휴대폰번호', 'searchType 코드값'),";
			sql += " (3, 'receiverPhone', '수령자 전화번호', 'searchType 코드값'),";
			sql += " (4, 'mobile', '모바일', 'orderTypeFl 코드값'),";
			sql += " (4, 'pc', 'PC', 'orderTypeFl 코드값'),";
			sql += " (4, 'write', '수기', 'orderTypeFl 코드값'),";
			sql += " (5, 'y', '첫구매', 'firstSaleFl 코드값'),";
			sql += " (6, 'eb', '에스크로 계좌이체', 'settleKind 코드값'),";
			sql += " (6, 'ec', '에스크로 신용카드', 'settleKind 코드값'),";
			sql += " (6, 'ev', '에스크로 가상계좌', 'settleKind 코드값'),";
			sql += " (6, 'fa', '간편결제 무통장입금', 'settleKind 코드값'),";
			sql += " (6, 'fb', '간편결제 계좌이체', 'settleKind 코드값'),";
			sql += " (6, 'fc', '간편결제 신용카드', 'settleKind 코드값'),";
			sql += " (6, 'fh', '간편결제 휴대폰', 'settleKind 코드값'),";
			sql += " (6, 'fp', '간편결제 포인트', 'settleKind 코드값'),";
			sql += " (6, 'fv', '간편결제 가상계좌', 'settleKind 코드값'),";
			sql += " (6, 'gb', '무통장 입금', 'settleKind 코드값'),";
			sql += " (6, 'gd', '예치금', 'settleKind 코드값'),";
			sql += " (6, 'gm', '마일리지', 'settleKind 코드값'),";
			sql += " (6, 'gr', '기타', 'settleKind 코드값'),";
			sql += " (6, 'gz', '전액할인', 'settleKind 코드값'),";
			sql += " (6, 'pb', '계좌이체', 'settleKind 코드값'),";
			sql += " (6, 'pc', '신용카드', 'settleKind 코드값'),";
			sql += " (6, 'ph', '휴대폰', 'settleKind 코드값'),";
			sql += " (6, 'pv', '가상계좌', 'settleKind 코드값'),";
			sql += " (7, 'count', '수량별', 'deliveryFixFl 코드값'),";
			sql += " (7, 'fixed', '고정', 'deliveryFixFl 코드값'),";
			sql += " (7, 'free', '무료', 'deliveryFixFl 코드값'),";
			sql += " (7, 'price', '가격별', 'deliveryFixFl 코드값'),";
			sql += " (7, 'weight', '무게별', 'deliveryFixFl 코드값')";
			GVar.Db.ExecuteNonQuerySilent(sql);

			// Order lines store the site order numbers and the site key as text. No foreign key
			// ties godo5_key_c to godo5_key.code, so the database does not check that value.
			sql = "ALTER TABLE `sale_ord_d`";
			sql += " ADD COLUMN `godo5_orderno_mast` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '고도몰5 주문마스터번호',";
			sql += " ADD COLUMN `godo5_orderno_det` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '고도몰5 주문디테일번호',";
			sql += " ADD COLUMN `godo5_key_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '고도몰5 사이트 키값'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			return true;
        }

		/// <summary>
		/// Creates the invoice pool table and then adds per-line invoice columns to the sale and
		/// buy order detail tables. No statement uses another's result, and the method returns true
		/// regardless of what they did.
		/// </summary>
		private bool DbUpdate_Ilogen() {
			string sql = string.Empty;

			// Each row is one invoice number, and that number is the primary key, so it cannot be
			// stored twice. useyn holds the number's state (0 unused, 1 issuing, 2 used, per its
			// comment), and new rows start at 0. The index on useyn lets rows in one state be
			// found without a full scan.
			sql = "CREATE TABLE `ilogen_invoice` (";
			sql += " `invoice` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '송장번호',";
			sql += " `useyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '사용여부(0:미사용, 1:발행중, 2:사용완료)',";
			sql += " `sndCustNm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송화인명',";
			sql += " `sndTelNo` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)연락처',";
			sql += " `sndHandNo` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)휴대폰',";
			sql += " `sndZipCd` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)하인우편번호',";
			sql += " `sndZipSeq` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)우편일련변호',";
			sql += " `sndCustAddr1` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)주소1',";
			sql += " `sndCustAddr2` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송)주소2',";
			sql += " `rcvCustNm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수하인명',";
			sql += " `rcvTelNo` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)전화',";
			sql += " `rcvHandNo` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)휴대폰',";
			sql += " `rcvZipCd` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)우편번호',";
			sql += " `rcvZipSeq` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)우편일련번호',";
			sql += " `rcvCustAddr1` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)주소1',";
			sql += " `rcvCustAddr2` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)주소2',";
			sql += " `goodsNm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '상품명',";
			sql += " `a1` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '도착점코드',";
			sql += " `a2` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '읍면동',";
			sql += " `a3` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '분류코드',";
			sql += " `a4` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '우편번호',";
			sql += " `a5` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '제주지역여부',";
			sql += " `a6` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '해운지역여부',";
			sql += " `a7` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '산간지역여부',";
			sql += " `freightcode` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '운임코드',";
			sql += " `takeDt` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '접수일자',";
			sql += " `remarks` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '비고',";
			// The _Real columns sit beside rcvCustNm, rcvTelNo and rcvHandNo. Per their comments
			// they hold the same values with the asterisks removed, so within one row the two sets
			// can differ.
			sql += " `rcvCustNm_Real` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수하인명(별표제거)',";
			sql += " `rcvTelNo_Real` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)전화(별표제거)',";
			sql += " `rcvHandNo_Real` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '수)휴대폰(별표제거)',";
			// goodscnt keeps a quantity as text, while takesn, the sequence number within a take
			// date, is INT. Sorting or summing goodscnt numerically therefore needs a conversion.
			sql += " `goodscnt` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '상품수량',";
			sql += " `takesn` INT(11) NOT NULL DEFAULT '0' COMMENT '접수일자기준순번',";
			sql += " `salesnm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '배송영업소명',";
			sql += " `bran_cd` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송하인지점코드',";
			sql += " `bran_nm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송하인지점명',";
			sql += " `sales_cd` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송하인영업소코드',";
			sql += " `sales_nm` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '송하인영업소정보',";
			// shipcharge is the one DOUBLE column in this table, and it defaults to 0 for rows
			// inserted without a charge.
			sql += " `shipcharge` DOUBLE NOT NULL DEFAULT '0' COMMENT '배송비',";
			sql += " PRIMARY KEY (`invoice`),";
			sql += " INDEX `idx_ilogen_invoice__useyn` (`useyn`)";
			sql += " ) ENGINE=InnoDB CHARSET=utf8 COMMENT='로젠택배 송장번호'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			// Adds a per-line invoice number to sale_ord_d and buy_ord_d. It sits beside the
			// master-level invoiceno_moto that DbUpdate_AllalorManage adds.
			sql = "ALTER TABLE `sale_ord_d`";
			sql += " ADD COLUMN `invoiceno_det_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(송장번호)'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			sql = "ALTER TABLE `buy_ord_d`";
			sql += " ADD COLUMN `invoiceno_det_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '무토주문개발건(송장번호)'";
			GVar.Db.ExecuteNonQuerySilent(sql);

			return true;
		}
		#endregion
	}
}
