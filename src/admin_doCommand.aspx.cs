/*
 * Runs a SQL statement posted in the form field body against the database behind config and
 * reports the result. Page_Load checks the login cookie and the admin session, then picks
 * doSelect, doUpdate, doInsert or doDelete from the statement's first six characters; any other
 * statement is not run. Each handler opens obj's connection, runs the statement, and fills
 * pageinfo with a success or error block that echoes the HTML-encoded SQL. It then closes and
 * disposes the connection. Label1 finally carries a script that appends the info element's HTML to
 * a commandScreen frame in the parent window.
 */
namespace mirenix
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		admin_doCommand 的摘要说明。
	/// </summary>
	public class admin_doCommand : System.Web.UI.Page
	{
		public config obj = new config();
		protected string errmsg="";
		protected string userid="";
		/// <summary>
		/// Shared by the three non-query handlers; only one handler runs per request, so they never
		/// use it at the same time.
		/// </summary>
		private System.Data.OleDb.OleDbCommand command;


		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl info;
		protected System.Web.UI.WebControls.Label pageinfo;
		protected System.Web.UI.WebControls.DataGrid selectGrid;

		protected string str_sbody="";
		protected string strSql = "";
		protected bool founderr = false;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// 在此处放置用户代码以初始化页面

			HttpCookie myCookie = Request.Cookies["bbslogin"];
			// Unlike the other admin pages, a missing cookie here resets bbslogin and shows an
			// alert asking to run the command again, rather than redirecting.
			if (myCookie == null || myCookie.ToString() == "")
			{	
				HttpCookie	Cookie	=	new	HttpCookie("bbslogin");
				Cookie["userid"]	=	"";
				Cookie["userpassword"]	=	"";
				Cookie["usergrade"]	=	"0";
				Cookie["savedate"]	=	"0";
				Response.Cookies.Add(Cookie);
				Response.Write("<script>alert('请重新执行此命令');</script>");
				Response.End();
			}
			else
			{
				userid=myCookie["userid"].ToString();
				if (userid == "" || userid == null)
				{
					founderr = true;
					errmsg=errmsg + "<li>您尚未登陆，无权执行此操作！</li>";
				}

				// Returns instead of ending the response, so the rest of the page still renders
				// after the error text, but no statement runs.
				if (founderr == true)
				{
					Response.Write("<p align=center><font color=red>"+errmsg+"</font></p>");
					return;
				}
				if (Session["adminid"]==null || Session["adminLevel"]==null)//权限不正确
				{
					Response.Write("<script>alert('您已经操作超时，请重新登陆管理！');parent.parent.location.href='admin_login.aspx';</script>");
					Response.End();
				}

				// Starting state: only info is shown until a handler reveals the grid and the
				// result label.
				info.Visible = true;
				pageinfo.Visible = false;
				selectGrid.Visible = false;
				// A request without a body field keeps that starting state and skips the Label1
				// script.
				if (Request.Form["body"] == null) 
				{
					return;		
				}
				strSql = Request.Form["body"].ToString().Trim();
			

				//验证是什么操作
				int head = Math.Min(6,strSql.Length);
				int index_Select = strSql.IndexOf("select",0,head,StringComparison.OrdinalIgnoreCase);
				int index_Update = strSql.IndexOf("update",0,head,StringComparison.OrdinalIgnoreCase);
				int index_Insert = strSql.IndexOf("insert",0,head,StringComparison.OrdinalIgnoreCase);
				int index_Delete = strSql.IndexOf("delete",0,head,StringComparison.OrdinalIgnoreCase);
				// At most one of these keywords can start at index 0, so the order of the checks
				// does not change which handler runs.
				if (index_Select == 0) 
				{
					doSelect(strSql);
				}
				else if (index_Update == 0) 
				{
					doUpdate(strSql);
				}
				else if (index_Insert == 0) 
				{
					doInsert(strSql);
				}
				else if (index_Delete == 0) 
				{
					doDelete(strSql);
				}
			
				//输出命令到输出框
				Label1.Text = "<script>parent.commandScreen.document.body.innerHTML = parent.commandScreen.document.body.innerHTML + '<blockquote>' + info.innerHTML + '</blockquote>';</script>";
			}
		}
		//读取数据
		protected void doSelect(string sql)
		{
			// Fills a table named default and binds it to selectGrid. A failure in Fill is caught
			// and shown with the exception text. The connection is closed after the try/catch, so
			// it is closed on both paths; a failure in obj.open itself is not caught.
			obj.open();
			DataSet ds = new DataSet();
			
			OleDbDataAdapter ada = new OleDbDataAdapter(sql,obj.mdbconn);
			try
			{
				ada.Fill(ds,"default");
				selectGrid.DataSource = ds.Tables["default"].DefaultView;
				selectGrid.DataBind();
				selectGrid.Visible = true;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=blue>操作成功！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"90%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">共提取符合条件的记录 <font color=red></font> 条</td></tr></table>";
			}
			catch(Exception e) 
			{
				selectGrid.Visible = false;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=red>数据库操作错误！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"95%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">"+Server.HtmlEncode(e.ToString()) + "</td></tr></table>";
			}
			// Releases the DataSet and adapter on both the success and error paths before the
			// connection is closed.
			ds.Clear();
			ds.Dispose();
			ada.Dispose();
			//关闭数据库连接
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
		}
		//更新数据
		protected void doUpdate(string sql)
		{
			// doUpdate, doInsert and doDelete share one shape and differ only in the wording of
			// the success message, so a change to one usually belongs in all three.
			obj.open();
			command = new OleDbCommand(sql,obj.mdbconn);
			try
			{
				command.ExecuteNonQuery();
				selectGrid.Visible = true;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=blue>更新数据操作成功！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"90%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">共更新符合条件的记录 <font color=red></font> 条</td></tr></table>";
			}
			catch(Exception e) 
			{
				selectGrid.Visible = false;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=red>数据库操作错误！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"95%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">"+Server.HtmlEncode(e.ToString()) + "</td></tr></table>";
			}
			// Disposal and closing follow the catch, so the connection ends whether or not the
			// statement succeeded.
			command.Dispose();
			//关闭数据库连接
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
		}
		//添加一条数据
		protected void doInsert(string sql)
		{
			obj.open();
			// Same flow as doUpdate; the success block here has no count text.
			command = new OleDbCommand(sql,obj.mdbconn);
			try
			{
				command.ExecuteNonQuery();
				selectGrid.Visible = true;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=blue>添加数据操作成功！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"90%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +"> <font color=red></font> </td></tr></table>";

			}
			catch(Exception e) 
			{
				selectGrid.Visible = false;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=red>数据库操作错误！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"95%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">"+Server.HtmlEncode(e.ToString()) + "</td></tr></table>";

			}
			command.Dispose();
			//关闭数据库连接
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
		}
		//删除数据
		protected void doDelete(string sql)
		{
			obj.open();
			// Same flow as doUpdate, with delete wording in the success block.
			command = new OleDbCommand(sql,obj.mdbconn);
			try
			{
				command.ExecuteNonQuery();
				selectGrid.Visible = true;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=blue>删除操作成功！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"90%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">共删除符合条件的记录 <font color=red></font> 条</td></tr></table>";
			}
			catch(Exception e) 
			{
				selectGrid.Visible = false;
				pageinfo.Visible = true;
				pageinfo.Text = "<font color=red>数据库操作错误！ </font>操作语句：" + Server.HtmlEncode(sql) + "<br><br><table cellSpacing=\"1\" cellPadding=\"3\" width=\"95%\" align=\"center\" border=\"0\" bgcolor="+ obj.tablebackcolor +"><tr><td background="+ obj.tabletitlecolor +">"+Server.HtmlEncode(e.ToString()) + "</td></tr></table>";
			}
			command.Dispose();
			//关闭数据库连接
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
		}

		#region Web 窗体设计器生成的代码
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
