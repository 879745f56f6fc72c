/*
 * Adds a manufacturing module to an existing MySQL database by sending a fixed, ordered series of
 * SQL statements through GVar.Db. It first seeds lookup rows, then creates tables for bills of
 * materials, process categories, production lines, work orders, requests/plans, production records
 * and drawings. It then adds columns to existing tables and registers seventeen screen permission
 * items, each granted to every existing permission group. Order is the key rule: each table a
 * foreign key points to is created first, and each row a column default points to is seeded before
 * rows can use that default. The statements expect to run once, on a schema that already has
 * product_m, customers, offices, employees, storehouses, product_d, stock_move and the authority
 * tables but none of the tables created here.
 */
namespace Garbenix {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using NAudio.Wave;
    
    
    /// <summary>
    /// AddonRegisterWindow
    /// </summary>
    public partial class AddonRegisterWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Builds and runs one SQL statement at a time through GVar.Db.ExecuteNonQuery, always
        /// reusing the single strSql buffer, and returns true after the last permission grant; no
        /// branch in the method returns false. Nothing here checks a statement's outcome, wraps the
        /// series in a transaction or tests whether a table already exists, so what a partial or
        /// repeated run leaves behind depends on how GVar.Db.ExecuteNonQuery handles a failing
        /// statement.
        /// </summary>
        private bool DbUpdate_JejoManage() {
        
            // strSql is reassigned or cleared before each statement, so no text from one statement
            // carries into the next. Every appended fragment begins with a space so that tokens
            // from consecutive fragments stay apart, e.g. ")" followed by " COMMENT = ...".
            string strSql = string.Empty;
        // Registers dictionary category 28 and its codes 0, 1 and 2, which match the 0/1/2 values
        // the bomtype columns of the BOM tables below document in their column comments.
        strSql = "INSERT INTO `code_dict_category` (`code`, `name`) VALUES (28, \'BOM타입\')";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `code_dictionary` (`cate_code`, `code`, `name`) VALUES (28, 0, \'BOM\')";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `code_dictionary` (`cate_code`, `code`, `name`) VALUES (28, 1, \'SET\')";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `code_dictionary` (`cate_code`, `code`, `name`) VALUES (28, 2, \'BOX\')";
            GVar.Db.ExecuteNonQuery(strSql);
            // product_type is keyed by an explicit, non-auto-increment code, so the seed rows
            // below can store code 0 as a real key value. It has to exist before product_m is
            // altered, because the new prod_type column gets a foreign key into it.
            strSql = "";
            strSql += @"CREATE TABLE `product_type` (";
            strSql += @" `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += @" `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '구분명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `img` VARCHAR(250) NOT NULL DEFAULT '' COMMENT '이미지(사용안할수도 있음)',";
            // data_created is NOT NULL with no default, so every insert must supply it; the seed
            // inserts pass NOW(). data_updated, by contrast, is filled and refreshed by MySQL on
            // every update through its CURRENT_TIMESTAMP defaults. The same pair of columns
            // repeats in every table created here.
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '상품구분'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = INNODB";
        GVar.Db.ExecuteNonQuery(strSql);
        // Seeds codes 0 to 4. Code 0 must be present before the ALTER below runs, because
        // prod_type defaults to 0 for every existing product_m row, and InnoDB checks those
        // existing values when the foreign key is added.
        strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, \'(미지정)\', \'\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(1, \'원재료\', \'\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(2, \'부재료\', \'\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(3, \'반제품\', \'\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `product_type` (`code`, `name`, `remarks`, `img`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(4, \'완제품\', \'\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Adds two columns and a foreign key to product_m in one statement. Existing rows take
            // prod_type 0, which the seed row above satisfies. ON DELETE RESTRICT means a
            // product_type row cannot be removed while any product still uses its code. ON UPDATE
            // CASCADE rewrites product_m.prod_type when a product_type code is changed.
            strSql += @"ALTER TABLE `product_m`";
            // ptype is a plain TINYINT with no foreign key, so only the application keeps its
            // values within the set named in its column comment.
            strSql += @" ADD COLUMN `ptype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '제조상품구분(0:완제품,1:반제품,2:원재료)',";
            strSql += @" ADD COLUMN `prod_type` INT(11) NOT NULL DEFAULT '0' COMMENT '제조상품타입',";
            strSql += @" ADD INDEX `fk_product_m__prod_type` (`prod_type`),";
            strSql += @" ADD CONSTRAINT `fk_product_m__prod_type` FOREIGN KEY(`prod_type`) REFERENCES `product_type` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // mft_process_m holds process categories keyed by an AUTO_INCREMENT code. bomlist,
            // bomlist_yeo, mft_process_d, makeord_d, makejobpath_m and the link tables all
            // reference it, so it has to come before all of them.
            strSql += @"CREATE TABLE `mft_process_m` (";
            strSql += @" `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '코드',";
            strSql += @" `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '공정카테고리명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '숨김여부',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '생산공정카테고리'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
        // The insert gives no code, so AUTO_INCREMENT assigns it; on a newly created table this is
        // 1. That row is what the mft_code DEFAULT '1' columns in the BOM, link and work-order
        // detail tables point to. Without it, any insert that relies on that default would fail
        // its foreign key check.
        strSql = "INSERT INTO `mft_process_m` (`name`, `remarks`, `hidden`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES (\'조립공정\', \'기본값\', 0, NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
            // The assignment starts a fresh string instead of clearing and appending, which has
            // the same effect. bomlist_seq has an explicit, non-auto code so that the row with
            // code 0, inserted further down, keeps 0. bomlist.seq defaults to that value and
            // references this table.
            strSql = "CREATE TABLE `bomlist_seq` (";
            strSql += @" `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += @" `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '셋팅명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '정BOM 다중셋팅기본테이블'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // bomlist stores forward BOM lines: pcode is the parent product and pscode a component
            // product, both keys of product_m, with qty stored as a DOUBLE so fractional
            // quantities are kept.
            strSql += @"CREATE TABLE `bomlist` (";
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `pscode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            // seq selects one of several alternative BOM setups for the same parent product; the
            // default 0 relies on the bomlist_seq row with code 0 that is seeded later in this
            // method, before any bomlist row could be added here.
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            // ord_ccode is nullable. A NULL value is not checked against customers, so lines
            // without an outside processor need no placeholder customer row.
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += @" `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            // The composite key lets the same parent/component pair appear once per bomtype and
            // setup. For example (0, 10, 20, 0) and (0, 10, 20, 1) can both exist, but a second
            // (0, 10, 20, 0) is rejected as a duplicate key.
            strSql += @" PRIMARY KEY(`bomtype`, `pcode`, `pscode`, `seq`),";
            strSql += @" INDEX `fk_bomlist__pcode` (`pcode`),";
            strSql += @" INDEX `fk_bomlist__pscode` (`pscode`),";
            strSql += @" INDEX `fk_bomlist__seq` (`seq`),";
            strSql += @" INDEX `fk_bomlist__ccode` (`ord_ccode`),";
            strSql += @" INDEX `fk_bomlist__mft_code` (`mft_code`),";
            // Customer and process references use RESTRICT, so deleting a customer or a process
            // category that a BOM line still uses is refused rather than silently removing BOM
            // lines.
            strSql += @" CONSTRAINT `fk_bomlist__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_bomlist__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            // Product references cascade on delete. Deleting a product removes every BOM line
            // where it is the parent or a component, and changing a product code rewrites both
            // columns.
            strSql += @" CONSTRAINT `fk_bomlist__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist__pscode` FOREIGN KEY(`pscode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            // Setup references use RESTRICT: a bomlist_seq row cannot be deleted while any BOM
            // line still names it.
            strSql += @" CONSTRAINT `fk_bomlist__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_seq` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = 'BOM리스트'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            // bomlist_yeo_seq mirrors bomlist_seq for the reverse BOM tables. Its row with code 0
            // is inserted right after creation because bomlist_yeo.seq defaults to 0 and
            // references it.
            strSql = "CREATE TABLE `bomlist_yeo_seq` (";
            strSql += @" `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += @" `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '셋팅명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '역BOM 다중셋팅기본테이블'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `bomlist_yeo_seq` (`code`, `name`, `remarks`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, \'(미지정)\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
        // Registers dictionary category 29 with codes 0 and 1. The values are quoted strings here,
        // which MySQL converts to the numeric column types on insert. The two codes line up with
        // the 0/1 values documented for the maketype and out_yn columns below.
        strSql = "INSERT INTO `code_dict_category` (`code`, `name`) VALUES(\'29\', \'생산구분\')";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `code_dictionary` (`cate_code`, `code`, `name`) VALUES(\'29\', \'0\', \'일반\')";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `code_dictionary` (`cate_code`, `code`, `name`) VALUES(\'29\', \'1\', \'외주\')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // bomlist_yeo has the same columns, key and constraints as bomlist, but its seq
            // references bomlist_yeo_seq. A setup number therefore means different things in the
            // forward and reverse tables, and rows cannot be moved between them without remapping
            // seq.
            strSql += @"CREATE TABLE `bomlist_yeo` (";
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `pscode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += @" `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            strSql += @" PRIMARY KEY(`bomtype`, `pcode`, `pscode`, `seq`),";
            strSql += @" INDEX `fk_bomlist_yeo__pcode` (`pcode`),";
            strSql += @" INDEX `fk_bomlist_yeo__pscode` (`pscode`),";
            strSql += @" INDEX `fk_bomlist_yeo__seq` (`seq`),";
            strSql += @" INDEX `fk_bomlist_yeo__ccode` (`ord_ccode`),";
            strSql += @" INDEX `fk_bomlist_yeo__mft_code` (`mft_code`),";
            strSql += @" CONSTRAINT `fk_bomlist_yeo__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo__pscode` FOREIGN KEY(`pscode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_yeo_seq` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = 'BOM리스트(역)'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // mft_process_d lists individual processes inside a category. The key (mft_code, code)
            // numbers processes per category, so code 1 can exist under several categories. code
            // defaults to 0 and has no AUTO_INCREMENT, so inserting code must give distinct values
            // itself. Category deletion is restricted while processes remain.
            strSql += @"CREATE TABLE `mft_process_d` (";
            strSql += @" `mft_code` INT(11) NOT NULL COMMENT '공정 카테고리 코드',";
            strSql += @" `code` INT(11) NOT NULL DEFAULT '0' COMMENT '코드',";
            strSql += @" `name` VARCHAR(100) NOT NULL COMMENT '공정명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '숨김여부',";
            strSql += @" `out_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '외주처리여부(0:일반, 1:외주)',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`mft_code`, `code`),";
            strSql += @" CONSTRAINT `fk_mft_process_d__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산공정코드'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makeord_m is the work-order header, keyed by an AUTO_INCREMENT midx that makeord_d
            // rows reuse as the first part of their key.
            strSql += @"CREATE TABLE `makeord_m` (";
            strSql += @" `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += @" `dealdate` DATE NOT NULL COMMENT '지시일자',";
            strSql += @" `dlvdate` DATE NOT NULL COMMENT '납기일자',";
            // ccode is nullable and so skips the customer check when NULL. ocode defaults to 1 and
            // is checked against offices, so an insert that omits ocode needs an offices row with
            // code 1.
            strSql += @" `ccode` INT(11) NULL DEFAULT NULL COMMENT '업체코드',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `makemode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산구분(0:정생산, 1:역생산)',";
            strSql += @" `maketype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '외주생산구분(0:일반생산, 1:외주생산)',";
            // ord_code has no foreign key, so nothing in the schema ties it to an order row.
            strSql += @" `ord_code` INT(11) NULL DEFAULT NULL COMMENT '주문번호',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`),";
            strSql += @" INDEX `idx_makeord_m__dealdate` (`dealdate`),";
            strSql += @" INDEX `idx_makeord_m__makemode` (`makemode`),";
            strSql += @" INDEX `fk_makeord_m__ccode` (`ccode`),";
            strSql += @" INDEX `fk_makeord_m__ocode` (`ocode`),";
            strSql += @" INDEX `idx_makeord_m__maketype` (`maketype`),";
            strSql += @" CONSTRAINT `fk_makeord_m__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makeord_m__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 마스트'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            // makeline_m has an AUTO_INCREMENT code, yet the seed below sets code 1 explicitly.
            // The leading space in this string is harmless to the SQL.
            strSql = " CREATE TABLE `makeline_m` (";
            strSql += @" `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '라인코드',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += @" `name` VARCHAR(100) NOT NULL COMMENT '라인명',";
            strSql += @" `sname` VARCHAR(100) NOT NULL COMMENT '라인명_약칭',";
            strSql += @" `hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '자료종결',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '생산라인'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
        // The only statement in the method sent through ExecuteNonQuerySilent instead of
        // ExecuteNonQuery. It stores line code 1, which the line_code DEFAULT '1' columns in
        // makeord_d and makelist_m reference, so inserts that omit a line still pass their foreign
        // key.
        GVar.Db.ExecuteNonQuerySilent("INSERT INTO makeline_m(code, name, sname, data_created, data_creator, data_updated, data_updater) VALUES (1, \'(미지정)\', \'(미지정)\', NOW(), 0, NOW(), 0)");
            strSql = "";
            // makeord_d holds work-order lines keyed by (midx, seq). It must exist before
            // makeord_w and makeordlist_m, which reference that pair.
            strSql += @"CREATE TABLE `makeord_d` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            // scode, mft_code and line_code all default to 1 and carry foreign keys. An insert
            // that omits them needs storehouses code 1, mft_process_m code 1 and makeline_m code 1
            // to exist; the last two are seeded in this method.
            strSql += @" `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '지시수량',";
            strSql += @" `makeqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산수량',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            strSql += @" `line_code` INT(11) NOT NULL DEFAULT '1' COMMENT '라인코드',";
            // bomtype and bomtype_seq record which BOM and setup a line was built from, but
            // neither has a foreign key to the BOM tables. Later BOM edits therefore do not change
            // or block existing work-order lines.
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `bomtype_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM순번',";
            // bundlenum is text with default '0', so it can hold non-numeric grouping values; no
            // constraint checks it.
            strSql += @" `bundlenum` VARCHAR(20) NOT NULL DEFAULT '0' COMMENT '작업지시 묶음번호',";
            strSql += @" `maketype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '작지구분(0:일반, 1:외주)',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`),";
            strSql += @" INDEX `fk_makeord_d__pcode` (`pcode`),";
            strSql += @" INDEX `fk_makeord_d__scode` (`scode`),";
            strSql += @" INDEX `fk_makeord_d__mft_code` (`mft_code`),";
            strSql += @" INDEX `fk_makeord_d__line_code` (`line_code`),";
            strSql += @" INDEX `fk_makeord_d__ord_ccode` (`ord_ccode`),";
            strSql += @" INDEX `idx_makeord_d__bomtype` (`bomtype`),";
            strSql += @" CONSTRAINT `fk_makeord_d__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makeord_d__line_code` FOREIGN KEY(`line_code`) REFERENCES `makeline_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            // Deleting a work-order header cascades to its lines, and from there to makeord_w,
            // makeordlist_m and their children, which all cascade on the (midx, seq) pair.
            strSql += @" CONSTRAINT `fk_makeord_d__midx` FOREIGN KEY(`midx`) REFERENCES `makeord_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makeord_d__ord_ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            // Unlike the BOM tables, the product reference here is RESTRICT. A product that
            // appears on any work-order line cannot be deleted until those lines are gone, even
            // though its BOM lines would cascade away.
            strSql += @" CONSTRAINT `fk_makeord_d__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makeord_d__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 디테일'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makeord_w lists materials for one work-order line. Its key (midx, seq, wseq) numbers
            // materials within a line, and wseq defaults to 0 with no AUTO_INCREMENT, so writers
            // must assign distinct wseq values per line.
            strSql += @"CREATE TABLE `makeord_w` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            strSql += @" `wseq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '원재료 상품코드',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += @" `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            // qty and unitqty are separate columns with no check between them; any relation such
            // as qty equal to unitqty times the ordered quantity has to be kept by the
            // application.
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '재료총수량',";
            strSql += @" `unitqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '단위수량',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `wseq`),";
            strSql += @" INDEX `fk_makeord_w__pcode` (`pcode`),";
            strSql += @" INDEX `fk_makeord_w__scode` (`scode`),";
            strSql += @" INDEX `fk_makeord_w__ocode` (`ocode`),";
            // The composite foreign key requires the matching (midx, seq) row in makeord_d to
            // exist first and removes these material rows when that line is deleted.
            strSql += @" CONSTRAINT `fk_makeord_w__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `makeord_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makeord_w__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makeord_w__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makeord_w__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 원재료'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = INNODB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makemap_category has an explicit, non-auto code so that the row with code 0 can be
            // seeded right after creation. makemap_m.makemap_cate_code defaults to 0 and
            // references it, so drawings without a category stay valid.
            strSql += @"CREATE TABLE `makemap_category` (";
            strSql += @" `code` INT(11) NOT NULL COMMENT '코드',";
            strSql += @" `name` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '분류명',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`)";
            strSql += @" )";
            strSql += @" COMMENT = '생산설계도면분류'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
        strSql = "INSERT INTO `makemap_category` (`code`, `name`, `remarks`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, \'(미지정)\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Drawings reference their category with RESTRICT, so a category with drawings cannot
            // be deleted. pic is only a VARCHAR(250) text value; the table itself holds no image
            // data.
            strSql += @"CREATE TABLE `makemap_m` (";
            strSql += @" `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '고유번호',";
            strSql += @" `makemap_cate_code` INT(11) NOT NULL DEFAULT '0' COMMENT '도면분류코드',";
            strSql += @" `name` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '도면명',";
            strSql += @" `pic` VARCHAR(250) NOT NULL DEFAULT '' COMMENT '도면이미지',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`code`),";
            strSql += @" INDEX `fk_makemap_m__makemap_cate_code` (`makemap_cate_code`),";
            strSql += @" CONSTRAINT `fk_makemap_m__makemap_cate_code` FOREIGN KEY(`makemap_cate_code`) REFERENCES `makemap_category` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산설계도면정보마스터'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makejobpath_m is a job-path header per product and process category, keyed by
            // AUTO_INCREMENT midx. Both references are RESTRICT, so neither the product nor the
            // category can be deleted while a path uses it.
            strSql += @"CREATE TABLE `makejobpath_m` (";
            strSql += @" `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            // makemode has no foreign key; only the application keeps it within the values
            // documented in its column comment. The same holds for the other makemode columns
            // below.
            strSql += @" `makemode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산구분(0:정생산, 1:역생산)',";
            strSql += @" `mft_code` INT(11) NOT NULL COMMENT '공정 카테고리 코드',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`),";
            strSql += @" INDEX `idx_makejobpath_m__makemode` (`makemode`),";
            strSql += @" INDEX `fk_makejobpath_m__mft_code` (`mft_code`),";
            strSql += @" INDEX `fk_makejobpath_m__pcode` (`pcode`),";
            strSql += @" CONSTRAINT `fk_makejobpath_m__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makejobpath_m__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산품작업경로설정_마스터'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Detail rows are keyed by (midx, seq, pcode), so one step seq can list several
            // products but each product once. Deleting the header cascades to them, while product
            // deletion is restricted.
            strSql += @"CREATE TABLE `makejobpath_d` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '공정순번',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `pcode`),";
            strSql += @" INDEX `fk_makejobpath_d__pcode` (`pcode`),";
            strSql += @" CONSTRAINT `fk_makejobpath_d__midx` FOREIGN KEY(`midx`) REFERENCES `makejobpath_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makejobpath_d__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산품작업경로설정_디테일'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makerequest_m is the header for both requests and plans, told apart by input_mode,
            // with separate date, number and sequence columns for each stage.
            strSql += @"CREATE TABLE `makerequest_m` (";
            strSql += @" `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += @" `input_mode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '의뢰생산구분(0:생산의뢰, 1:생산계획)',";
            strSql += @" `makemode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산구분(0:정생산, 1:역생산)',";
            strSql += @" `reqdate` DATE NULL DEFAULT NULL COMMENT '의뢰일자',";
            // reqnum and makenum are indexed text with no unique constraint, so the schema itself
            // allows duplicate numbers; keeping them distinct is up to whatever code generates
            // them.
            strSql += @" `reqnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '의뢰번호:총12 ~ 자=일자(6)-순번(4)-유저코드',";
            strSql += @" `reqseq` INT(11) NOT NULL DEFAULT '0' COMMENT '의뢰번호순번',";
            strSql += @" `makedate` DATE NULL DEFAULT NULL COMMENT '생산계왹일자',";
            strSql += @" `makenum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '생산번호:총12 ~ 자=일자(6)-순번(4)-유저코드',";
            strSql += @" `makeseq` INT(11) NOT NULL DEFAULT '0' COMMENT '생산계획순번',";
            strSql += @" `ccode` INT(11) NULL DEFAULT NULL COMMENT '업체코드',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            // charge_code, confirm_code and make_charge_code default to 0 but are foreign keys to
            // employees. An insert that leaves any of them at the default needs an employees row
            // with code 0, or the insert fails.
            strSql += @" `charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '의뢰자',";
            strSql += @" `confirm_yn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '확정여부',";
            // confirm_date is nullable while confirm_yn defaults to 0; the schema does not tie the
            // two, so a row can be marked confirmed without a date or dated without the flag.
            strSql += @" `confirm_date` DATETIME NULL DEFAULT NULL COMMENT '확정일시',";
            strSql += @" `confirm_code` INT(11) NOT NULL DEFAULT '0' COMMENT '확정자',";
            strSql += @" `makefrim_yn` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산계획마감여부',";
            strSql += @" `make_charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '생산계획마감자',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '특이사항',";
            strSql += @" `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
            strSql += @" `ord_code` INT(11) NULL DEFAULT NULL COMMENT '주문번호',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`),";
            strSql += @" INDEX `idx_makerequest_m__input_mode` (`input_mode`),";
            strSql += @" INDEX `idx_makerequest_m__makemode` (`makemode`),";
            strSql += @" INDEX `idx_makerequest_m__reqdate` (`reqdate`),";
            strSql += @" INDEX `idx_makerequest_m__reqnum` (`reqnum`),";
            strSql += @" INDEX `idx_makerequest_m__confirm_yn` (`confirm_yn`),";
            strSql += @" INDEX `idx_makerequest_m__makedate` (`makedate`),";
            strSql += @" INDEX `idx_makerequest_m__makenum` (`makenum`),";
            strSql += @" INDEX `idx_makerequest_m__makefrim_yn` (`makefrim_yn`),";
            strSql += @" INDEX `fk_makerequest_m__ccode` (`ccode`),";
            strSql += @" INDEX `fk_makerequest_m__ocode` (`ocode`),";
            strSql += @" INDEX `fk_makerequest_m__charge_code` (`charge_code`),";
            strSql += @" INDEX `fk_makerequest_m__confirm_code` (`confirm_code`),";
            strSql += @" INDEX `fk_makerequest_m__make_charge_code` (`make_charge_code`),";
            strSql += @" CONSTRAINT `fk_makerequest_m__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makerequest_m__charge_code` FOREIGN KEY(`charge_code`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makerequest_m__confirm_code` FOREIGN KEY(`confirm_code`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makerequest_m__make_charge_code` FOREIGN KEY(`make_charge_code`) REFERENCES `employees` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makerequest_m__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산의뢰/계획 마스터'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makerequest_d holds request/plan lines keyed by (midx, seq) under a makerequest_m
            // header, cascading on header deletion and restricting product deletion.
            strSql += @"CREATE TABLE `makerequest_d` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            strSql += @" `progress_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '진행상태(0 : 의뢰, 1 : 생산계획, 2 생산완료 등등..)',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            // pname and pnorm are stored as text next to the pcode reference, so they keep the
            // values written at entry even if the product_m row changes later.
            strSql += @" `pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품명',";
            strSql += @" `pnorm` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품규격',";
            // qty and ordqty are independent DOUBLE columns; no constraint stops ordqty from
            // exceeding qty.
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '주문수량',";
            strSql += @" `ordqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '지시수량',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`),";
            strSql += @" INDEX `fk_makerequest_d__pcode` (`pcode`),";
            strSql += @" INDEX `idx_makerequest_d__progress_type` (`progress_type`),";
            strSql += @" CONSTRAINT `fk_makerequest_d__midx` FOREIGN KEY(`midx`) REFERENCES `makerequest_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makerequest_d__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '생산의뢰/계획 디테일'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makerequest_sd records how each request line was processed. Its key (midx, seq,
            // subseq) has no defaults for subseq, so every insert must give it, and rows go away
            // with their request line.
            strSql += @"CREATE TABLE `makerequest_sd` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            strSql += @" `subseq` INT(11) NOT NULL COMMENT '처리순번',";
            strSql += @" `makeord_date` DATE NOT NULL COMMENT '처리일자',";
            strSql += @" `makeord_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '처리구분[0:조립처리, 1:가공처리]',";
            // makeord_midx and makeord_seq default to 0 and have no foreign key to makeord_d, so
            // they can name a work-order line that does not exist or was deleted; the schema does
            // not enforce the link.
            strSql += @" `makeord_midx` INT(11) NOT NULL DEFAULT '0' COMMENT '작업지시서의 마스터번호',";
            strSql += @" `makeord_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '작업지시서의 디테일순번',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `subseq`),";
            strSql += @" INDEX `idx_makerequest_sd__makeord_date` (`makeord_date`),";
            strSql += @" CONSTRAINT `fk_makerequest_sd__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `makerequest_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '생산계획작업지시처리'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = INNODB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makelist_m records one produced product per row, with its quantities, costs and
            // links back to the work order and purchase slip.
            strSql += @"CREATE TABLE `makelist_m` (";
            strSql += @" `midx` INT(11) NOT NULL AUTO_INCREMENT COMMENT '마스터번호',";
            strSql += @" `dealdate` DATE NOT NULL COMMENT '생산일자',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += @" `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += @" `ccode` INT(11) NULL DEFAULT NULL COMMENT '매입처 코드',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `line_code` INT(11) NOT NULL DEFAULT '1' COMMENT '생산라인코드',";
            // The box, bowl, piece and total quantity columns are stored side by side with no
            // check between them, so whatever code writes them has to keep them consistent.
            strSql += @" `qty_box` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산박스수',";
            strSql += @" `qty_bowl` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산볼수량',";
            strSql += @" `qty_ea` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산낱개수',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '생산수량',";
            // pcucost and pccost are separate columns; nothing in the schema computes pccost from
            // pcucost and qty, so both must be written together.
            strSql += @" `pcucost` DOUBLE NOT NULL DEFAULT '0' COMMENT '가공단가',";
            strSql += @" `pccost` DOUBLE NOT NULL DEFAULT '0' COMMENT '가공금액',";
            strSql += @" `badqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += @" `recyleqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량재활용',";
            strSql += @" `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '단위원가',";
            strSql += @" `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
            strSql += @" `maketype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '0:일반, 1:외주',";
            strSql += @" `makeno` INT(11) NOT NULL DEFAULT '0',";
            // makeord_midx and makeord_seq are NOT NULL with no default, so every insert must
            // supply both. They are indexed but have no foreign key, so deleting the work order
            // does not remove these rows.
            strSql += @" `makeord_midx` INT(11) NOT NULL COMMENT '작업지시서마스터번호',";
            strSql += @" `makeord_seq` INT(11) NOT NULL COMMENT '작업지시서디테일번호',";
            strSql += @" `makemode` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생산구분(0:정생산, 1:역생산)',";
            strSql += @" `buy_midx` INT(11) NOT NULL DEFAULT '0' COMMENT '매입전표 마스터번호',";
            strSql += @" `buy_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '매출전표의 디테일순번',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            // Four price_back columns hold cost results: two methods, each stored with and without
            // tax. Each is a plain DOUBLE filled by application code; the schema never derives
            // them.
            strSql += @" `price_backf` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_선입선출',";
            strSql += @" `price_backf_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_선입선출',";
            strSql += @" `price_backa` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_이동평균',";
            strSql += @" `price_backa_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_이동편균',";
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `bomtype_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`),";
            strSql += @" INDEX `idx_makelist_m__dealdate` (`dealdate`),";
            strSql += @" INDEX `idx_makelist_m__makemode` (`makemode`),";
            strSql += @" INDEX `idx_makelist_m__makeord_midx` (`makeord_midx`),";
            strSql += @" INDEX `idx_makelist_m__makeord_seq` (`makeord_seq`),";
            strSql += @" INDEX `fk_makelist_m__ocode` (`ocode`),";
            strSql += @" INDEX `fk_makelist_m__scode` (`scode`),";
            strSql += @" INDEX `fk_makelist_m__ccode` (`ccode`),";
            strSql += @" INDEX `fk_makelist_m__pcode` (`pcode`),";
            strSql += @" INDEX `fk_makelist_m__line_code` (`line_code`),";
            strSql += @" INDEX `idx_makelist_m__buy_midx` (`buy_midx`),";
            strSql += @" INDEX `idx_makelist_m__buy_seq` (`buy_seq`),";
            strSql += @" INDEX `fk_makelist_m__ord_ccode` (`ord_ccode`),";
            // The delete rules here mostly cascade. Deleting an office, storehouse, product or
            // production line removes that production record, while customers stay RESTRICT. This
            // differs from makeord_d, where product, storehouse and line deletions are refused.
            strSql += @" CONSTRAINT `fk_makelist_m__ccode` FOREIGN KEY(`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makelist_m__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_m__ord_ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            strSql += @" CONSTRAINT `fk_makelist_m__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_m__line_code` FOREIGN KEY(`line_code`) REFERENCES `makeline_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_m__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '생산 마스트'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = INNODB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makelist_d holds the material lines of one production record, keyed by (midx, seq)
            // and removed with it. It has the same four price_back columns as makelist_m.
            strSql += @"CREATE TABLE `makelist_d` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            strSql += @" `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            strSql += @" `unitqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '단위소요수량',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '소요수량',";
            strSql += @" `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '소요단가',";
            strSql += @" `price_backf` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_선입선출',";
            strSql += @" `price_backf_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_선입선출',";
            strSql += @" `price_backa` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세포함)_이동평균',";
            strSql += @" `price_backa_novat` DOUBLE NOT NULL DEFAULT '0' COMMENT '실시간 원가계산 데이터(부가세미포함)_이동편균',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" `badqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += @" `recyleqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량재활용',";
            strSql += @" PRIMARY KEY(`midx`, `seq`),";
            // The key already starts with midx, so this separate midx index repeats an access path
            // the key provides; MySQL still creates it as declared.
            strSql += @" INDEX `fk_makelist_d__midx` (`midx`),";
            strSql += @" INDEX `fk_makelist_d__pcode` (`pcode`),";
            strSql += @" INDEX `fk_makelist_d__ocode` (`ocode`),";
            strSql += @" INDEX `fk_makelist_d__scode` (`scode`),";
            // Like makelist_m, every foreign key here cascades on delete, including offices,
            // storehouses and products. Removing any of them deletes matching material lines with
            // no RESTRICT check.
            strSql += @" CONSTRAINT `fk_makelist_d__midx` FOREIGN KEY(`midx`) REFERENCES `makelist_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_d__ocode` FOREIGN KEY(`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_d__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makelist_d__scode` FOREIGN KEY(`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '생산 디테일'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makeordlist_m records per-process results for a work-order line, keyed by (midx,
            // seq, wseq), and cascades from makeord_d on the (midx, seq) pair.
            strSql += @"CREATE TABLE `makeordlist_m` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            strSql += @" `wseq` INT(11) NOT NULL DEFAULT '0' COMMENT '공정순번',";
            // trun defaults to 1 and is indexed alone; it is not part of the key, so it can repeat
            // across process steps.
            strSql += @" `trun` INT(11) NOT NULL DEFAULT '1' COMMENT '공정생산순번',";
            strSql += @" `wname` VARCHAR(100) NOT NULL COMMENT '공정명',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '지시수량',";
            strSql += @" `badqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량수량',";
            strSql += @" `recyleqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '불량재활용',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `wseq`),";
            strSql += @" INDEX `idx_makeordlist_m__trun` (`trun`),";
            strSql += @" CONSTRAINT `fk_makeordlist_m__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `makeord_d` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 가공생산실적 마스터'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // makeordlist_d holds products per result, keyed by (midx, seq, pcode), so each
            // product appears once per work-order line. pcode has no foreign key here, unlike most
            // product columns in this method.
            strSql += @"CREATE TABLE `makeordlist_d` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `pcode`),";
            // The foreign key points at (midx, seq), which are the two leading columns of
            // makeordlist_m's three-column key. InnoDB accepts that prefix as the required index.
            // Deleting any one result row for a line does not by itself remove these rows while
            // another row with the same (midx, seq) still exists.
            strSql += @" CONSTRAINT `fk_makeordlist_d__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `makeordlist_m` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 가공생산실적 디테일'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
        // The four ALTER statements add flag columns to tables that must already exist. Every
        // column has a NOT NULL default of 0, so existing rows get 0 without a separate update.
        strSql = "ALTER TABLE `storehouses` ADD COLUMN `gubun` TINYINT(1) NOT NULL DEFAULT \'0\' COMMENT \'제조관련 - 구분(0:일반, 1:외주)\'";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "ALTER TABLE `customers` ADD COLUMN `maketype` TINYINT(1) NOT NULL DEFAULT \'0\' COMMENT \'제조관련 - 외주처구분(0:일반, 1:외주처)\'";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "ALTER TABLE `product_d` ADD COLUMN `makeprice` DOUBLE NOT NULL DEFAULT \'0\' COMMENT \'제조관련 - 가공단가\'";
            GVar.Db.ExecuteNonQuery(strSql);
        strSql = "ALTER TABLE `stock_move` ADD COLUMN `movetype` TINYINT(4) NOT NULL DEFAULT \'0\' COMMENT \'재고이동구분(0:일반창고이동, 1:생산불출)\'";
            GVar.Db.ExecuteNonQuery(strSql);
        // Seeds the bomlist_seq row with code 0. It runs after bomlist was created but before any
        // bomlist row is written by this method. bomlist.seq and bomlist_link.seq default to 0, so
        // an insert relying on that default needs this row present.
        strSql = "INSERT INTO `bomlist_seq` (`code`, `name`, `remarks`, `data_created`, `data_creator`, `data_updated`, `data_updater`) VALUES(0, \'(미지정)\', \'\', NOW(), 0, NOW(), 0)";
            GVar.Db.ExecuteNonQuery(strSql);
            // bomlist_link stores one settings row per (bomtype, parent product, setup), holding
            // the outside processor and process category for the whole setup rather than for each
            // component line.
            strSql = "CREATE TABLE `bomlist_link` (";
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += @" `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`bomtype`, `pcode`, `seq`),";
            strSql += @" INDEX `fk_bomlist_link__pcode` (`pcode`),";
            strSql += @" INDEX `fk_bomlist_link__seq` (`seq`),";
            strSql += @" INDEX `fk_bomlist_link__ccode` (`ord_ccode`),";
            strSql += @" INDEX `fk_bomlist_link__mft_code` (`mft_code`),";
            // Every foreign key here cascades on delete, including customers and process
            // categories. Deleting one of those removes the link rows, while the matching bomlist
            // lines, whose references are RESTRICT, would block that same deletion.
            strSql += @" CONSTRAINT `fk_bomlist_link__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_link__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_link__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_link__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_seq` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = 'BOM리스트 추가정보'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            // bomlist_yeo_link mirrors bomlist_link for the reverse BOM. Its seq references
            // bomlist_yeo_seq, whose row 0 was seeded earlier, and its foreign keys likewise all
            // cascade on delete.
            strSql = "CREATE TABLE `bomlist_yeo_link` (";
            strSql += @" `bomtype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'bomtype(0:bomlist, 1:setlist, 2:boxlist)',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '다중BOM코드',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            strSql += @" `mft_code` INT(11) NOT NULL DEFAULT '1' COMMENT '1:조립공정, 그외 가공공정',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`bomtype`, `pcode`, `seq`),";
            strSql += @" INDEX `fk_bomlist_yeo_link__pcode` (`pcode`),";
            strSql += @" INDEX `fk_bomlist_yeo_link__seq` (`seq`),";
            strSql += @" INDEX `fk_bomlist_yeo_link__ccode` (`ord_ccode`),";
            strSql += @" INDEX `fk_bomlist_yeo_link__mft_code` (`mft_code`),";
            strSql += @" CONSTRAINT `fk_bomlist_yeo_link__ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo_link__mft_code` FOREIGN KEY(`mft_code`) REFERENCES `mft_process_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo_link__pcode` FOREIGN KEY(`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_bomlist_yeo_link__seq` FOREIGN KEY(`seq`) REFERENCES `bomlist_yeo_seq` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
            strSql += @" )";
            strSql += @" COMMENT = '역BOM리스트 추가정보'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            // makeordlist_w records outside-processing entries per work-order line and product,
            // cascading from makeordlist_m on (midx, seq) and restricting deletion of the named
            // customer.
            strSql = "CREATE TABLE `makeordlist_w` (";
            strSql += @" `midx` INT(11) NOT NULL COMMENT '마스터번호',";
            strSql += @" `seq` INT(11) NOT NULL COMMENT '디테일순번',";
            strSql += @" `pcode` INT(11) NOT NULL COMMENT '상품코드',";
            strSql += @" `ord_ccode` INT(11) NULL DEFAULT NULL COMMENT '외주처',";
            // DOUBLE(22, 0) declares zero decimal places, so MySQL rounds stored quantities to
            // whole numbers: for example 1.4 is stored as 1. The other qty columns in this method
            // are plain DOUBLE and keep fractions.
            strSql += @" `qty` DOUBLE(22, 0) NOT NULL DEFAULT '0' COMMENT '수량',";
            // makeyn is a 0/1 flag with default 0; nothing in the schema ties it to ord_ccode
            // being set.
            strSql += @" `makeyn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '외주처리여부(0:처리안함, 1:처리함)',";
            strSql += @" `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strSql += @" `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strSql += @" `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strSql += @" `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strSql += @" PRIMARY KEY(`midx`, `seq`, `pcode`),";
            strSql += @" INDEX `fk_makeordlist_w__ord_ccode` (`ord_ccode`),";
            strSql += @" CONSTRAINT `fk_makeordlist_w__midx_seq` FOREIGN KEY(`midx`, `seq`) REFERENCES `makeordlist_m` (`midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
            strSql += @" CONSTRAINT `fk_makeordlist_w__ord_ccode` FOREIGN KEY(`ord_ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            strSql += @" )";
            strSql += @" COMMENT = '작업지시서 가공생산실적 외주처리'";
            strSql += @" CHARSET = utf8";
            strSql += @" ENGINE = InnoDB";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Category 91 must be inserted before the items below, which all give auth_cate_code
            // 91.
            strSql += @"INSERT INTO `authority_category` (`code`, `name`, `data_created`)";
            strSql += @" VALUES";
            strSql += @" (91, '생산관리', NOW())";
        GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Each item allows view, input, edit and delete and is off for the two handheld flags.
            // The code values are screen identifiers that the permission set rows below repeat as
            // text, so the two strings must match exactly.
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'BomListManageUC_JEONG', 'BOM 정보관리 (정방향)')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Grants the new item to every permission group that already has at least one row in
            // authority_set, copying its group code from there. For example, with groups 1 and 2
            // present this inserts two rows; a group with no rows in authority_set gets nothing,
            // and an empty table gets no rows at all.
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            // DISTINCT collapses the many existing rows of each group to one. Later grant
            // statements also read the rows inserted by earlier ones, but since they add no new
            // group codes, each grant still yields one row per group.
            strSql += @" SELECT DISTINCT auth_group_code, 'BomListManageUC_JEONG', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // The reverse-BOM item follows the same pattern: define the item under category 91,
            // then grant it to all existing groups.
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'BomListManageUC_YEO', 'BOM 정보관리 (역방향)')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'BomListManageUC_YEO', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            // Each remaining pair follows the same pattern for another screen. Every item is
            // inserted before its grant, so the grant never names an item code that has not been
            // defined.
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeProcessInfoManageUC', '생산공정 정보관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeProcessInfoManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeLineInfoManageUC', '생산 라인 관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeLineInfoManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeMapManageUC', '생산설계도면 정보관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeMapManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeProdPathManageUC', '생산품작업경로설정')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeProdPathManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            // From here the items cover the request, confirmation and planning screens, registered
            // in the same item-then-grant order.
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeRequestManageUC', '생산의뢰등록관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeRequestManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeConfirmManageUC', '생산의뢰확정관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeConfirmManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakePlanManageUC', '생산계획등록관리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakePlanManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            // Work-order, order-by-instruction and material dispensing screens follow, each
            // granted full rights to every existing group.
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeOrdManageUC_JEONG_NORMAL', '작업지시 등록')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeOrdManageUC_JEONG_NORMAL', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeProdBuyPlanManageUC', '지시대발주처리')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeProdBuyPlanManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeProdDispenseManageUC', '생산불출관리(원재료)')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeProdDispenseManageUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            // Result entry and production slip screens for forward production come next, then
            // their reverse-production counterparts.
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeOrdResultManageUC_JEONG', '작업지시 실적등록')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeOrdResultManageUC_JEONG', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeSlipManageUC_NORMAL', '생산등록')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeSlipManageUC_NORMAL', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeOrdResultNewManageUC_YEO_NORMAL', '작업지시 등록(역생산)')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeOrdResultNewManageUC_YEO_NORMAL', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeYeoSlipManageUC_NORMAL', '생산등록(역생산)')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeYeoSlipManageUC_NORMAL', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);
            // The last item is a progress report screen. With this grant, all seventeen items
            // added in category 91 have been granted to each existing group.
            strSql = "";
            strSql += @"INSERT INTO `authority_item` (`view_auth_able`, `input_auth_able`, `edit_auth_able`, `del_auth_able`, `use_pda`, `use_android`, `data_created`, `auth_cate_code`, `code`, `name`)";
            strSql += @" VALUES";
            strSql += @" (1, 1, 1, 1, 0, 0, NOW(), 91, 'MakeProcessReportUC', '생산공정별 진행현황')";
            GVar.Db.ExecuteNonQuery(strSql);
            strSql = "";
            strSql += @"INSERT INTO `authority_set` (auth_group_code, auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow, data_created)";
            strSql += @" SELECT DISTINCT auth_group_code, 'MakeProcessReportUC', 1, 1, 1, 1, NOW() FROM authority_set";
            GVar.Db.ExecuteNonQuery(strSql);

            // Reached only after every statement above has been sent; the caller receives true
            // whatever each statement did, since no result is inspected on the way.
            return true;
        }
    }
}
