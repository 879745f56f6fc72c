// Stand-in for the vendor's web API, which is not to be had: a small HTTP server on 127.0.0.1 for the
// URLs that ServerAddressUtil, NetUtil, App.BugVerCheck and LicenseInfo call. Every licence request is refused.
//   /serverinfo/server-address-checker.php      GET  ?ver=&user=  → {"success":..,"data":{ver, servers}}
//   [/was_login]/api/get_bug_ver_check.php      POST appcode, appver → "1" (listed bug version) or "0"
//   [/was_login]/login/cs_login_v3*.php,
//   [/was_login]/login/web_membinfo.php,
//   [/was_login]/api/get_svc_state.php,
//   [/was_login]/android_login/activation/check_act.php  → always a refusal (see RefusalReply)
//   anything else → 404
// Usage: VendorWeb [--port 80] [--servers servers.json] [--bugvers bugversions.txt]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

namespace VendorWeb
{
    internal static class Program
    {
        /// <summary>
        /// Licence refusal. It does not start with "[ok]" (NetUtil caches and LoginFirstWindow accepts
        /// only those), and its ";ret=-1;" field is what LicenseInfo's check_act readers read: -1 is
        /// "not registered / error" in PosRegYn_Det, IsMacOptionReg_Det and GetRegistration_Det.
        /// </summary>
        private const string RefusalReply = "[fail];ret=-1;msg=라이선스 확인이 거부되었습니다 (VendorWeb stand-in);";

        private static readonly Regex LicencePath = new Regex(
            @"^/(login/cs_login_v3[^/]*\.php|login/web_membinfo\.php|api/get_svc_state\.php|android_login/activation/check_act\.php)$",
            RegexOptions.IgnoreCase);

        private static string s_serversPath;
        private static string s_bugVersPath;

        private static int Main(string[] args)
        {
            int port = 80;
            s_serversPath = Path.Combine(AppContext.BaseDirectory, "servers.json");
            s_bugVersPath = Path.Combine(AppContext.BaseDirectory, "bugversions.txt");

            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port":
                        if (value == null || !int.TryParse(value, out port))
                            return Usage();
                        i++;
                        break;
                    case "--servers":
                        if (value == null)
                            return Usage();
                        s_serversPath = Path.GetFullPath(value);
                        i++;
                        break;
                    case "--bugvers":
                        if (value == null)
                            return Usage();
                        s_bugVersPath = Path.GetFullPath(value);
                        i++;
                        break;
                    default:
                        return Usage();
                }
            }

            // 시작할 때 데이터 파일을 한번 확인한다 (요청마다 다시 읽으므로 실행 중 수정도 반영됨)
            try
            {
                ReadServerList();
                ReadBugVersions();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("VendorWeb: " + ex.Message);
                return 2;
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("VendorWeb: cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 3;
            }

            Console.WriteLine("VendorWeb listening on http://127.0.0.1:{0}/ (servers {1}, bug versions {2})", port, s_serversPath, s_bugVersPath);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: VendorWeb [--port 80] [--servers servers.json] [--bugvers bugversions.txt]");
            return 1;
        }

        private static void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                // The fallback hosts serve the same scripts under /was_login/.
                string subPath = path.StartsWith("/was_login/", StringComparison.OrdinalIgnoreCase) ? path.Substring("/was_login".Length) : path;

                if (path.Equals("/serverinfo/server-address-checker.php", StringComparison.OrdinalIgnoreCase))
                {
                    NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query);
                    Reply(context, 200, "application/json; charset=utf-8", ServerListReply(query["ver"]));
                }
                else if (subPath.Equals("/api/get_bug_ver_check.php", StringComparison.OrdinalIgnoreCase))
                {
                    NameValueCollection form = ReadForm(context.Request);
                    string appVer = form["appver"];
                    bool isBugVersion = appVer != null && ReadBugVersions().Contains(appVer.Trim());
                    Reply(context, 200, "text/plain; charset=utf-8", isBugVersion ? "1" : "0");
                }
                else if (LicencePath.IsMatch(subPath))
                {
                    Reply(context, 200, "text/plain; charset=utf-8", RefusalReply);
                }
                else
                {
                    Reply(context, 404, "text/plain; charset=utf-8", "Not Found");
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Reply(context, 500, "text/plain; charset=utf-8", ex.Message);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// success is false when the caller already has the list's version; data is the file as is.
        /// </summary>
        private static string ServerListReply(string callerVer)
        {
            string fileText;
            string ver = ReadServerList(out fileText);
            bool success = callerVer != ver;
            return "{\"success\":" + (success ? "true" : "false") + ",\"data\":" + fileText.Trim() + "}";
        }

        private static string ReadServerList()
        {
            string fileText;
            return ReadServerList(out fileText);
        }

        /// <summary>
        /// Reads and checks the server list file; returns its "ver".
        /// </summary>
        private static string ReadServerList(out string fileText)
        {
            fileText = File.ReadAllText(s_serversPath, Encoding.UTF8);
            using (JsonDocument doc = JsonDocument.Parse(fileText))
            {
                JsonElement ver;
                JsonElement servers;
                if (doc.RootElement.ValueKind != JsonValueKind.Object
                    || !doc.RootElement.TryGetProperty("ver", out ver) || ver.ValueKind != JsonValueKind.String
                    || !doc.RootElement.TryGetProperty("servers", out servers) || servers.ValueKind != JsonValueKind.Array)
                {
                    throw new InvalidDataException(s_serversPath + ": needs {\"ver\": \"…\", \"servers\": [ … ]}");
                }
                return ver.GetString();
            }
        }

        /// <summary>
        /// One version a line; blank lines and lines starting with # are skipped.
        /// </summary>
        private static HashSet<string> ReadBugVersions()
        {
            return new HashSet<string>(File.ReadAllLines(s_bugVersPath, Encoding.UTF8)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#")));
        }

        /// <summary>
        /// Query string and form body (NetUtil posts "&amp;key=value&amp;…" as x-www-form-urlencoded).
        /// </summary>
        private static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            NameValueCollection form = HttpUtility.ParseQueryString(request.Url.Query);
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                }
            }
            return form;
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            byte[] data = new UTF8Encoding(false).GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.OutputStream.Close();
        }
    }
}
