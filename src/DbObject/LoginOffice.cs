/*
 * Plain data holder for the logged-in user's identity, office and storehouse, with string forms of
 * both codes and admin flags that are assigned from outside rather than derived here.
 */
namespace Garbenix.DbObject
{
    class LoginOffice
    {
        public int UserCode { get; set; }
        public string UserName { get; set; }
        public string UserID { get; set; }

        public int OfficeCode { get; set; }
        public string OfficeCodeStr => OfficeCode.ToString();
        public string OfficeName { get; set; }
        public int StoreHouseCode { get; set; }
        public string StoreHouseCodeStr=> StoreHouseCode.ToString();
        public string StoreHouseName { get; set; }

        public bool IsAdmin { get; set; }
        public bool IsOfficeAdmin { get; set; }
        public bool IsAdminOrOfficeAdmin { get; set; }
        public bool IsWeblinkLimitYn { get; set; }
    }
}
