using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Garbenix.Modules
{
  /// <summary>
  /// ServerAddressUtil에서 사용하는 개별 서버 정보 클래스
  /// </summary>
  public class ServerInfo
  {
    /// <summary>
    /// Defaults to empty rather than null so a JSON entry without these keys still yields usable
    /// strings.
    /// </summary>
    public string name { get; set; } = string.Empty;
    public string host { get; set; } = string.Empty;
    public string host_back { get; set; } = string.Empty;
    public string host_back2 { get; set; } = string.Empty;
  }

  /// <summary>
  /// Json파일에서 Load또는 PHP로부터 받은 정보를 담을 클래스
  /// </summary>
  public class ServerDataInfo
  {
    public string ver { get; set; }
    public List<ServerInfo> servers { get; set; }
    
    public ServerDataInfo()
    {
      // "0.0" is the version an empty object reports when the file is absent or unreadable.
      ver = "0.0";
      servers = new List<ServerInfo>();
    }

    /// <summary>
    /// name으로 서버 정보를 찾음
    /// </summary>
    /// <param name="_name">서버 이름</param>
    /// <returns>ServerInfo or null</returns>
    public ServerInfo GetServerByName(string _name)
    {
      // Exact, case-sensitive match; the first entry wins when names repeat, and null comes back
      // when none matches.
      return servers.FirstOrDefault(s => s.name == _name);
    }
  }

  /// <summary>
  /// 서버 주소 관리를 위한 유틸리티 클래스
  /// PHP 서버에서 서버 정보를 가져와 로컬 JSON 파일에 저장하고 관리
  /// </summary>
  public static class ServerAddressUtil
  {
    private static string phpUrl => Properties.Settings.Default.ServerListURL;
    private const string jsonFileName = "server_address_setting.json";
    private static JsonSerializerSettings jsonSerializerSetting;

    /// <summary>
    /// Missing or null JSON members are ignored, so a server response with fewer or extra keys
    /// still deserializes.
    /// </summary>
    static ServerAddressUtil()
    {
      jsonSerializerSetting = new JsonSerializerSettings
      {
        NullValueHandling = NullValueHandling.Ignore,
        MissingMemberHandling = MissingMemberHandling.Ignore
      };
    }

    /// <summary>
    /// JSON 설정 파일을 PHP 서버의 최신 정보로 업데이트합니다.
    /// </summary>
    /// <param name="_user">사용자명 (선택사항)</param>
    /// <returns>성공 여부</returns>
    public static bool UpdateSettingFile(string _user = "")
    {
      string currentVer = string.Empty;
      string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, jsonFileName);

      // 기존 파일에서 ver 읽기
      if (File.Exists(filePath))
      {
        // An existing but unreadable or malformed file aborts the update and keeps the current
        // file.
        try
        {
          string fileContent = File.ReadAllText(filePath, Encoding.UTF8);
          dynamic jsonData = JsonConvert.DeserializeObject(fileContent);
          // A file without a ver key leaves currentVer null, so the request goes out with no ver
          // parameter.
          currentVer = jsonData.ver;
        }
        catch
        {
          // 파일 읽기 실패
          return false;
        }
      }

      // URL 생성
      string url = string.IsNullOrEmpty(currentVer) ? phpUrl : $"{phpUrl}?ver={currentVer}";
      // The user parameter opens the query string with "?" only when no ver parameter was added
      // first.
      if (!string.IsNullOrEmpty(_user))
      {
        url += string.IsNullOrEmpty(currentVer) ? $"?user={_user}" : $"&user={_user}";
      }

      try
      {
        // URL 스키마와 포트를 명시적으로 설정하여 보안 이슈 방지
        UriBuilder uriBuilder = new UriBuilder(url);
        // Forces http on port 80 whatever the built URL holds.
        uriBuilder.Scheme = "http";
        uriBuilder.Port = 80;

        // 새로운 정보 가져오기
        HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(uriBuilder.Uri.ToString());
        // Three-second timeout; a slow or unreachable server lands in the catch below and returns
        // false.
        request.Timeout = 3000;
        request.Method = "GET";
        request.ContentType = "application/json;charset=UTF-8";

        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        {
          if (response.StatusCode == HttpStatusCode.OK)
          {
            using (Stream resStream = response.GetResponseStream())
            {
              Encoding encoding = Encoding.GetEncoding("utf-8");
              using (StreamReader reader = new StreamReader(resStream, encoding))
              {
                string responseData = reader.ReadToEnd();
                dynamic jsonData = JsonConvert.DeserializeObject(responseData, jsonSerializerSetting);

                // 성공 여부 확인
                if (jsonData.success == true)
                {
                  // 포맷된 JSON으로 파일 저장
                  string formattedJson = JsonConvert.SerializeObject(jsonData.data, Formatting.Indented);
                  // Only the data part of the response is written, so the file holds the same
                  // shape that LoadServerData reads back.
                  File.WriteAllText(filePath, formattedJson, Encoding.UTF8);
                  return true;
                }
                else
                {
                  // 업데이트 불필요하거나 실패
                  return false;
                }
              }
            }
          }
          else
          {
            return false;
          }
        }
      }
      catch
      {
        // Every network, parse or write failure ends as false and leaves the existing file
        // untouched.
        return false;
      }
    }

    /// <summary>
    /// 로컬 JSON 파일에서 서버 데이터를 로드합니다.
    /// </summary>
    /// <returns>서버 데이터 또는 파일 없는 경우 빈 객체</returns>
    public static ServerDataInfo LoadServerData()
    {
      try
      {
        string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, jsonFileName);
        
        if (!File.Exists(filePath))
        {
          return new ServerDataInfo();
        }

        string fileContent = File.ReadAllText(filePath, Encoding.UTF8);
        // A file that parses but lacks keys still gets the constructor defaults for version and
        // server list.
        return JsonConvert.DeserializeObject<ServerDataInfo>(fileContent);
      }
      catch
      {
        // Any read or parse failure falls back to an empty object, so callers never receive an
        // exception from here.
        return new ServerDataInfo();
      }
    }

  } // end ServerAddressUtil
}
