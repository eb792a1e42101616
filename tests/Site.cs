using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace mirenix.Tests
{
	// Builds and serves a copy of the site, with a fresh database, on a free loopback port through ./start.sh.
	public class Site : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "mirenix-test-" + Guid.NewGuid().ToString("N"));
		public readonly string Url;
		private readonly Process server;

		public Site()
		{
			string repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
			foreach (string file in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(repo, file);
				bool wanted = rel == "start.sh" || rel == "mirenix.csproj" || rel.StartsWith("src/") || rel.StartsWith("stubs/");
				if (!wanted || rel.StartsWith("src/bin/") || rel.StartsWith("src/App_Data/mirenix.db")) continue;
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, rel)));
				File.Copy(file, Path.Combine(Root, rel));
			}
			// Test-only pages: one gives this client's session the admin rights that admin_login.aspx grants;
			// the other reads the check code that ValidateCode.aspx drew, as a person reads the image.
			File.WriteAllText(Path.Combine(Root, "src/test_admin.aspx"),
				"<%@ Page language=\"c#\" %><% Session[\"adminid\"] = \"admin\"; Session[\"adminLevel\"] = \"true\"; %>ok");
			File.WriteAllText(Path.Combine(Root, "src/test_code.aspx"), "<%@ Page language=\"c#\" %><%= Session[\"ValidateCode\"] %>");
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			server = Process.Start(new ProcessStartInfo("bash", Root + "/start.sh " + port) { RedirectStandardOutput = true, RedirectStandardError = true });
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			var http = new HttpClient();
			for (int i = 0; i < 300; i++)
			{
				try { if (http.GetAsync(Url + "index.aspx").Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
				Thread.Sleep(1000);
			}
			throw new Exception("the site did not start");
		}

		// Runs SQL on the site's database with the sqlite3 shell; rows come back as "a|b" lines.
		public string Sql(string sql)
		{
			var p = Process.Start(new ProcessStartInfo("sqlite3", "-cmd \".timeout 5000\" " + Root + "/src/App_Data/mirenix.db") { RedirectStandardInput = true, RedirectStandardOutput = true });
			p.StandardInput.Write(sql);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd().Trim();
			p.WaitForExit();
			return output;
		}

		public void Dispose()
		{
			server.Kill(true);
			server.WaitForExit();
			Directory.Delete(Root, true);
		}
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<Site> { }

	// A browser: a cookie jar, and form posts that carry the last page's __VIEWSTATE and __EVENTVALIDATION.
	public class Client
	{
		public readonly CookieContainer Cookies = new CookieContainer();
		private readonly HttpClient http;
		private readonly Site site;
		public string Page = "";

		public Client(Site site)
		{
			this.site = site;
			http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true });
		}

		// Pages answer a first visit with a meta refresh that sets the bbslogin cookie: follow it once.
		public string Get(string path)
		{
			Page = http.GetStringAsync(site.Url + path).Result;
			if (Page.StartsWith("<meta http-equiv=refresh content=\"0;"))
				Page = http.GetStringAsync(site.Url + path).Result;
			return Page;
		}

		// Posts what a browser would send from the last page's first form (text, hidden, password, checked boxes), then the given fields.
		public string Post(string path, params string[] fields)
		{
			var form = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Page.Split("</form>")[0], "<input[^>]*>"))
			{
				string Attr(string name) => WebUtility.HtmlDecode(Regex.Match(m.Value, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
				string type = Attr("type");
				if (Attr("name") != "" && (type == "text" || type == "hidden" || type == "password" || m.Value.Contains("checked")))
					form[Attr("name")] = Attr("value");
			}
			foreach (Match m in Regex.Matches(Page.Split("</form>")[0], "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				Match o = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
				form[m.Groups[1].Value] = (o.Success ? o : Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"")).Groups[1].Value;
			}
			for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
			Page = http.PostAsync(site.Url + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
			return Page;
		}

		// Clicks the first postback link with this text that stands after the given mark, as a grid's edit or page links.
		public string Click(string path, string text, string after = "", params string[] fields)
		{
			string target = Regex.Match(Page.Substring(Page.IndexOf(after)), "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + text + "</a>").Groups[1].Value;
			return Post(path, fields.Concat(new[] { "__EVENTTARGET", target, "__EVENTARGUMENT", "" }).ToArray());
		}

		public string Cookie(string key)
		{
			Cookie c = Cookies.GetCookies(new Uri(site.Url))["bbslogin"];
			return c == null ? null : WebUtility.UrlDecode(Regex.Match(c.Value, "(^|&)" + key + "=([^&]*)").Groups[2].Value);
		}

		public string Register(string userid, string email, string password = "secret1")
		{
			Get("register.aspx");
			Post("register.aspx", "Button1", "我同意");
			return Post("register.aspx", "username", userid, "password", password, "rpassword", password,
				"question", "q", "answer", "a", "email", email, "sex", "sex", "submitform", "注 册");
		}

		public string Login(string userid, string password = "secret1")
		{
			Get("login.aspx");
			return Post("login.aspx", "userid", userid, "userpassword", password, "CookieDate", "0", "comeurl", "index.aspx", "button1", "登 陆");
		}

		// A new user, registered and logged in.
		public static Client User(Site site, string userid)
		{
			var c = new Client(site);
			c.Register(userid, userid + "@example.com");
			c.Login(userid);
			return c;
		}

		// A logged-in user whose session holds the admin rights.
		public static Client Admin(Site site, string userid)
		{
			var c = User(site, userid);
			c.Get("test_admin.aspx");
			return c;
		}
	}
}
