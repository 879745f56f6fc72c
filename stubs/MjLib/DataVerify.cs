// Stand-in for MjLib.DataVerify, the vendor's input-format checks (see README).
// Korean postal code, e-mail, business registration number and resident registration number
// (the published check-digit rules).
using System.Text.RegularExpressions;

namespace MjLib
{
    public static class DataVerify
    {
        private static string Digits(string _text)
        {
            return (_text ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty);
        }

        private static bool IsAllDigits(string _text, int _len)
        {
            if (_text.Length != _len) return false;
            foreach (char c in _text)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }

        /// <summary>
        /// 우편번호: 5자리(도로명) 또는 6자리(예전, 123-456)
        /// </summary>
        public static bool IsValidZipCode(string _text)
        {
            string s = (_text ?? string.Empty).Trim();
            return Regex.IsMatch(s, @"^\d{5}$") || Regex.IsMatch(s, @"^\d{3}-?\d{3}$");
        }

        public static bool IsValidEmail(string _text)
        {
            string s = (_text ?? string.Empty).Trim();
            return Regex.IsMatch(s, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// 사업자등록번호 10자리 (검증번호 포함)
        /// </summary>
        public static bool IsValidSaUpNumb(string _text)
        {
            string s = Digits(_text);
            if (!IsAllDigits(s, 10)) return false;

            int[] w = { 1, 3, 7, 1, 3, 7, 1, 3, 5 };
            int sum = 0;
            for (int i = 0; i < 9; i++) sum += (s[i] - '0') * w[i];
            sum += (s[8] - '0') * 5 / 10;
            return (10 - sum % 10) % 10 == s[9] - '0';
        }

        /// <summary>
        /// 주민등록번호 13자리 (검증번호 포함)
        /// </summary>
        public static bool IsValidJuMinNumb(string _text)
        {
            string s = Digits(_text);
            if (!IsAllDigits(s, 13)) return false;

            int[] w = { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5 };
            int sum = 0;
            for (int i = 0; i < 12; i++) sum += (s[i] - '0') * w[i];
            return (11 - sum % 11) % 10 == s[12] - '0';
        }

        /// <summary>
        /// 사업자등록번호 또는 주민등록번호
        /// </summary>
        public static bool IsValidSaUpJuMinNumb(string _text)
        {
            return IsValidSaUpNumb(_text) || IsValidJuMinNumb(_text);
        }
    }
}
