/*
 * Checks the admin login and admin password pages against a running site. AdminLogin loads the
 * login form, fetches the code image so that a code is stored in session, reads that code back
 * through test_code.aspx, then posts the form with the code or with a wrong one. The tests share
 * the site collection, so the password test restores the stored value in finally.
 */
using System;
using System.Net;
using Xunit;

namespace mirenix.Tests
{
	[Collection("site")]
	public class AdminLoginTests
	{
		private readonly Site site;
		public AdminLoginTests(Site site) { this.site = site; }

		private string AdminLogin(Client c, string password, bool rightCode = true)
		{
			c.Get("admin_login.aspx");
			// The image request must come first, because ValidateCode.aspx is what puts the code
			// in session; every GIF file begins with GIF8.
			Assert.StartsWith("GIF8", c.Get("ValidateCode.aspx"));
			string code = c.Get("test_code.aspx");
			Assert.Matches("^[A-Z0-9]{4}$", code);
			// Loaded again because a post builds on the page fetched last, which at this point is
			// the code text.
			c.Get("admin_login.aspx");
			// Sending the code in lower case checks that the comparison ignores case; 0000 can
			// never match, since the code alphabet has no 0.
			return c.Post("admin_login.aspx", "adminid", "admin", "adminpwd", password, "validate", rightCode ? code.ToLower() : "0000", "button1", "登 陆");
		}

		[Fact]
		public void AdminLoginNeedsTheCodeShownAndThePassword()
		{
			var c = Client.User(site, "a_ann");
			Assert.Contains("您输入的校验码有误", AdminLogin(c, "admin", false));
			Assert.Contains("您输入的密码有误", AdminLogin(c, "wrong"));
			Assert.Contains("src=\"admin_left.aspx\"", AdminLogin(c, "admin"));
			// A client without a user cookie is sent on to index.aspx by a three-second refresh.
			Assert.Contains("content=\"3;URL=index.aspx\"", new Client(site).Get("admin_login.aspx"));
		}

		[Fact]
		public void AdminPagesSendVisitorsWithoutTheAdminSessionToTheLogin()
		{
			var c = Client.User(site, "a_bob");
			foreach (string page in new[] { "admin_main.aspx", "admin_pwd.aspx", "admin_Sqlcommand.aspx", "admin_user.aspx" })
				Assert.Contains("parent.location.href='admin_login.aspx'", c.Get(page));
			var nobody = new Client(site);
			// A cookie that carries only usergrade=0 and names no user must still be refused.
			nobody.Cookies.Add(new Uri(site.Url), new Cookie("bbslogin", "usergrade=0"));
			Assert.Contains("您尚未登陆，无权执行此操作", nobody.Get("admin_main.aspx"));
			Assert.Contains("您尚未登陆，无权执行此操作", nobody.Get("admin_Sqlcommand.aspx"));
			// An admin's form, posted back by a visitor with the default cookie, which names no user: the save handler does not run.
			var visitor = new Client(site);
			visitor.Get("index.aspx");
			// The visitor posts an admin's form page as its own, so the handler gets valid form
			// state but a cookie that names no user.
			visitor.Page = Client.Admin(site, "a_bob2").Get("Admin_Link_Add.aspx");
			Assert.Contains("您尚未登陆，无权执行此操作", visitor.Post("Admin_Link_Add.aspx", "name", "无权", "link", "http://example.com/", "bbscontent", "x", "bbstype", "1", "btnSave", "添 加"));
			Assert.Equal("0", site.Sql("select count(*) from bbslink where name='无权'"));
		}

		[Fact]
		public void AdminPasswordChangeNeedsTheOldPasswordAndTakesEffect()
		{
			var c = Client.Admin(site, "a_cat");
			try
			{
				c.Get("admin_pwd.aspx");
				Assert.Contains("原密码错误", c.Post("admin_pwd.aspx", "oldpassword", "wrong", "Password", "newpass1", "rPassword", "newpass1", "Submit", "修 改"));
				// The refused change must leave the stored password as it was.
				Assert.Equal("21232F297A57A5A743894A0E4A801FC3", site.Sql("select adminpwd from admin where adminid='admin'"));
				Assert.Contains("密码修改成功", c.Post("admin_pwd.aspx", "oldpassword", "admin", "Password", "newpass1", "rPassword", "newpass1", "Submit", "修 改"));
				Assert.Contains("您输入的密码有误", AdminLogin(c, "admin"));
				Assert.Contains("src=\"admin_left.aspx\"", AdminLogin(c, "newpass1"));
			}
			finally
			{
				site.Sql("update admin set adminpwd='21232F297A57A5A743894A0E4A801FC3' where adminid='admin'");
			}
		}
	}
}
