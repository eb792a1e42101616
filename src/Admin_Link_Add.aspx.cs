/*
 * Adds a row to the bbslink table from an admin form. Page_Load only checks access: a missing
 * bbslogin cookie sends the user to login, an empty userid prints an error and stops, and a
 * missing admin session redirects the parent window to admin_login.aspx. btnSave_Click reads five
 * text boxes from Table1 and inserts their text with positional parameters. It is wired in
 * InitializeComponent, which Page_Init calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace mirenix
{
	/// <summary>
	/// Admin_Link_Add 的摘要说明。
	/// </summary>
	public class Admin_Link_Add : System.Web.UI.Page
	{
		protected System.Data.OleDb.OleDbDataAdapter myadapter;
		private	OleDbCommand	mycommand;//创建
		protected System.Web.UI.WebControls.Table Table1;
		protected System.Web.UI.WebControls.Button btnSave;
		/// <summary>
		/// Supplies open() and the mdbconn connection that the insert runs on.
		/// </summary>
		public config obj = new config();
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageerr;//输出html用的

		private	OleDbDataReader	rs;//定一个数据指针
		protected	System.Data.DataSet ds=new System.Data.DataSet();
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		public	string	dbpath;
		private	OleDbDataAdapter	myDataAdapter;
		private	System.Data.DataSet	myDataSet	=	new	System.Data.DataSet();
		protected	bool	founderr	=	false;
		protected string errmsg="";
		protected string userid="";

		/// <summary>
		/// The Init hookup is made in the constructor because this page has no OnInit override;
		/// Page_Init then wires the button and Load handlers.
		/// </summary>
		public Admin_Link_Add()
		{
			this.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			HttpCookie	myCookie	=	Request.Cookies["bbslogin"];
			if (myCookie==null || myCookie.ToString()=="")
			{	
				HttpCookie	Cookie	=	new	HttpCookie("bbslogin");
				Cookie["userid"]	=	"";
				Cookie["userpassword"]	=	"";
				Cookie["usergrade"]	=	"0";
				Cookie["savedate"]	=	"0";
				Response.Cookies.Add(Cookie);
				Response.Write("<meta http-equiv=refresh content=\"0;URL=login.aspx\">");
				Response.End();
			}
			else
			{
				userid=	myCookie["userid"].ToString();
				if (userid==""||userid==null)
				{
					founderr	=	true;
					errmsg	=	errmsg+"<li>您尚未登陆，无权执行此操作！</li>";
				}

				// Only the empty-userid check above sets founderr, so this prints that message and
				// ends the response.
				if (founderr==true)
				{
					Response.Write("<p align=center><font color=red>"	+	errmsg	+	"</font></p>");
					Response.End();
				}



				if (Session["adminid"]	==	null	||	Session["adminLevel"]	==	null)//权限不正确
				{
					Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
					Response.End();
				}



			}

		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//读取数据到变量
			TextBox	_name;//创建记录标题
			TextBox	_link;
			TextBox	_bbscontent;
			TextBox	_bbstype;
			TextBox	_bbslogo;
			// Each ID must name a TextBox inside Table1; if one is missing, FindControl gives null
			// and reading its Text below throws.
			_name=	(TextBox)Table1.FindControl("name");
			_link=	(TextBox)Table1.FindControl("link");
			_bbscontent=	(TextBox)Table1.FindControl("bbscontent");
			_bbstype=	(TextBox)Table1.FindControl("bbstype");
			_bbslogo=	(TextBox)Table1.FindControl("bbslogo");

			// The insert runs only when every validator on the page passed; otherwise nothing is
			// written and ValidationSummary1 can show the errors.
			if (this.Page.IsValid)//通过验证
			{	
				obj.open();//打开数据库	
				//插入数据
				string strSql	=	"insert into bbslink (name,link,bbscontent,bbstype,bbslogo)values (?,?,?,?,?)";	
				mycommand	=	new	OleDbCommand(strSql,obj.mdbconn);	
				mycommand.Parameters.Add(new OleDbParameter("@name",_name.Text));
				mycommand.Parameters.Add(new OleDbParameter("@link",_link.Text));
				mycommand.Parameters.Add(new OleDbParameter("@bbscontent",_bbscontent.Text));
				mycommand.Parameters.Add(new OleDbParameter("@bbstype",_bbstype.Text));
				mycommand.Parameters.Add(new OleDbParameter("@bbslogo",_bbslogo.Text));
				mycommand.ExecuteNonQuery();		
				obj.mdbconn.Close();//关闭数据库连接
			}
		}
	}
}
