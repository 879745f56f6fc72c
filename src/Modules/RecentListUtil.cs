using System;
using System.Collections.Generic;

namespace Garbenix.Modules
{
    /// <summary>
    /// 최근 사용 목록(로그인 아이디 등)을 설정 문자열로 읽고 쓴다.
    /// </summary>
    public static class RecentListUtil
    {
        private const char SEPARATOR = '|';

        /// <summary>
        /// 저장된 문자열을 목록으로 (빈 문자열이면 빈 목록)
        /// </summary>
        public static List<string> LoadList(string _sSaved)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(_sSaved)) return list;

            foreach (string item in _sSaved.Split(SEPARATOR))
            {
                if (!list.Contains(item))
                    list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 항목을 목록 맨 앞에 넣는다 (이미 있으면 맨 앞으로 옮김)
        /// </summary>
        public static void Insert(List<string> _list, string _item)
        {
            if (_list == null || string.IsNullOrEmpty(_item)) return;

            _list.Remove(_item);
            _list.Insert(0, _item);
        }

        /// <summary>
        /// 목록을 저장할 문자열로 (LoadList의 반대)
        /// </summary>
        public static string GetString(List<string> _list)
        {
            if (_list == null) return string.Empty;

            return string.Join(SEPARATOR.ToString(), _list);
        }
    }
}
