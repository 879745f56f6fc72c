/*
 * Sends form-encoded POST requests and reads the text reply, with server failover for a fixed set
 * of endpoints. It also pulls single fields out of reply strings shaped like ';key=value'.
 * GetWebPostResult matches the requested URL exactly against the known endpoints. For a match it
 * picks a second address from GVar.ServerData, or a built-in host when the entry is missing or has
 * no host. For the two login endpoints it also picks a backup address and a saved last successful
 * reply, whose id it checks with WebResultParseData.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
namespace Garbenix.Modules
{
internal class NetUtil
{
    #region GetWebPostResult 웹서버에서 결과값 가져오기
    /// <summary>
    /// Returns the reply body, or an empty string when every allowed attempt fails. Attempts run in
    /// a fixed order. For the login endpoints: primary, then the saved reply or url3, then url2.
    /// For other matched endpoints: primary, then url2. For any other URL there is a single
    /// attempt. An exception and an empty reply both move on to the next address, but an exception
    /// after the last address returns empty at once.
    /// </summary>
    public static string GetWebPostResult(string _url, string _postdata, Encoding _writeEncode, Encoding _readEncode,
        bool _isShowMessageBox = true, string _sLogid = "")
    {
        // Counts attempts: 1 is the primary URL, and 2 and 3 select the fallbacks below.
        int retryCount = 1;
        bool isRetry = false;
        string responseData = string.Empty;
        string url = string.Empty;
        string url2 = string.Empty;
        string url3 = string.Empty;        
        string postData = string.Empty;
        string str = string.Empty;
        // Set only for the login endpoints; enables saving each '[ok]' reply and replaying it
        // during failover.
        bool bUseSavedata = false;
        // Set when moving to url3 so the next pass first tries the saved reply instead of the
        // network; it is cleared at once, so the shortcut is offered only once per call.
        bool forceSecondServer = false;
        int seccnt = 0;
        
        // The saved reply and its remaining reuse count persist in application settings between
        // runs.
        str = Properties.Settings.Default.CSLogin_SuccKey;
        seccnt = Properties.Settings.Default.CSLogin_SuccCnt;

        #region 기본 URL 설정 
        url = _url;
        ServerInfo sinfo = null;
        // The comparison is on the whole string, so the same endpoint under another host or
        // scheme, or with a query string, gets no failover.
        if(url == "http://" + GVar.WAS_RALNETIA_URL +"/login/cs_login_v3.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("정품확인_2차");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/was_login/login/cs_login_v3.php";
                url3 = "http://" + sinfo.host_back + "/was_login/login/cs_login_v3_back.php";
            }
            else
            {
                url2 = "http://203.0.113.10/login/cs_login_v3.php";
                url3 = "http://203.0.113.11/was_login/login/cs_login_v3_back.php";
            }
            isRetry = true;
            bUseSavedata = true;
        }
        else if(url == "http://" + GVar.WAS_RALNETIA_URL +"/api/get_svc_state.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("백업확인_2차");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/was_login/api/get_svc_state.php";
            }
            else
            {
                url2 = "http://203.0.113.10/was_login/api/get_svc_state.php";
            }
            isRetry = true;
        }        
        else if(url == "http://" + GVar.WAS_RALNETIA_URL +"/api/get_bug_ver_check.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("버그버전확인_2차");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/was_login/api/get_bug_ver_check.php";
            }
            else
            {
                url2 = "http://203.0.113.10/was_login/api/get_bug_ver_check.php";
            }
            isRetry = true;
        }                
        else if(url == "http://" + GVar.WAS_RALNETIA_URL +"/login/web_membinfo.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("MDB_정품확인_2차");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/was_login/login/web_membinfo.php";
            }
            else
            {
                url2 = "http://203.0.113.10/was_login/login/web_membinfo.php";
            }
            
            isRetry = true;
        }
        else if(url == "http://" + GVar.MWAS_RALNETIA_URL +"/android_login/activation/check_act.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("인증확인_2차");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/android_login/activation/check_act.php";
            }
            else
            {
                url2 = "http://203.0.113.12/android_login/activation/check_act.php";
            }
            isRetry = true;
        }
        else if(url == "http://" + GVar.WAS_TEST_RALNETIA_URL +"/login/cs_login_v3.php") 
        {
            sinfo = GVar.ServerData.GetServerByName("정품확인_2차_테스트");
            
            if (sinfo != null && !string.IsNullOrEmpty(sinfo.host))
            {
                url2 = "http://" + sinfo.host + "/was_login/login/cs_login_v3.php";
                url3 = "http://" + sinfo.host_back + "/was_login/login/cs_login_v3_back.php";
            }
            else
            {
                url2 = "http://203.0.113.10/was_login/login/cs_login_v3.php";
                url3 = "http://203.0.113.12/was_login/login/cs_login_v3_back.php";
            }
            isRetry = true;
            bUseSavedata = true;
        }
        #endregion

        while (true)
        {
            // Example: with a saved '[ok];id=abc;...' reply, a count of 20 and _sLogid 'abc', a
            // primary failure returns that reply without contacting url3 and stores a count of 19.
            // Once the count reaches 0, or the id differs, url3 is requested instead.
            if (bUseSavedata)
            {
                if (forceSecondServer)
                {
                    forceSecondServer = false;
                    if (str != string.Empty)
                    {
                        if (seccnt > 0)
                        {
                            if (str.StartsWith("[ok]"))
                            {
                                if (_sLogid == NetUtil.WebResultParseData(str, "id"))
                                {
                                    responseData = str;
                                    seccnt = seccnt - 1;
                                    Properties.Settings.Default.CSLogin_SuccCnt = seccnt;
                                    Properties.Settings.Default.Save();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            try
            {
                // ContentLength is the byte count after encoding with _writeEncode, which must
                // equal what is written to the stream.
                byte[] sendData = _writeEncode.GetBytes(_postdata);
                WebRequest request = WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = sendData.Length;
                Stream stream = request.GetRequestStream();
                stream.Write(sendData, 0, sendData.Length);
                stream.Close();

                WebResponse response = request.GetResponse();
                Stream webData = response.GetResponseStream();
                StreamReader strReader = new StreamReader(webData, _readEncode);
                responseData = strReader.ReadToEnd();
                
                if (bUseSavedata)
                {
                    // Each new '[ok]' reply replaces the saved one and resets its allowance to 20
                    // replays.
                    if (responseData.StartsWith("[ok]"))
                    {
                        Properties.Settings.Default.CSLogin_SuccKey = responseData;
                        Properties.Settings.Default.CSLogin_SuccCnt = 20;
                        Properties.Settings.Default.Save();
                    }
                }
                
                strReader.Close();
                webData.Close();
                response.Close();
            }
            catch (Exception)
            {
                // Example for a login endpoint: the primary throws and retryCount becomes 2, so
                // url3 is next, after the saved-reply check. If url3 throws, 3 selects url2. If
                // url2 throws, 4 matches nothing and the method returns empty.
                if (isRetry)
                {
                    retryCount++;
                    if (bUseSavedata)
                    {
                        if (retryCount == 2)
                        {
                            forceSecondServer = true;
                            url = url3;
                            continue;
                        }
                        else if (retryCount == 3)
                        {
                            url = url2;
                            continue;
                        }
                    }
                    else
                    {
                        if (retryCount == 2)
                        {
                            url = url2;
                            continue;
                        }
                    }
                }
                return string.Empty;
            }
            
            // Endpoints without failover return whatever arrived, empty or not.
            if (!isRetry)
                break;

            if (responseData != string.Empty)
                break;

            // An empty reply advances retryCount the same way the exception path does, but when no
            // fallback is left it breaks out and returns the empty text.
            retryCount++;
            
            if (bUseSavedata)
            {
                if (retryCount == 2)
                {
                    forceSecondServer = true;
                    url = url3;
                    continue;
                }
                else if (retryCount == 3)
                {
                    url = url2;
                    continue;
                }
                else
                    break;
            }
            else
            {
                // No continue is needed: the loop runs again with url2, and a second empty reply
                // (retryCount 3) breaks out.
                if (retryCount != 2)
                    break;
                url = url2;
            }                
        }

        return responseData;
    }

    

    /// <summary>
    /// Finds the first ';skey=' and returns the text after it, up to the next ';' or the end.
    /// Example: '[ok];id=abc;lv=3' with 'id' finds ';id=' at 4, starts at 4+2+2=8 and stops at the
    /// ';' at 11, giving 'abc'. A key at the very start (no leading ';') is not found. A missing
    /// key and an empty value both return an empty string.
    /// </summary>
    public static string WebResultParseData(string resultAllText, string skey)
    {
        int startidx = resultAllText.IndexOf(string.Format(";{0}=", skey));
        
        if(startidx == -1)
            return string.Empty;

        // Skips the ';', the key and the '='.
        startidx += skey.Length + 2;

        // A key that ends the text, as in '...;id=', leaves nothing to read.
        if (startidx >= resultAllText.Length)
            return string.Empty;

        int endidx = resultAllText.IndexOf(";", startidx);
        
        if(endidx == -1)
            endidx = resultAllText.Length;
        
        if(startidx == endidx)
            return string.Empty;

        return resultAllText.Substring(startidx, endidx - startidx);
    }
    #endregion 
}
}
