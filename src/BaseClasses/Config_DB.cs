namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 환경설정 구분
    /// </summary>
    public static class Config_DB
    {
        /// <summary>
        /// 설정 저장 위치 (OptionsWindow의 패널 배열 인덱스)
        /// </summary>
        public enum ENV_TYPE
        {
            PC = 0,     // PC별 설정 (GVar.ConfigPC)
            DB = 1      // DB 공통 설정 (GVar.ConfigDB)
        }
    }
}
