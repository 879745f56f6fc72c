/*
 * Creates and extends the MySQL schema for card data: two log tables for card purchases and card
 * deposits, a card company lookup table with its seed rows, extra login and lookup columns on
 * credit_card, and a check quantity column on the sale and purchase detail tables. Each method
 * builds its SQL by string concatenation, hands it to GVar.Db, and returns true once the call
 * comes back. DBAlter_CreditCard adds a foreign key to cardtype, so DbUpdate_CardType has to run
 * before it. DbInsert_CardType also needs that table to exist before it can fill it.
 */
using MjWpfControls;
using MjLib;
using System.Windows;
using System.Windows.Controls;

namespace Garbenix
{
    /// <summary>
    /// AddonRegisterWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddonRegisterWindow : Window
    {
        /// <summary>
        /// Creates card_buy_log, one row per card purchase record, keyed by an auto-increment code;
        /// the statement is a plain CREATE TABLE without IF NOT EXISTS, so running it against a
        /// database that already has the table makes the statement fail rather than alter the
        /// table.
        /// </summary>
        private bool DbUpdate_CardBuyReport()
        {
            string strQuery = string.Empty;
            strQuery = "CREATE TABLE `card_buy_log` (";
            strQuery += "    `code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '코드',";
            strQuery += "	`usedate` DATE NOT NULL COMMENT '승인일자',";
            strQuery += "	`usetime` TIME NOT NULL COMMENT '승인시간',";
            strQuery += "	`usedis` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '이용구분',";
            strQuery += "	`instrmmon` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '할부기간',";
            strQuery += "	`useamt` DOUBLE NOT NULL DEFAULT '0' COMMENT '원화금액',";
            strQuery += "	`franname` VARCHAR(200) NOT NULL DEFAULT '' COMMENT '가맹점명',";
            strQuery += "	`regnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '가맹점사업자번호',";
            strQuery += "	`tip` DOUBLE NOT NULL DEFAULT '0' COMMENT '봉사료',";
            strQuery += "	`fxuse` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '국내/국외 구분',";
            strQuery += "	`purdis` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '매입구분',";
            // The claim date defaults to 1900-01-01 when no value is supplied, whereas usedate and
            // usetime have no DEFAULT clause at all.
            strQuery += "	`reqdate` DATE NOT NULL DEFAULT '1900-01-01' COMMENT '청구일자',";
            strQuery += "	`regno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '가맹점번호',";
            strQuery += "	`surtax` DOUBLE NOT NULL DEFAULT '0' COMMENT '부가세',";
            strQuery += "	`fxamt` DOUBLE NOT NULL DEFAULT '0' COMMENT '현지금액',";
            strQuery += "	`fxkoramt` DOUBLE NOT NULL DEFAULT '0' COMMENT '해외사용금액',";
            strQuery += "	`workkind` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '가맹점업종',";
            strQuery += "	`regnum2` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '가맹점사업자번호2',";
            strQuery += "	`addr1` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '주소1',";
            strQuery += "	`addr2` VARCHAR(100) NULL DEFAULT NULL COMMENT '주소2',";
            strQuery += "	`tel` VARCHAR(30) NULL DEFAULT NULL COMMENT '전화번호',";
            strQuery += "	`fxname` VARCHAR(50) NULL DEFAULT NULL COMMENT '거래국가명',";
            strQuery += "	`workcode` INT(11) NOT NULL DEFAULT '0' COMMENT '가맹점업종코드',";
            strQuery += "	`prename` VARCHAR(50) NULL DEFAULT NULL COMMENT '대표자명',";
            strQuery += "	`fxcode` INT(11) NOT NULL DEFAULT '0' COMMENT '현지화폐코드',";
            strQuery += "	`fxdate` VARCHAR(50) NULL DEFAULT NULL COMMENT '거래일자환율',";
            strQuery += "	`appnum` VARCHAR(30) NULL DEFAULT NULL COMMENT '승인번호',";
            strQuery += "	`cardnum` VARCHAR(30) NULL DEFAULT NULL COMMENT '입력받은 카드번호',";
            strQuery += "	`instrmnm` INT(11) NOT NULL DEFAULT '0' COMMENT '할부기간(해외)',";
            strQuery += "	`credit_card_code` INT(11) NOT NULL DEFAULT '0' COMMENT '카드코드',";
            strQuery += "	`linkcode` INT(11) NOT NULL DEFAULT '0' COMMENT '연결된 전표코드',";
            strQuery += "	`linktype` TINYINT(4) NULL DEFAULT NULL COMMENT '연결된 전표type',";
            // data_created has no default, so the inserting code supplies it; data_updated is
            // maintained by the server, which sets it on insert and refreshes it whenever the row
            // is changed.
            strQuery += "	`data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strQuery += "	`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strQuery += "	`data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strQuery += "	`data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strQuery += "    PRIMARY KEY(`code`)";
            strQuery += ")";
            strQuery += "COMMENT = '카드매입내역LOG'";
            strQuery += "COLLATE = 'utf8_general_ci'";
            strQuery += "ENGINE = InnoDB";
            // The result of ExecuteNonQuerySilent is not examined, so the true returned below says
            // nothing about whether the table was created.
            GVar.Db.ExecuteNonQuerySilent(strQuery);
            return true;
        }

        /// <summary>
        /// Creates card_sale_log, one row per deposit from a card company, with the same
        /// linkcode/linktype and audit columns as card_buy_log.
        /// </summary>
        private bool DbUpdate_CardSaleReport()
        {
            string strQuery = string.Empty;
            strQuery = "CREATE TABLE `card_sale_log` (";
            strQuery += "	`code` INT(11) NOT NULL AUTO_INCREMENT COMMENT '코드',";
            strQuery += "	`pymdate` DATE NOT NULL COMMENT '입금일자',";
            strQuery += "	`cardco` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '카드사',";
            strQuery += "	`merno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '가맹점번호',";
            strQuery += "	`stlbankcd` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '결제은행',";
            strQuery += "	`stlacctno` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '결제계좌',";
            strQuery += "	`pcacnt` INT(11) NOT NULL DEFAULT '0' COMMENT '매출건수',";
            // pcacnt is an INT, but the amount columns pcaamt, rsvamt, etcamt and rcpscdamt are
            // VARCHAR with an empty-string default, so SQL that sums or compares them numerically
            // has to convert them first.
            strQuery += "	`pcaamt` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '매출금액',";
            strQuery += "	`rsvamt` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '보류금액',";
            strQuery += "	`etcamt` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '기타입금',";
            strQuery += "	`rcpscdamt` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '실입금',";
            strQuery += "	`linkcode` INT(11) NOT NULL DEFAULT '0' COMMENT '연결된 전표코드',";
            strQuery += "	`linktype` TINYINT(4) NULL DEFAULT NULL COMMENT '연결된 전표 type',";
            strQuery += "	`data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
            strQuery += "	`data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
            strQuery += "	`data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
            strQuery += "	`data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
            strQuery += "    PRIMARY KEY(`code`)";
            strQuery += ")";
            strQuery += "COMMENT = '카드입금내역'";
            strQuery += "COLLATE = 'utf8_general_ci'";
            strQuery += "ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(strQuery);
            return true;
        }

        /// <summary>
        /// Creates cardtype; its primary key is the auto-increment nidx, while code carries the
        /// card company number, and no unique key covers code, so the same code may appear in
        /// several rows.
        /// </summary>
        private bool DbUpdate_CardType()
        {
            string strQuery = string.Empty;
            strQuery = "CREATE TABLE `cardtype` (";
            strQuery += "	`nidx` INT(11) NOT NULL AUTO_INCREMENT,";
            strQuery += "	`code` INT(11) NOT NULL COMMENT '코드',";
            strQuery += "	`creditcomp` VARCHAR(50) NOT NULL COMMENT '카드사명',";
            strQuery += "	`hidden` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '숨김여부',";
            strQuery += "	PRIMARY KEY (`nidx`)";
            strQuery += ")";
            strQuery += "COMMENT='신용카드'";
            strQuery += "COLLATE='utf8_general_ci'";
            strQuery += "ENGINE = InnoDB";
            GVar.Db.ExecuteNonQuerySilent(strQuery);
            return true;
        }

        /// <summary>
        /// Seeds cardtype with fourteen card companies, codes 501 to 517 with gaps at 507, 513 and
        /// 516, all visible (hidden = 0). Since no unique key covers code, calling this twice
        /// inserts every company a second time with new nidx values.
        /// </summary>
        private bool DbInsert_CardType()
        {
            string strQuery = string.Empty;
            // All fourteen INSERT statements are joined into one string separated by semicolons
            // and sent in a single call.
            strQuery = "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (501, '시티카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (502, '국민카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (503, 'BC카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (504, '삼성카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (505, '현대카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (506, '신한카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (508, '롯데카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (509, '하나카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (510, '수협카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (511, '우리카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (512, '광주카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (514, '농협카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (515, '제주카드', 0);";
            strQuery += "INSERT INTO cardtype(code, creditcomp, hidden) VALUES (517, '전북카드', 0);";
            GVar.Db.ExecuteNonQuerySilent(strQuery);
            return true;
        }

        /// <summary>
        /// Adds thirteen columns to credit_card in one ALTER TABLE, then links the new cardcode
        /// column to cardtype in a second statement; both go through ExecuteNonQuery rather than
        /// the Silent variant used by the other methods here.
        /// </summary>
        private bool DBAlter_CreditCard()
        {
            string strQuery = string.Empty;
            strQuery = "";
            strQuery += "ALTER TABLE `credit_card`";
            // aType, loginType and sbType are NOT NULL with no DEFAULT clause, unlike the VARCHAR
            // columns, which default to an empty string.
            strQuery += " ADD COLUMN `aType` TINYINT(4) NOT NULL COMMENT '고객구분',";
            strQuery += " ADD COLUMN `loginType` TINYINT(4) NOT NULL COMMENT '로그인구분',";
            strQuery += " ADD COLUMN `abCert` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '인증서명',";
            strQuery += " ADD COLUMN `abCertPass` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '인증서 암호',";
            strQuery += " ADD COLUMN `abID` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '로그인 아이디',";
            strQuery += " ADD COLUMN `abPwd` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '로그인 비밀번호',";
            strQuery += " ADD COLUMN `uIDNum` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '주민/사업자번호',";
            strQuery += " ADD COLUMN `sToMemo` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '롯데카드 법인 전용',";
            strQuery += " ADD COLUMN `drive` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '인증서 위치',";
            strQuery += " ADD COLUMN `sbType` TINYINT(4) NOT NULL COMMENT '롯데카드 법인 로그인 타입',";
            strQuery += " ADD COLUMN `resultType` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '결과내역 구분',";
            strQuery += " ADD COLUMN `edate` VARCHAR(10) NOT NULL DEFAULT '' COMMENT '카드 최종 조회일',";
            // cardcode is the only nullable new column, so rows already in credit_card get NULL
            // here, which the foreign key added next accepts without a matching cardtype row.
            strQuery += " ADD COLUMN `cardcode` INT(11) NULL COMMENT '카드코드'";
            GVar.Db.ExecuteNonQuery(strQuery);
            // The key points at cardtype.nidx, not cardtype.code, so cardcode stores the row index
            // rather than the 501-style company number. With ON DELETE CASCADE, deleting a
            // cardtype row also deletes every credit_card row that refers to it. ON UPDATE CASCADE
            // rewrites cardcode when nidx changes.
            strQuery = "ALTER TABLE `credit_card` ADD CONSTRAINT `fk_credit_card__cardcode` FOREIGN KEY (`cardcode`) REFERENCES `cardtype` (`nidx`) ON UPDATE CASCADE ON DELETE CASCADE";
            GVar.Db.ExecuteNonQuery(strQuery);
            return true;
        }


        /// <summary>
        /// Adds a checkqty column to both sale_d and buy_d in two separate statements; each column
        /// defaults to 0, so existing detail rows start with a check quantity of zero.
        /// </summary>
        private bool DbUpdate_OrdCheck()
        {
            string strQuery = "";
            strQuery = "ALTER TABLE `sale_d`";
            strQuery += " ADD COLUMN `checkqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '검수 수량'";

            GVar.Db.ExecuteNonQuerySilent(strQuery);

            strQuery = "ALTER TABLE `buy_d`";
            strQuery += " ADD COLUMN `checkqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '검수 수량'";
            GVar.Db.ExecuteNonQuerySilent(strQuery);

            return true;
        }


    }
}
