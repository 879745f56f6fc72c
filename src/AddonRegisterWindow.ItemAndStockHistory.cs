/*
 * Defines a small row type for add-on entries and a routine that creates the stock history master
 * table stock_raising_m and its detail table stock_raising_d through GVar.Db. The routine builds
 * each CREATE TABLE statement as one string and runs it. It creates the master table first because
 * the detail table's foreign key points at it.
 */
using DevExpress.Xpf.Grid;
using MjLib.DB;
using Garbenix.Modules;
using System.Windows;
using System.Windows.Controls;

namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml의 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow : Window
    {
        #region Classes
        /// <summary>
        /// Row model for an add-on entry; every property is freely settable, and only IsRemoveable
        /// starts with a non-default value.
        /// </summary>
        private class AddonItem
        {
            public string Text { get; set; }
            public string KeyName { get; set; }
            public string RegNum { get; set; }
            public bool IsHidden { get; set; }
            /// <summary>
            /// 해지 가능 여부
            /// </summary>
            public bool IsRemoveable { get; set; }
            /// <summary>
            /// 커스텀 여부
            /// </summary>
            public bool IsCustom { get; set; }

            /// <summary>
            /// New items start removable, while IsHidden and IsCustom start false and the three
            /// strings start null until assigned.
            /// </summary>
            public AddonItem()
            {
                IsRemoveable = true;
            }
        }
        #endregion

        #region 이력관리 DB 업데이트 (임시)
        /// <summary>
        /// Creates the master table, then the detail table, with one statement each; it returns
        /// true whatever either statement did, so the result does not show whether the tables
        /// exist.
        /// </summary>
        private bool DbUpdate_Stockraising()
        {
            string qry = "";

            // One master row per product, storehouse and office, holding the current quantity
            // (total) and a history number (stockno); scode and ocode default to 1, code changes
            // in referenced tables cascade, and deleting a referenced product, office or
            // storehouse is refused while rows point at it.
            qry = "CREATE TABLE `stock_raising_m` (";
            // Each column fragment starts with a tab so the concatenated pieces stay separated
            // without line breaks.
            qry += "\t`midx` INT(11) NOT NULL AUTO_INCREMENT,";
            qry += "\t`pcode` INT(11) NOT NULL COMMENT '상품코드',";
            qry += "\t`scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            qry += "\t`ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장 코드',";
            qry += "\t`total` DOUBLE NOT NULL DEFAULT '0' COMMENT '현재 수량',";
            qry += "\t`stockno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '이력번호' COLLATE 'utf8_general_ci',";
            qry += "\tPRIMARY KEY (`midx`) USING BTREE,";
            qry += "\tINDEX `idx_stockraising_m__stockno` (`stockno`) USING BTREE,";
            qry += "\tINDEX `fk_stockraising_m__pcode` (`pcode`) USING BTREE,";
            qry += "\tINDEX `fk_stockraising_m__ocode` (`ocode`) USING BTREE,";
            qry += "\tINDEX `fk_stockraising_m__scode` (`scode`) USING BTREE,";
            qry += "\tCONSTRAINT `fk_stockraising_m__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            qry += "\tCONSTRAINT `fk_stockraising_m__pcode` FOREIGN KEY (`pcode`) REFERENCES `product_m` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            qry += "\tCONSTRAINT `fk_stockraising_m__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            qry += ")";
            qry += " COLLATE='utf8_general_ci'";
            qry += " ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(qry);

            // This table must be created after stock_raising_m, since fk_stock_raising_d__midx
            // references it; deleting a master row cascades to all of its detail rows.
            qry = " CREATE TABLE `stock_raising_d` (";
            qry += "\t`midx` INT(11) NOT NULL AUTO_INCREMENT,";
            qry += "\t`seq` INT(11) NOT NULL COMMENT '축산이력 처리순번',";
            qry += "\t`scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
            qry += "\t`ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
            qry += "\t`qnt` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
            qry += "\t`ccode` INT(11) NOT NULL DEFAULT '-1' COMMENT '거래처코드',";
            qry += "\t`type` INT(11) NOT NULL DEFAULT '1' COMMENT '0:입고, 1:출고',";
            qry += "\t`stype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '생성화면 구분',";
            qry += "\t`slip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '전표구분{0:임의생성, 1:기초재고, 2:매입, 3:재고조정입고, 4:생산입고, 5:매출반품, 12:매출, 13:재고조정출고, 14:생산출고, 15:매입반품, 16:폐기(추후예정), 20:창고이동, 21:A/S}',";
            qry += "\t`slip_midx` INT(11) NOT NULL COMMENT '전표마스터번호',";
            qry += "\t`slip_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '전표순번',";
            qry += "\t`dealdate` DATE NOT NULL COMMENT '거래일자',";
            qry += "\t`data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            qry += "\t`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            qry += "\t`del` INT(11) NOT NULL DEFAULT '0' COMMENT '삭제한 자료 ( 0 : 삭제 안함, 1: 삭제함)',";
            // Rows are keyed by (midx, seq), so one master can own many numbered detail lines;
            // slip_midx and slip_seq get their own indexes for lookups by the slip that produced a
            // line.
            qry += "\tPRIMARY KEY (`midx`, `seq`) USING BTREE,";
            qry += "\tINDEX `idx_stock_raising_d__slip_midx` (`slip_midx`) USING BTREE,";
            qry += "\tINDEX `idx_stock_raising_d__slip_seq` (`slip_seq`) USING BTREE,";
            qry += "\tINDEX `fk_stock_raising_d__ocode` (`ocode`) USING BTREE,";
            qry += "\tINDEX `fk_stock_raising_d__scode` (`scode`) USING BTREE,";
            qry += "\tCONSTRAINT `fk_stock_raising_d__midx` FOREIGN KEY (`midx`) REFERENCES `stock_raising_m` (`midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
            qry += "\tCONSTRAINT `fk_stock_raising_d__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT,";
            qry += "\tCONSTRAINT `fk_stock_raising_d__scode` FOREIGN KEY (`scode`) REFERENCES `storehouses` (`code`) ON UPDATE CASCADE ON DELETE RESTRICT";
            qry += " )";
            qry += " COLLATE='utf8_general_ci'";
            qry += " ENGINE=InnoDB";
            GVar.Db.ExecuteNonQuerySilent(qry);



            return true;
        }
        #endregion
    }
}
