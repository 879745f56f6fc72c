// Stand-in for MjLib.ApplicationDetails, the vendor's application-information helper (see README).
using System.Reflection;

namespace MjLib
{
    public static class ApplicationDetails
    {
        /// <summary>
        /// 실행 중인 프로그램(엔트리 어셈블리)의 버전 "a.b.c.d"
        /// </summary>
        public static string ProductVersion
        {
            get
            {
                Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                return asm.GetName().Version.ToString(4);
            }
        }
    }
}
