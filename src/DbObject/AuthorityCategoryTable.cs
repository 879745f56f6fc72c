/*
 * Builds the combo-box fill description for authority categories. Values come from the code
 * column, each display text reads "[code] name", rows are ordered by code, and the table name and
 * filter come from GMod.
 */
using System;


using Garbenix.Properties;

using MjLib;

namespace Garbenix.DbObject
{
    class AuthorityCategoryTable
    {
        private const string TABLE_NAME = "authority_category";
        private const string CODE_FIELD = "code";


        public static Garbenix.Modules.FillComboBoxUtil.FillComboBoxData GetFillComboBoxData()
        {
            Garbenix.Modules.FillComboBoxUtil.FillComboBoxData fcbci = new Garbenix.Modules.FillComboBoxUtil.FillComboBoxData();

            fcbci.TableName = GMod.GetTransTable(TABLE_NAME);
            fcbci.ValueField = CODE_FIELD;
            fcbci.DisplayField = "name";
            fcbci.SqlSelect = "CONCAT('[', code, '] ', name) AS name";
            // Every " AND " is removed from GetTransWhr's result, so its text can stand as the
            // whole WHERE filter rather than being appended to another condition.
            fcbci.SqlWhere = GMod.GetTransWhr(string.Empty).Replace(" AND ", string.Empty);
            fcbci.SqlOrderBy = CODE_FIELD;

            return fcbci;
        }
    }
}
