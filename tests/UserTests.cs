/*
 * Covers registration, login, fast login and logout. It reads the response pages, the cookies the
 * client holds and the rows in [user], online and bbs_sysconfig. The password the Client helpers
 * use by default is stored as the fixed hex digest these tests compare against, and the same
 * digest goes into the userpassword cookie at login.
 */
using Xunit;

namespace mirenix.Tests
{
	[Collection("site")]
	public class UserTests
	{
		private readonly Site site;
		public UserTests(Site site) { this.site = site; }

		[Fact]
		public void RegisterStoresTheUserWithAnMd5Password()
		{
			var c = new Client(site);
			// The register page shows the terms first, and the form with submitform appears only
			// after the agree button is posted.
			c.Get("register.aspx");
			Assert.Contains("服务条款", c.Page);
			Assert.DoesNotContain("submitform", c.Page);
			c.Post("register.aspx", "Button1", "我同意");
			Assert.Contains("submitform", c.Page);
			c.Register("reg_ann", "ann@example.com");
			Assert.Contains("注册成功", c.Page);
			// The user row holds the digest rather than the password, along with the given email,
			// sex 男 and grade 1.
			Assert.Equal("E5E7446966619E5DF23DF17C0E146570|ann@example.com|男|1", site.Sql("select userpassword,email,sex,grade from [user] where userid='reg_ann'"));
			Assert.Equal("reg_ann", site.Sql("select lastuser from bbs_sysconfig"));
		}

		[Fact]
		public void RegisterRefusesATakenUserIdOrEmail()
		{
			var c = new Client(site);
			c.Register("reg_bob", "bob@example.com");
			Assert.Contains("你所注册的用户名已经存在", c.Register("reg_bob", "bob2@example.com"));
			Assert.Contains("该Email地址已经被注册", c.Register("reg_bob2", "bob@example.com"));
			// A too-short password sends the form back, and only the first reg_bob row exists
			// afterwards.
			Assert.Contains("submitform", c.Register("reg_bob3", "bob3@example.com", "short"));
			Assert.Equal("1", site.Sql("select count(*) from [user] where userid like 'reg_bob%'"));
		}

		[Fact]
		public void LoginSetsTheCookieAndRecordsTheVisitorOnline()
		{
			var c = new Client(site);
			c.Register("log_cat", "cat@example.com");
			Assert.Contains("登陆成功", c.Login("log_cat"));
			Assert.Equal("log_cat", c.Cookie("userid"));
			Assert.Equal("E5E7446966619E5DF23DF17C0E146570", c.Cookie("userpassword"));
			Assert.Equal("log_cat|127.0.0.1|用户登陆", site.Sql("select userid,ip,stats from online where id='127001'"));
			// Logging in once counts one visit in times.
			Assert.Equal("1", site.Sql("select times from [user] where userid='log_cat'"));
		}

		[Fact]
		public void LoginRefusesAnUnknownUserAndAWrongPassword()
		{
			var c = new Client(site);
			c.Register("log_dan", "dan@example.com");
			Assert.Contains("你所输入的登录用户ID不存在", c.Login("log_nobody"));
			Assert.Contains("您输入的密码有误", c.Login("log_dan", "wrong1"));
			// Neither failure sets the userid cookie.
			Assert.Equal("", c.Cookie("userid"));
		}

		[Fact]
		public void FastLoginTakesAPostFromAnotherPagesForm()
		{
			var c = new Client(site);
			c.Register("log_eve", "eve@example.com");
			c.Get("login.aspx");
			// Clearing Page makes the posts below arrive without the login page's form, as if from
			// another page.
			c.Page = "";
			Assert.Contains("您输入的密码有误", c.Post("login.aspx?action=fastlogin", "userid", "log_eve", "userpassword", "wrong1"));
			Assert.Contains("登陆成功", c.Post("login.aspx?action=fastlogin", "userid", "log_eve", "userpassword", "secret1"));
			Assert.Equal("log_eve", c.Cookie("userid"));
			// A visitor without the cookie: the refresh that sets it loses the post, and the page answers without it.
			Assert.Contains("你所输入的登录用户ID不存在", new Client(site).Get("login.aspx?action=fastlogin"));
		}

		[Fact]
		public void LogoutDropsTheOnlineRowAndClearsTheCookie()
		{
			var c = Client.User(site, "log_fay");
			Assert.Equal("1", site.Sql("select count(*) from online where userid='log_fay'"));
			Assert.Contains("退出登陆", c.Get("logout.aspx"));
			// Logging out deletes the user's online row, empties the userid cookie and redirects
			// to index.aspx.
			Assert.Equal("0", site.Sql("select count(*) from online where userid='log_fay'"));
			Assert.Equal("", c.Cookie("userid"));
			Assert.Contains("URL=index.aspx", c.Page);
			// A visitor who is not logged in still gets the logout page.
			Assert.Contains("退出登陆", new Client(site).Get("logout.aspx"));
		}
	}
}
