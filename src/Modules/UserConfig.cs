/*
 * Stores one user's settings for one menu as string key/value pairs in the user_config table, with
 * reads served from MemoryCache.Default. The constructor loads the menu's dictionary from the
 * cache or, failing that, from a cached table of all the user's rows. That table is fetched with
 * one query and kept for 60 minutes. SetValue and DeleteKey change the dictionary, write the
 * change to the database, then store the dictionary in the cache again. Instances for the same
 * user and menu thus share one dictionary while it stays cached.
 */
using System;
using MjLib;
using MjLib.DB;
using System.Data;
using System.Text;
using System.Windows;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace Garbenix.Modules
{
	public class UserConfig : IConfigManager
    {
	    /// <summary>
	    /// Example: user 7 and menu 'Orders' give 'UserConfig.7.Orders'; the table of all that
	    /// user's rows is cached under 'UserConfig.7'.
	    /// </summary>
	    readonly string m_cacheKey;
        Database m_db;
        readonly int m_userCode;
        string m_menuName;
        private Dictionary<string, string> mDict;
        
        /// <summary>
        /// Reflects only the most recent GetValue; SetValue and DeleteKey leave it unchanged.
        /// </summary>
        bool m_IsLastValueDefault = false;

        public UserConfig(Database _db, int _userCode, string _menuName)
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
            ObjectCache cache = MemoryCache.Default;
            mDict = cache[m_cacheKey] as Dictionary<string, string>;  // menu_name 별로 memory cache 처리
            
            if (mDict == null)
            {
                string cacheName = string.Format("{0}.{1}", GetType().Name, m_userCode);
            
                // The user-wide table is consulted only when the menu's dictionary is not cached,
                // so one query can serve several menus within the hour.
                System.Data.DataTable dtUserConfigAll = cache[cacheName] as System.Data.DataTable;
                if (dtUserConfigAll == null)
                {
                    string sqlAll = string.Format("SELECT menu_name, config_key, config_val FROM user_config WHERE user_code = {0}", m_userCode);
                    dtUserConfigAll = m_db.GetDataTable(sqlAll);
                    
                    CacheItemPolicy policy = new CacheItemPolicy();
                    policy.AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(60);
                    cache.Add(cacheName, dtUserConfigAll, policy);
                }
                
                mDict = new Dictionary<string, string>();

                // The menu name is placed between single quotes inside a DataTable filter
                // expression.
                DataRow[] drs = dtUserConfigAll.Select(string.Format("menu_name = '{0}'", m_menuName));
                foreach (DataRow dr in drs)
                {
                    // Dictionary.Add throws if the same config_key appears twice for this menu.
                    mDict.Add(dr["config_key"].ToString(), dr["config_val"].ToString());
                }
            
                // No expiration is set here, unlike the 60-minute table. Add leaves in place any
                // entry another instance stored meanwhile, while this instance keeps its own
                // dictionary.
                CacheItemPolicy policy1 = new CacheItemPolicy();
                cache.Add(m_cacheKey, mDict, policy1);
            }
        }
        
        /// <summary>
        /// Inserts the row, or overwrites config_val when the insert hits a duplicate key.
        /// </summary>
        void SaveConfigOneItem(string _configKey, string _configValue)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("INSERT INTO user_config (");
            sbSql.Append("user_code, menu_name, config_key, config_val");
            sbSql.Append(") VALUES (");
            sbSql.AppendFormat(" {0}", m_userCode);
            sbSql.AppendFormat(", '{0}'", m_db.AddSlashes(m_menuName));
            sbSql.AppendFormat(", '{0}'", m_db.AddSlashes(_configKey));
            sbSql.AppendFormat(", '{0}'", m_db.AddSlashes(_configValue));
            sbSql.AppendFormat(")");
            sbSql.AppendFormat(" ON DUPLICATE KEY UPDATE");
            sbSql.AppendFormat(" config_val = '{0}'", m_db.AddSlashes(_configValue));
            m_db.ExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// A missing key is added with the default to the shared dictionary only, not the database,
        /// and reported as default. A later SetValue with that same value then sees no change and
        /// writes nothing. For a stored key the flag is true only when the stored text equals the
        /// default.
        /// </summary>
        public string GetValue(string _configKey, string _defaultValue)
        {
            m_IsLastValueDefault = true;
            
            string config_val;
            if (!mDict.TryGetValue(_configKey, out config_val))
            {
                mDict.Add(_configKey, _defaultValue);
                return _defaultValue;    
            }
            
            m_IsLastValueDefault = config_val == _defaultValue;
            
            return config_val;
        }

        public bool SetValue(string _configKey, string _configValue)
        {
            try
            {
                string config_val;
                // The dictionary changes before the database write, so if the write throws, memory
                // and database differ until the dictionary is reloaded.
                if (!mDict.TryGetValue(_configKey, out config_val))
                {
                    mDict.Add(_configKey, _configValue);
                    SaveConfigOneItem(_configKey, _configValue);
                }
                else
                {
                    if (config_val != _configValue)
                    {
                        mDict[_configKey] = _configValue;
                        SaveConfigOneItem(_configKey, _configValue);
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
        
        void DeleteConfigOneItem(string _configKey)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DELETE FROM user_config");
            sbSql.AppendFormat(" WHERE user_code = {0}", m_userCode);
            sbSql.AppendFormat(" AND menu_name = '{0}'", m_db.AddSlashes(m_menuName));
            sbSql.AppendFormat(" AND config_key = '{0}'", m_db.AddSlashes(_configKey));
            m_db.ExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// An unknown key returns without a database call. Errors are shown in a message box and
        /// not rethrown.
        /// </summary>
        public void DeleteKey(string _configKey)
        {
            try
            {
                if (!mDict.ContainsKey(_configKey))
                {
                    return;
                }

                mDict.Remove(_configKey);
                
                DeleteConfigOneItem(_configKey);

                UpdateCacheValue();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DeleteKey");
            }
        }
        
        /// <summary>
        /// Set replaces the cache entry, unlike Add in LoadConfig, and uses a policy with no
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
