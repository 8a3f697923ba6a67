/*
 * Gives the integration tests a running site and a reset database. The shared fixture first calls
 * MariaDb.Fresh, which runs run/db.sh, drops the plug-in database and deletes the host store file
 * once per process. It then launches run/start.sh and polls until the test page stops answering
 * Bad Gateway. Browser keeps cookies across requests and turns each answer into a WebPage, which
 * scrapes input, textarea and select fields into a dictionary. Tests change that dictionary with
 * Set and Check, naming a control by the end of its id, then pass the page to Post with a button
 * id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;
using Xunit;

namespace StrokeProtocol.Tests
{
    /// <summary>
    /// The project's MariaDB (run/db.sh) with the plug-in database and the test site's host store dropped once per test run.
    /// </summary>
    public static class MariaDb
    {
        /// <summary>
        /// Set only inside the lock, so the script, the drop and the file delete happen once even
        /// when several callers reach Fresh.
        /// </summary>
        private static bool _Fresh;
        public static readonly string Root = FindRoot();
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["DbContextStrokeProtocolPlugin"].ConnectionString;

        public static void Fresh()
        {
            // Root is one static string shared by every caller, so locking on it serializes all
            // Fresh calls.
            lock (Root)
            {
                if (_Fresh) return;
                // db.sh has to exit with 0 before the drop runs; Run turns a failure into a failed
                // assertion.
                Run("bash", Path.Combine(Root, "run", "db.sh"));
                DropDatabase();
                // The file is named by the fixture port, for example host-store-8095.xml under
                // .data; a file that is not there is no error for File.Delete.
                File.Delete(Path.Combine(Root, ".data", "host-store-" + SiteFixture.Port + ".xml"));
                _Fresh = true;
            }
        }

        /// <summary>Drops the plug-in database with the mariadb client.</summary>
        public static void DropDatabase()
        {
            var builder = new MySqlConnectionStringBuilder(ConnectionString);
            // Host, port, user, password and database name all come from the same connection
            // string that Scalar uses; --no-defaults keeps client option files from changing them.
            Run("mariadb", string.Format("--no-defaults -h{0} -P{1} -u{2} -p{3} -e \"DROP DATABASE IF EXISTS {4}\"",
                builder.Server, builder.Port, builder.UserID, builder.Password, builder.Database));
            // Pooled connections opened before the drop would otherwise be handed out again to
            // later Scalar calls.
            MySqlConnection.ClearAllPools();
        }

        public static object Scalar(string sql)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                // ExecuteScalar gives the first column of the first row, or null when the query
                // returns no rows; the using block closes the connection.
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public static void Run(string file, string arguments)
        {
            // No shell and the repository root as working directory, so scripts resolve their
            // relative paths from there; the call blocks until the process ends.
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false, WorkingDirectory = Root };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, file + " " + arguments + " failed");
            }
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until it finds a folder that holds
            // run/start.sh and takes that as the root.
            while (!File.Exists(Path.Combine(dir.FullName, "run", "start.sh")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>
    /// The site started by run/start.sh on its own ports for the tests, warmed up, stopped at the end.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// One fixed port feeds both the base address and the host store file name, so the two stay
        /// in step.
        /// </summary>
        public const string Port = "8095";
        public const string Base = "http://127.0.0.1:" + Port;
        private Process _Site;

        public SiteFixture()
        {
            MariaDb.Fresh();
            Start();
        }

        private void Start()
        {
            var info = new ProcessStartInfo("bash", Path.Combine(MariaDb.Root, "run", "start.sh")) { UseShellExecute = false };
            info.EnvironmentVariables["PORT"] = Port;
            info.EnvironmentVariables["FCGI_PORT"] = "9095";
            // A server west of UTC with a day-first culture: the pages' times and dates must not depend on either.
            info.EnvironmentVariables["TZ"] = "America/New_York";
            info.EnvironmentVariables["LANG"] = "en_GB.UTF-8";
            // The bash process is kept so Dispose can signal it by its id.
            _Site = Process.Start(info);
            var client = new Browser();
            // Polls every 500 ms and gives up after 242 tries, about two minutes. A Bad Gateway
            // answer means the front server answers but the application behind it does not yet. A
            // failed request surfaces from .Result as an AggregateException and is retried as
            // well.
            for (int i = 0; ; i++)
            {
                try
                {
                    if (client.Get("/Plugins/StrokeProtocol/test.aspx").Status != HttpStatusCode.BadGateway) break;
                }
                catch (AggregateException) { }
                if (i > 240) throw new TimeoutException("The site did not start.");
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>Stops the site and starts it again, as a user does with run/start.sh.</summary>
        public void Restart()
        {
            // Dispose only stops the process, so Start can overwrite _Site with the new one.
            Dispose();
            Start();
        }

        public void Dispose()
        {
            // Sends SIGTERM to the bash process from Start, then waits at most 30 seconds for it
            // to end.
            Process.Start("kill", "-TERM " + _Site.Id).WaitForExit();
            _Site.WaitForExit(30000);
        }
    }

    /// <summary>
    /// Every test class in the "Site" collection shares one SiteFixture, built before the first
    /// test and disposed after the last.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>
    /// One answer of the site: its HTML and the form fields a browser would post back.
    /// </summary>
    public class WebPage
    {
        public HttpStatusCode Status;
        public string Url;
        public string Html;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        /// <summary>
        /// Maps every named element's id to its name, including buttons and unchecked boxes that
        /// Fields leaves out, so Set, Check and Post can find them.
        /// </summary>
        private readonly Dictionary<string, string> _NameOfID = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _ValueOfID = new Dictionary<string, string>();

        public WebPage(HttpStatusCode status, string url, string html)
        {
            Status = status;
            Url = url;
            Html = html;
            foreach (Match input in Regex.Matches(html, @"<input\s[^>]*>", RegexOptions.IgnoreCase))
            {
                var a = Attributes(input.Value);
                if (!a.ContainsKey("name")) continue;
                var type = a.ContainsKey("type") ? a["type"].ToLowerInvariant() : "text";
                // Without a value attribute, radio buttons and check boxes post "on" as browsers
                // do; other types post an empty string.
                var value = a.ContainsKey("value") ? a["value"] : type == "radio" || type == "checkbox" ? "on" : "";
                if (a.ContainsKey("id"))
                {
                    _NameOfID[a["id"]] = a["name"];
                    _ValueOfID[a["id"]] = value;
                }
                // Buttons stay out of Fields; Post adds only the one it is given.
                if (type == "submit" || type == "button" || type == "image") continue;
                if ((type == "radio" || type == "checkbox") && !a.ContainsKey("checked")) continue;
                Fields[a["name"]] = value;
            }
            foreach (Match area in Regex.Matches(html, @"<textarea\s([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var a = Attributes(area.Groups[1].Value);
                // Drops the line break right after the opening tag, as HTML parsing does. The
                // textarea must carry both name and id attributes.
                Fields[a["name"]] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
                _NameOfID[a["id"]] = a["name"];
            }
            foreach (Match select in Regex.Matches(html, @"<select\s([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var a = Attributes(select.Groups[1].Value);
                _NameOfID[a["id"]] = a["name"];
                var options = Regex.Matches(select.Groups[2].Value, @"<option\s[^>]*>").Cast<Match>().Select(o => Attributes(o.Value)).ToList();
                // The selected option wins, else the first one, as a browser submits; a select
                // with no options adds nothing to Fields.
                var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                if (chosen != null) Fields[a["name"]] = chosen["value"];
            }
        }

        /// <summary>The name of the control whose client id ends with the id.</summary>
        public string Name(string id)
        {
            return _NameOfID[Key(id)];
        }

        public string Value(string id)
        {
            return _ValueOfID[Key(id)];
        }

        public WebPage Set(string id, string value)
        {
            Fields[Name(id)] = value;
            return this;
        }

        /// <summary>Ticks a check box or chooses a radio button.</summary>
        public WebPage Check(string id)
        {
            Fields[Name(id)] = Value(id);
            return this;
        }

        private string Key(string id)
        {
            // Takes the first id equal to the given one or ending with "_" plus it, so "Save"
            // matches "ctl00_Main_Save"; with no match First throws InvalidOperationException.
            return _NameOfID.Keys.First(k => k == id || k.EndsWith("_" + id));
        }

        /// <summary>The text of the element whose client id ends with the id.</summary>
        public string Text(string id)
        {
            // The optional word-and-underscore prefix allows a generated id prefix. The lazy match
            // up to the closing tag of the same name returns the inner HTML, nested tags included.
            var match = Regex.Match(Html, "<(\\w+)[^>]*id=\"(?:\\w+_)?" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            Assert.True(match.Success, id + " is not on the page");
            return WebUtility.HtmlDecode(match.Groups[2].Value);
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            // Reads only double-quoted attributes, lowercases names, keeps the first of any
            // duplicate and HTML-decodes the values.
            return Regex.Matches(tag, @"([\w:-]+)=""([^""]*)""").Cast<Match>()
                .GroupBy(m => m.Groups[1].Value.ToLowerInvariant())
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
        }
    }

    /// <summary>
    /// A browser without scripts: gets pages and posts their forms back with a button.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Each Browser has its own cookie container, so a session cookie the site sets comes back
        /// on later requests from that browser only.
        /// </summary>
        private readonly HttpClient _Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(SiteFixture.Base), Timeout = TimeSpan.FromMinutes(3) };

        public WebPage Get(string path)
        {
            var response = _Client.GetAsync(path).Result;
            // Url holds the path and query of the final request after any redirect, so a later
            // Post goes to the page that was actually shown.
            return new WebPage(response.StatusCode, response.RequestMessage.RequestUri.PathAndQuery, response.Content.ReadAsStringAsync().Result);
        }

        public WebPage Post(WebPage page, string buttonID)
        {
            // Posts a copy, so the button field never sticks to the page and the page can be
            // posted again with another button.
            var fields = new Dictionary<string, string>(page.Fields);
            if (buttonID != null)
                fields[page.Name(buttonID)] = page.Value(buttonID);
            var response = _Client.PostAsync(page.Url, new FormUrlEncodedContent(fields)).Result;
            return new WebPage(response.StatusCode, response.RequestMessage.RequestUri.PathAndQuery, response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The host stand-in's store (host.axd): table name to rows.</summary>
        public Dictionary<string, List<Dictionary<string, string>>> Host()
        {
            var json = _Client.GetStringAsync("/host.axd").Result;
            // The JSON is read as table name to a list of rows, each row a map from column to
            // string value.
            return JsonConvert.DeserializeObject<Dictionary<string, List<Dictionary<string, string>>>>(json);
        }
    }
}
