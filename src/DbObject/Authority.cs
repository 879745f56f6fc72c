/*
 * Holds the permission settings of one authority group and answers access questions about named
 * items. LoadAllAuthority must run first. It fills an in-memory table of view, input, edit and
 * delete flags from authority_set, and a table of display names. GetValue answers from that table,
 * but group code 1, and group code 2 for all but one item, short-circuit to a caller-supplied
 * admin value. CheckAuth wraps GetValue and can show a message naming the refused item and action,
 * and the named properties are fixed GetValue queries that each choose their own answer for admin
 * groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MjLib.DB;

namespace Garbenix.DbObject
{
    class Authority
    {
        // Key = {ItemCode}_{ItemSubCode}, Value
        Dictionary<string, AuthoritySetting> m_data;

        // Key = ItemCode, Value
        Dictionary<string, string> m_itemNames;

        Database m_db;

        /// <summary>
        /// The group whose rows LoadAllAuthority reads; codes 1 and 2 also select the admin
        /// shortcuts in GetValue and the properties.
        /// </summary>
        public int AuthGroupCode { get; private set; }

        /// <summary>
        /// Only stores the database and group; nothing is read until LoadAllAuthority is called, so
        /// before then GetValue returns its default for every item except in groups 1 and 2.
        /// </summary>
        public Authority(Database _db, int _authGroupCode)
        {
            m_db = _db;
            AuthGroupCode = _authGroupCode;

            m_data = new Dictionary<string, AuthoritySetting>();
            m_itemNames = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns an empty string, not null, when the code has no loaded name, so the message
        /// format still succeeds.
        /// </summary>
        string GetItemName(string _authItemCode)
        {
            string itemName;
            if (m_itemNames.TryGetValue(_authItemCode, out itemName) == false)
            {
                return string.Empty;
            }
            return itemName;
        }

        // Admin인가? 무조건 접근은 허용
        public bool IsAdmin
        {
            get
            {
                // Group code 1 is the full administrator group; GetValue returns the caller's
                // admin value for it without consulting any table.
                if (AuthGroupCode == 1)
                {
                    return true;
                }
                return false;
            }
        }
        public bool IsOfficeAdmin
        {
            get
            {
                // Group code 2 is the office administrator group; GetValue treats it like group 1
                // except for the "(GV)AllOfficeStockView" item.
                if (AuthGroupCode == 2)
                {
                    return true;
                }
                return false;
            }
        }
        public bool IsAdminOrOfficeAdmin
        {
            get
            {
                if (AuthGroupCode == 1
                    || AuthGroupCode == 2)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// One row of authority_set: the four flags that GetValue chooses between by AuthorityType.
        /// </summary>
        class AuthoritySetting
        {
            public bool AllowView { get; set; }
            public bool AllowInput { get; set; }
            public bool AllowEdit { get; set; }
            public bool AllowDel { get; set; }
        };

        // 권한그룹에 따른 권한 리스트 가져오기(전부)
        public bool LoadAllAuthority()
        {
            // Clearing first means a reload never mixes in rows from a previous load; a failed
            // load leaves the table empty or partly filled.
            m_data.Clear();

            // Admin은 확인하지 않음
            if (IsAdmin)
                return true;

            // 권한 코드 지정
            string sqlQuery = $"SELECT auth_item_code, view_auth_allow, input_auth_allow, edit_auth_allow, del_auth_allow FROM authority_set WHERE auth_group_code = {AuthGroupCode}";

            try
            {
                System.Data.Common.DbDataReader reader;
                // ExecuteReader reports failure by returning false, and the method then returns
                // false with m_data still empty.
                if (m_db.ExecuteReader(sqlQuery, out reader, true) == false)
                {
                    return false;
                }

                while (reader.Read())
                {
                    AuthoritySetting setting = new AuthoritySetting();

                    // Each flag column is cast straight to bool, so a NULL value throws
                    // InvalidCastException, which the catch below turns into a false return.
                    setting.AllowView = (bool)reader[1];
                    setting.AllowInput = (bool)reader[2];
                    setting.AllowEdit = (bool)reader[3];
                    setting.AllowDel = (bool)reader[4];

                    // Add throws on a repeated auth_item_code, which also ends the load with
                    // false.
                    m_data.Add(reader[0].ToString(), setting);
                }

                reader.Close();

                // Names are reloaded only after all flag rows were read.
                m_itemNames.Clear();
                sqlQuery = $"SELECT code, name FROM {GMod.GetTransTable("authority_item")}";
                // The translation filter from GMod.GetTransWhr becomes this query's WHERE clause
                // by replacing " AND " with " WHERE ".
                sqlQuery += GMod.GetTransWhr(string.Empty).Replace(" AND ", " WHERE ");
                if (m_db.ExecuteReader(sqlQuery, out reader, true) == false)
                    return false;

                while (reader.Read())
                {
                    m_itemNames.Add(reader[0].ToString(), reader[1].ToString());
                }
                reader.Dispose();
            }
            catch (Exception ex)
            {
                // Errors go to the common exception handler and reach the caller only as false.
                GMod.ExceptionCommon(ex, true, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 만약 _defaultValue가 false인 경우, 확인할 코드가 없을 때 false를, true일 때 true를 반환을 시킴. default = false
        /// admin의 경우 항상 true를 반환을 시킴. default = true
        /// </summary>
        public bool GetValue(string _authItemCode, AuthorityType _authType, bool _defaultValue = false, bool _adminValue = true)
        {
            // admin의 경우 무조건 true
            if (IsAdmin)
            {
                return _adminValue;
            }

            // Group 2 also receives _adminValue, except for "(GV)AllOfficeStockView", which breaks
            // out of the switch and is decided by the group's own row like any other group.
            if (IsOfficeAdmin)
            {
                switch(_authItemCode)
                {
                    case "(GV)AllOfficeStockView":
                        break;
                    default:
                        return _adminValue;
                }
            }

            // 없는 경우 기본값
            AuthoritySetting data;
            // An item with no row, for example "PosHoldLimit" absent for group 5, yields
            // _defaultValue, which is false unless the caller passes true.
            if (m_data.TryGetValue(_authItemCode, out data) == false)
            {
                return _defaultValue;
            }

            // An AuthorityType outside the four handled values also yields _defaultValue.
            return _authType switch
            {
                AuthorityType.VIEW_OR_USE => data.AllowView,
                AuthorityType.INPUT => data.AllowInput,
                AuthorityType.EDIT => data.AllowEdit,
                AuthorityType.DEL => data.AllowDel,
                _ => _defaultValue,
            };
        }

        public bool GetValue(string _authItemCode, string _authItemSubCode, AuthorityType _authType, bool _defaultValue = false, bool _adminValue = true)
        {
            // Joins code and subcode with an underscore, so ("A", "B") looks up the key "A_B".
            return GetValue(string.Format("{0}_{1}", _authItemCode, _authItemSubCode), _authType, _defaultValue, _adminValue);
        }

        // WPF에서의 권한확인의 경우, true일 경우 메시지를 표시
        /// <summary>
        /// admin의 경우 항상 true를 반환을 시킴. default = true<br/>
        /// _isShowMsg가 true일 경우 권한이 없을 때 메시지 박스를 출력함.
        /// </summary>
        public bool CheckAuth(string _authItemCode, AuthorityType _authType, bool _defaultValue = false, bool _adminValue = true, bool _isShowMsg = true)
        {
            // Admin handling and defaults are all decided inside GetValue; only a refusal reaches
            // the message code.
            if (GetValue(_authItemCode, _authType, _defaultValue, _adminValue))
            {
                return true;
            }

            string authTypeStr;
            // Picks the localized resource word for the refused action; an unhandled type leaves
            // it empty.
            switch (_authType)
            {
                case AuthorityType.VIEW_OR_USE:
                    authTypeStr = Properties.Resources.Str03747;
                    break;
                case AuthorityType.INPUT:
                    authTypeStr = Properties.Resources.Str03748;
                    break;
                case AuthorityType.EDIT:
                    authTypeStr = Properties.Resources.Str01779;
                    break;
                case AuthorityType.DEL:
                    authTypeStr = Properties.Resources.Str00321;
                    break;
                default:
                    authTypeStr = string.Empty;
                    break;
            }


            if (_isShowMsg)
            {
                // Str03673 is filled with the item's display name and the action word. The name is
                // looked up with the full key passed in, so a combined code_subcode key finds a
                // name only if one was loaded under that exact string.
                MjLib.MsgBox.ShowExclamation(string.Format(Properties.Resources.Str03673, GetItemName(_authItemCode), authTypeStr), "");
            }

            return false;
        }

        /// <summary>
        /// admin의 경우 항상 true를 반환을 시킴. default = true
        /// </summary>
        public bool CheckAuth(string _authItemCode, string _authItemSubCode, AuthorityType _authType, bool _defaultValue = false, bool _adminValue = true)
        {
            // Always shows the message on refusal, since this overload has no _isShowMsg
            // parameter.
            return CheckAuth(string.Format("{0}_{1}", _authItemCode, _authItemSubCode), _authType, _defaultValue, _adminValue, true);
        }

        public bool IsShowBuyPrice
        {
            get
            {
                // Uses the default _adminValue, so groups 1 and 2 always see buy prices.
                return GetValue("(GV)BuyPriceShow", AuthorityType.VIEW_OR_USE);
            }
        }

        public bool IsEditBuyPrice
        {
            get
            {

                // If the connected database user name contains either listed name, the EDIT flag
                // of "(GV)BuyPriceShow" decides, defaulting to true when no row exists; for any
                // other user the property is true.
                if (GVar.Db.DbUser.Contains("devuser01") || GVar.Db.DbUser.Contains("devuser02"))
                {
                    return GetValue("(GV)BuyPriceShow", AuthorityType.EDIT, true);
                }
                else
                {
                    return true;
                }
            }
        }

        public bool AllOfficeStockView
        {
            get
            {
                // Group 1 gets true, while group 2 is read from its own row because GetValue
                // exempts this item from the office admin shortcut.
                return GetValue("(GV)AllOfficeStockView", AuthorityType.VIEW_OR_USE);
            }
        }
        // POS 매출제한
        public bool PosLimitFuntion
        {
            get
            {
                // Limit-style properties return false for groups 1 and 2 before GetValue runs, so
                // those groups are never restricted and never reach the _adminValue passed below.
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosLimitFunction", AuthorityType.VIEW_OR_USE);
            }
        }

        public bool SumTotalInVisible
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                // With _defaultValue false, a group that has no row for this item keeps the POS
                // sum total visible.
                return GetValue("PosSumtotalInvisible", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool CustomerSearchLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosCustomerSerchLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosDataChangeLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosDateChangeLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosNewSaleLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosNewSaleLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosCreditLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosCreditLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool ProfitCashBookYn
        {
            get
            {
                // Permission-style properties such as this one return true for groups 1 and 2
                // instead, so each property's early-return value fixes what admins get.
                if (IsAdminOrOfficeAdmin)
                    return true;
                return GetValue("ProfitCashBookYn", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool StockCheckInitDiff
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;

                return GetValue("StockCheckInitDiff", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool StockMoveStoreFix
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;

                return GetValue("StockMoveStoreFix", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool OtherOfficeBPriceHide
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;

                return GetValue("OtherOfficeBPriceHide", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosHoldLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;

                return GetValue("PosHoldLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosMoneyYn
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;

                return GetValue("PosMoneyYn", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosWorkShiftYn
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;

                return GetValue("PosWorkShiftYn", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool PosPriceChangeYn
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;

                return GetValue("PosPriceChangeYn", AuthorityType.VIEW_OR_USE, false, true);
            }
        }
        public bool PosLimitCashrcpt
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PosLimitCashrcpt", AuthorityType.VIEW_OR_USE, false, true);
            }
        }
        public bool PointEditLimit
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return false;
                return GetValue("PointEditLimit", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool CustomerEditBalance
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;
                // The row read is "CustomerEditBaseBalance", which differs from the property name.
                return GetValue("CustomerEditBaseBalance", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsSaleOutFix
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;

                return GetValue("SaleOutFix", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsSaleOutCancle
        {
            get
            {
                if (IsAdminOrOfficeAdmin)
                    return true;

                return GetValue("SaleOutCancle", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsEnabledOfficeComboBox
        {
            get
            {
                // Only group 1 short-circuits here; group 2 falls into GetValue, which returns the
                // passed _adminValue of true because this item is not exempt.
                if (IsAdmin)
                    return true;

                return GetValue("(GV)OfficeComboBoxEnabledView", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsEnabledOfficeSlipSaleBuyYn
        {
            get
            {
                if (IsAdmin)
                    return true;

                return GetValue("(GV)SLIP_SALE_BUY_OFFICE", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsEnabledTotalCustomerYn
        {
            get
            {
                if (IsAdmin)
                    return true;

                return GetValue("(GV)TOTAL_CUSTOMER_MARSA", AuthorityType.VIEW_OR_USE, false, true);
            }
        }

        public bool IsEnabledTermEditYn
        {
            get
            {
                // Group 1 gets false, but group 2 gets true: it reaches GetValue, whose office
                // admin shortcut returns the _adminValue of true.
                if (IsAdmin)
                    return false;

                return GetValue("(GV)FRMSLIP_MARSA_TERM_EDIT", AuthorityType.VIEW_OR_USE, false, true);
            }
        }
    }
}
