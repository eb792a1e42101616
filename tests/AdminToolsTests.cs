/*
 * Drives the admin SQL console and the site file editor over HTTP with a Client logged in as an
 * admin. It then checks both the returned pages and the database rows or files behind them through
 * the shared Site. Each test chains several requests on one client, so later steps depend on the
 * rows or file contents that earlier steps left.
 */
using System.IO;
using Xunit;

namespace mirenix.Tests
{
	/// <summary>
	/// Joining the site collection gives every test the same Site instance, and xUnit does not run
	/// the classes of one collection in parallel.
	/// </summary>
	[Collection("site")]
	public class AdminToolsTests
	{
		private readonly Site site;
		public AdminToolsTests(Site site) { this.site = site; }

		/// <summary>
		/// Clearing Page first makes the post go out as if no form had been loaded. The reply text
		/// is both returned and left in c.Page, where later assertions read it.
		/// </summary>
		private string Command(Client c, string sql)
		{
			c.Page = "";
			return c.Post("admin_doCommand.aspx", "body", sql);
		}

		[Fact]
		public void SqlConsoleRunsTheFourStatementsAndAddsEachResultToTheScreen()
		{
			var c = Client.Admin(site, "t_ann");
			Assert.Contains("操作成功", Command(c, "select userid,email from [user] where userid='t_ann'"));
			Assert.Contains("<td>t_ann@example.com</td>", c.Page);
			Assert.Contains("parent.commandScreen.document.body.innerHTML = parent.commandScreen.document.body.innerHTML + '<blockquote>' + info.innerHTML", c.Page);
			Assert.Contains("添加数据操作成功", Command(c, "insert into bbslink (name,link) values ('控制台','http://Example.com/')"));
			Assert.Equal("http://Example.com/", site.Sql("select link from bbslink where name='控制台'"));
			// The same delete sent as a GET query is not run, so the row count stays at 1.
			c.Get("admin_doCommand.aspx?body=" + System.Uri.EscapeDataString("delete from bbslink where name='控制台'"));
			Assert.Equal("1", site.Sql("select count(*) from bbslink where name='控制台'"));
			Assert.Contains("更新数据操作成功", Command(c, "update bbslink set bbstype=3 where name='控制台'"));
			Assert.Equal("3", site.Sql("select bbstype from bbslink where name='控制台'"));
			Assert.Contains("删除操作成功", Command(c, "delete from bbslink where name='控制台'"));
			Assert.Equal("0", site.Sql("select count(*) from bbslink where name='控制台'"));
			Assert.Contains("数据库操作错误", Command(c, "select * from nowhere"));
			Assert.Contains("no such table", c.Page);
			// The statement is echoed back HTML-encoded, so '<b>' shows as &lt;b&gt; with &#39;
			// quotes.
			Assert.Contains("操作语句：select &#39;&lt;b&gt;&#39;", Command(c, "select '<b>' as tag"));
			Assert.Contains("parent.commandScreen", Command(c, "sel"));
			// A plain user's client is sent to the admin login page, and the user table keeps its
			// rows.
			Assert.Contains("parent.parent.location.href='admin_login.aspx'", Command(Client.User(site, "t_bob"), "delete from [user]"));
			Assert.NotEqual("0", site.Sql("select count(*) from [user]"));
		}

		[Fact]
		public void FileEditorLoadsAndSavesSiteFilesOfTheListedKinds()
		{
			File.WriteAllText(site.Root + "/src/note.txt", "第一行");
			var c = Client.Admin(site, "t_cat");
			c.Get("Admin_EditText.aspx?PartsName=note.txt");
			Assert.Contains("value=\"" + site.Url + "note.txt\"", c.Page);
			Assert.Contains("第一行</textarea>", c.Page);
			// Button1 saves the textarea content over the file's text.
			c.Post("Admin_EditText.aspx?PartsName=note.txt", "HtmlContent", "改过了", "Button1", "保 存");
			Assert.Equal("改过了", File.ReadAllText(site.Root + "/src/note.txt"));
			// Growing the box gives 24 rows, and the following shrink gives 20 again.
			Assert.Contains("rows=\"24\"", c.Post("Admin_EditText.aspx?PartsName=note.txt", "HtmlContent", "改过了", "Add", "增大编辑框"));
			Assert.Contains("rows=\"20\"", c.Post("Admin_EditText.aspx?PartsName=note.txt", "HtmlContent", "改过了", "Reduce", "减小编辑框"));
			Assert.Contains("open('" + site.Url + "note.txt')", c.Post("Admin_EditText.aspx?PartsName=note.txt", "HtmlContent", "改过了", "Button2", "打开文件"));
			// A name with an apostrophe must not appear raw inside the open('...') call.
			c.Get("Admin_EditText.aspx?PartsName=it's.txt");
			Assert.DoesNotContain("it's.txt')", c.Post("Admin_EditText.aspx?PartsName=it's.txt", "HtmlContent", "", "Button2", "打开文件"));
			// Files outside the editable kinds, and paths that climb above the site root, get the
			// refusal page and no textarea.
			Assert.Contains("此文件不能在本系统上编辑！", c.Get("Admin_EditText.aspx?PartsName=bin/mirenix.dll"));
			Assert.DoesNotContain("<textarea", c.Page);
			Assert.Contains("此文件不能在本系统上编辑！", c.Get("Admin_EditText.aspx?PartsName=../../outside.txt"));
		}
	}
}
