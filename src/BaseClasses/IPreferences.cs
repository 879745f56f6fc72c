namespace Garbenix.BaseClasses
{
    /// <summary>
    /// 환경설정 창(OptionsWindow)의 설정 패널 (PrefPanel_*)
    /// </summary>
    public interface IPreferences
    {
        /// <summary>입력값 확인</summary>
        bool IsValid();
        /// <summary>불러온 뒤 바뀌었는지</summary>
        bool IsChanged();
        /// <summary>저장</summary>
        void Save();
        /// <summary>설정 불러오기</summary>
        void LoadSettings();
    }
}
