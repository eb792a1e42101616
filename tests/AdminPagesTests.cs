/*
 * Drives the admin pages through an admin client and checks each effect both in the returned HTML
 * and in the database through site.Sql, which returns one row's values joined by a vertical bar.
 * Each test uses its own user ids and its own id range (201, 301, 401 and so on), so tests sharing
 * one site do not collide. Board loads an admin_board.aspx action before posting, because a post
 * builds on the page loaded last. AfterRestart polls until the site serves pages again after
 * Web.config is rewritten.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace mirenix.Tests
{
	[Collection("site")]
	public class AdminPagesTests
	{
		private readonly Site site;
		public AdminPagesTests(Site site) { this.site = site; }

		private string Board(Client c, string query, params string[] fields)
		{
			c.Get("admin_board.aspx?action=" + query);
			return c.Post("admin_board.aspx?action=" + query, fields);
		}

		// A saved Web.config restarts the application; a request that comes during the restart is lost.
		private string AfterRestart(string name)
		{
			string page = "";
			// At most 20 tries, two seconds apart, which is about 40 seconds; it returns the last
			// page even if the name never appeared.
			for (int i = 0; i < 20 && !page.Contains(name); i++)
			{
				Thread.Sleep(2000);
				// A failed request throws AggregateException, which is swallowed so the loop tries
				// again.
				try { page = new Client(site).Get("login.aspx"); } catch (System.AggregateException) { }
			}
			return page;
		}

		[Fact]
		public void ConfigWritesTheSettingsBackAndTheSiteServesThem()
		{
			var c = Client.Admin(site, "p_ann");
			Assert.Contains("value=\"App_Data/mirenix.db\"", c.Get("admin_config.aspx"));
			Assert.Contains("<option selected=\"selected\" value=\"access\">", c.Page);
			// Kept so that finally can write the file back and wait until the first name is served
			// again.
			string original = File.ReadAllText(site.Root + "/src/Web.config");
			try
			{
				// The restart that the saved Web.config sets off may cut this answer off (see README): the file and the site tell.
				try { c.Post("admin_config.aspx", "newsname", "新名字论坛", "Button1", "保存设置"); } catch (System.AggregateException) { }
				Assert.Contains("value=\"新名字论坛\"", File.ReadAllText(site.Root + "/src/Web.config"));
				Assert.Contains("<span id=\"bbsname\">新名字论坛</span>", AfterRestart("新名字论坛"));
				// The database path must come through the save unchanged.
				Assert.Contains("value=\"App_Data/mirenix.db\"", File.ReadAllText(site.Root + "/src/Web.config"));
			}
			finally
			{
				File.WriteAllText(site.Root + "/src/Web.config", original);
				// Waits for the restart to finish so that later tests do not run into it.
				AfterRestart("mirenix 论坛");
			}
		}

		[Fact]
		public void ClassesGetTheProposedNumberAndRefuseOneInUse()
		{
			var c = Client.Admin(site, "p_bob");
			// Example: with classes up to id 7 the form should propose 8; with no classes, ifnull
			// gives 0 and 1 is proposed.
			string next = (int.Parse(site.Sql("select ifnull(max(id),0) from bbsclass")) + 1).ToString();
			c.Get("admin_board.aspx?action=addclass");
			Assert.Contains("value=\"" + next + "\"", c.Page);
			// This post sends no add_calssid, so the class takes the proposed number.
			Assert.Contains("更新成功", c.Post("admin_board.aspx?action=addclass", "b_classname", "新分类", "Button2", "添 加"));
			Assert.Equal("新分类", site.Sql("select class from bbsclass where id=" + next));
			// Posting the same number again must be refused.
			Assert.Contains("您输入的序号和其他分类序号相同", Board(c, "addclass", "b_classname", "又一个", "add_calssid", next, "Button2", "添 加"));
			Assert.Contains("分类名：新分类", c.Get("admin_board.aspx"));
		}

		[Fact]
		public void BoardsAreAddedEditedAndMovedUnderTheirOwnClass()
		{
			var c = Client.Admin(site, "p_cat");
			site.Sql("insert into bbsclass (id,class) values (201,'甲'); insert into bbsclass (id,class) values (202,'乙');"
				+ "insert into [user] (userid,username) values ('p_m1','版主一'); insert into [user] (userid,username) values ('p_m2','版主二');");
			c.Get("admin_board.aspx?action=add&id=201");
			Assert.Contains("<option selected=\"selected\" value=\"201\">", c.Page);
			Assert.Contains("论坛添加成功", c.Post("admin_board.aspx?action=add&id=201", "boardtype", "甲版", "newboardid", "201", "content", "说明", "boardmaster", "版主一,版主二", "Button1", "保 存"));
			Assert.Equal("甲版|201|0", site.Sql("select boardname,classid,lockboard from bbsboard where boardid=201"));
			// Naming users as moderators sets each one's grade to 19, the value config.grade shows
			// as moderator.
			Assert.Equal("19|19", site.Sql("select (select grade from [user] where userid='p_m1'),(select grade from [user] where userid='p_m2')"));
			// A second board with number 201 is refused, even under another class.
			Assert.Contains("您不能指定和别的论坛一样的序号", Board(c, "add&id=202", "boardtype", "乙版", "newboardid", "201", "content", "说明", "Button1", "保 存"));
			site.Sql("insert into topic (boardid,title) values (201,'t'); insert into bbs (boardid,title) values (201,'t');");
			c.Get("admin_board.aspx?action=edit&editid=201");
			Assert.Contains("<option selected=\"selected\" value=\"201\">", c.Page);
			// Renumbering 201 to 203 must keep the name and class, apply the lock, and carry the
			// topic and post rows along.
			Assert.Contains("修改论坛成功", c.Post("admin_board.aspx?action=edit&editid=201", "newboardid", "203", "lockboard", "1", "Button1", "保 存"));
			Assert.Equal("甲版|201|1", site.Sql("select boardname,classid,lockboard from bbsboard where boardid=203"));
			// Expected counts: one topic and one post under 203, and no post left under 201.
			Assert.Equal("1|1|0", site.Sql("select (select count(*) from topic where boardid=203),(select count(*) from bbs where boardid=203),(select count(*) from bbs where boardid=201)"));
			Assert.Contains("admin_board.aspx?action=edit&editid=203", c.Get("admin_board.aspx"));
		}

		[Fact]
		public void ModeSetsTheBoardModeAndItsVipUsers()
		{
			var c = Client.Admin(site, "p_dan");
			site.Sql("insert into bbsboard (boardid,boardname,classid) values (301,'模式',1);");
			// The vipuser lines, with CRLF breaks and a trailing break, are stored comma-joined
			// with no empty entries.
			Assert.Contains("添加用户：tom,alice", Board(c, "mode&boardid=301", "boardskin", "4", "vipuser", "tom\r\nalice\r\n", "Button3", "保 存"));
			Assert.Equal("4|tom,alice", site.Sql("select boardskin,boarduser from bbsboard where boardid=301"));
			c.Get("admin_board.aspx?action=mode&boardid=301");
			Assert.Contains("<option selected=\"selected\" value=\"4\">", c.Page);
			// CRLF is reduced to LF so the check holds whichever line break the textarea holds.
			Assert.Contains("tom\nalice</textarea>", c.Page.Replace("\r\n", "\n"));
		}

		[Fact]
		public void OrdersRenamesOrRenumbersAClassWithItsBoards()
		{
			var c = Client.Admin(site, "p_eve");
			site.Sql("insert into bbsclass (id,class) values (401,'旧'); insert into bbsclass (id,class) values (402,'占用'); insert into bbsboard (boardid,boardname,classid) values (401,'b',401);");
			c.Get("admin_board.aspx?action=orders&id=401");
			// Without newid, only the class name changes.
			Assert.Contains("更新成功", c.Post("admin_board.aspx?action=orders&id=401", "orderclassname", "新", "Button4", "保 存"));
			Assert.Contains("您输入的序号和其他分类序号相同", Board(c, "orders&id=401", "newid", "402", "Button4", "保 存"));
			Assert.Contains("更新成功", Board(c, "orders&id=401", "newid", "403", "Button4", "保 存"));
			Assert.Equal("新", site.Sql("select class from bbsclass where id=403"));
			// Renumbering the class also moves its boards' classid.
			Assert.Equal("403", site.Sql("select classid from bbsboard where boardid=401"));
		}

		[Fact]
		public void DeletingABoardOrAClassTakesTheirPostsAlong()
		{
			var c = Client.Admin(site, "p_fay");
			site.Sql("insert into bbsclass (id,class) values (501,'删'); insert into bbsboard (boardid,boardname,classid) values (501,'b1',501);"
				+ "insert into bbsboard (boardid,boardname,classid) values (502,'b2',501); insert into topic (boardid) values (501); insert into topic (boardid) values (502);"
				+ "insert into bbs (boardid) values (501); insert into bbs (boardid) values (502);");
			// Deleting board 501 removes its topics and posts and leaves those of board 502.
			Assert.Contains("并删除这个版面的所有帖子", c.Get("admin_board.aspx?action=del&boardid=501"));
			Assert.Equal("0|0|0|1", site.Sql("select (select count(*) from bbsboard where boardid=501),(select count(*) from topic where boardid=501),(select count(*) from bbs where boardid=501),(select count(*) from bbs where boardid=502)"));
			Assert.Contains("删除分类成功", c.Get("admin_board.aspx?action=del1&id=501"));
			// Deleting the class removes its remaining board together with that board's topics and
			// posts.
			Assert.Equal("0|0|0|0", site.Sql("select (select count(*) from bbsclass where id=501),(select count(*) from bbsboard where classid=501),(select count(*) from topic where boardid=502),(select count(*) from bbs where boardid=502)"));
		}

		[Fact]
		public void UsersAreListedEditedAndDeletedWithTheirPosts()
		{
			// Eleven extra users make the list reach a second page; insert or ignore lets a rerun
			// keep the existing rows.
			for (int i = 0; i < 11; i++) site.Sql("insert or ignore into [user] (userid) values ('p_zz" + i + "')");
			site.Sql("insert into [user] (userid,username) values ('p_gus','古斯'); insert into topic (userid) values ('p_gus'); insert into bbs (userid) values ('p_gus');");
			site.Sql("update [user] set grade=0 where userid='p_gus'");
			var c = Client.Admin(site, "p_hal");
			// The first row's user id is the value of the ctl00 field in that row.
			string first = Regex.Match(c.Get("admin_user.aspx"), "value=\"([^\"]*)\"[^>]*ctl00\"").Groups[1].Value;
			c.Click("admin_user.aspx", "2");
			Assert.NotEqual(first, Regex.Match(c.Page, "value=\"([^\"]*)\"[^>]*ctl00\"").Groups[1].Value);
			c.Get("admin_user.aspx");
			// Sorting by grade must put p_gus first, whose grade was set to 0 above.
			c.Click("admin_user.aspx", "等级");
			Assert.Equal("p_gus", Regex.Match(c.Page, "value=\"([^\"]*)\"[^>]*ctl00\"").Groups[1].Value);
			c.Get("admin_user.aspx");
			c.Click("admin_user.aspx", "编辑", "value=\"p_gus\"");
			// The row's control prefix is read so the update can fill the boxes ctl01, ctl02 and
			// ctl05 that the next assert reads back as username, grade and cyf.
			string row = Regex.Match(c.Page, "value=\"p_gus\"[^>]*name=\"(outboxnr\\$ctl\\d+\\$)ctl00\"").Groups[1].Value;
			c.Click("admin_user.aspx", "更新", "value=\"p_gus\"", row + "ctl01", "新名", row + "ctl02", "19", row + "ctl05", "7");
			Assert.Equal("新名|19|7", site.Sql("select username,grade,cyf from [user] where userid='p_gus'"));
			c.Click("admin_user.aspx", "删除", "value=\"p_gus\"");
			// Deleting the user also removes that user's topics and posts.
			Assert.Equal("0|0|0", site.Sql("select (select count(*) from [user] where userid='p_gus'),(select count(*) from topic where userid='p_gus'),(select count(*) from bbs where userid='p_gus')"));
		}

		[Fact]
		public void DeletingAUserRemovesThatUserAloneWhenNamesAreEmpty()
		{
			new Client(site).Register("p_del", "del@example.com");
			site.Sql("insert into topic (userid) values ('p_del');");
			var c = Client.Admin(site, "p_kip");
			// With the admin's name blank as well, the delete must still remove only the chosen
			// user and keep the admin's row.
			site.Sql("update [user] set username='' where userid='p_kip'");
			c.Get("admin_user.aspx");
			c.Click("admin_user.aspx", "删除", "value=\"p_del\"");
			Assert.Equal("0|0|1", site.Sql("select (select count(*) from [user] where userid='p_del'),(select count(*) from topic where userid='p_del'),(select count(*) from [user] where userid='p_kip')"));
			Assert.DoesNotContain("value=\"p_del\"", c.Page);
		}

		[Fact]
		public void LinksAreAddedListedEditedAndDeleted()
		{
			var c = Client.Admin(site, "p_ivy");
			c.Get("Admin_Link_Add.aspx");
			c.Post("Admin_Link_Add.aspx", "name", "示例", "link", "http://example.com/", "bbscontent", "简介", "bbstype", "1", "btnSave", "添 加");
			Assert.Equal("http://example.com/|简介|1", site.Sql("select link,bbscontent,bbstype from bbslink where name='示例'"));
			c.Get("Admin_Link_List.aspx");
			Assert.Contains("value=\"示例\"", c.Page);
			c.Click("Admin_Link_List.aspx", "编辑", "value=\"示例\"");
			// The ctl01 field of the row that holds the name gives the prefix for the update's
			// fields.
			string row = Regex.Match(c.Page, "value=\"示例\"[^>]*name=\"(bbslink\\$ctl\\d+\\$)ctl01\"").Groups[1].Value;
			c.Click("Admin_Link_List.aspx", "更新", "value=\"示例\"", row + "ctl01", "示例二", row + "ctl04", "0");
			Assert.Equal("0", site.Sql("select bbstype from bbslink where name='示例二'"));
			c.Click("Admin_Link_List.aspx", "删除", "value=\"示例二\"");
			Assert.Equal("0", site.Sql("select count(*) from bbslink where name like '示例%'"));
		}

		[Fact]
		public void StatisticsMoveTodayIntoYesterdayOnceADay()
		{
			// Every board's today count is reset, then one board gets 5, and the totals become
			// today 5, yesterday 2 and high 3.
			site.Sql("update bbsboard set todaynum=0; insert into bbsboard (boardid,boardname,classid,todaynum) values (601,'s',1,5);"
				+ "update bbs_sysconfig set todaynum=5, yestodaynum=2, highnum=3;");
			var c = Client.Admin(site, "p_jon");
			c.Get("admin_Tiezi.aspx");
			Assert.Contains("今日最新帖共计 — <font color=red>5</font>", c.Post("admin_Tiezi.aspx", "Button1", "开始统计"));
			// Example: today's 5 moves to yesterday, the high rises from 3 to 5 because 5 > 3, and
			// today drops to 0.
			Assert.Equal("0|5|5", site.Sql("select todaynum,yestodaynum,highnum from bbs_sysconfig"));
			Assert.Equal("0", site.Sql("select sum(todaynum) from bbsboard"));
			// A second run on the same day is refused and its button is disabled.
			Assert.Contains("一天只能执行一次该程序", c.Get("admin_Tiezi.aspx"));
			Assert.Contains("disabled", c.Page);
		}

		[Fact]
		public void SystemMessagesGoToListedOrAllUsers()
		{
			var c = Client.Admin(site, "p_kim");
			c.Get("admin_Tiezi.aspx");
			// A list naming one existing user and one unknown user sends a single message and
			// names the unknown one.
			c.Post("admin_Tiezi.aspx", "touser", "p_kim,p_ghost", "topic", "通知", "message", "内容");
			Assert.Contains("共发出 <font color=red>1</font> 条", c.Page);
			Assert.Contains("p_ghost", c.Page);
			Assert.Equal("系统管理员|通知|内容|0", site.Sql("select fromer,title,content,haveread from message where touser='p_kim'"));
			// The all-users entry sends to every user whose lockuser is not 1, counted here
			// beforehand.
			string users = site.Sql("select count(*) from [user] where lockuser <> 1");
			c.Get("admin_Tiezi.aspx");
			Assert.Contains("共发出 <font color=red>" + users + "</font> 条", c.Post("admin_Tiezi.aspx", "touser", "[所有人]", "topic", "全体", "message", "m"));
			Assert.Equal(users, site.Sql("select count(*) from message where title='全体'"));
		}
	}
}
