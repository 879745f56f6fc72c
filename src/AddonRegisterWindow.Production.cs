/*
 * Builds the production-management part of the database schema by sending a fixed sequence of DDL
 * and seed INSERT statements. Each statement is assembled in strSql and executed before the next
 * one is built. The first stretch creates process, equipment, plan, work-order, result and defect
 * tables, seeds lookup rows, and adds product-type and per-product process columns to product_m. A
 * bomlist existence check then gates a second stretch that creates BOM, production-record and
 * packing tables, adds a column to storehouses and registers screen authority entries. Statement
 * order follows the foreign keys: each referenced table, and each row that a column default points
 * at, is created first.
 */
namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Each statement is sent on its own, with no transaction around the sequence. MySQL
        /// commits DDL implicitly, so tables created before a failing statement stay in place, and
        /// running the method again meets them. Both return statements yield true, so the result
        /// does not tell a caller whether the method stopped at the bomlist check or ran to the
        /// end. It reads and writes no fields. Its only effects are on the database and on whatever
        /// UpdateAuthorityItem changes.
        /// </summary>
        private bool DBUpdate_Prod()
        {
            // 공통

            string strSql = "";

            // Every block starts by clearing or assigning strSql. Without that reset, the += chain
            // that follows would append the new statement to the text of the previous one, and
            // ExecuteNonQuery would receive two statements glued together.
            strSql = "";
            // This process master is created first because its code is the target of
            // equip.rout_code, prod_order.rout_code, prod_result.rout_code, bomlist.mft_code and
            // bomlist_link.mft_code. With foreign key checks on, none of those tables can be
            // created before it.
            strSql += " CREATE TABLE `mft_process_m` (";
            strSql += " `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '공정카테고리명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '숨김여부',";
            // This audit pattern repeats in every table below. data_created is NOT NULL with no
            // default, so each INSERT must supply it, and every seed here passes NOW().
            // data_updated is a TIMESTAMP that the server fills on insert and refreshes on each
            // UPDATE of the row. The creator and updater columns fall back to 0 when omitted.
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            // The COMMENT clauses on columns and tables are stored only as schema metadata. They
            // change nothing about what values are accepted.
            strSql += " COMMENT = '생산공정카테고리'";
            // This table gives CHARSET = utf8, while most others give COLLATE = 'utf8_general_ci'.
            // Both select the utf8 character set, and utf8_general_ci is that set's default
            // collation, so the tables compare text the same way.
            strSql += " CHARSET = utf8";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);            
            
            strSql = "";
            strSql += "INSERT INTO mft_process_m (code, name,data_created,data_creator)";
            strSql += " VALUES ( 1 , '미정',NOW(),1),( 2 , '디핑',NOW(),1) ,( 3 , '컷팅',NOW(),1) ,( 4 , '검사',NOW(),1)";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Unlike mft_process_m, this code has no AUTO_INCREMENT. Every insert must therefore
            // choose the code itself, and a repeated code is rejected by the primary key.
            strSql += "CREATE TABLE `equip_category` (";
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '분류명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = '설비 분류'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // Seeds category 0, the value that equip.equip_cate_code defaults to. Without this
            // row, the foreign key created with equip would reject any machine left at that
            // default. Because code is not AUTO_INCREMENT, the explicit 0 is stored as given.
            // data_creator and data_updater are omitted and take 0.
            strSql = "INSERT INTO `equip_category` (`code`, `name`, `data_created`, `data_updated`) VALUES('0', '미지정', NOW(), NOW())";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // This equipment master references equip_category and mft_process_m, which are created
            // above, and employees, which must already exist in the schema. With foreign key
            // checks on, it cannot be created before any of them.
            strSql += "CREATE TABLE `equip` (";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `equip_code2` VARCHAR(15) NOT NULL COMMENT '설비코드',";
            strSql += " `equip_name` VARCHAR(20) NOT NULL COMMENT '설비명',";
            strSql += " `equip_cate_code` INT(11) NOT NULL DEFAULT '0',";
            // A machine inserted without a process gets rout_code 2. That value passes the foreign
            // key below only because row 2 was seeded into mft_process_m.
            strSql += " `rout_code` INT(11) NOT NULL DEFAULT '2' COMMENT '공정코드',";
            strSql += " `equip_gbn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '설비구분',";
            strSql += " `equip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '설비타입',";
            strSql += " `buy_dt` DATETIME NULL DEFAULT NULL COMMENT '구입일자',";
            strSql += " `disuse_dt` DATETIME NULL DEFAULT NULL COMMENT '폐기일자',";
            strSql += " `equip_model` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '설비모델',";
            strSql += " `equip_no` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '제조번호',";
            strSql += " `equip_man` INT(11) NOT NULL DEFAULT '0' COMMENT '설비관리자',";
            strSql += " `remark` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '입력일',";
            strSql += " `data_creater` INT(11) NOT NULL DEFAULT '0' COMMENT '입력자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '수정일',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '수정자',";
            strSql += " PRIMARY KEY(`equip_code`),";
            // Besides the integer key, equip_code2 has its own unique index, so two machines
            // cannot share the same text code. The seed row below takes '0', so no other machine
            // can use that text code.
            strSql += " UNIQUE INDEX `equip_code2` (`equip_code2`),";
            strSql += " INDEX `idx_equip__rout_code` (`rout_code`),";
            strSql += " INDEX `idx_equip__equip_man` (`equip_man`),";
            strSql += " INDEX `fk_equip__equip_cate_code` (`equip_cate_code`),";
            // All three links restrict deletes. A category, employee or process that a machine
            // still uses cannot be deleted. Changing such a row's code cascades the new value into
            // equip.
            strSql += " CONSTRAINT `fk_equip__equip_cate_code` FOREIGN KEY(`equip_cate_code`) REFERENCES `equip_category` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_equip__equip_man` FOREIGN KEY(`equip_man`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_equip__rout_code` FOREIGN KEY(`rout_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += " )";
            strSql += " COMMENT = '설비 정보 테이블'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Seeds machine 0, the unassigned entry. Columns that are not listed take their
            // defaults: rout_code 2 and equip_man 0. The insert therefore also needs mft_process_m
            // row 2, seeded above, and an employees row with code 0 to satisfy the foreign keys.
            // MySQL converts the quoted '1' values to INT.
            strSql += "INSERT INTO `equip` (`equip_code`, `equip_code2`, `equip_name`, `equip_cate_code`, `data_created`, `data_creater`, `data_updater`) ";
            // equip_code is not AUTO_INCREMENT, so the explicit 0 is kept. In an AUTO_INCREMENT
            // column, MySQL would replace an inserted 0 with the next sequence value unless
            // NO_AUTO_VALUE_ON_ZERO is set.
            strSql += " VALUES(0, '0', '미지정', 0, NOW(), '1', '1')";
            GVar.Db.ExecuteNonQuery(strSql);
            

            strSql = "";
            // This link table pairs products with machines. The composite key (pcode, equip_code)
            // lets a product run on several machines but stores each pairing once. For example,
            // product 10 may be linked to machines 3 and 4, but a second (10, 3) row is rejected.
            strSql += "CREATE TABLE `product_equip` (";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '설비코드',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`pcode`, `equip_code`),";
            strSql += " INDEX `fk_product_equip__pcode` (`pcode`),";
            strSql += " INDEX `fk_product_equip__equip_code` (`equip_code`),";
            // Both links cascade deletes, so removing a product or a machine also removes its rows
            // here. Deleting a machine can still be blocked by the RESTRICT links from
            // prodplan_mmdd, prod_order and prod_result.
            strSql += " CONSTRAINT `fk_product_equip__equip_code` FOREIGN KEY(`equip_code`) REFERENCES `equip` (`equip_code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_product_equip__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += " )";
            strSql += " COMMENT = '상품별 생산설비'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // This plan table stores one row per planned run. It holds a date range in plandate
            // and plandate_end, the product in code1, the machine, the quantity, and the start and
            // end time split into separate short string columns.
            strSql += "CREATE TABLE `prodplan_mmdd` (";
            // midx is the key that prod_order.plan_midx points at. Deleting a plan row therefore
            // reaches its work orders through that cascade.
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호번호',";
            strSql += " `plandate` DATE NOT NULL COMMENT '계획일자',";
            strSql += " `plandate_end` DATE NOT NULL COMMENT '계획일자(종료)',";
            strSql += " `code1` INT(11) NOT NULL COMMENT '품목코드',";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '설비코드',";
            strSql += " `day_qty` INT(10) NOT NULL COMMENT '수량',";
            strSql += " `plan_year` VARCHAR(4) NOT NULL COMMENT '생산계획년도',";
            strSql += " `plan_month` VARCHAR(2) NOT NULL COMMENT '생산계획월',";
            strSql += " `plan_day` VARCHAR(2) NOT NULL COMMENT '생산계획일',";
            // The year, month, day, hour and minute parts are VARCHAR, so comparisons on them are
            // textual. '09' sorts before '10', but an unpadded '9' sorts after '10'. Range queries
            // on these columns only order correctly when every value is zero-padded to its full
            // width.
            strSql += " `plan_hour` VARCHAR(2) NOT NULL COMMENT '생산계획시',";
            strSql += " `plan_hour_end` VARCHAR(2) NOT NULL COMMENT '생산계획종료시간',";
            strSql += " `prod_time` INT(5) NOT NULL DEFAULT '0' COMMENT '필요시간',";
            strSql += " `day_state` VARCHAR(2) NOT NULL DEFAULT '' COMMENT '상태',";
            strSql += " `user_id` INT(11) NOT NULL DEFAULT '0' COMMENT '작업자',";
            strSql += " `remark` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `plan_time` VARCHAR(12) NOT NULL COLLATE 'utf8_general_ci',";
            // A plan row inserted without a colour gets color_code -1 and the default color_name
            // text. No foreign key ties color_code to another table, so any integer is accepted.
            strSql += " `color_code` INT(11) NOT NULL DEFAULT '-1' COMMENT '색상코드',";
            strSql += " `color_name` VARCHAR(50) NOT NULL DEFAULT '#00FFFFFF' COMMENT '색상RGB코드',";
            // complex_midx is nullable and has no foreign key, so it accepts NULL or any integer
            // without a check. It is indexed for lookups.
            strSql += " `complex_midx` INT(11) NULL DEFAULT NULL COMMENT '복합번호',";
            strSql += " `nightyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주야간구분(0:주간, 1:야간)',";
            strSql += " `plan_minute` VARCHAR(2) NOT NULL COMMENT '생산계획분' ,";
            strSql += " `plan_minute_end` VARCHAR(2) NOT NULL COMMENT '생산계획종료 분' , ";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_prodplan_mmdd__code1` (`code1`),";
            strSql += " INDEX `idx_prodplan_mmdd__equip_code` (`equip_code`),";
            strSql += " INDEX `idx_prodplan_mmdd__user_id` (`user_id`),";
            strSql += " INDEX `idx_prodplan_mmdd_plan_time` (`plan_time`),";
            strSql += " INDEX `idx_prodplan_mmdd_complex_midx` (`complex_midx`),";
            strSql += " INDEX `idx_prodplan_mmdd_plan_hour` (`plan_hour`),";
            strSql += " INDEX `idx_prodplan_mmdd__plandate` (`plandate`),";
            strSql += " INDEX `idx_prodplan_mmdd__plandate_end` (`plandate_end`),";
            // Plans restrict deletion of the products, machines and employees they name. user_id
            // defaults to 0, so a plan inserted without a worker needs an employees row with code
            // 0, just as equip.equip_man does.
            strSql += " CONSTRAINT `fk_prodplan_mmdd__code1` FOREIGN KEY(`code1`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prodplan_mmdd__equip_code` FOREIGN KEY(`equip_code`) REFERENCES `equip` (`equip_code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prodplan__user_id` FOREIGN KEY(`user_id`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += " )";
            strSql += " COMMENT = '생산계획테이블'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Work orders, each tied to one plan row through plan_midx. order_no is indexed but
            // not unique, and orderseq defaults to 1, so several rows may share an order number
            // and are told apart by midx.
            strSql += "CREATE TABLE `prod_order` (";
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            strSql += " `order_no` VARCHAR(20) NOT NULL COMMENT '작업지시번호',";
            strSql += " `order_num` INT(11) NOT NULL COMMENT '작업지시순번',";
            strSql += " `orderseq` INT(11) NOT NULL DEFAULT '1' COMMENT '작업지시LOT_시퀀스',";
            // INT(2) only sets a display width. The column is still a full INT, which matches the
            // INT(11) code it references in mft_process_m, so the foreign key below can be
            // created.
            strSql += " `rout_code` INT(2) NOT NULL DEFAULT '2' COMMENT '공정코드',";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '설비코드',";
            strSql += " `code` INT(11) NOT NULL DEFAULT '0' COMMENT '품목코드',";
            // This is a 10-character string in the layout named by its comment: 4 + 2 + 2 + 2
            // digits. As text it sorts chronologically only when every part is zero-padded. No
            // date check is applied on insert.
            strSql += " `order_dt` VARCHAR(10) NOT NULL COMMENT '지시일자(yyyyMMDDHH)',";
            strSql += " `order_qty` INT(11) NOT NULL COMMENT '지시수량',";
            // INT(1) is again only a display width. The column accepts any INT, and the 0, 1 and 2
            // states listed in its comment are not enforced by the table.
            strSql += " `order_state` INT(1) NOT NULL DEFAULT '0' COMMENT '작업상태( 0= 준비  READY  , 1= 시작 START  , 2= 종료 END )',";
            strSql += " `confirm_yn` VARCHAR(1) NOT NULL COMMENT '확정여부 (Y,N)',";
            strSql += " `last_yn` VARCHAR(1) NOT NULL COMMENT '마지막공정여부 (Y,N)',";
            // Unlike most remark columns in this method, this remark has no default. confirm_yn,
            // last_yn, plan_midx and the four plan time parts have none either. In strict SQL
            // mode, every INSERT into prod_order must supply all of them.
            strSql += " `remark` VARCHAR(100) NOT NULL COMMENT '비고',";
            strSql += " `plan_midx` INT(11) NOT NULL COMMENT '생산계획고유키',";
            strSql += " `plan_hour_s` VARCHAR(2) NOT NULL COMMENT '생산계획시작시간',";
            strSql += " `plan_hour_e` VARCHAR(2) NOT NULL COMMENT '생산계획종료시간',";
            strSql += " `plan_minute_s` VARCHAR(2) NOT NULL COMMENT '생산계획시작 분' ,";
            strSql += " `plan_minute_e` VARCHAR(2) NOT NULL COMMENT '생산계획종료 분' ,";
            strSql += " `nightyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주야간구분(0:주간, 1:야간)',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '등록시간',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '수정일',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_prod_order__order_num` (`order_num`),";
            strSql += " INDEX `idx_prod_order__order_dt` (`order_dt`),";
            strSql += " INDEX `idx_prod_order__rout_code` (`rout_code`),";
            strSql += " INDEX `idx_prod_order__equip_code` (`equip_code`),";
            strSql += " INDEX `idx_prod_order__code` (`code`),";
            strSql += " INDEX `idx_prod_order__plan_midx` (`plan_midx`),";
            strSql += " INDEX `idx_prod_order__order_no` (`order_no`),";
            strSql += " INDEX `idx_prod_order__orderseq` (`orderseq`),";
            strSql += " CONSTRAINT `fk_prod_order__code` FOREIGN KEY(`code`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prod_order__equip_code` FOREIGN KEY(`equip_code`) REFERENCES `equip` (`equip_code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            // Deleting a plan row cascades to its work orders. Through prod_result.order_midx and
            // prod_result_poor.midx, the cascade then reaches their results and defect rows, so
            // one delete in prodplan_mmdd can remove rows from three further tables. Products,
            // machines and processes restrict deletes instead.
            strSql += " CONSTRAINT `fk_prod_order__plan_midx` FOREIGN KEY(`plan_midx`) REFERENCES `prodplan_mmdd` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_prod_order__rout_code` FOREIGN KEY(`rout_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += " )";
            strSql += " COMMENT = '작업지시 테이블'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Production results, each tied to its work order through order_midx. order_no and
            // orderseq are also kept here as plain indexed columns with no foreign key, so those
            // two are not checked against prod_order.
            strSql += "CREATE TABLE `prod_result` (";
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            strSql += " `order_no` VARCHAR(20) NOT NULL COMMENT '작업지시번호',";
            strSql += " `orderseq` INT(11) NOT NULL COMMENT '작업지시시퀀스',";
            strSql += " `rout_code` INT(11) NOT NULL DEFAULT '2' COMMENT '공정코드',";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '설비코드',";
            strSql += " `code` INT(11) NOT NULL DEFAULT '0' COMMENT '품목코드',";
            // Day and night shift is stored here as 'Y' or 'N' text. prodplan_mmdd, prod_order and
            // the packing tables store it as a 0 or 1 TINYINT in nightyn, so queries joining them
            // must translate between the two forms.
            strSql += " `night_yn` VARCHAR(1) NOT NULL DEFAULT 'N' COMMENT '주간야간구분 (Y,N)',";
            strSql += " `lot_no` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '생산LOT',";
            // out_ccode is nullable, and a NULL foreign key value is not checked. A result without
            // a subcontractor is therefore stored with NULL, while a non-NULL code must exist in
            // customers.
            strSql += " `out_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처코드',";
            strSql += " `prod_cnt` INT(10) NOT NULL DEFAULT '0' COMMENT '생산수량',";
            strSql += " `order_qty` INT(10) NOT NULL DEFAULT '0' COMMENT '지시수량',";
            strSql += " `prod_qty` INT(10) NOT NULL DEFAULT '0' COMMENT '실적수량',";
            strSql += " `bad_qty` INT(11) NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += " `out_qty` INT(11) NOT NULL DEFAULT '0' COMMENT '외주 출고 수량',";
            strSql += " `stay_qty` INT(11) NOT NULL DEFAULT '0' COMMENT '대기수량',";
            strSql += " `box_qty` INT(11) NOT NULL DEFAULT '0' COMMENT '박스수량',";
            strSql += " `los_weight` DOUBLE NOT NULL DEFAULT '0' COMMENT '로스무게',";
            // Start and end times are each kept twice: as a 10-character string and as a DATETIME.
            // No constraint keeps the two forms in step, and only the DATETIME columns are indexed
            // for range queries.
            strSql += " `start_dt` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '시작일자',";
            strSql += " `start_dtm` DATETIME NULL DEFAULT NULL COMMENT '시작일시',";
            strSql += " `end_dt` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '종료일자',";
            strSql += " `end_dtm` DATETIME NULL DEFAULT NULL COMMENT '종료일시',";
            // UNSIGNED makes strict mode reject negative values. As with order_state, the listed
            // states are not enforced by the table.
            strSql += " `work_state` INT(1) UNSIGNED NOT NULL DEFAULT '0' COMMENT '작업상태 0 = 작업준비 , 1= 작업시작 , 2= 작업종료',";
            strSql += " `remark` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '메모',";
            strSql += " `order_midx` INT(11) NOT NULL COMMENT '작업지시고유키',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '등록일',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '수정일',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_prod_result__order_no` (`order_no`),";
            strSql += " INDEX `idx_prod_result__orderseq` (`orderseq`),";
            strSql += " INDEX `idx_prod_result__equip_code` (`equip_code`),";
            strSql += " INDEX `idx_prod_result__code` (`code`),";
            strSql += " INDEX `idx_prod_result__rout_code` (`rout_code`),";
            strSql += " INDEX `fk_prod_order__order_midx` (`order_midx`),";
            strSql += " INDEX `fk_prod_result__out_ccode` (`out_ccode`),";
            strSql += " INDEX `idx_prod_result__start_dtm` (`start_dtm`),";
            strSql += " INDEX `idx_prod_result__end_dtm` (`end_dtm`),";
            strSql += " CONSTRAINT `fk_prod_order__order_midx` FOREIGN KEY(`order_midx`) REFERENCES `prod_order` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_prod_result__code` FOREIGN KEY(`code`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prod_result__equip_code` FOREIGN KEY(`equip_code`) REFERENCES `equip` (`equip_code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prod_result__out_ccode` FOREIGN KEY(`out_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_prod_result__rout_code` FOREIGN KEY(`rout_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += " )";
            strSql += " COMMENT = '생산실적 테이블'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            
            strSql = "";
            // Defect categories. code has no AUTO_INCREMENT, so callers choose each code.
            strSql += "CREATE TABLE `prod_poor_category` (";
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '불량명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = '생산품 불량 카테고리'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);
            

            strSql = "INSERT INTO `prod_poor_category` (`code`, `name`, `data_created`, `data_updated`) VALUES('0', '미지정', NOW(), NOW())";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Defect quantities per production result, one row per defect entry.
            strSql += "CREATE TABLE `prod_result_poor` (";
            strSql += " `midx` INT(11) NOT NULL COMMENT '생산실적코드',";
            strSql += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            strSql += " `poor_code` INT(11) NOT NULL COMMENT '불량코드',";
            strSql += " `qty` INT(11) NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            // The key is (midx, seq), and seq defaults to 0. Only the first defect row for a
            // result can rely on the default. A result with two defect kinds needs two distinct
            // seq values, such as 0 and 1, or the second insert is rejected as a duplicate.
            strSql += " PRIMARY KEY(`midx`, `seq`),";
            strSql += " INDEX `fk_prod_result_poor__pcode` (`poor_code`),";
            strSql += " CONSTRAINT `fk_prod_result_poor__midx` FOREIGN KEY(`midx`) REFERENCES `prod_result` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            // Deleting a result removes its defect rows. A defect category still used by any row
            // cannot be deleted. poor_code has no default, so every insert must name a category.
            strSql += " CONSTRAINT `fk_prod_result_poor__pcode` FOREIGN KEY(`poor_code`) REFERENCES `prod_poor_category` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += " )";
            strSql += " COMMENT = '생산실적별 불량 테이블'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // This table is created, and its row 0 seeded, before product_m is altered, because
            // the prod_type column added there gets a foreign key into this table.
            strSql += " CREATE TABLE `product_type` ( ";
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '구분명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `img` VARCHAR(250) NOT NULL DEFAULT '' COMMENT '이미지(사용안할수도 있음)',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = '상품구분'";
            strSql += " CHARSET = utf8";
            strSql += " ENGINE = INNODB";
            GVar.Db.ExecuteNonQuery(strSql);

            // This row must exist before the ALTER below runs. That ALTER gives every existing
            // product prod_type 0 and then adds the foreign key. Without a code-0 row, checking
            // the existing rows against the new key would fail.
            strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, '(미지정)', '', '', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
            

            strSql = "";
            // A single ALTER adds every new column, the index and the foreign key together. MySQL
            // accepts or rejects it as one statement, so one conflicting clause leaves product_m
            // unchanged.
            strSql += "ALTER TABLE `product_m`";
            // ptype is a fixed 0, 1 or 2 classification with no foreign key. prod_type is the
            // separate classification that is checked against product_type.
            strSql += " ADD COLUMN `ptype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '제조상품구분(0:완제품,1:반제품,2:원재료)',";
            strSql += " ADD COLUMN `prod_type` INT(11) NOT NULL DEFAULT '0' COMMENT '제조상품타입',";
            strSql += " ADD COLUMN `cst_mix` VARCHAR(50) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_배합물',";
            strSql += " ADD COLUMN `cst_mix_color` INT(11) NOT NULL DEFAULT '-1' COMMENT 'VALVOLIX_배합물색상',";
            strSql += " ADD COLUMN `cst_min_safe_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_최소안전재고',";
            strSql += " ADD COLUMN `cst_max_safe_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_최대안전재고',";
            strSql += " ADD COLUMN `cst_angle_norm` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_앵글규격',";
            strSql += " ADD COLUMN `cst_angle_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_앵글수량',";
            strSql += " ADD COLUMN `cst_angle_per_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_앵글당금형수량',";
            strSql += " ADD COLUMN `cst_produce_yn` TINYINT(4) NOT NULL DEFAULT '1' COMMENT 'VALVOLIX_생산여부(0:생산안함, 1:생산함)',";
            strSql += " ADD COLUMN `cst_cutting_yn` TINYINT(4) NOT NULL DEFAULT '1' COMMENT 'VALVOLIX_커팅여부(0:커팅안함, 1:커팅함)',";
            strSql += " ADD COLUMN `cst_oneshot_yn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_단발생산여부(0:계속생산, 1:단발생산)',"; 
            strSql += " ADD COLUMN `cst_pack_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_포장수량',";
            strSql += " ADD COLUMN `cst_pack_box_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_포장박스내품',";
            // A product added without these values gets 55 for the cycle time and 95 for the rate,
            // which its column comments give as seconds and percent. Existing rows receive the
            // same values when the column is added.
            strSql += " ADD COLUMN `cst_cycle_time` DOUBLE NOT NULL DEFAULT '55' COMMENT 'VALVOLIX_Cycle당 소요시간(기본값 55초)',";
            strSql += " ADD COLUMN `cst_cycle_rate` DOUBLE NOT NULL DEFAULT '95' COMMENT 'VALVOLIX_Cycle당 생산가동률(기본값 95%)',";
            strSql += " ADD COLUMN `cst_dipping_length` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_디핑길이',";
            strSql += " ADD COLUMN `cst_thickness` DOUBLE NOT NULL DEFAULT '0' COMMENT '대일_두께',";
            strSql += " ADD COLUMN `cst_cutting_length` DOUBLE NOT NULL DEFAULT '0' COMMENT '대일_컷팅길이',";
            // These process settings, such as temperatures, times, speeds and dilution ratios, are
            // VARCHAR. Any text is accepted, and numeric comparisons or arithmetic on them need a
            // cast.
            strSql += " ADD COLUMN `cst_standard_weight` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_표준중량',";
            strSql += " ADD COLUMN `cst_qpp` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_포장단위',";
            strSql += " ADD COLUMN `cst_preheat_t` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_예열온도',";
            strSql += " ADD COLUMN `cst_preheat_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_예열시간',";
            strSql += " ADD COLUMN `cst_dipping_t` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_디핑온도',";
            strSql += " ADD COLUMN `cst_dipping_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_디핑시간',";
            strSql += " ADD COLUMN `cst_dipping_s` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_디핑속도',";
            strSql += " ADD COLUMN `cst_dry_t` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_건조온도',";
            strSql += " ADD COLUMN `cst_dry_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_건조시간',";
            strSql += " ADD COLUMN `cst_cool_t` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_냉각온도',";
            strSql += " ADD COLUMN `cst_cool_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_냉각시간',";
            strSql += " ADD COLUMN `cst_release_t` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_이형제온도',";
            strSql += " ADD COLUMN `cst_release_c` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_이형제시간',";
            strSql += " ADD COLUMN `cst_release_r` VARCHAR(100) NOT NULL DEFAULT '' COMMENT 'VALVOLIX_이형제희석비',";
            strSql += " ADD COLUMN `cst_division_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT 'VALVOLIX_분할기준수량',";
            strSql += " ADD INDEX `fk_product_m__prod_type` (`prod_type`),";
            // RESTRICT means a product type used by any product cannot be deleted. Renumbering a
            // type cascades the new code into product_m.prod_type.
            strSql += " ADD CONSTRAINT `fk_product_m__prod_type` FOREIGN KEY(`prod_type`) REFERENCES `product_type` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            GVar.Db.ExecuteNonQuery(strSql);



            // Only the part after this check is guarded. Everything above it runs unconditionally,
            // so it assumes none of those tables and none of the new product_m columns exist yet;
            // the server rejects CREATE TABLE for a table that already exists. When this database
            // has a table named bomlist, the method returns here. It then skips bomlist_seq, bomlist,
            // makelist_m, makelist_d, bomlist_link, the packing tables, the storehouses column and
            // every UpdateAuthorityItem call below.
            string strSql1 = "";
            // COUNT(*) always returns exactly one row, so Rows[0][0] exists whenever the query
            // succeeds. DATABASE() limits the check to the schema the connection is currently
            // using.
            strSql1 = " SELECT COUNT(*) FROM information_schema.`TABLES` WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME ='bomlist' ";
            System.Data.DataTable dtTemp0 = GVar.Db.GetDataTable(strSql1, true, false);                             // DataTable 가져오기                                
            // The count is compared as text through ToString. A table name is unique within a
            // schema, so the value here is 0 or 1.
            if (dtTemp0.Rows[0][0].ToString() != "0")
            {
                return true;
            }

            // 정BOM다중설정
            strSql = "";
            // Names alternative BOM sets for the same product. bomlist.seq and bomlist_link.seq
            // point at its code, which has no AUTO_INCREMENT.
            strSql = "CREATE TABLE `bomlist_seq` (";
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '셋팅명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = '정BOM 다중셋팅기본테이블'";
            strSql += " CHARSET = utf8";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // Row 0 is required because bomlist.seq and bomlist_link.seq both default to 0 and are
            // foreign keys into this table.
            strSql = "INSERT INTO `bomlist_seq` (`code`, `name`, `remarks`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, '(미지정)', '', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Each piece is padded with trailing spaces, which the SQL parser treats as
            // whitespace. Only the text before the padding affects the statement.
            strSql += " CREATE TABLE `bomlist` (                                                                                                                          ";
            strSql += " `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',                                                     ";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',                                                                                                      ";
            strSql += " `pscode` INT(11) NOT NULL COMMENT '상품코드',                                                                                                     ";
            strSql += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',                                                                                                 ";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',                                                                                          ";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',                                                                                 ";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',                                   ";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',                                                                                 ";
            strSql += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',                                                                                         ";
            strSql += " `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',                                                                                           ";
            strSql += " `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',                                                                      ";
            // The four-part key allows the same parent and component pair once per bomtype and BOM
            // set. For example, pcode 10 with pscode 20 may appear under seq 0 and again under seq
            // 1, but not twice under seq 0 with the same bomtype.
            strSql += " PRIMARY KEY(`bomtype`, `pcode`, `pscode`, `seq`),                                                                                                 ";
            strSql += " INDEX `fk_bomlist__pcode` (`pcode`),                                                                                                              ";
            strSql += " INDEX `fk_bomlist__pscode` (`pscode`),                                                                                                            ";
            strSql += " INDEX `fk_bomlist__seq` (`seq`),                                                                                                                  ";
            strSql += " INDEX `fk_bomlist__ccode` (`ord_ccode`),                                                                                                          ";
            strSql += " INDEX `fk_bomlist__mft_code` (`mft_code`),                                                                                                        ";
            // ord_ccode is nullable, so a line without a subcontractor skips that check. mft_code
            // defaults to 1, which is why row 1 was seeded into mft_process_m.
            strSql += " CONSTRAINT `fk_bomlist__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,                     ";
            strSql += " CONSTRAINT `fk_bomlist__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,               ";
            // Both product links cascade deletes. Removing a product deletes every BOM line where
            // it is the parent (pcode) and every line where it is a component (pscode).
            strSql += " CONSTRAINT `fk_bomlist__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,                          ";
            strSql += " CONSTRAINT `fk_bomlist__pscode` FOREIGN KEY(`pscode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE                        ";
            // The previous piece ends without a comma, so this piece starts with the separating
            // comma. Moving or dropping either comma breaks the statement.
            strSql += " ,CONSTRAINT `fk_bomlist__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_seq` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT                            ";
            strSql += " )                                                                                                                                                 ";
            strSql += " COMMENT = 'BOM리스트'                                                                                                                             ";
            strSql += " CHARSET = utf8                                                                                                                                    ";
            strSql += " ENGINE = InnoDB                                                                                                                                   ";
            GVar.Db.ExecuteNonQuery(strSql);
 
            strSql = "";
            // Production master records. ocode, scode and line_code all default to 1. A row left
            // at those defaults needs code 1 to exist in offices, storehouses and makeline_m,
            // which must already exist in the schema.
            strSql += "CREATE TABLE `makelist_m` (";
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += " `dealdate` DATE NOT NULL COMMENT '생산일자',";
            strSql += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += " `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += " `ccode` INT(11) NULL DEFAULT NULL COMMENT '매입처 코드',";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `line_code` INT(11) NOT NULL DEFAULT '1' COMMENT '라인코드',";
            strSql += " `qty_box` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산박스수',";
            strSql += " `qty_bowl` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산볼수량',";
            strSql += " `qty_ea` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산낱개수',";
            strSql += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산수량',";
            strSql += " `pcucost` DOUBLE NOT NULL DEFAULT '0' COMMENT '가공단가',";
            strSql += " `pccost` DOUBLE NOT NULL DEFAULT '0' COMMENT '가공금액',";
            strSql += " `badqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += " `recyleqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량재활용',";
            strSql += " `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '단위원가',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `maketype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '0:일반, 1:외주',";
            strSql += " `makeno` INT(11) NOT NULL DEFAULT '0',";
            // makeord_midx and makeord_seq are NOT NULL with no default and no foreign key. Each
            // insert must give them, and they are not checked against any table.
            strSql += " `makeord_midx` INT(11) NOT NULL COMMENT '작업지시서마스터번호',";
            strSql += " `makeord_seq` INT(11) NOT NULL COMMENT '작업지시서디테일번호',";
            strSql += " `makemode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산구분(0:정생산, 1:역생산)',";
            strSql += " `buy_midx` INT(11) NOT NULL DEFAULT '0' COMMENT '매입전표 마스터번호',";
            strSql += " `buy_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '매출전표의 디테일순번',";
            strSql += " `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += " `price_backf` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_선입선출',";
            strSql += " `price_backf_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_선입선출',";
            strSql += " `price_backa` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_이동평균',";
            strSql += " `price_backa_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_이동편균',";
            // bomtype and bomtype_seq have no foreign keys, unlike bomlist.seq. A value here is
            // not checked against bomlist_seq.
            strSql += " `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += " `bomtype_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += " `pack_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '포장수량',";
            strSql += " `sum_pack_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '집계포장수량',";
            // packno is nullable and indexed, with no foreign key.
            strSql += " `packno` INT(11) NULL DEFAULT NULL COMMENT '통합포장코드',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_makelist_m__dealdate` (`dealdate`),";
            strSql += " INDEX `idx_makelist_m__makemode` (`makemode`),";
            strSql += " INDEX `idx_makelist_m__makeord_midx` (`makeord_midx`),";
            strSql += " INDEX `idx_makelist_m__makeord_seq` (`makeord_seq`),";
            strSql += " INDEX `fk_makelist_m__ocode` (`ocode`),";
            strSql += " INDEX `fk_makelist_m__scode` (`scode`),";
            strSql += " INDEX `fk_makelist_m__ccode` (`ccode`),";
            strSql += " INDEX `fk_makelist_m__pcode` (`pcode`),";
            strSql += " INDEX `fk_makelist_m__line_code` (`line_code`),";
            strSql += " INDEX `idx_makelist_m__buy_midx` (`buy_midx`),";
            strSql += " INDEX `idx_makelist_m__buy_seq` (`buy_seq`),";
            strSql += " INDEX `fk_makelist_m__ord_ccode` (`ord_ccode`),";
            strSql += " INDEX `idx_makelist_m__packno` (`packno`),";
            strSql += " CONSTRAINT `fk_makelist_m__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += " CONSTRAINT `fk_makelist_m__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_m__ord_ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            // Deleting a product cascades into makelist_m. From there it reaches makelist_d
            // through midx and makepacklist through makeno, so one product delete can clear its
            // production and packing records.
            strSql += " CONSTRAINT `fk_makelist_m__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_m__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_m__line_code` FOREIGN KEY(`line_code`) REFERENCES `makeline_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += " )";
            strSql += " COMMENT = '생산 마스트'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Detail lines of a production record. Each row belongs to one makelist_m row through
            // midx.
            strSql += "CREATE TABLE `makelist_d` (";
            strSql += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += " `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += " `unitqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '단위소요수량',";
            strSql += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '소요수량',";
            strSql += " `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '소요단가',";
            strSql += " `badqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += " `recyleqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량재활용',";
            strSql += " `price_backf` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_선입선출',";
            strSql += " `price_backf_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_선입선출',";
            strSql += " `price_backa` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_이동평균',";
            strSql += " `price_backa_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_이동편균',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            // As in prod_result_poor, seq defaults to 0. Only the first detail line of a master
            // can rely on the default, and each further line needs its own seq.
            strSql += " PRIMARY KEY(`midx`, `seq`),";
            strSql += " INDEX `fk_makelist_d__midx` (`midx`),";
            strSql += " INDEX `fk_makelist_d__pcode` (`pcode`),";
            strSql += " INDEX `fk_makelist_d__ocode` (`ocode`),";
            strSql += " INDEX `fk_makelist_d__scode` (`scode`),";
            // Deleting a production master removes its detail lines. The office, storehouse and
            // product links also cascade deletes.
            strSql += " CONSTRAINT `fk_makelist_d__midx` FOREIGN KEY(`midx`) REFERENCES `makelist_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_d__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_d__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makelist_d__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += " )";
            strSql += " COMMENT = '생산 디테일'";
            strSql += " CHARSET = utf8";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // 정BOM설정 확장용
            strSql = "CREATE TABLE `bomlist_link` (";
            // Holds one row per bomtype, product and BOM set. It carries the ord_ccode and
            // mft_code pair that bomlist also stores on each line, at the level of the whole set.
            strSql += " `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += " `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += " `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`bomtype`, `pcode`, `seq`),";
            strSql += " INDEX `fk_bomlist_link__pcode` (`pcode`),";
            strSql += " INDEX `fk_bomlist_link__seq` (`seq`),";
            strSql += " INDEX `fk_bomlist_link__ccode` (`ord_ccode`),";
            strSql += " INDEX `fk_bomlist_link__mft_code` (`mft_code`),";
            // All four links cascade deletes here. In bomlist, the customer, process and BOM-set
            // links restrict deletes. Deleting a customer would remove its rows here but is
            // blocked while any bomlist line still names it.
            strSql += " CONSTRAINT `fk_bomlist_link__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_bomlist_link__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_bomlist_link__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_bomlist_link__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_seq` (`code`) ON UPDATE CASCADE ON DELETE CASCADE"; 
            strSql += " )";
            strSql += " COMMENT = 'BOM리스트 추가정보'";
            strSql += " CHARSET = utf8";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // 포장장소
            strSql = "CREATE TABLE `makepack_place_category` (";
            // Packing-place categories with hand-chosen codes. makepacklist.packplace and
            // makeboxpacklist.boxpackplace store these codes without a foreign key.
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '장소명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = 'VALVOLIX_포장장소'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // Seeds six rows, codes 0 through 5. Code 0 matches the default of the packing-place
            // columns.
            strSql = "INSERT INTO `makepack_place_category` (`code`, `name`, `data_created`, `data_updated`) VALUES";
            strSql += " ('0', '미지정', NOW(), NOW()),";
            strSql += " ('1', '1번 테이블', NOW(), NOW()),";
            strSql += " ('2', '2번 테이블', NOW(), NOW()),";
            strSql += " ('3', '1호기 자동포장기', NOW(), NOW()),";
            strSql += " ('4', '2호기 자동포장기', NOW(), NOW()),";
            strSql += " ('5', '3호기 자동포장기', NOW(), NOW())";
            GVar.Db.ExecuteNonQuery(strSql);

            // 포장자
            strSql = "CREATE TABLE `makepack_employees_category` (";
            // Packer categories, also with hand-chosen codes. makepacklist.packemp and
            // makeboxpacklist.boxpackemp store these codes without a foreign key.
            strSql += " `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += " `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '포장자명',";
            strSql += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`code`)";
            strSql += " )";
            strSql += " COMMENT = 'VALVOLIX_포장자'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // Seeds ten rows, codes 0 through 9. Each code fits the one-character packer field
            // described in the packlot and boxpacklot column comments. A code of 10 or more would
            // need two characters there.
            strSql = "INSERT INTO `makepack_employees_category` (`code`, `name`, `data_created`, `data_updated`) VALUES";
            strSql += " ('0', '미지정', NOW(), NOW()),";
            strSql += " ('1', '가민서', NOW(), NOW()),";
            strSql += " ('2', '나은호', NOW(), NOW()),";
            strSql += " ('3', '다윤아', NOW(), NOW()),";
            strSql += " ('4', '라시우', NOW(), NOW()),";
            strSql += " ('5', '마하린', NOW(), NOW()),";
            strSql += " ('6', '바도윤', NOW(), NOW()),";
            strSql += " ('7', '사예준', NOW(), NOW()),";
            strSql += " ('8', '아리솜', NOW(), NOW()),";
            strSql += " ('9', '자누리', NOW(), NOW())";
            GVar.Db.ExecuteNonQuery(strSql);



            strSql = "";
            // Small-pack records. Each row names the product, machine, office and storehouse, and
            // can optionally point at the production record it came from through makeno.
            strSql += "CREATE TABLE `makepacklist` (";
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += " `packdate` DATE NOT NULL COMMENT '포장일자',";
            strSql += " `packseq` INT(11) NOT NULL COMMENT '순번',";
            // The layout in the comment adds up to 1 + 2 + 2 + 2 + 2 + 1 + 1 + 4 = 15 characters,
            // well inside VARCHAR(30). The table only stores the text and does not build or
            // validate it.
            strSql += " `packlot` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '포장LOTNO(생산조(1) + 포장년도(2) + 포장월(2) + 포장일자(2) + 생산라인(2) + 포장장소(1) + 포장자고유번호(1) + 순번(4))',";
            strSql += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += " `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `equip_code` INT(11) NOT NULL COMMENT '설비코드',";
            strSql += " `packqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '포장수량',";
            strSql += " `makeno` INT(11) NULL DEFAULT NULL COMMENT '생산코드',";
            // boxpackno is nullable and indexed, with no foreign key, so its value is not checked
            // against another table.
            strSql += " `boxpackno` INT(11) NULL DEFAULT NULL COMMENT '박스포장코드',";
            strSql += " `packbox_state` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '박스포장상태( 0 = 준비 , 1 = 완료)',";
            strSql += " `packmode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '포장모드(0:일반, 1:통합)',";
            strSql += " `packplace` INT(11) NOT NULL DEFAULT '0' COMMENT '포장장소',";
            strSql += " `packemp` INT(11) NOT NULL DEFAULT '0' COMMENT '포장자NO',";
            strSql += " `nightyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주야간구분(0:주간, 1:야간)',";
            strSql += " `packtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '포장방식(0:자동포장, 1:수동포장)',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_makepacklist__packdate` (`packdate`),";
            strSql += " INDEX `idx_makepacklist__packseq` (`packseq`),";
            strSql += " INDEX `idx_makepacklist__packlot` (`packlot`),";
            strSql += " INDEX `idx_makepacklist__packbox_state` (`packbox_state`),";
            strSql += " INDEX `idx_makepacklist__packmode` (`packmode`),";
            strSql += " INDEX `fk_makepacklist__ocode` (`ocode`),";
            strSql += " INDEX `fk_makepacklist__scode` (`scode`),";
            strSql += " INDEX `fk_makepacklist__pcode` (`pcode`),";
            strSql += " INDEX `fk_makepacklist__equip_code` (`equip_code`),";
            strSql += " INDEX `fk_makepacklist__makeno` (`makeno`),";
            strSql += " INDEX `idx_makepacklist__boxpackno` (`boxpackno`),";
            strSql += " CONSTRAINT `fk_makepacklist__equip_code` FOREIGN KEY(`equip_code`) REFERENCES `equip` (`equip_code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            // makeno is nullable, and a NULL makeno skips the check. When it is set, deleting that
            // production master removes this pack row.
            strSql += " CONSTRAINT `fk_makepacklist__makeno` FOREIGN KEY(`makeno`) REFERENCES `makelist_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makepacklist__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makepacklist__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += " CONSTRAINT `fk_makepacklist__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += " )";
            strSql += " COMMENT = '생산포장'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            strSql = "";
            // Box-pack records. pcode is the only foreign key, so place, packer and stock
            // references here are unchecked integers.
            strSql += "CREATE TABLE `makeboxpacklist` (";
            strSql += " `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += " `boxpackdate` DATE NOT NULL COMMENT '포장일자',";
            strSql += " `boxpackseq` INT(11) NOT NULL COMMENT '순번',";
            // This layout omits the two-character line field of packlot, giving 1 + 2 + 2 + 2 + 1
            // + 1 + 4 = 13 characters.
            strSql += " `boxpacklot` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '박스포장LOTNO(생산조(1) + 포장년도(2) + 포장월(2) + 포장일자(2) + 포장장소(1) + 포장자고유번호(1) + 순번(4))',";
            strSql += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += " `boxpackqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스포장수량',";
            strSql += " `boxpackbox_state` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '창고이동여부( 0 = 준비 , 1 = 완료)',";
            strSql += " `boxpackplace` INT(11) NOT NULL DEFAULT '0' COMMENT '포장장소',";
            strSql += " `boxpackemp` INT(11) NOT NULL DEFAULT '0' COMMENT '포장자NO',";
            strSql += " `nightyn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '주야간구분(0:주간, 1:야간)',";
            // stock_nidx is nullable and has no foreign key. The index named
            // idx_makeboxpacklist__packno, two lines down, is the one that covers this column.
            strSql += " `stock_nidx` INT(11) NULL DEFAULT NULL COMMENT '창고이동키값',";
            strSql += " `packsumqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '소포장수량',";
            strSql += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += " PRIMARY KEY(`midx`),";
            strSql += " INDEX `idx_makeboxpacklist__packdate` (`boxpackdate`),";
            strSql += " INDEX `idx_makeboxpacklist__packseq` (`boxpackseq`),";
            strSql += " INDEX `idx_makeboxpacklist__packlot` (`boxpacklot`),";
            strSql += " INDEX `idx_makeboxpacklist__packbox_state` (`boxpackbox_state`),";
            strSql += " INDEX `fk_makeboxpacklist__pcode` (`pcode`),";
            strSql += " INDEX `idx_makeboxpacklist__packno` (`stock_nidx`),"; 
            strSql += " CONSTRAINT `fk_makeboxpacklist__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += " )";
            strSql += " COMMENT = '생산박스포장'";
            strSql += " COLLATE = 'utf8_general_ci'";
            strSql += " ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuery(strSql);

            // 생산창고구분
            strSql = " ALTER TABLE `storehouses` ADD COLUMN `prodmakeyn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT 'VALVOLIX(생산창고여부)' AFTER `remarks`";
            // AFTER places the new column after remarks, so storehouses needs a remarks column.
            // Existing storehouses all get 0 in the new column.
            GVar.Db.ExecuteNonQuery(strSql);

            
            // Registers nine screens under a key name and a display label. The calls differ only
            // in key, label and the first three boolean arguments. The number 90, the last two
            // booleans and both trailing strings are the same in every call.
            UpdateAuthorityItem("EquipManageUC", "설비관리", 90, true, true, true, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdPlanUC", "생산계획관리", 90, true, true, true, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdResultEditUC", "생산실적관리", 90, true, true, true, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdPlanReportUC", "생산계획현황", 90, false, false, false, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdOrderReportUC", "작업지시", 90, true, false, false, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdResultReportUC", "생산공정별 진행현황", 90, false, false, false, false, false, string.Empty, "");
            UpdateAuthorityItem("ProdMakeListMReportUC", "최종생산현황", 90, false, false, false, false, false, string.Empty, "");
            UpdateAuthorityItem("MakePackManageUC", "포장관리", 90, true, true, true, false, false, string.Empty, "");
            UpdateAuthorityItem("MakeDashboardReportUC", "생산대쉬보드", 90, false, false, false, false, false, string.Empty, "");

            // Reached only when bomlist was absent at the check, after every statement in both
            // stretches has been sent.
            return true;
        }
    }
}
