// Stand-in for DevExpress.Utils.Localization.XtraLocalizer<T> (DevExpress WPF suite): the active
// localizer that gives the UI text for a string id of the stand-in controls.
namespace DevExpress.Utils.Localization
{
    public class XtraLocalizer<T> where T : struct
    {
        private static XtraLocalizer<T> m_active;

        /// <summary>현재 사용 중인 localizer. 지정하지 않으면 기본 문자열을 쓰는 기본값.</summary>
        public static XtraLocalizer<T> Active
        {
            get
            {
                if (m_active == null) m_active = new XtraLocalizer<T>();
                return m_active;
            }
            set { m_active = value; }
        }

        /// <summary>id 의 문자열 (없으면 null).</summary>
        public virtual string GetLocalizedString(T _id)
        {
            return null;
        }

        /// <summary>Active localizer 의 문자열, 없으면 _defaultText.</summary>
        public static string GetString(T _id, string _defaultText)
        {
            string text = Active.GetLocalizedString(_id);
            return string.IsNullOrEmpty(text) ? _defaultText : text;
        }
    }
}
