/*
 * Registers a new forum user in two steps. A first GET shows the agreement panel, and
 * checkreg1_onclick then swaps it for the form, filling the user name from the query string.
 * reg_click runs only when the page validators pass: it rejects a user name or email that is
 * already taken, stores the password and the security answer as MD5 hashes, and updates the site's
 * user count and newest user. Panel visibility carries between steps because server controls keep
 * Visible in view state.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace mirenix
{
	public class register : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageerr;
		protected System.Web.UI.HtmlControls.HtmlGenericControl agree;
		protected System.Web.UI.HtmlControls.HtmlForm agreefrom;
		protected System.Web.UI.HtmlControls.HtmlForm reg1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl reg2;
		protected System.Web.UI.HtmlControls.HtmlInputText question;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button submitform;
		protected System.Web.UI.WebControls.Label bbsname;
		/// <summary>
		/// Every query reuses mycommand and rs on obj.mdbconn.
		/// </summary>
		OleDbCommand mycommand;
		OleDbDataReader rs;
		protected System.Web.UI.WebControls.RadioButton sex;
		protected System.Web.UI.WebControls.RadioButton sex1;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.HtmlControls.HtmlInputText paword;
		protected System.Web.UI.HtmlControls.HtmlInputText rpaword;

		protected System.Web.UI.HtmlControls.HtmlInputText answer;
		protected System.Web.UI.HtmlControls.HtmlInputText email;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputText rpassword;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		config obj = new config();
		protected int intRunTime;
		private void Page_Load(object sender, System.EventArgs e)
		{
			bbsname.Text = obj.bbsname;
			// The first request shows only the agreement; on postbacks the panels keep the
			// visibility that the last handler gave them.
			if(! Page.IsPostBack)
			{
				agree.Visible = true;
				reg2.Visible = false;
			}
			intRunTime = (int)(DateTime.Now - obj.dtStartTime).TotalMilliseconds;
		}

		public void checkreg1_onclick(object sender, System.EventArgs e)
		{    
			agree.Visible = false;
			reg2.Visible = true;
			// A missing userid gives an empty TextBox.Text, so the name field stays editable; any
			// given name is locked read-only.
			username.Text = Request.QueryString["userid"];
			if(username.Text != "") username.ReadOnly = true;
			intRunTime = (int)(DateTime.Now - obj.dtStartTime).TotalMilliseconds;
		}

		public void reg_click(object sender, System.EventArgs e){
			// When a validator fails, the registration is skipped and only the cleanup at the end
			// runs.
			if(Page.IsValid)
			{
				string pwd;  
				string answer1;
				int id = 0;
				obj.open();
				mycommand = new OleDbCommand("select userid from [user] where userid=@userid",obj.mdbconn);
				mycommand.Parameters.Add(new OleDbParameter("@userid",username.Text));
				rs = mycommand.ExecuteReader();
				// A name that is already taken keeps the form visible with an error and returns,
				// and the rest of the method is skipped.
				if(rs.Read())
				{
					obj.mdbconn.Close();
					agree.Visible = false;
					reg2.Visible = true;
					pageerr.InnerHtml = "<pre><font color=red><b>注册出错！！</b></font> 你所注册的用户名已经存在，请换名重试！</pre>";
					return;
				}
				rs.Close();
				mycommand = new OleDbCommand("select userid from [user] where email=@email",obj.mdbconn);
				mycommand.Parameters.Add(new OleDbParameter("@email",email.Value));
				rs = mycommand.ExecuteReader();
				if(rs.Read())
				{
					obj.mdbconn.Close();
					agree.Visible = false;
					reg2.Visible = true;
					pageerr.InnerHtml = "<pre><font color=red><b>注册出错！！</b></font> 该Email地址已经被注册，请换一个重试！</pre>";
					return;
				}
				rs.Close();

				// Produces uppercase hex MD5; reannounce.aspx compares the stored value against
				// this same form.
				pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Value,"md5");    //把密码用md5散列编码后保存到数据库
				answer1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(answer.Value,"md5");    //把问题答案用md5散列编码后保存到数据库 
				// The insert takes the user id back out of ViewState rather than from the TextBox.
				ViewState["userid"] = username.Text;
				string strsex;
				string sqlstring = "insert into [user] (userid,userpassword,sex,email,question,answer,opentime)values (@userid,@userpassword,@sex,@email,@question,@answer,now())";
				// Stores the Text of whichever radio button is checked; when sex is not checked,
				// sex1's text is used.
				if(sex.Checked == true)
					strsex = sex.Text;
				else
					strsex = sex1.Text;
				mycommand = new OleDbCommand(sqlstring,obj.mdbconn);
				mycommand.Parameters.Add(new OleDbParameter("@userid",ViewState["userid"]));
				mycommand.Parameters.Add(new OleDbParameter("@userpassword",pwd));
				mycommand.Parameters.Add(new OleDbParameter("@sex",strsex));
				mycommand.Parameters.Add(new OleDbParameter("@email",email.Value));
				mycommand.Parameters.Add(new OleDbParameter("@question",question.Value));
				mycommand.Parameters.Add(new OleDbParameter("@answer",answer1));
				mycommand.ExecuteNonQuery();
				// Raises allusernum by one and records this name as lastuser in the site-wide row.
				mycommand = new OleDbCommand("update [bbs_sysconfig] set lastuser = @lastuser, allusernum = allusernum + 1 ",obj.mdbconn);
				mycommand.Parameters.Add(new OleDbParameter("@lastuser",username.Text));
				mycommand.ExecuteNonQuery();
			
				// Reads back the new row's id, which becomes 0 when no row is found.
				mycommand = new OleDbCommand("select id from [user] where userid=@userid",obj.mdbconn);
				mycommand.Parameters.Add(new OleDbParameter("@userid",username.Text));
				rs = mycommand.ExecuteReader();
				if(rs.Read()) id = int.Parse(rs.GetValue(0).ToString());
				else id = 0;
				rs.Close();
				// The success message is a table using obj's colours, and both panels are hidden
				// so that only this message shows.
				pageerr.InnerHtml = "<table cellSpacing=1 cellPadding=3 width=97% align=center bgColor="+obj.tablebackcolor+"  border=0><tr><td background="+obj.tabletitlecolor+" align=center><b><span class=style1>注册成功：欢迎您的到来!</span></b></td><tr><td width=100% bgColor="+obj.tablebodycolor+"><br> <ul><li><a href=login.aspx>进入登陆页面</a> </li></ul></td></tr></table>";
				agree.Visible = false;
				reg2.Visible = false;
			}
			// mycommand is null when validation failed on the first click, since no command was
			// ever created.
			if(mycommand != null) mycommand.Dispose();
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
			intRunTime = (int)(DateTime.Now - obj.dtStartTime).TotalMilliseconds;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit; the button handlers are not
		/// wired in this method.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
