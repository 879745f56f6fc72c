namespace Garbenix.DbObject
{
    /// <summary>
    /// 권한 종류 (authority_set의 view/input/edit/del_auth_allow)
    /// </summary>
    public enum AuthorityType
    {
        VIEW_OR_USE,    // 조회/사용
        INPUT,          // 입력
        EDIT,           // 수정
        DEL             // 삭제
    }
}
