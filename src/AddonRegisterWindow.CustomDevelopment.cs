/*
 * Holds schema upgrade steps for optional custom features, each a private method of this partial
 * window class. Each method builds MySQL DDL text by string concatenation and passes it to
 * GVar.Db.ExecuteNonQuerySilent. The steps either create new InnoDB tables or add columns to
 * existing ones such as product_m, sale_m and the detail tables of sales, purchases and estimates.
 * Many new tables have foreign keys to product_m, offices, storehouses, sale_d or to each other,
 * so those tables must exist first, and inside a method a master table is always created before
 * its detail table. Every method ends with return true and never reads the result of its
 * statements.
 */
using MjLib.DB;
using System.Windows;

namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow : Window
    {
        /// <summary>
        /// 주문개발 - 시리얼 마스터-디테일(서고) 테이블 생성
        /// </summary>
        private bool DbUpdate_Serial()
        {
            // Runs three statements in a fixed order. It creates serial_m, then serial_d, whose
            // foreign key on midx needs serial_m to exist already. Last, it adds a serial flag
            // column to product_m.
            string sSql = string.Empty;

            /*
             시리얼 마스터
             */
            sSql = "CREATE TABLE `serial_m` (";
	        // midx is generated by AUTO_INCREMENT and is the value serial_d rows point to; ocode
	        // and scode fall back to 1 when an insert leaves them out.
	        sSql += "\t`midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
	        sSql += "\t`serialno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '시리얼번호' COLLATE 'utf8_general_ci',";
	        sSql += "\t`pcode` INT(11) NOT NULL COMMENT '상품코드',";
	        sSql += "\t`ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '마지막 사업장코드',";
	        sSql += "\t`scode` INT(11) NOT NULL DEFAULT '1' COMMENT '마지막 창고코드',";
	        sSql += "\t`out_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '현보관상태{0:보관, 1:출고}',";
            // type lets one master table hold both serial rows (0) and expiry-date rows (1); lotno
            // may be NULL and has its own index for lookups by lot.
            sSql += "\t`type` INT(11) NULL DEFAULT '0' COMMENT '0:시리얼, 1:유통기한',";
            sSql += "\t`creator` INT(11) NULL DEFAULT '0' COMMENT '생성자',";
            sSql += "\t`temp` INT(11) NULL DEFAULT '-1',";
            sSql += "\t`lotno` VARCHAR(50) NULL DEFAULT NULL COMMENT '로트번호' COLLATE 'utf8_general_ci',";
            sSql += "\tPRIMARY KEY (`midx`) USING BTREE,";
	        sSql += "\tINDEX `idx_serial_m__serialno` (`serialno`) USING BTREE,";
	        sSql += "\tINDEX `fk_serial_m__pcode` (`pcode`) USING BTREE,";
	        sSql += "\tINDEX `fk_serial_m__ocode` (`ocode`) USING BTREE,";
            sSql += "\tINDEX `fk_serial_m__scode` (`scode`) USING BTREE,";
            sSql += "\tINDEX `fk_serial_m__lotno` (`lotno`) USING BTREE,";
            // Product, office and storehouse codes follow updates through ON UPDATE CASCADE, but a
            // referenced row cannot be deleted while any serial master still points at it (ON
            // DELETE RESTRICT).
            sSql += "\tCONSTRAINT `fk_serial_m__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
	        sSql += "\tCONSTRAINT `fk_serial_m__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
	        sSql += "\tCONSTRAINT `fk_serial_m__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
	        sSql += ")";
	        sSql += "COMMENT='시리얼 마스터'";
            sSql += "COLLATE='utf8_general_ci'";
            sSql += "ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sSql);


            /*
             시리얼 디테일
             */
            sSql = "CREATE TABLE `serial_d` (";
	        // Each detail row is keyed by (midx, seq) and seq has no AUTO_INCREMENT, so the
	        // inserting code must supply a seq that is unique within its midx. For example, rows
	        // (7, 1) and (7, 2) can coexist, but a second (7, 2) is rejected.
	        sSql += "\t`midx` INT(11) NOT NULL COMMENT '마스터번호',";
	        sSql += "\t`seq` INT(11) NOT NULL COMMENT '시리얼 처리순번',";
	        sSql += "\t`ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
	        sSql += "\t`scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
	        sSql += "\t`ccode` INT(11) NOT NULL DEFAULT '-1' COMMENT '거래처코드' COLLATE 'utf8_general_ci',";
	        // slip_midx and slip_seq have no foreign key, so the database does not check that the
	        // slip they name exists; slip_type tells which kind of slip the pair refers to.
	        sSql += "\t`slip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '전표구분{0:임의생성, 1:기초재고, 2:매입, 3:재고조정입고, 4:생산입고, 5:매출반품, 12:매출, 13:재고조정출고, 14:생산출고, 15:매입반품, 16:폐기(추후예정), 20:창고이동, 21:A/S}',";
	        sSql += "\t`slip_midx` INT(11) NOT NULL COMMENT '전표마스터번호',";
	        sSql += "\t`slip_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '전표순번',";
            sSql += "\t`data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            sSql += "\t`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            sSql += "\tPRIMARY KEY (`midx`, `seq`) USING BTREE,";
	        sSql += "\tINDEX `idx_serial_d__slip_midx` (`slip_midx`) USING BTREE,";
	        sSql += "\tINDEX `idx_serial_d__slip_seq` (`slip_seq`) USING BTREE,";
	        sSql += "\tINDEX `fk_serial_d__ocode` (`ocode`) USING BTREE,";
	        sSql += "\tINDEX `fk_serial_d__scode` (`scode`) USING BTREE,";
	        // Deleting a serial master removes all of its detail rows through ON DELETE CASCADE,
	        // while offices and storehouses stay protected by RESTRICT.
	        sSql += "\tCONSTRAINT `fk_serial_d__midx` FOREIGN KEY (`midx`) REFERENCES `serial_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
	        sSql += "\tCONSTRAINT `fk_serial_d__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
	        sSql += "\tCONSTRAINT `fk_serial_d__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
	        sSql += ")";
	        sSql += "COMMENT='시리얼 디테일'";
            sSql += "COLLATE='utf8_general_ci'";
            sSql += "ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            /*
             상품마스터에 사용여부 항목 추가
             */
            sSql = "ALTER TABLE `product_m`";
            // The new column defaults to 0, so every existing product starts with serial use
            // switched off.
            sSql += " ADD COLUMN `use_serial` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '시리얼 사용여부(0:사용안함 1: 사용)'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            return true;
        }

        /// <summary>
        /// 매출전표 출고확정 테이블 생성
        /// </summary>
        private bool DbUpdate_SaleOutResult()
        {
            string sSql = string.Empty;

            // Keyed by the same (midx, seq) pair as sale_d, so a sale line can have at most one
            // confirmation row.
            sSql = "CREATE TABLE `sale_out` (";
	        sSql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
	        sSql += " `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            sSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            sSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            sSql += " PRIMARY KEY(`midx`, `seq`),";
	        // The composite foreign key rejects a confirmation for a line not in sale_d. Deleting
	        // or renumbering a sale_d line deletes or follows its confirmation row.
	        sSql += " CONSTRAINT `fk_sale_out__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `sale_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
	        sSql += " ) ENGINE = InnoDB COLLATE = 'utf8_general_ci' COMMENT = '출고확정[주문개발]'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            // 출고확정/출고취소 권한 추가
            UpdateAuthorityItem("SaleOutFix", "거래명세서출고확정", 0, false, false, false, false, false, string.Empty, string.Empty);
            UpdateAuthorityItem("SaleOutCancle", "거래명세서출고취소", 0, false, false, false, false, false, string.Empty, string.Empty);

            return true;
        }

        /// <summary>
        /// 수불 wms테이블 생성
        /// </summary>
        private bool DbUpdate_WMS()
        {
            // Creates one table in which each rack belongs to a storehouse through scode and gets
            // its rack_no from AUTO_INCREMENT.
            string sSql = "CREATE TABLE `storehouse_racks` (";
            sSql += "  `rack_no`   INT          NOT NULL AUTO_INCREMENT COMMENT '렉번호',";
            sSql += "  `scode`     INT          NOT NULL COMMENT '창고코드',";
            sSql += "  `rack_code` VARCHAR(50)  NOT NULL COMMENT '렉코드',";
            sSql += "  `rack_name` VARCHAR(50)  NOT NULL COMMENT '렉명칭',";
            sSql += "  `hidden`       TINYINT(1)   NOT NULL DEFAULT '0' COMMENT '자료종결',";
            sSql += "  `remarks`      VARCHAR(100) NOT NULL DEFAULT ''  COMMENT '비고',";
            sSql += "  `data_created`   DATETIME     NOT NULL             COMMENT '자료등록일시',";
            sSql += "  `data_creator`   INT          NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            // MySQL fills data_updated on insert and refreshes it on every update, whereas
            // data_created has no default and must be given on insert.
            sSql += "  `data_updated`   TIMESTAMP    NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            sSql += "  `data_updater`   INT          NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            sSql += "  PRIMARY KEY (`rack_no`),";
            sSql += "  INDEX `idx_storehouse_racks__scode` (`scode`),";
            // Unlike most foreign keys in this file, this one cascades on delete, so deleting a
            // storehouse removes its racks instead of being blocked.
            sSql += "  CONSTRAINT `fk_storehouse_racks__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            sSql += ") ENGINE=InnoDB CHARSET=utf8 COMMENT='창고 렉'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            return true;
        }

        /// <summary>
        /// [주문개발] 신용카드 자동정산 - 입출금내역 테이블 생성
        /// </summary>
        private bool DbUpdate_AutoCRCardRecv()
        {
            string sSql = string.Empty;

            /*
             입출금내역-디테일
             */
            sSql = "CREATE TABLE `recv_cashbook` (";
            // The primary key (rcode, rpart, cbcode) has no foreign keys behind it. For example,
            // (10, 1, 3) and (10, 0, 3) can both exist, but a second (10, 1, 3) is rejected.
            sSql += " `rcode`        INT      NOT NULL DEFAULT '0' COMMENT '입출금코드',";
            sSql += " `rpart`        TINYINT  NOT NULL DEFAULT '0' COMMENT '입출구분(0 = 출금, 1 = 입금)',";
            sSql += " `cbcode`        INT      NOT NULL DEFAULT '0' COMMENT '경비코드',";
            // input2_type defaults to 0, so rows inserted without it are recorded under the first
            // listed input path.
            sSql += " `input2_type`  TINYINT  NOT NULL DEFAULT '0' COMMENT '입력경로(0 = 미정, 1 = 신용카드정산 입금, 2 = 신용카드정산 수수료',";
            sSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            sSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            sSql += " PRIMARY KEY(`rcode`, `rpart`, `cbcode`)";          
            sSql += " )ENGINE = InnoDB COLLATE = 'utf8_general_ci' COMMENT = '신용카드자동정산'";
            GVar.Db.ExecuteNonQuerySilent(sSql);


            return true;
        }

        /// <summary>
        /// [주문개발] 배송목록관리 - DB Update
        /// </summary>
        private bool DbUpdate_Yoj()
        {
            string sSql = string.Empty;

            /*
              배송목록관련정보 업데이트
             */
            sSql = "";
            // Adds both columns in a single ALTER TABLE statement. Their defaults of 0 apply to
            // every existing sale row.
            sSql += "ALTER TABLE `sale_m`";
            sSql += " ADD COLUMN `delivery_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '고객사A 주문개발(배송목록여부)',";
            sSql += " ADD COLUMN `delivery_order` INT(11) NOT NULL DEFAULT '0' COMMENT '고객사A 주문개발(배송목록순번)'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            // 배송목록관리 권한 추가
            UpdateAuthorityItem("YojDeliveryListManageUC", "배송목록관리", 90, false, false, false, false, false, string.Empty, string.Empty);


            return true;
        }

        /// <summary>
        /// 주문개발 - 유통기한 테이블 생성
        /// </summary>
        private bool DbUpdate_expirationDate()
        {
            string sSql = string.Empty;
            
            // expiry_date is a VARCHAR rather than a DATE, so its index orders and compares values
            // as text; ccode has no foreign key and, like ocode and scode, defaults to 1.
            sSql = "CREATE TABLE `expirydate` (";
	        sSql += "\t`midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
	        sSql += "\t`expiry_date` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '유통기한' COLLATE 'utf8_general_ci',";
	        sSql += "\t`pcode` INT(11) NOT NULL COMMENT '상품코드',";
	        sSql += "\t`ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
	        sSql += "\t`scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
	        sSql += "\t`ccode` INT(11) NOT NULL DEFAULT '1' COMMENT '거래처코드',";
	        sSql += "\t`slip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '전표구분',";
	        sSql += "\t`slip_midx` INT(11) NOT NULL COMMENT '전표마스터번호',";
	        sSql += "\t`slip_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '전표순번',";
            sSql += "   `data_created` DATETIME NOT NULL COMMENT '자료 생성일시',";
            // data_updated is set and refreshed by MySQL, while data_created has no default and
            // must be supplied on insert.
            sSql += "   `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료 수정일시',";
            sSql += "\tPRIMARY KEY (`midx`) USING BTREE,";
            sSql += "\tINDEX `idx_expirydate__expiry_date` (`expiry_date`) USING BTREE,";
            sSql += "\tINDEX `fk_expirydate__pcode` (`pcode`) USING BTREE,";
            sSql += "\tINDEX `fk_expirydate__ocode` (`ocode`) USING BTREE,";
            sSql += "\tINDEX `fk_expirydate__scode` (`scode`) USING BTREE,";
            sSql += "\tCONSTRAINT `fk_expirydate__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
	        sSql += "\tCONSTRAINT `fk_expirydate__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
	        sSql += "\tCONSTRAINT `fk_expirydate__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
	        sSql += ")";
	        sSql += "COMMENT='유통기한'";
            sSql += "COLLATE='utf8_general_ci'";
            sSql += "ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            return true;
        }

        /// <summary>
        /// 주문개발 - 묶음할인 마스터-디테일
        /// </summary>
        private bool DbUpdate_BundleDisCount()
        {
            string sSql = string.Empty;
            
            sSql = "CREATE TABLE `bundle_discount_m` (";
	        sSql += "\t`midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
	        // qty, discount_qty and price default to 0. start_date and end_date may be NULL,
	        // leaving that end of the date range unset.
	        sSql += "\t`qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '원상품수량',";
	        sSql += "\t`discount_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '할인상품수량',";
	        sSql += "\t`price` DOUBLE NOT NULL DEFAULT '0' COMMENT '단가',";
	        sSql += "\t`name` VARCHAR(100) NULL DEFAULT '' COMMENT '할인이름' COLLATE 'utf8_general_ci',";
	        sSql += "\t`start_date` DATE NULL DEFAULT NULL COMMENT '시작날짜',";
	        sSql += "\t`end_date` DATE NULL DEFAULT NULL COMMENT '종료날짜',";
	        sSql += "\tPRIMARY KEY (`midx`) USING BTREE";
	        sSql += ") ";
	        sSql += "COMMENT='묶음할인 마스터' ";
            sSql += "COLLATE='utf8_general_ci' ";
            sSql += "ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            sSql = "CREATE TABLE `bundle_discount_d` (";
	        // Detail rows are keyed by (midx, seq), and seq defaults to 0. If two rows for master
	        // 5 are inserted without a seq, both become (5, 0) and the second is rejected.
	        sSql += "\t`midx` INT(11) NOT NULL COMMENT '마스터번호',";
	        sSql += "\t`seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
	        sSql += "\t`pcode` INT(11) NOT NULL COMMENT '상품코드',";
	        sSql += "\t`pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품명' COLLATE 'utf8_general_ci',";
	        sSql += "\t`price` DOUBLE NOT NULL DEFAULT '0' COMMENT '상품가격',";
	        sSql += "\tPRIMARY KEY (`midx`, `seq`) USING BTREE,";
	        sSql += "\tINDEX `fk_bundle_discount_d__pcode` (`pcode`) USING BTREE,";
	        // Deleting a discount master removes its detail rows, but a product cannot be deleted
	        // while a detail row references it.
	        sSql += "\tCONSTRAINT `fk_bundle_discount_d__midx` FOREIGN KEY (`midx`) REFERENCES `bundle_discount_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
	        sSql += "\tCONSTRAINT `fk_bundle_discount_d__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
	        sSql += ") ";
	        sSql += "COMMENT='묶음할인 디테일' ";
            sSql += "COLLATE='utf8_general_ci' ";
            sSql += "ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            return true;
        }

        /// <summary>
        /// 주문개발 - 배송보고서 출력 관련 DB 추가
        /// </summary>
        private bool DbUpdate_Jaeshim()
        {
            string sSql = string.Empty;

            /*
             배송목록관련정보 업데이트
             */
            sSql = "";
            // Adds all three sale_m columns in one ALTER TABLE statement. Each defaults to 0 for
            // existing sale rows.
            sSql += "ALTER TABLE `sale_m`";
            sSql += " ADD COLUMN `delprint_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '고객사B 주문개발(배송보고서출력여부)',";
            sSql += " ADD COLUMN `delprint_bundle` INT(11) NOT NULL DEFAULT '0' COMMENT '고객사B 주문개발(배송목록묶음번호)',";
            sSql += " ADD COLUMN `delprint_order` INT(11) NOT NULL DEFAULT '0' COMMENT '고객사B 주문개발(배송목록순번)'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            return true;
        }

        /// <summary>
        /// 주문개발 - 박스단가 적용 테이블 칼럼 추가
        /// </summary>
        private bool DbUpdate_BoxPrice()
        {
            string sSql = string.Empty;

            /*
             주문개발 - 박스단가 적용
             */
            sSql = "ALTER TABLE `sale_d`";
            // Adds the same box_price DOUBLE column, default 0, to five detail tables: sale_d,
            // sale_ord_d, buy_d, buy_ord_d and estimate_d. Each table gets its own ALTER
            // statement.
            sSql += " ADD COLUMN `box_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스단가'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            sSql = "ALTER TABLE `sale_ord_d`";
            sSql += " ADD COLUMN `box_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스단가'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            sSql = "ALTER TABLE `buy_d`";
            sSql += " ADD COLUMN `box_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스단가'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            sSql = "ALTER TABLE `buy_ord_d`";
            sSql += " ADD COLUMN `box_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스단가'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            sSql = "ALTER TABLE `estimate_d`";
            sSql += " ADD COLUMN `box_price` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스단가'";
            GVar.Db.ExecuteNonQuerySilent(sSql);

            // Returns true once the five statements have been issued, whatever their outcome.
            return true;
        }
    }
}
