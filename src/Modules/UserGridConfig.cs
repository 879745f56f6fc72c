/*
 * Keeps one user's grid layouts for one menu, one XML string per grid name, in the
 * user_grid_config table, with the menu's layouts cached in MemoryCache.Default. Layouts are plain
 * XML in memory and compressed Base64 text in the database: LoadConfig decompresses on read, and
 * SaveConfigOneItem compresses on write. GetValue, SetValue and DeleteKey work like those of
 * UserConfig: they change the dictionary, write through to the database and refresh the cache
 * entry.
 */
using System;
using MjLib;
using MjLib.DB;
using System.Text;
using System.Data;
using System.Windows;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace Garbenix.Modules
{
    public class UserGridConfig : IConfigManager
    {
        /// <summary>
        /// Example: user 7 and menu 'Orders' give 'UserGridConfig.7.Orders', which stays apart from
        /// UserConfig's entries because the type name leads the key.
        /// </summary>
        readonly string m_cacheKey;
        Database m_db;
        readonly int m_userCode;
        /// <summary>
        /// Public and writable, but the cache key uses the constructor's value. Changing it later
        /// makes database writes target the new menu while the cached dictionary stays under the
        /// old key.
        /// </summary>
        public string m_menuName;
        private Dictionary<string, string> mDict;
        
        bool m_IsLastValueDefault = false;
        
        public UserGridConfig(Database _db, int _userCode, string _menuName)
        {
            m_db = _db;
            m_userCode = _userCode;
            m_menuName = _menuName;

            m_cacheKey = string.Format("{0}.{1}.{2}", GetType().Name, _userCode, _menuName);
            LoadConfig();
        }

        public string GetID()
        {
            return m_menuName;
        }

        void LoadConfig()
        {
            string gridName = string.Empty;
            string layoutXml = string.Empty;

            ObjectCache cache = MemoryCache.Default;
            // There is no user-wide table cache here; a missing entry costs one query for this
            // menu only.
            mDict = cache[m_cacheKey] as Dictionary<string, string>;

            if (mDict == null)
            {
                mDict = new Dictionary<string, string>();
            
                string sql = string.Format("SELECT grid_name, layout_xml FROM user_grid_config WHERE user_code = {0} AND menu_name = '{1}'", m_userCode, m_db.AddSlashes(m_menuName));
                DataTable dt = m_db.GetDataTable(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    gridName = dr["grid_name"].ToString();
                    layoutXml = dr["layout_xml"].ToString();
                    if (layoutXml != string.Empty)
                    {
                        // Stored text of 65535 characters or more becomes an empty layout instead
                        // of being decompressed; the same limit applies when saving.
                        if (layoutXml.Length >= 65535)
                        {
                            layoutXml = string.Empty;
                        }
                        else
                        {
                            layoutXml = CompressUtil.UnZipFromBase64String(layoutXml);
                        }
                    }
                    // A repeated grid_name in the result makes Add throw.
                    mDict.Add(gridName, layoutXml);
                }
                dt.Dispose();
            
                CacheItemPolicy policy = new CacheItemPolicy();
                // No expiration is set; Add leaves in place any entry another instance stored
                // meanwhile.
                cache.Add(m_cacheKey, mDict, policy);
            }
        }
        
        void SaveConfigOneItem(string _gridName, string _layoutXml)
        {
            // Example: empty XML saves as empty. XML whose compressed Base64 form is 70,000
            // characters also saves as empty, so the next load gives that grid an empty layout
            // while this session's dictionary still holds the full XML.
            string save_layout = _layoutXml == string.Empty ? string.Empty : CompressUtil.ZipToBase64String(_layoutXml);
            if (save_layout.Length <= 0 || save_layout.Length >= 65535)
                save_layout = string.Empty;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("INSERT INTO user_grid_config (");
            sbSql.Append("user_code, menu_name, grid_name, layout_xml");
            sbSql.Append(") VALUES (");
            sbSql.AppendFormat(" {0}", m_userCode);
            sbSql.AppendFormat(", '{0}'", m_db.AddSlashes(m_menuName));
            sbSql.AppendFormat(", '{0}'", m_db.AddSlashes(_gridName));
            // Only the Base64 form or an empty string reaches here, and it is written without
            // AddSlashes.
            sbSql.AppendFormat(", '{0}'", save_layout);
            sbSql.AppendFormat(")");
            sbSql.AppendFormat(" ON DUPLICATE KEY UPDATE");
            sbSql.AppendFormat(" layout_xml = '{0}'", save_layout);
            m_db.ExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// Same rules as UserConfig.GetValue: a missing grid gets the default in memory only, and
        /// the flag is true for a miss or for a stored layout equal to the default.
        /// </summary>
        public string GetValue(string _gridName, string _defaultLayoutXml)
        {
            m_IsLastValueDefault = true;
            
            string layout_xml;
            if (!mDict.TryGetValue(_gridName, out layout_xml))
            {
                mDict.Add(_gridName, _defaultLayoutXml);
                return _defaultLayoutXml;    
            }
            
            m_IsLastValueDefault = layout_xml == _defaultLayoutXml;
            
            return layout_xml;
        }

        public bool SetValue(string _gridName, string _layoutXml)
        {
            try
            {
                string layout_xml;
                if (!mDict.TryGetValue(_gridName, out layout_xml))
                {
                    mDict.Add(_gridName, _layoutXml);
                    SaveConfigOneItem(_gridName, _layoutXml);
                }
                else
                {
                    // The comparison is on uncompressed XML, so an unchanged layout causes no
                    // compression and no database write; on a change the dictionary is updated
                    // before the write.
                    if (layout_xml != _layoutXml)
                    {
                        mDict[_gridName] = _layoutXml;
                        SaveConfigOneItem(_gridName, _layoutXml);
                    }
                    else
                    {
                        return true; // 변경할 필요가 없는 경우 그냥 true를 반환한다.
                    }
                }

                UpdateCacheValue();
                
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SetValue");
                return false;
            }
        }
        
        void DeleteConfigOneItem(string _gridName)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DELETE FROM user_grid_config");
            sbSql.AppendFormat(" WHERE user_code = {0}", m_userCode);
            sbSql.AppendFormat(" AND menu_name = '{0}'", m_db.AddSlashes(m_menuName));
            sbSql.AppendFormat(" AND grid_name = '{0}'", m_db.AddSlashes(_gridName));
            m_db.ExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// Errors are shown in a message box and not rethrown, so callers cannot tell a failed
        /// delete from a successful one.
        /// </summary>
        public void DeleteKey(string _gridName)
        {
            try
            {
                if (!mDict.ContainsKey(_gridName))
                {
                    // db 처리도 하지 않고 리턴한다.
                    return;
                }

                mDict.Remove(_gridName);
                
                DeleteConfigOneItem(_gridName);

                UpdateCacheValue();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DeleteKey");
            }
        }

        /// <summary>
        /// Set replaces the entry with the same dictionary object under a policy with no
        /// expiration.
        /// </summary>
        void UpdateCacheValue()
        {
            ObjectCache cache = MemoryCache.Default;
            
            CacheItemPolicy policy = new CacheItemPolicy();
            
            cache.Set(m_cacheKey, mDict, policy);
        }

        public bool IsLastValueDefault()
        {
            return m_IsLastValueDefault;
        }
    }
}
