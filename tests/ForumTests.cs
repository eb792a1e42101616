/*
 * Exercises the forum end to end: posting topics and replies, reading boards, topics and profiles,
 * searching, previewing and picking faces. Each step checks the HTML a Client gets back and the
 * rows Site.Sql reads from the database. Site.Sql returns a row's columns joined by '|', which is
 * why many assertions compare against such strings. The helpers are chained: a topic is posted,
 * its id is looked up by title, and that id is built into later URLs.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace mirenix.Tests
{
	[Collection("site")]
	public class ForumTests
	{
		private readonly Site site;

		public ForumTests(Site site)
		{
			this.site = site;
			// xUnit builds a new instance for every test, so the seed rows use insert or ignore to
			// survive being run again. Board 11 is seeded locked for the refusal checks.
			site.Sql("insert or ignore into bbsclass (id,class) values (10,'综合'); insert or ignore into bbsboard (boardid,boardname,classid) values (10,'灌水乐园',10);"
				+ "insert or ignore into bbsboard (boardid,boardname,classid,lockboard) values (11,'公告',10,1);");
		}

		/// <summary>
		/// Loads the announce form, then posts it with face2.gif as the chosen face, which later
		/// shows up as the post's pic column. Returns the page the post produced.
		/// </summary>
		private string NewTopic(Client c, string subject, string content = "<b>hello</b>")
		{
			c.Get("announce.aspx?boardid=10");
			return c.Post("announce.aspx?boardid=10", "subject", subject, "Editor1", content, "Expression", "face2.gif");
		}

		private string TopicId(string subject) { return site.Sql("select id from topic where title='" + subject + "'"); }

		/// <summary>
		/// Takes the action of the first post form on the current page. When there is none, the
		/// failed match yields an empty string.
		/// </summary>
		private string FormAction(Client c) { return Regex.Match(c.Page, "<form method=\"post\" action=\"([^\"]+)\"").Groups[1].Value; }

		[Fact]
		public void IndexListsTheBoardsAndLogsInThroughItsOwnForm()
		{
			new Client(site).Register("f_hal", "hal@example.com");
			var c = new Client(site);
			Assert.Contains("<a href=list.aspx?classid=10&boardid=10>灌水乐园</a>", c.Get("index.aspx"));
			// The login form found on the index page is posted to, not a fixed URL.
			Assert.Contains("登陆成功", c.Post(FormAction(c), "userid", "f_hal", "userpassword", "secret1"));
			Assert.Equal("f_hal", c.Cookie("userid"));
		}

		[Fact]
		public void BoardListsItsTopicsNewestFirst()
		{
			var c = Client.User(site, "f_ian");
			NewTopic(c, "列表一");
			NewTopic(c, "列表二");
			c.Get("list.aspx?classid=10&boardid=10");
			Assert.Contains("<a href=dispbbs.aspx?boardid=10&rootid=" + TopicId("列表二") + ">列表二</a>", c.Page);
			// The newer topic appears earlier in the page.
			Assert.True(c.Page.IndexOf("列表二") < c.Page.IndexOf("列表一"));
			Assert.Contains("<a href=\"announce.aspx?boardid=10\">发表新帖</a>", c.Page);
			Assert.Contains("该论坛版面不存在", c.Get("list.aspx?boardid=99"));
			Assert.Contains("请选择您要查看的论坛版面", c.Get("list.aspx"));
		}

		[Fact]
		public void TopicPageShowsThePostsCountsAViewAndTakesAQuickReply()
		{
			var c = Client.User(site, "f_jay");
			NewTopic(c, "看帖", "<i>正文</i>");
			string id = TopicId("看帖"), post = site.Sql("select id from bbs where rootid=" + id);
			c.Get("dispbbs.aspx?boardid=10&rootid=" + id);
			Assert.Contains("<i>正文</i>", c.Page);
			Assert.Contains("<a href=reannounce.aspx?boardid=10&rootid=" + id + "&act=quote&id=" + post + ">引用</a>", c.Page);
			Assert.Contains("<a href=changeAnn.aspx?boardid=10&id=" + post + ">编辑</a>", c.Page);
			// One view of the topic raises the first post's hits to 1.
			Assert.Equal("1", site.Sql("select hits from bbs where id=" + post));
			Assert.Contains("回复帖子成功", c.Post(FormAction(c), "Body", "快回"));
			// Replies get type 1, while a topic's first post has type 0. A quick reply that names
			// no face stores face1.gif.
			Assert.Equal("f_jay|快回|face1.gif", site.Sql("select userid,content,pic from bbs where rootid=" + id + " and type=1"));
			Assert.Contains("该帖子不存在", c.Get("dispbbs.aspx?boardid=10&rootid=999999"));
		}

		[Fact]
		public void NewTopicWritesTheRowsAndRaisesTheCounters()
		{
			var c = Client.User(site, "f_ann");
			string before = site.Sql("select topicnum,bbsnum from bbs_sysconfig");
			Assert.Contains("发表帖子成功", NewTopic(c, "第一个主题", "<b>hello</b> world"));
			string id = TopicId("第一个主题");
			// The single row under the new topic holds the author, type 0, board and class 10, the
			// face, the raw HTML content and mark 1.
			Assert.Equal("f_ann|0|10|10|face2.gif|<b>hello</b> world|1", site.Sql("select userid,type,boardid,classid,pic,content,mark from bbs where rootid=" + id));
			Assert.Equal(id + "|第一个主题|f_ann", site.Sql("select articleid,title,adduser from bbsboard where boardid=10"));
			// After one topic, the new author has 1 article and cyf 2.
			Assert.Equal("1|2", site.Sql("select articles,cyf from [user] where userid='f_ann'"));
			// The site-wide topic and post counters each go up by exactly one.
			string[] b = before.Split('|'), a = site.Sql("select topicnum,bbsnum from bbs_sysconfig").Split('|');
			Assert.Equal(int.Parse(b[0]) + 1, int.Parse(a[0]));
			Assert.Equal(int.Parse(b[1]) + 1, int.Parse(a[1]));
			// A second topic with the same title is accepted, so the lookup takes the larger topic
			// id to reach the newer one.
			NewTopic(c, "第一个主题", "又一次");
			Assert.Equal("又一次", site.Sql("select content from bbs where rootid=(select max(id) from topic where title='第一个主题')"));
		}

		[Fact]
		public void NewTopicRefusesBadInputAndBoards()
		{
			var c = Client.User(site, "f_bob");
			Assert.Contains("请输入您要发帖子的主题", NewTopic(c, ""));
			Assert.Contains("请输入您要发帖子的内容", NewTopic(c, "empty", ""));
			// A subject of 26 characters is over the limit.
			Assert.Contains("主题长度不得超过", NewTopic(c, new string('长', 26)));
			Assert.Contains("该论坛版面已被锁定", c.Get("announce.aspx?boardid=11"));
			c.Get("announce.aspx?boardid=10");
			// A BoardID form field that names the locked board is refused, even though the URL
			// names board 10.
			Assert.Contains("该论坛版面已被锁定", c.Post("announce.aspx?boardid=10", "BoardID", "11", "subject", "锁着", "Editor1", "y", "Expression", "face2.gif"));
			Assert.Contains("论坛发生未知错误", c.Get("announce.aspx?boardid=99"));
			c.Get("announce.aspx?boardid=10");
			// A wrong userpassword field is refused, even though the client is logged in.
			Assert.Contains("该用户输入的密码错误", c.Post("announce.aspx?boardid=10", "subject", "x", "Editor1", "y", "userpassword", "wrong"));
			Assert.Contains("您还尚未登陆", new Client(site).Get("announce.aspx?boardid=10"));
			// None of the refused attempts wrote a post.
			Assert.Equal("0", site.Sql("select count(*) from bbs where userid='f_bob'"));
		}

		[Fact]
		public void ReplyWritesThePostAndQuotesAnother()
		{
			var c = Client.User(site, "f_cat");
			NewTopic(c, "回复我", "原文");
			string id = TopicId("回复我"), post = site.Sql("select id from bbs where rootid=" + id);
			c.Get("reannounce.aspx?boardid=10&rootid=" + id + "&act=quote&id=" + post);
			Assert.Contains("[quote]原文[/quote]</textarea>", c.Page);
			Assert.Contains("请输入您要回复的帖子的内容", c.Post("reannounce.aspx?boardid=10&rootid=" + id, "Editor1", ""));
			// Raising usergrade inside the bbslogin cookie does not change the class recorded for
			// the user in the online table.
			var login = c.Cookies.GetCookies(new System.Uri(site.Url))["bbslogin"];
			login.Value = login.Value.Replace("usergrade=1", "usergrade=19");
			c.Get("reannounce.aspx?boardid=10&rootid=" + id);
			Assert.Equal("注册用户", site.Sql("select userclass from online where userid='f_cat'"));
			// The external comeurl sent with the reply does not appear in the resulting page.
			Assert.Contains("回复帖子成功", c.Post("reannounce.aspx?boardid=10&rootid=" + id, "Editor1", "我的回复", "comeurl", "http://example.org/"));
			Assert.DoesNotContain("example.org", c.Page);
			Assert.Equal("1|我的回复", site.Sql("select type,content from bbs where rootid=" + id + " and type=1"));
			Assert.Equal("1|f_cat|我的回复", site.Sql("select hf,lastuserid,lastcontent from topic where id=" + id));
			Assert.Equal("1", site.Sql("select hf from bbs where rootid=" + id + " and type=0"));
			// Together, the topic and the reply leave the author at 2 articles and cyf 3, one of
			// each above a lone topic.
			Assert.Equal("2|3", site.Sql("select articles,cyf from [user] where userid='f_cat'"));
		}

		[Fact]
		public void QuickReplyTakesAPostFromAnotherPagesForm()
		{
			var c = Client.User(site, "f_dan");
			NewTopic(c, "快速回复");
			string id = TopicId("快速回复");
			// Clearing Page makes the post arrive as if from another page's form, so it carries
			// every field the quick reply reads.
			c.Page = "";
			c.Post("reannounce.aspx?boardid=10&rootid=" + id, "action", "quickhf", "userid", "f_dan", "userpassword", "secret1", "Body", "快",
				"pic", "face1.gif", "classid", "10", "boardid", "10", "rootid", id, "email", "yes", "sign", "", "comeurl", "index.aspx");
			Assert.Contains("回复帖子成功", c.Page);
			// email=yes is stored as remail 1, and a quick reply gets mark 0 where a new topic
			// gets 1.
			Assert.Equal("快|face1.gif|1|0", site.Sql("select content,pic,remail,mark from bbs where rootid=" + id + " and type=1"));
			Assert.Equal("1", site.Sql("select hf from topic where id=" + id));
			c.Page = "";
			Assert.Contains("请输入您要回复的帖子的内容", c.Post("reannounce.aspx?boardid=10&rootid=" + id, "action", "quickhf", "userid", "f_dan", "userpassword", "secret1", "Body", ""));
		}

		[Fact]
		public void EditChangesTheAuthorsPostAndTheTopicTitle()
		{
			var c = Client.User(site, "f_eve");
			NewTopic(c, "旧标题");
			string id = TopicId("旧标题"), post = site.Sql("select id from bbs where rootid=" + id);
			// A different user asking to edit the post is refused.
			Assert.Contains("您无权修改该帖子", Client.User(site, "f_eve2").Get("changeAnn.aspx?boardid=10&id=" + post));
			c.Get("changeAnn.aspx?boardid=10&id=" + post);
			Assert.Contains("value=\"旧标题\"", c.Page);
			Assert.Contains("帖子修改成功", c.Post("changeAnn.aspx?boardid=10&id=" + post, "subject", "新标题", "Editor1", "改过了"));
			// The new title is written to the post, the topic and the board's latest-topic title.
			Assert.Equal("新标题|改过了", site.Sql("select title,content from bbs where id=" + post));
			Assert.Equal("新标题", site.Sql("select title from topic where id=" + id));
			Assert.Equal("新标题", site.Sql("select title from bbsboard where boardid=10"));
		}

		[Fact]
		public void ProfileShowsTheUserAndTheirLatestPosts()
		{
			var c = Client.User(site, "f_fay");
			NewTopic(c, "资料里的主题");
			// HTML characters put in the stored name check that the profile page encodes them.
			site.Sql("update [user] set username='Tom & <Jerry>' where userid='f_fay'");
			c.Get("userinfo.aspx?u=f_fay");
			Assert.Contains("f_fay@example.com", c.Page);
			Assert.Contains("Tom &amp; &lt;Jerry&gt;", c.Page);
			Assert.Contains("资料里的主题</a>", c.Page);
			Assert.Contains("文章 1 篇", c.Page);
			Assert.Contains("无此用户的身份资料", c.Get("userinfo.aspx?u=nobody_here"));
			Assert.Contains("请选择您要查看的用户资料的用户名", c.Get("userinfo.aspx"));
			Assert.Contains("您还没有登陆", new Client(site).Get("userinfo.aspx?u=f_fay"));
		}

		[Fact]
		public void SearchFindsPostsAndPagesThroughThem()
		{
			var c = Client.User(site, "f_gus");
			Assert.Contains("name=\"keyword\"", c.Get("search.aspx"));
			// Twenty-one topics fill more than one result page. The first page shows 搜索20, the
			// newest, and page 2 shows 搜索0 but not 搜索1.
			for (int i = 0; i < 21; i++) NewTopic(c, "搜索" + i);
			c.Get("search.aspx?keyword=" + System.Uri.EscapeDataString("搜索"));
			Assert.Contains("共 21 条", c.Page);
			Assert.Contains("搜索20</a>", c.Page);
			Assert.Contains("page=2\">[2]</a>", c.Page);
			c.Get("search.aspx?keyword=" + System.Uri.EscapeDataString("搜索") + "&page=2");
			Assert.Contains("搜索0</a>", c.Page);
			Assert.DoesNotContain("搜索1</a>", c.Page);
			// After one reply, action=2 reports 22 where the topic count was 21, so it counts the
			// reply as well.
			Assert.Contains("共 21 条", c.Get("search.aspx?action=1"));
			c.Get("reannounce.aspx?boardid=10&rootid=" + TopicId("搜索0"));
			c.Post("reannounce.aspx?boardid=10&rootid=" + TopicId("搜索0"), "Editor1", "回");
			Assert.Contains("共 22 条", c.Get("search.aspx?action=2"));
			Assert.Contains("查看新帖", c.Get("search.aspx?action=3"));
			// Giving 搜索7 the most hits puts it ahead of 搜索8 under action=4.
			site.Sql("update bbs set hits=999999 where title='搜索7'");
			c.Get("search.aspx?action=4");
			Assert.True(c.Page.IndexOf("搜索7</a>") < c.Page.IndexOf("搜索8</a>"));
		}

		[Fact]
		public void PreviewShowsThePostedSubjectAndContent()
		{
			var c = new Client(site);
			// The subject is HTML-encoded, while the content is rendered as HTML.
			c.Post("preview.aspx", "subject", "预览<标题>", "content", "<b>粗体</b>");
			Assert.Contains("预览&lt;标题&gt;", c.Page);
			Assert.Contains("<b>粗体</b>", c.Page);
		}

		[Fact]
		public void SmileysOfferFacesThatExist()
		{
			var c = new Client(site);
			Assert.Contains("insert('face1.gif')", c.Get("smiles.aspx"));
			Assert.Contains("opener.document.getElementById(\"Editor1\")", c.Page);
			// The face image is served as GIF data, which begins with GIF8.
			Assert.StartsWith("GIF8", c.Get("face/face1.gif"));
		}
	}
}
