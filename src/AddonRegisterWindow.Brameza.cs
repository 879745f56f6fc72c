/*
 * Extends an existing MySQL schema for the Brameza add-on and registers the permission entries
 * that go with it. DbUpdate_Brameza sends a fixed sequence of CREATE TABLE and ALTER TABLE
 * statements, plus one INSERT, through GVar.Db.ExecuteNonQuerySilent. It rebuilds the single
 * string aQry for each statement, then calls UpdateAuthorityItem for the matching screens and
 * rights. Order matters wherever a foreign key points at a table created here: pallet must exist
 * before pallet_in and pallet_out, and its seed row needs the table. No statement's outcome is
 * read, and the method ends by returning true.
 */
using System.Windows;
using System.Windows.Controls;
using MjLib;
using MjWpfControls;
using Microsoft.Win32;
using System.Windows.Media.Effects;

namespace Garbenix
{
    public partial class AddonRegisterWindow : Window
    {
        // 향천주문개발작업(테이블 생성 및 DB 업데이트 작업)
        private bool DbUpdate_Brameza()
        {
            // aQry is reused for every statement. Each block starts with a plain assignment and
            // then appends with +=, so a new block whose first line used += would glue its SQL
            // onto the previous statement.
            string aQry = string.Empty;

            // [2025-12-09] 송장번호 중복제거 및 택배사 추가
            aQry = "CREATE TABLE `brameza_invoice` (";
            // code is filled by AUTO_INCREMENT, so inserts leave it out. delivery_type and
            // invoice_barcode carry ordinary, non-unique indexes. The database therefore accepts
            // the same barcode twice; only lookups and sorts on those columns are sped up.
            aQry += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '자동번호',";
            aQry += " `delivery_type` VARCHAR(255) NOT NULL DEFAULT '' COMMENT '택배사',";
            aQry += " `invoice_barcode` VARCHAR(255) NOT NULL DEFAULT '' COMMENT '송장번호',";
            aQry += " `deleteyn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '삭제유무',";
            // data_created is NOT NULL with no default, so every insert into this table must
            // supply it. data_updated is maintained by MySQL on each row change. The same audit
            // block recurs in most tables created below.
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            aQry += " PRIMARY KEY(`code`),";
            aQry += " INDEX `idx_brameza_invoice_delivery_type` (`delivery_type`),";
            aQry += " INDEX `idx_brameza_invoice_invoice` (`invoice_barcode`)";
            aQry += " )";
            aQry += " COMMENT = '송장바코드등록(향천전용)'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            // The CREATE TABLE has no IF NOT EXISTS. On a database that already holds
            // brameza_invoice, MySQL rejects the statement, and this method does not look at the
            // result either way.
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2025-12-09] 거래처테이블 memo2 칼럼 추가
            aQry = "ALTER TABLE `customers` ADD COLUMN `memo2` TEXT NULL DEFAULT NULL COMMENT '메모2(향천주문개발건)'";
            // The new column is NULL by default, so every existing customer row gets NULL in memo2
            // rather than an empty string.
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2025-12-09] 매출,매입내역 신설 칼럼(내품수량) + 인덱스 추가
            aQry = "ALTER TABLE `sale_log`";
            // Columns and indexes go in one ALTER TABLE, which MySQL applies as a unit. If packqty
            // already exists, for example, the index on pcode is not created either.
            aQry += " ADD COLUMN `packqty` DOUBLE NULL DEFAULT NULL COMMENT '내품수량(향천주문개발건)',";
            aQry += " ADD COLUMN `packsqn` INT(10) UNSIGNED NULL DEFAULT NULL COMMENT '복원로그(향천주문개발건)',";
            aQry += " ADD INDEX `idx_sale_log_pcode` (`pcode`),";
            aQry += " ADD INDEX `idx_sale_log_packsqn` (`packsqn`)";
            GVar.Db.ExecuteNonQuerySilent(aQry);
            // The same two columns and two indexes are added to buy_log as to sale_log. The index
            // names carry the table name, which keeps each pair distinct.
            aQry = "ALTER TABLE `buy_log`";
            aQry += " ADD COLUMN `packqty` DOUBLE NULL DEFAULT NULL COMMENT '내품수량(향천주문개발건)',";
            aQry += " ADD COLUMN `packsqn` INT(10) UNSIGNED NULL DEFAULT NULL COMMENT '복원로그(향천주문개발건)',";
            aQry += " ADD INDEX `idx_buy_log_pcode` (`pcode`),";
            aQry += " ADD INDEX `idx_buy_log_packsqn` (`packsqn`)";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2025-12-16] 일계표 공지사항(테이블 추가)
            aQry = "CREATE TABLE `brameza_dailysum_notice` (";
            aQry += " `nidx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '게시번호(자동번호)',";
            // ocode is nullable. MySQL does not check a foreign key whose column is NULL, so a
            // notice may exist without any office.
            aQry += " `ocode` INT(11) NULL DEFAULT NULL COMMENT '업체코드',";
            aQry += " `title` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '제목',";
            aQry += " `cont` TEXT NULL DEFAULT NULL COMMENT '내용',";
            aQry += " `noticegroup` INT(11) NOT NULL DEFAULT '0' COMMENT '전체사업장 보기용 공지그룹ID',";
            aQry += " `addfile` VARCHAR(255) NOT NULL DEFAULT '' COMMENT '첨부파일경로',";
            aQry += " `filepwd` VARCHAR(100) NULL DEFAULT '' COMMENT '첨부파일암호',";
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            aQry += " PRIMARY KEY(`nidx`),";
            aQry += " INDEX `fk_brameza_dailysum_notice__ocode` (`ocode`),";
            // ON DELETE RESTRICT means an office that still has notices cannot be deleted. ON
            // UPDATE CASCADE rewrites ocode here when an office's code changes. The tables below
            // cascade deletes instead.
            aQry += " CONSTRAINT `fk_brameza_dailysum_notice__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            aQry += " )";
            aQry += " COMMENT = '일계표 공지사항(향천전용)'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2025-12-16] 파렛트 코드관리
            aQry = "CREATE TABLE `pallet` (";
            // code has no AUTO_INCREMENT, so callers pick pallet codes themselves, and 0 is an
            // ordinary value.
            aQry += " `code` INT(11) NOT NULL COMMENT '코드번호',";
            aQry += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '파렛트명',";
            aQry += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            aQry += " PRIMARY KEY(`code`)";
            aQry += " )";
            aQry += " COMMENT = '파렛트코드(향천전용)'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);
            // Code 0 is stored as given only because the column is not AUTO_INCREMENT; by default
            // MySQL would swap 0 for the next sequence value. NOW() is passed because data_created
            // has no default. A second run fails on the duplicate primary key.
            GVar.Db.ExecuteNonQuerySilent("INSERT INTO `pallet` (`code`, `name`, `data_created`) VALUES (0, '(미지정)', NOW())"); // 파렛트 (미지정)코드

            // [2025-12-16] 파렛트입고
            aQry = "CREATE TABLE `pallet_in` (";
            aQry += " `midx` INT(11) NOT NULL COMMENT '매입코드',";
            aQry += " `seq` INT(11) NOT NULL COMMENT '매입시퀀스',";
            aQry += " `pallet_code` INT(11) NOT NULL COMMENT '파렛트코드',";
            // ocode defaults to 1, and the foreign key below requires that value to exist in
            // offices, so an insert that omits ocode needs office 1 present.
            aQry += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            aQry += " `pallet_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            aQry += " `pallet_collect` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '빠레트회수여부(0: 미회수, 1: 회수)',";
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            // The key allows one row per buy line (midx, seq) per pallet code. Two entries of the
            // same pallet on the same line must be summed into pallet_qty rather than inserted
            // twice.
            aQry += " PRIMARY KEY(`midx`, `seq`, `pallet_code`),";
            aQry += " INDEX `fk_pallet_in__pallet_code` (`pallet_code`),";
            aQry += " INDEX `fk_pallet_in__ocode` (`ocode`),";
            // Deleting a buy_d line removes its pallet_in rows. Deleting a pallet code removes
            // every pallet_in and pallet_out row that uses it, including rows on the seeded code
            // 0. This statement needs pallet, created above, to exist.
            aQry += " CONSTRAINT `fk_pallet_in__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `buy_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_pallet_in__pallet_code` FOREIGN KEY(`pallet_code`) REFERENCES `pallet` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_pallet_in__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '파렛트입고'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2025-12-16] 파렛트출고
            aQry = "CREATE TABLE `pallet_out` (";
            // pallet_out has the same layout as pallet_in, but its midx and seq point at sale_d
            // lines instead of buy_d lines.
            aQry += " `midx` INT(11) NOT NULL COMMENT '매출코드',";
            aQry += " `seq` INT(11) NOT NULL COMMENT '매출시퀀스',";
            aQry += " `pallet_code` INT(11) NOT NULL COMMENT '파렛트코드',";
            aQry += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            aQry += " `pallet_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            aQry += " `pallet_collect` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '빠레트회수여부(0: 미회수, 1: 회수)',";
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            aQry += " PRIMARY KEY(`midx`, `seq`, `pallet_code`),";
            aQry += " INDEX `fk_pallet_out__pallet_code` (`pallet_code`),";
            aQry += " INDEX `fk_pallet_out__ocode` (`ocode`),";
            // Cascade rules match pallet_in: removing a sale_d line removes its outgoing pallet
            // rows.
            aQry += " CONSTRAINT `fk_pallet_out__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `sale_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_pallet_out__pallet_code` FOREIGN KEY(`pallet_code`) REFERENCES `pallet` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_pallet_out__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '파렛트출고'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // 온라인매출건 작업(상품마스터 매출가,매입가 자동계산여부 칼럼추가)
            aQry = "ALTER TABLE `product_m`";
            // Both flags are NOT NULL DEFAULT 1, so every existing product starts with automatic
            // price calculation set to 1.
            aQry += " ADD COLUMN `set_saleauto`  TINYINT(1) NOT NULL DEFAULT '1' COMMENT '(세트상품)매출가자동계산여부(0:계산안함,1:계산)',";
            aQry += " ADD COLUMN `set_buyauto`   TINYINT(1) NOT NULL DEFAULT '1' COMMENT '(세트상품)매입가자동계산여부(0:계산안함,1:계산)'";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2026-01-04] 향천전용 오픈마켓 연동거래처 테이블 생성(다중 연동 가능)
            aQry = "CREATE TABLE `brameza_cust_sync` (";
            aQry += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
            aQry += " `custname` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '오픈마켓판매사이트명',";
            // The composite key lets one customer map to several site names, and one site name to
            // several customers; only an exact repeat of a pair is refused.
            aQry += " PRIMARY KEY(`ccode`, `custname`),";
            aQry += " CONSTRAINT `fk_brameza_cust_sync__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '향천전용 오픈마켓 거래처 매핑'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2026-01-04] 향천전용 오픈마켓 연동상품
            aQry = "CREATE TABLE `brameza_prod_sync` (";
            aQry += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            aQry += " `prodname` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '오픈마켓상품명',";
            // Same layout as brameza_cust_sync. The key is 4 + 200*3 = 604 bytes, and several site
            // product names may point to one pcode.
            aQry += " PRIMARY KEY(`pcode`, `prodname`),";
            // Deleting a product in product_m removes its site-name mappings, and changing its
            // code updates them.
            aQry += " CONSTRAINT `fk_brameza_prod_sync__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '향천전용 오픈마켓 상품 매핑'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2026-01-04] 매출(전표)[온라인주문일경우 오픈마켓-판매사이트명~공급가액 값 입력]
            aQry = "ALTER TABLE `sale_d`";
            // The order columns are NOT NULL with '' or 0 defaults, so existing sale lines and
            // lines not imported from an online order carry empty values rather than NULL. The
            // three time columns are the exception.
            aQry += " ADD COLUMN `mk_site` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트명)',";
            aQry += " ADD COLUMN `mk_pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 상품명)',";
            aQry += " ADD COLUMN `mk_opname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주문선택사항)',";
            aQry += " ADD COLUMN `mk_ordtime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 주문일)',";
            aQry += " ADD COLUMN `mk_paytime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 결제일)',";
            aQry += " ADD COLUMN `mk_coltime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 수집일)',";
            aQry += " ADD COLUMN `mk_qnt` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 주문수량)',";
            aQry += " ADD COLUMN `mk_total` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 판매가)',";
            aQry += " ADD COLUMN `mk_buyid` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자ID)',";
            aQry += " ADD COLUMN `mk_buyname` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자명)',";
            aQry += " ADD COLUMN `mk_buytelno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자전화번호)',";
            aQry += " ADD COLUMN `mk_buyhpno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자휴대폰번호)',";
            aQry += " ADD COLUMN `mk_receivname` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자명)',";
            aQry += " ADD COLUMN `mk_receivtelno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자전화번호)',";
            aQry += " ADD COLUMN `mk_receivhpno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자휴대폰번호)',";
            aQry += " ADD COLUMN `mk_deltype` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송방법)',";
            aQry += " ADD COLUMN `mk_delprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 배송비금액)',";
            aQry += " ADD COLUMN `mk_delzip` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송지우편번호)',";
            aQry += " ADD COLUMN `mk_deladdr` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송지주소)',";
            aQry += " ADD COLUMN `mk_delmsg` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송메세지)',";
            aQry += " ADD COLUMN `mk_delname` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송사명)',";
            aQry += " ADD COLUMN `mk_invoice` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 송장번호)',";
            aQry += " ADD COLUMN `mk_caution` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주의메세지)',";
            aQry += " ADD COLUMN `mk_ordno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주문고유번호)',";
            aQry += " ADD COLUMN `mk_pcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 마스터상품코드)',";
            aQry += " ADD COLUMN `mk_sitecode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트코드)',";
            aQry += " ADD COLUMN `mk_siteordno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 주문번호)',";
            aQry += " ADD COLUMN `mk_sitepcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 상품코드)',";
            aQry += " ADD COLUMN `mk_add` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 추가구매옵션)',";
            aQry += " ADD COLUMN `mk_opprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 주문선택사항금액)',";
            aQry += " ADD COLUMN `mk_addprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 추가구매옵션금액)',";
            aQry += " ADD COLUMN `mk_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 원가)',";
            aQry += " ADD COLUMN `mk_amount` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 공급가액)'";
            // As with the other ALTER statements, the whole column list is added or none of it is,
            // so a run where any mk_ column already exists adds nothing.
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2026-01-04] 향천전용 거래처별 상품별 반품 비율값을 가진 테이블 추가
            aQry = "CREATE TABLE `brameza_prod_returnrate` (";
            aQry += " `nidx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '자동번호',";
            aQry += " `ccode` INT(11) NOT NULL COMMENT '거래처코드',";
            aQry += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            // returnrate defaults to 0. There is no unique key on (ccode, pcode), so the schema
            // permits several rates for the same customer and product. Which row applies is
            // decided outside this table.
            aQry += " `returnrate` DOUBLE NOT NULL DEFAULT '0' COMMENT '반품비율',";
            aQry += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            aQry += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            aQry += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            aQry += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            aQry += " PRIMARY KEY(`nidx`),";
            aQry += " INDEX `fk_brameza_prod_returnrate__ccode` (`ccode`),";
            aQry += " INDEX `fk_brameza_prod_returnrate__pcode` (`pcode`),";
            aQry += " CONSTRAINT `fk_brameza_prod_returnrate__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_brameza_prod_returnrate__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '거래처별 상품반품비율설정'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // [2026-01-07] 향천건- 사업장별 연동거래처 등록테이블 추가
            aQry = "CREATE TABLE `brameza_linkagecust_sync` (";
            aQry += " `ccode_a` INT(11) NOT NULL COMMENT '거래처코드A',";
            aQry += " `ccode_b` INT(11) NOT NULL COMMENT '거래처코드B',";
            // The key is an ordered pair, so (1, 2) and (2, 1) are separate rows; nothing here
            // makes the link symmetric.
            aQry += " PRIMARY KEY(`ccode_a`, `ccode_b`),";
            aQry += " CONSTRAINT `fk_brameza_linkagecust_sync__ccode_a` FOREIGN KEY(`ccode_a`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_brameza_linkagecust_sync__ccode_b` FOREIGN KEY(`ccode_b`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '향천전용 사업장별 연동거래처'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);
            // This is the permission entry for cross-office purchase and sale slips. It is
            // registered right after the table that links customers across offices.
            this.UpdateAuthorityItem("(GV)SLIP_SALE_BUY_OFFICE", "타사업장 매입/매출처리", 90, false, false, false, false, false, string.Empty, ""); // 타사업장 매입/매출 가능권한(관리자)

            // [2026-01-08] 향천전용 주문상세 오픈마켓(판매사이트명~공급가액) 칼럼 추가
            aQry = "ALTER TABLE `sale_ord_d`";
            // This is the same mk_ column list, names and types, as the one added to sale_d. Code
            // that copies an order detail to a sale line can therefore map the columns one to one.
            aQry += " ADD COLUMN `mk_site` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트명)',";
            aQry += " ADD COLUMN `mk_pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 상품명)',";
            aQry += " ADD COLUMN `mk_opname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주문선택사항)',";
            aQry += " ADD COLUMN `mk_ordtime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 주문일)',";
            aQry += " ADD COLUMN `mk_paytime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 결제일)',";
            aQry += " ADD COLUMN `mk_coltime` TIMESTAMP NULL COMMENT '향천주문개발(오픈마켓 - 수집일)',";
            aQry += " ADD COLUMN `mk_qnt` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 주문수량)',";
            aQry += " ADD COLUMN `mk_total` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 판매가)',";
            aQry += " ADD COLUMN `mk_buyid` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자ID)',";
            aQry += " ADD COLUMN `mk_buyname` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자명)',";
            aQry += " ADD COLUMN `mk_buytelno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자전화번호)',";
            aQry += " ADD COLUMN `mk_buyhpno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 구매자휴대폰번호)',";
            aQry += " ADD COLUMN `mk_receivname` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자명)',";
            aQry += " ADD COLUMN `mk_receivtelno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자전화번호)',";
            aQry += " ADD COLUMN `mk_receivhpno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 수령자휴대폰번호)',";
            aQry += " ADD COLUMN `mk_deltype` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송방법)',";
            aQry += " ADD COLUMN `mk_delprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 배송비금액)',";
            aQry += " ADD COLUMN `mk_delzip` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송지우편번호)',";
            aQry += " ADD COLUMN `mk_deladdr` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송지주소)',";
            aQry += " ADD COLUMN `mk_delmsg` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송메세지)',";
            aQry += " ADD COLUMN `mk_delname` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 배송사명)',";
            aQry += " ADD COLUMN `mk_invoice` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 송장번호)',";
            aQry += " ADD COLUMN `mk_caution` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주의메세지)',";
            aQry += " ADD COLUMN `mk_ordno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 주문고유번호)',";
            aQry += " ADD COLUMN `mk_pcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 마스터상품코드)',";
            aQry += " ADD COLUMN `mk_sitecode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트코드)',";
            aQry += " ADD COLUMN `mk_siteordno` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 주문번호)',";
            aQry += " ADD COLUMN `mk_sitepcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 상품코드)',";
            aQry += " ADD COLUMN `mk_add` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '향천주문개발(오픈마켓 - 판매사이트 추가구매옵션)',";
            aQry += " ADD COLUMN `mk_opprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 주문선택사항금액)',";
            aQry += " ADD COLUMN `mk_addprice` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 추가구매옵션금액)',";
            aQry += " ADD COLUMN `mk_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 원가)',";
            aQry += " ADD COLUMN `mk_amount` DOUBLE NOT NULL DEFAULT '0' COMMENT '향천주문개발(오픈마켓 - 공급가액)'";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // This is the only call here whose last argument is "ALL_USERS"; every other call
            // passes an empty string.
            this.UpdateAuthorityItem("(GV)TOTAL_CUSTOMER_BRAMEZA", "모든 거래처 조회기능", 90, false, false, false, false, false, string.Empty, "ALL_USERS"); // 모든 거래처 조회권한(전체사원)

            // [2026-01-15] 직원관리 - 기간설정 이전 전표등록 못하도록 제한일수 칼럼 추가
            aQry = "ALTER TABLE `employees`";
            // limitday is NOT NULL DEFAULT 0, so every existing employee starts at 0.
            aQry += " ADD COLUMN `limitday` INT(11) NOT NULL DEFAULT '0' COMMENT '향천주문개발건[기간설정과거일자전표제한일수]'";
            GVar.Db.ExecuteNonQuerySilent(aQry);
            // The right that goes with limitday is registered immediately after the column is
            // added.
            this.UpdateAuthorityItem("(GV)FRMSLIP_BRAMEZA_TERM_EDIT", "기간설정 과거일자 전표제한", 90, false, false, false, false, false, string.Empty, "");

            // [2026-01-16] 한사업장 내에서 상품명이 유사한 자사 상품 정의 테이블 추가
            aQry = "CREATE TABLE `brameza_prod_similar` (";
            aQry += " `pcode_a` INT(11) NOT NULL COMMENT '상품코드A',";
            aQry += " `pcode_b` INT(11) NOT NULL COMMENT '상품코드B',";
            // As in brameza_linkagecust_sync, the pair is ordered, and both codes must exist in
            // product_m.
            aQry += " PRIMARY KEY(`pcode_a`, `pcode_b`),";
            aQry += " CONSTRAINT `fk_brameza_prod_similar__pcode_a` FOREIGN KEY(`pcode_a`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            aQry += " CONSTRAINT `fk_brameza_prod_similar__pcode_b` FOREIGN KEY(`pcode_b`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            aQry += " )";
            aQry += " COMMENT = '향천전용 유사상품정의'";
            aQry += " CHARSET = utf8";
            aQry += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(aQry);

            // 권한관리표에 메뉴 추가
            this.UpdateAuthorityItem("BramezaInvoiceManageUC", "송장등록관리", 90, false, false, false, false, false, string.Empty, "");
            // The five boolean flags differ between entries. Some are all false, this one sets
            // only the first, and the code-management entries set the first four.
            this.UpdateAuthorityItem("BramezaPackQtyChangeManageUC", "내품수량 일괄변경", 90, true, false, false, false, false, string.Empty, "");
            this.UpdateAuthorityItem("PalletCodeManageUC", "파렛트 코드관리", 90, true, true, true, true, false, string.Empty, "");
            this.UpdateAuthorityItem("PalletReportUC", "파렛트 입출현황", 90, false, false, false, false, false, string.Empty, "");
            this.UpdateAuthorityItem("BramezaSaleOrdImportUC", "온라인 주문엑셀 가져오기", 90, false, false, false, false, false, string.Empty, "");
            this.UpdateAuthorityItem("BramezaSaleImportUC", "온라인 매출엑셀 가져오기", 90, false, false, false, false, false, string.Empty, "");
            this.UpdateAuthorityItem("BramezaOpenMarketReportUC", "온라인 보고서", 90, false, false, false, false, false, string.Empty, "");
            this.UpdateAuthorityItem("BramezaProdReturnRateUC", "거래처별 상품반품 비율관리", 90, true, true, true, true, false, string.Empty, "");
            this.UpdateAuthorityItem("BramezaLinkageCustSyncUC", "사업장간 거래처 매핑관리", 90, true, true, true, true, false, string.Empty, "");
            // The method ends in true without checking any statement or registration.
            return true;
        }
    }
}
