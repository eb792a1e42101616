/*
 * Holds the forum settings read from appSettings and one OLE DB connection that each page creates,
 * opens through open() and closes itself. The constructor builds the connection string either from
 * the Access file path mapped on the server or from the full string in mssqlpath. The query
 * helpers call open() first and bind values by position through ? placeholders, so the order of
 * AddWithValue calls must follow the order of the placeholders in the SQL. The other helpers build
 * shared HTML pieces, mask words and check return addresses.
 */
namespace mirenix
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Configuration;
	using System.Web;

	/// <summary>
	///		config：论坛的设置、数据库连接和各页面共用的方法。
	/// </summary>
	public class config : IDisposable
	{
		/// <summary>
		/// Set when the object is created, that is when the page is constructed; pages subtract it
		/// to get their run time.
		/// </summary>
		public DateTime dtStartTime = DateTime.Now;
		public OleDbConnection mdbconn;
		public string bbsname = ConfigurationManager.AppSettings["newsname"];
		public string tablebackcolor = ConfigurationManager.AppSettings["tablebackcolor"];
		public string tabletitlecolor = ConfigurationManager.AppSettings["tabletitlecolor"];
		public string tablebodycolor = ConfigurationManager.AppSettings["tablebodycolor"];

		public config()
		{
			string strconn;
			// Any other value, including a missing setting, uses the mssqlpath string as it
			// stands.
			if (ConfigurationManager.AppSettings["datapath"] == "access")
				strconn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + HttpContext.Current.Server.MapPath(ConfigurationManager.AppSettings["databasepath"]);
			else
				strconn = ConfigurationManager.AppSettings["mssqlpath"];
			mdbconn = new OleDbConnection(strconn);
		}

		//打开数据库连接（已打开则不再打开）
		public void open()
		{
			if (mdbconn.State != ConnectionState.Open)
				mdbconn.Open();
		}

		public void Dispose()
		{
			mdbconn.Dispose();
		}

		//验证用户名和（md5）密码
		public bool olelogin(string userid, string password)
		{
			open();
			OleDbCommand command = new OleDbCommand("select userid from [user] where userid = ? and userpassword = ?", mdbconn);
			command.Parameters.AddWithValue("?", userid);
			command.Parameters.AddWithValue("?", password);
			// True when any row matches; the password is compared exactly as passed in.
			return command.ExecuteScalar() != null;
		}

		//记录在线用户
		public void userlogin(string userid, string pagename, string ip, int grade, string id)
		{
			open();
			OleDbCommand command = new OleDbCommand("select id from [online] where id = ?", mdbconn);
			command.Parameters.AddWithValue("?", id);
			// An existing id means an update, otherwise an insert; both statements take the same
			// five values in the same order, which is why the parameters are added once, after the
			// choice.
			if (command.ExecuteScalar() != null)
				command = new OleDbCommand("update [online] set userid = ?, userclass = ?, ip = ?, stats = ?, lastime = now() where id = ?", mdbconn);
			else
				command = new OleDbCommand("insert into [online] (userid,userclass,ip,stats,id,startime,lastime) values (?, ?, ?, ?, ?, now(), now())", mdbconn);
			command.Parameters.AddWithValue("?", userid);
			// The userclass column gets the grade name rather than the number, and the stats
			// column gets pagename.
			command.Parameters.AddWithValue("?", this.grade(grade, 1));
			command.Parameters.AddWithValue("?", ip);
			command.Parameters.AddWithValue("?", pagename);
			command.Parameters.AddWithValue("?", id);
			command.ExecuteNonQuery();
		}

		//用户的等级，取自用户表（cookie 里的等级由浏览器改得了）
		public int usergrade(string userid)
		{
			open();
			OleDbCommand command = new OleDbCommand("select grade from [user] where userid = ?", mdbconn);
			command.Parameters.AddWithValue("?", userid);
			// A user with no row gives 0, which grade() shows as a guest.
			return Convert.ToInt32(command.ExecuteScalar() ?? 0);
		}

		//用户等级名称
		public string grade(int grade, int way)
		{
			// Example: 19 or more gives the moderator name, 1 to 18 a registered user, and 0 or
			// less a guest.
			if (grade >= 19) return "版主";
			if (grade > 0) return "注册用户";
			return "客人";
		}

		//way=1：分类名称；way=2：版面名称
		public string getname(int id, int way)
		{
			open();
			// Any way other than 1 reads a board name; an id with no row gives an empty string,
			// because Convert.ToString of null is empty.
			OleDbCommand command = new OleDbCommand(way == 1 ? "select class from [bbsclass] where id = ?" : "select boardname from [bbsboard] where boardid = ?", mdbconn);
			command.Parameters.AddWithValue("?", id);
			return Convert.ToString(command.ExecuteScalar());
		}

		//版面能否发帖：能则返回空串，否则返回原因
		public string status_bbsBoard(int boardid, int grade)
		{
			open();
			OleDbCommand command = new OleDbCommand("select lockboard from [bbsboard] where boardid = ?", mdbconn);
			command.Parameters.AddWithValue("?", boardid);
			object lockboard = command.ExecuteScalar();
			// No row gives the does-not-exist message and a lockboard of 1 the locked message; any
			// other value, NULL included, allows posting with an empty string.
			if (lockboard == null) return "<li>该论坛版面不存在！</li>";
			if (lockboard.ToString() == "1") return "<li>该论坛版面已被锁定，不能发帖！</li>";
			return "";
		}

		//字符串长度，汉字等非ASCII字符算两个
		public int Len(string s)
		{
			int len = 0;
			// Example: two ASCII letters followed by one Chinese character give 1 + 1 + 2 = 4.
			foreach (char c in s) len += c > 127 ? 2 : 1;
			return len;
		}

		//过滤脏话（设置 badword 中以逗号分隔的词）
		public string rebadword(string s)
		{
			// Each word is replaced by as many asterisks as it has characters; empty pieces from
			// doubled commas are skipped, since Replace with an empty search string throws.
			foreach (string word in ConfigurationManager.AppSettings["badword"].Split(','))
				if (word != "") s = s.Replace(word, new string('*', word.Length));
			return s;
		}

		//操作成功的提示框，几秒后转到 url
		public string finishstr(string title, string url, string items)
		{
			// The three-second refresh matches the closing text; title and items are inserted as
			// HTML.
			return "<meta http-equiv=refresh content=\"3;URL=" + url + "\"><table cellSpacing=1 cellPadding=3 width=97% align=center bgColor=" + tablebackcolor + " border=0><tr><td background=" + tabletitlecolor + " align=center><b>" + title + "</b></td></tr><tr><td width=100% bgColor=" + tablebodycolor + "><br><ul>" + items + "</ul>三秒后自动返回。</td></tr></table>";
		}

		//返回地址只留本站的，别的站点换成首页
		public string LocalUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return "index.aspx";
			}
			Uri uri;
			// An absolute URL is kept only for http or https on the same host as the current
			// request, on any port; other schemes or hosts go to index.aspx.
			if (Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				if ((uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
					&& string.Equals(uri.Host, HttpContext.Current.Request.Url.Host, StringComparison.OrdinalIgnoreCase))
				{
					return url;
				}
				return "index.aspx";
			}
			// Relative paths pass through, except those that start with // or a backslash, which
			// browsers can read as a path to another host.
			if (url.StartsWith("//") || url.StartsWith("\\") || url.StartsWith("/\\"))
			{
				return "index.aspx";
			}
			return url;
		}

		public OleDbCommand olemycommand(string sql)
		{
			return new OleDbCommand(sql, mdbconn);
		}

		public DataSet oleds(string sql, int start, int max, string table)
		{
			DataSet ds = new DataSet();
			// Keeps rows start through start+max-1 of the result, counted from zero; for example,
			// start 20 and max 10 keep rows 20 to 29, and max 0 keeps every row from start on.
			new OleDbDataAdapter(sql, mdbconn).Fill(ds, start, max, table);
			return ds;
		}
	}
}
