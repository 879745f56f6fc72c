// Stand-in for MjLib.IConfigManager, the vendor's key/value settings interface (see README).
// The members are those src/ calls through the interface.
namespace MjLib
{
    public interface IConfigManager
    {
        /// <summary>
        /// 설정의 ID (저장 위치의 이름)
        /// </summary>
        string GetID();

        /// <summary>
        /// 값을 읽는다. 없으면 _defaultValue.
        /// </summary>
        string GetValue(string _key, string _defaultValue);

        bool SetValue(string _key, string _value);

        /// <summary>
        /// 마지막 GetValue 가 기본값을 돌려주었으면 true
        /// </summary>
        bool IsLastValueDefault();
    }
}
