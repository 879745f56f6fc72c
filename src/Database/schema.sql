-- Garbenix database schema (MariaDB / MySQL dialect, utf8mb4).
--
-- The tables and columns that the program reads and writes, with the keys its SQL relies on
-- (ON DUPLICATE KEY UPDATE in UserConfig/UserGridConfig, one row per key in Options and
-- Authority), and the base tables that the add-on installers (AddonRegisterWindow*.cs) ALTER or
-- point their foreign keys at. Types follow the C# readers: INT where the code unboxes (int),
-- TINYINT(1) where it reads bool, DATETIME where it reads DateTime.
--
-- Left out on purpose, because code creates them itself and a CREATE without IF NOT EXISTS must
-- still succeed: every table and column an add-on installer creates or adds, and the `link`
-- table of BankAccountLinkPatch. `makeline_m`, which DBUpdate_Prod needs beforehand, is created
-- by AddonRegisterWindow.InstallAddonSchema just before that installer runs.
--
-- State: db_version 'main' is at AppDbPatch.LAST_DB_VER_NO (97, "24.04.24"). The 'auth', 'bank'
-- and 't_<culture>' rows are absent, so AuthorityPatch and BankAccountLinkPatch (at start) and
-- TranslationPatch (when the language is changed in LoginWindow) start from version 0 and create them.
--
-- Loading this file twice is harmless: CREATE TABLE IF NOT EXISTS and INSERT IGNORE.
--
-- Seed login: employee code 1, login_id 'admin', empty password. login_passwd holds
-- Crypto.GetSHA256Hash(password) as hex text, the way LoginWindow.IsLoginOk compares it; the
-- column's collation is case-insensitive, so upper- or lower-case hex both match.

SET NAMES utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Versions (AppDbPatch, AuthorityPatch, BankAccountLinkPatch, TranslationPatch)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `db_version` (
    `code` VARCHAR(30) NOT NULL COMMENT 'main, auth, bank, t_<culture>',
    `ver` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='DB version';

-- code is not unique: a '<code>_' row is the lock of a running patch and is renamed to '<code>'.
CREATE TABLE IF NOT EXISTS `db_version_history` (
    `idx` INT(11) NOT NULL AUTO_INCREMENT,
    `code` VARCHAR(30) NOT NULL DEFAULT '',
    `ver` INT(11) NOT NULL DEFAULT 0,
    `ver_name` VARCHAR(20) NOT NULL DEFAULT '',
    `worker_pc_name` VARCHAR(50) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`idx`),
    KEY `idx_db_version_history__code` (`code`, `ver`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='DB version history';

-- ---------------------------------------------------------------------------------------------
-- Settings
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `options` (
    `optname` VARCHAR(100) NOT NULL,
    `optvalue` TEXT NULL,
    PRIMARY KEY (`optname`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='Options (GVar.ConfigDB)';

CREATE TABLE IF NOT EXISTS `user_config` (
    `user_code` INT(11) NOT NULL,
    `menu_name` VARCHAR(100) NOT NULL,
    `config_key` VARCHAR(200) NOT NULL,
    `config_val` TEXT NULL,
    PRIMARY KEY (`user_code`, `menu_name`, `config_key`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='UserConfig';

CREATE TABLE IF NOT EXISTS `user_grid_config` (
    `user_code` INT(11) NOT NULL,
    `menu_name` VARCHAR(100) NOT NULL,
    `grid_name` VARCHAR(100) NOT NULL,
    `layout_xml` MEDIUMTEXT NULL COMMENT 'zip + Base64, < 65535 chars',
    PRIMARY KEY (`user_code`, `menu_name`, `grid_name`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='UserGridConfig';

CREATE TABLE IF NOT EXISTS `androidsettings` (
    `app_code` CHAR(3) NOT NULL,
    `user_code` INT(11) NOT NULL,
    `wifi_mac` VARCHAR(50) NOT NULL COMMENT 'MAC-yyMMdd',
    `devicename` VARCHAR(100) NOT NULL DEFAULT '',
    `settings` LONGTEXT NULL COMMENT 'zip + Base64 user.config',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`app_code`, `user_code`, `wifi_mac`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='SettingsBackupManager';

-- ---------------------------------------------------------------------------------------------
-- Connections, log, login security
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `connection_list` (
    `conn_id` INT(11) NOT NULL COMMENT 'CONNECTION_ID()',
    `emp_code` INT(11) NOT NULL DEFAULT 0,
    `login_dttm` DATETIME NULL DEFAULT NULL,
    `pc_mac` VARCHAR(100) NOT NULL DEFAULT '',
    `pc_ip` VARCHAR(50) NOT NULL DEFAULT '',
    `pc_name` VARCHAR(100) NOT NULL DEFAULT '',
    `app_ver` VARCHAR(30) NOT NULL DEFAULT '',
    `app_code` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`conn_id`),
    KEY `idx_connection_list__login_dttm` (`login_dttm`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='ConnectManager';

CREATE TABLE IF NOT EXISTS `userlog` (
    `idx` INT(11) NOT NULL AUTO_INCREMENT,
    `ecode` INT(11) NOT NULL DEFAULT 0,
    `logdate` DATETIME NULL DEFAULT NULL,
    `remarks` TEXT NULL,
    PRIMARY KEY (`idx`),
    KEY `idx_userlog__ecode` (`ecode`, `logdate`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='GMod.WriteUserLog';

CREATE TABLE IF NOT EXISTS `security_ip` (
    `ipv4` VARCHAR(50) NOT NULL,
    `isuse` TINYINT(1) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`ipv4`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `security_mac` (
    `mac` VARCHAR(50) NOT NULL,
    `pcname` VARCHAR(100) NOT NULL DEFAULT '',
    `isapproval` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`mac`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `securitymac_x_employees` (
    `mac` VARCHAR(50) NOT NULL,
    `user_code` INT(11) NOT NULL,
    `isapproval` TINYINT(1) NOT NULL DEFAULT 0,
    `lastdate` DATETIME NULL DEFAULT NULL,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`mac`, `user_code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Times are compared as "HH:MM:SS" text (GMod.CheckSecurityTIME).
CREATE TABLE IF NOT EXISTS `security_time` (
    `user_code` INT(11) NOT NULL,
    `stime1` TIME NOT NULL DEFAULT '00:00:00',
    `etime1` TIME NOT NULL DEFAULT '00:00:00',
    `stime2` TIME NOT NULL DEFAULT '00:00:00',
    `etime2` TIME NOT NULL DEFAULT '00:00:00',
    `isuse` TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (`user_code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Authority (Authority, AuthorityPatch, AuthorityUserGroupTable, AuthorityCategoryTable)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `authority_user_group` (
    `code` INT(11) NOT NULL COMMENT '0 default, 1 admin, 2 office admin, 3 protected',
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `authority_limit_yn` TINYINT(1) NOT NULL DEFAULT 0 COMMENT 'AddonWeblink',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `authority_category` (
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `authority_category_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    PRIMARY KEY (`lang_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `authority_item` (
    `code` VARCHAR(100) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    `auth_cate_code` INT(11) NOT NULL DEFAULT 0,
    `view_auth_able` TINYINT(1) NOT NULL DEFAULT 1,
    `input_auth_able` TINYINT(1) NOT NULL DEFAULT 0,
    `edit_auth_able` TINYINT(1) NOT NULL DEFAULT 0,
    `del_auth_able` TINYINT(1) NOT NULL DEFAULT 0,
    `use_pda` TINYINT(1) NOT NULL DEFAULT 0,
    `use_android` TINYINT(1) NOT NULL DEFAULT 0,
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`code`),
    KEY `idx_authority_item__auth_cate_code` (`auth_cate_code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `authority_item_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `code` VARCHAR(100) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`lang_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Read with (bool) casts (Authority.LoadAllAuthority); one row per group and item.
CREATE TABLE IF NOT EXISTS `authority_set` (
    `auth_group_code` INT(11) NOT NULL,
    `auth_item_code` VARCHAR(100) NOT NULL,
    `view_auth_allow` TINYINT(1) NOT NULL DEFAULT 0,
    `input_auth_allow` TINYINT(1) NOT NULL DEFAULT 0,
    `edit_auth_allow` TINYINT(1) NOT NULL DEFAULT 0,
    `del_auth_allow` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`auth_group_code`, `auth_item_code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Code dictionary and translations (GMod, TranslationPatch)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `code_dict_category` (
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `code_dictionary` (
    `cate_code` INT(11) NOT NULL,
    `code` INT(11) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`cate_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `code_dictionary_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `cate_code` INT(11) NOT NULL,
    `code` INT(11) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`lang_code`, `cate_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `account_category_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `code` VARCHAR(20) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`lang_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `accounts` (
    `code` VARCHAR(20) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    `is_extra` TINYINT(1) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `accounts_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `code` VARCHAR(20) NOT NULL,
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    PRIMARY KEY (`lang_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `receipt_base_translation` (
    `lang_code` VARCHAR(10) NOT NULL,
    `code` INT(11) NOT NULL,
    `rep_name` VARCHAR(100) NOT NULL DEFAULT '',
    `rep_alias` VARCHAR(100) NOT NULL DEFAULT '',
    `rep_col` VARCHAR(50) NOT NULL DEFAULT '',
    `rep_type` INT(11) NOT NULL DEFAULT 0,
    `data_type` INT(11) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`lang_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Master data
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `offices` (
    `code` INT(11) NOT NULL,
    `comp_name` VARCHAR(100) NOT NULL DEFAULT '',
    `seal_img1` MEDIUMBLOB NULL,
    `seal_img1_type` VARCHAR(10) NOT NULL DEFAULT '',
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='사업장';

CREATE TABLE IF NOT EXISTS `storehouses` (
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='창고';

CREATE TABLE IF NOT EXISTS `office_x_storehouse` (
    `ocode` INT(11) NOT NULL,
    `scode` INT(11) NOT NULL,
    PRIMARY KEY (`ocode`, `scode`),
    KEY `idx_office_x_storehouse__scode` (`scode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- login_passwd: Crypto.GetSHA256Hash(password) (hex text), compared case-insensitively.
CREATE TABLE IF NOT EXISTS `employees` (
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    `login_id` VARCHAR(50) NOT NULL DEFAULT '',
    `login_passwd` VARCHAR(128) NOT NULL DEFAULT '',
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `auth_group_code` INT(11) NOT NULL DEFAULT 0,
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`),
    KEY `idx_employees__login_id` (`login_id`),
    KEY `idx_employees__ocode` (`ocode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='사원';

CREATE TABLE IF NOT EXISTS `customers` (
    `code` INT(11) NOT NULL,
    `code1` VARCHAR(50) NOT NULL DEFAULT '',
    `code2` VARCHAR(50) NOT NULL DEFAULT '',
    `comp_name` VARCHAR(100) NOT NULL DEFAULT '',
    `comp_alias` VARCHAR(100) NOT NULL DEFAULT '',
    `telno` VARCHAR(50) NOT NULL DEFAULT '',
    `hpno` VARCHAR(50) NOT NULL DEFAULT '',
    `zipcode` VARCHAR(10) NOT NULL DEFAULT '',
    `addr_m` VARCHAR(200) NOT NULL DEFAULT '',
    `addr_d` VARCHAR(200) NOT NULL DEFAULT '',
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`),
    KEY `idx_customers__code1` (`code1`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='거래처';

-- Quantities are whole numbers in DOUBLE: PackingWindow int.Parse()s packqty/bowlpackqty text.
CREATE TABLE IF NOT EXISTS `product_m` (
    `code` INT(11) NOT NULL,
    `code1` VARCHAR(50) NOT NULL DEFAULT '',
    `code2` VARCHAR(50) NOT NULL DEFAULT '',
    `name` VARCHAR(100) NOT NULL DEFAULT '',
    `norm` VARCHAR(100) NOT NULL DEFAULT '',
    `unit` VARCHAR(20) NOT NULL DEFAULT '',
    `packqty` DOUBLE NOT NULL DEFAULT 0 COMMENT '박스 입수',
    `bowlpackqty` DOUBLE NOT NULL DEFAULT 0 COMMENT '그릇 입수',
    `pce_bcode1` VARCHAR(50) NOT NULL DEFAULT '',
    `pce_bcode2` VARCHAR(50) NOT NULL DEFAULT '',
    `pce_bcode3` VARCHAR(50) NOT NULL DEFAULT '',
    `box_bcode1` VARCHAR(50) NOT NULL DEFAULT '',
    `box_bcode2` VARCHAR(50) NOT NULL DEFAULT '',
    `box_bcode3` VARCHAR(50) NOT NULL DEFAULT '',
    `bowl_bcode1` VARCHAR(50) NOT NULL DEFAULT '',
    `bowl_bcode2` VARCHAR(50) NOT NULL DEFAULT '',
    `bowl_bcode3` VARCHAR(50) NOT NULL DEFAULT '',
    `set_yn` TINYINT(1) NOT NULL DEFAULT 0 COMMENT '1 = set product (product_set)',
    `pic1` VARCHAR(250) NOT NULL DEFAULT '',
    `remarks` VARCHAR(100) NOT NULL DEFAULT '',
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`),
    KEY `idx_product_m__code1` (`code1`),
    KEY `idx_product_m__pce_bcode1` (`pce_bcode1`),
    KEY `idx_product_m__box_bcode1` (`box_bcode1`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='상품';

CREATE TABLE IF NOT EXISTS `product_d` (
    `pcode` INT(11) NOT NULL,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`pcode`, `ocode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='사업장별 상품';

CREATE TABLE IF NOT EXISTS `product_set` (
    `parent_pcode` INT(11) NOT NULL,
    `child_seq` INT(11) NOT NULL,
    `child_pcode` INT(11) NOT NULL,
    `child_qty` DOUBLE NOT NULL DEFAULT 1,
    PRIMARY KEY (`parent_pcode`, `child_seq`),
    KEY `idx_product_set__child_pcode` (`child_pcode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='세트상품 구성';

CREATE TABLE IF NOT EXISTS `stock_move` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `movedate` DATE NULL DEFAULT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='재고이동';

CREATE TABLE IF NOT EXISTS `customer_begin_balance` (
    `yyyymm` INT(11) NOT NULL,
    `ccode` INT(11) NOT NULL,
    `balance` DOUBLE NOT NULL DEFAULT 0,
    PRIMARY KEY (`yyyymm`, `ccode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Code/name tables renamed by TranslationPatch.ChangeDbCultureText.
CREATE TABLE IF NOT EXISTS `office_category` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `depart` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `customer_category` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `customer_category2` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `customer_category3` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `product_maker` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `product_unit` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `product_category2` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `product_category3` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `cashbook_accounts` (`code` INT(11) NOT NULL, `name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
CREATE TABLE IF NOT EXISTS `constrt` (`code` INT(11) NOT NULL, `const_name` VARCHAR(50) NOT NULL DEFAULT '', `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP, PRIMARY KEY (`code`)) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------------------------------------
-- Schedules (MainWindow, TodaySchedulesWindow)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `schedules` (
    `code` INT(11) NOT NULL AUTO_INCREMENT,
    `subject` VARCHAR(100) NOT NULL DEFAULT '',
    `type` INT(11) NOT NULL DEFAULT 0,
    `note` TEXT NULL,
    `start_date` DATE NOT NULL,
    `start_time` TIME NOT NULL DEFAULT '00:00:00',
    `cycle` INT(11) NOT NULL DEFAULT 0 COMMENT '0 none, 1 weekly, 2 monthly, 3 yearly, 4 month interval',
    `period` INT(11) NOT NULL DEFAULT 0 COMMENT 'months, cycle 4',
    `charge_code` INT(11) NOT NULL DEFAULT 0 COMMENT 'employee, 0 = office',
    `ocode` INT(11) NOT NULL DEFAULT 0 COMMENT 'office, 0 = all',
    `hidden` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`code`),
    KEY `idx_schedules__start_date` (`start_date`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='일정';

-- ---------------------------------------------------------------------------------------------
-- Sales, purchases, receipts (packing reads sale_m/sale_d; add-ons alter the others)
-- ---------------------------------------------------------------------------------------------
CREATE TABLE IF NOT EXISTS `sale_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `dealdate` DATE NOT NULL,
    `dealnum` VARCHAR(50) NOT NULL DEFAULT '',
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`midx`),
    KEY `idx_sale_m__dealdate` (`dealdate`),
    KEY `idx_sale_m__dealnum` (`dealnum`),
    KEY `idx_sale_m__ccode` (`ccode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매출';

CREATE TABLE IF NOT EXISTS `sale_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `pname` VARCHAR(100) NOT NULL DEFAULT '',
    `pnorm` VARCHAR(100) NOT NULL DEFAULT '',
    `scode` INT(11) NOT NULL DEFAULT 1,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `box_qty` DOUBLE NOT NULL DEFAULT 0,
    `pce_qty` DOUBLE NOT NULL DEFAULT 0,
    `bowl_qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `sup_amt` DOUBLE NOT NULL DEFAULT 0,
    `vat` DOUBLE NOT NULL DEFAULT 0,
    `dc` DOUBLE NOT NULL DEFAULT 0,
    `tot_amt` DOUBLE NOT NULL DEFAULT 0,
    `savepoint` DOUBLE NOT NULL DEFAULT 0,
    `invoiceno_det_moto` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '송장번호',
    `consignee_name` VARCHAR(100) NOT NULL DEFAULT '',
    `consignee_telno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_hpno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_zipcode` VARCHAR(10) NOT NULL DEFAULT '',
    `consignee_addr_m` VARCHAR(200) NOT NULL DEFAULT '',
    `consignee_addr_d` VARCHAR(200) NOT NULL DEFAULT '',
    `transport_msg` VARCHAR(200) NOT NULL DEFAULT '',
    `inspection_type` TINYINT(4) NOT NULL DEFAULT 0 COMMENT '0 not inspected, 1 inspected',
    `data_ex` VARCHAR(50) NULL DEFAULT NULL,
    `data_ex_stime` DATETIME NULL DEFAULT NULL,
    `data_ex_etime` DATETIME NULL DEFAULT NULL,
    `data_cancel` VARCHAR(50) NULL DEFAULT NULL,
    `data_cancel_time` DATETIME NULL DEFAULT NULL,
    `data_ex_up` VARCHAR(50) NULL DEFAULT NULL,
    `data_ex_up_time` DATETIME NULL DEFAULT NULL,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`midx`, `seq`),
    KEY `idx_sale_d__pcode` (`pcode`),
    KEY `idx_sale_d__invoiceno_det_moto` (`invoiceno_det_moto`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매출 상세';

CREATE TABLE IF NOT EXISTS `sale_ord_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `dealdate` DATE NOT NULL,
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='수주';

CREATE TABLE IF NOT EXISTS `sale_ord_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `tot_amt` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='수주 상세';

CREATE TABLE IF NOT EXISTS `buy_ord_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `dealdate` DATE NOT NULL,
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='발주';

CREATE TABLE IF NOT EXISTS `buy_ord_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `tot_amt` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='발주 상세';

CREATE TABLE IF NOT EXISTS `buy_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `dealdate` DATE NOT NULL,
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매입';

CREATE TABLE IF NOT EXISTS `buy_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `scode` INT(11) NOT NULL DEFAULT 1,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `tot_amt` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매입 상세';

CREATE TABLE IF NOT EXISTS `estimate_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='견적 상세';

CREATE TABLE IF NOT EXISTS `ordnotice` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `subject` VARCHAR(100) NOT NULL DEFAULT '',
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='주문 공지';

CREATE TABLE IF NOT EXISTS `credit_card` (
    `code` INT(11) NOT NULL,
    `name` VARCHAR(50) NOT NULL DEFAULT '',
    `cardno` VARCHAR(50) NOT NULL DEFAULT '',
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='신용카드';

-- GMod.CheckPoint: type 3 = saving; usedate '1900-01-01' = still open.
CREATE TABLE IF NOT EXISTS `receive` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `recvdate` DATE NOT NULL,
    `usedate` DATE NOT NULL DEFAULT '1900-01-01',
    `type` INT(11) NOT NULL DEFAULT 0,
    `savepoint` DOUBLE NOT NULL DEFAULT 0,
    `usepoint` DOUBLE NOT NULL DEFAULT 0,
    `savenum` DOUBLE NOT NULL DEFAULT 0,
    `usenum` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`midx`),
    KEY `idx_receive__ccode` (`ccode`, `recvdate`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='수금';

CREATE TABLE IF NOT EXISTS `sale_log` (
    `idx` INT(11) NOT NULL AUTO_INCREMENT,
    `midx` INT(11) NOT NULL DEFAULT 0,
    `seq` INT(11) NOT NULL DEFAULT 0,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`idx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매출 로그';

CREATE TABLE IF NOT EXISTS `buy_log` (
    `idx` INT(11) NOT NULL AUTO_INCREMENT,
    `midx` INT(11) NOT NULL DEFAULT 0,
    `seq` INT(11) NOT NULL DEFAULT 0,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`idx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='매입 로그';

-- ---------------------------------------------------------------------------------------------
-- Packing (PackingWindow, PackingReprotUC, ModVideoFtp). One set of box tables: zalletra_*.
-- ---------------------------------------------------------------------------------------------
-- invc_no holds an invoice number or a dealnum; one video record per invoice.
CREATE TABLE IF NOT EXISTS `sale_packing_file` (
    `invc_no` VARCHAR(100) NOT NULL,
    `filename` VARCHAR(255) NOT NULL DEFAULT '' COMMENT 'mp4 file name',
    `ftpupload` TINYINT(1) NOT NULL DEFAULT 0,
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`invc_no`),
    KEY `idx_sale_packing_file__data_created` (`data_created`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='패킹 영상';

CREATE TABLE IF NOT EXISTS `zalletra_pakingboxlist` (
    `code` INT(11) NOT NULL,
    `box_name` VARCHAR(100) NULL DEFAULT NULL,
    `base_weight` DOUBLE NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='포장 박스';

CREATE TABLE IF NOT EXISTS `zalletra_box_space_sale_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `midx_sale` INT(11) NOT NULL DEFAULT 0 COMMENT 'sale_m.midx',
    `invoiceno_det_moto` VARCHAR(100) NOT NULL DEFAULT '',
    `pakingbox_code` INT(11) NOT NULL DEFAULT 0,
    `sum_weight` DOUBLE NOT NULL DEFAULT 0,
    `sum_volume` DOUBLE NOT NULL DEFAULT 0,
    `consignee_name` VARCHAR(100) NOT NULL DEFAULT '',
    `consignee_telno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_hpno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_zipcode` VARCHAR(10) NOT NULL DEFAULT '',
    `consignee_addr_m` VARCHAR(200) NOT NULL DEFAULT '',
    `consignee_addr_d` VARCHAR(200) NOT NULL DEFAULT '',
    `transport_msg` VARCHAR(200) NOT NULL DEFAULT '',
    `inspection_type` TINYINT(4) NOT NULL DEFAULT 0,
    `data_ex` VARCHAR(50) NULL DEFAULT NULL,
    `data_ex_stime` DATETIME NULL DEFAULT NULL,
    `data_ex_etime` DATETIME NULL DEFAULT NULL,
    `data_cancel` VARCHAR(50) NULL DEFAULT NULL,
    `data_cancel_time` DATETIME NULL DEFAULT NULL,
    `data_ex_up` VARCHAR(50) NULL DEFAULT NULL,
    `data_ex_up_time` DATETIME NULL DEFAULT NULL,
    PRIMARY KEY (`midx`),
    KEY `idx_zalletra_box_space_sale_m__midx_sale` (`midx_sale`),
    KEY `idx_zalletra_box_space_sale_m__invoiceno` (`invoiceno_det_moto`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='박스 적재 (매출)';

CREATE TABLE IF NOT EXISTS `zalletra_box_space_sale_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `midx_sale` INT(11) NOT NULL DEFAULT 0 COMMENT 'sale_d.midx',
    `seq_sale` INT(11) NOT NULL DEFAULT 0 COMMENT 'sale_d.seq',
    PRIMARY KEY (`midx`, `seq`),
    KEY `idx_zalletra_box_space_sale_d__sale` (`midx_sale`, `seq_sale`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='박스 적재 상세';

CREATE TABLE IF NOT EXISTS `cj_invoice` (
    `invc_no` VARCHAR(100) NOT NULL,
    `sndCustNm` VARCHAR(100) NOT NULL DEFAULT '',
    `sndTelNo` VARCHAR(50) NOT NULL DEFAULT '',
    `sndHandNo` VARCHAR(50) NOT NULL DEFAULT '',
    `sndZipSeq` VARCHAR(10) NOT NULL DEFAULT '',
    `sndCustAddr1` VARCHAR(200) NOT NULL DEFAULT '',
    `sndCustAddr2` VARCHAR(200) NOT NULL DEFAULT '',
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    PRIMARY KEY (`invc_no`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='CJ 송장';

CREATE TABLE IF NOT EXISTS `brameza_sale_invoiceno_m` (
    `midx` INT(11) NOT NULL AUTO_INCREMENT,
    `dealdate` DATE NOT NULL,
    `ccode` INT(11) NOT NULL DEFAULT 0,
    `ocode` INT(11) NOT NULL DEFAULT 1,
    `invoiceno_det_moto` VARCHAR(100) NOT NULL DEFAULT '',
    `remarks` VARCHAR(200) NOT NULL DEFAULT '',
    `inspection_type` TINYINT(4) NOT NULL DEFAULT 0,
    `inspection_date` DATETIME NULL DEFAULT NULL,
    `consignee_name` VARCHAR(100) NOT NULL DEFAULT '',
    `consignee_telno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_hpno` VARCHAR(50) NOT NULL DEFAULT '',
    `consignee_zipcode` VARCHAR(10) NOT NULL DEFAULT '',
    `consignee_addr_m` VARCHAR(200) NOT NULL DEFAULT '',
    `consignee_addr_d` VARCHAR(200) NOT NULL DEFAULT '',
    `transport_msg` VARCHAR(200) NOT NULL DEFAULT '',
    `data_created` DATETIME NULL DEFAULT NULL,
    `data_creator` INT(11) NOT NULL DEFAULT 0,
    `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
    `data_updater` INT(11) NOT NULL DEFAULT 0,
    PRIMARY KEY (`midx`),
    KEY `idx_brameza_sale_invoiceno_m__invoiceno` (`invoiceno_det_moto`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='웹매출 송장';

CREATE TABLE IF NOT EXISTS `brameza_sale_invoiceno_d` (
    `midx` INT(11) NOT NULL,
    `seq` INT(11) NOT NULL,
    `pcode` INT(11) NOT NULL DEFAULT 0,
    `pname` VARCHAR(100) NOT NULL DEFAULT '',
    `pnorm` VARCHAR(100) NOT NULL DEFAULT '',
    `qty` DOUBLE NOT NULL DEFAULT 0,
    `box_qty` DOUBLE NOT NULL DEFAULT 0,
    `pce_qty` DOUBLE NOT NULL DEFAULT 0,
    `bowl_qty` DOUBLE NOT NULL DEFAULT 0,
    `price` DOUBLE NOT NULL DEFAULT 0,
    `sup_amt` DOUBLE NOT NULL DEFAULT 0,
    `vat` DOUBLE NOT NULL DEFAULT 0,
    `dc` DOUBLE NOT NULL DEFAULT 0,
    `tot_amt` DOUBLE NOT NULL DEFAULT 0,
    PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4 COMMENT='웹매출 송장 상세';

-- ---------------------------------------------------------------------------------------------
-- Seed rows the start needs
-- ---------------------------------------------------------------------------------------------
INSERT IGNORE INTO `db_version` (`code`, `ver`) VALUES ('main', 97);
INSERT INTO `db_version_history` (`code`, `ver`, `ver_name`, `worker_pc_name`, `data_created`)
    SELECT 'main', 97, '24.04.24', 'schema.sql', NOW() FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM `db_version_history` WHERE `code` = 'main' AND `ver` = 97);

INSERT IGNORE INTO `offices` (`code`, `comp_name`, `data_created`) VALUES (1, '본사', NOW());
INSERT IGNORE INTO `storehouses` (`code`, `name`, `data_created`) VALUES (1, '기본창고', NOW());
INSERT IGNORE INTO `office_x_storehouse` (`ocode`, `scode`) VALUES (1, 1);

INSERT IGNORE INTO `authority_user_group` (`code`, `name`, `data_created`) VALUES
    (0, '(미지정)', NOW()),
    (1, '관리자', NOW()),
    (2, '사업장관리자', NOW()),
    (3, '일반사용자', NOW());

-- Employee 0 is the "nobody" row that defaults and add-on foreign keys point at; it has no login.
-- Employee 1 is the administrator (skips the IP/MAC/time checks): login 'admin', empty password,
-- stored as SHA-256("") in hex.
INSERT IGNORE INTO `employees` (`code`, `name`, `login_id`, `login_passwd`, `ocode`, `auth_group_code`, `hidden`, `data_created`) VALUES
    (0, '(미지정)', '', '', 1, 0, 0, NOW()),
    (1, '관리자', 'admin', 'e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855', 1, 1, 0, NOW());

