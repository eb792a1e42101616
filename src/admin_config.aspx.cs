/*
 * Lets an administrator view and change twenty site settings kept in Web.config. After the same
 * cookie and admin-session checks as the other admin pages, a first load calls Update_config. That
 * method reads Web.config into a DataSet and copies column 1 of rows 0 through 19 of its second
 * table into the form controls. btn_click does the reverse: it writes each control's value into
 * the same row, saves the DataSet to a side file and swaps it in over Web.config. Both methods
 * depend on that table's row order matching the fixed control order.
 */
namespace mirenix
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	/// <summary>
	///		admin_config 的摘要说明。
	/// </summary>
	public class admin_config : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox newsname;
		protected System.Web.UI.WebControls.TextBox newsurl;
		protected System.Web.UI.WebControls.TextBox copyright;
		protected System.Web.UI.WebControls.TextBox badword;
		protected System.Web.UI.WebControls.TextBox pagecount;
		protected System.Web.UI.WebControls.DropDownList mailsend;
		protected System.Web.UI.WebControls.TextBox smtpserver;
		protected System.Web.UI.WebControls.TextBox mailport;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.TextBox mailfrom;
		protected System.Web.UI.WebControls.TextBox mailadv;
		protected System.Web.UI.WebControls.DropDownList datapath;
		protected System.Web.UI.WebControls.TextBox databasepath;
		protected System.Web.UI.WebControls.TextBox mssqlpath;
		protected System.Web.UI.WebControls.TextBox body;
		protected System.Web.UI.WebControls.TextBox tablebackcolor;
		protected System.Web.UI.WebControls.TextBox tabletitlecolor;
		protected System.Web.UI.WebControls.TextBox tableleftcolor;
		protected System.Web.UI.WebControls.TextBox tablebodycolor;
		protected System.Web.UI.WebControls.Button Button1;
		public config obj = new config();
		protected System.Web.UI.HtmlControls.HtmlGenericControl message;
		protected string errmsg="";
		protected string userid="";
		protected bool founderr = false;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			HttpCookie	myCookie = Request.Cookies["bbslogin"];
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
				userid=myCookie["userid"].ToString();
				if (userid==""||userid==null)
				{
					founderr=true;
					errmsg=errmsg+"<li>您尚未登陆，无权执行此操作！</li>";
				}

				// founderr can only be true here through the empty-userid check, so the message
				// printed is that one and Response.End stops the page.
				if (founderr==true)
				{
					Response.Write("<p align=center><font color=red>"+errmsg+"</font></p>");
					Response.End();
				}


				if (Session["adminid"] == null || Session["adminLevel"] == null) 
				{
					Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
					Response.End();
				}
				// Fills the form only on first load; on postback the controls keep what the user
				// typed, so btn_click saves those values and not the file's.
				if (!(Page.IsPostBack)) 
				{
					Update_config();
				}
				
			}
		}
		protected void btn_click(object sender, System.EventArgs e)
		{
			// Tables[1] is the second table that ReadXml infers from the element nesting of
			// Web.config, and column 1 is treated as each setting's value. Adding, removing or
			// reordering entries in that section shifts every index below.
			string pathstr=System.Web.HttpContext.Current.Server.MapPath("Web.config");
			DataSet ds = new DataSet();
			try 
			{
				ds.ReadXml(pathstr);
				ds.Tables[1].Rows[0][1] = newsname.Text;
				ds.Tables[1].Rows[1][1] = newsurl.Text;
				ds.Tables[1].Rows[2][1] = copyright.Text;
				ds.Tables[1].Rows[3][1] = badword.Text;
				ds.Tables[1].Rows[4][1] = pagecount.Text;
				// SelectedItem is null when no item is selected, and reading Value then throws
				// into the catch below, so nothing is written.
				ds.Tables[1].Rows[5][1] = mailsend.SelectedItem.Value;
				ds.Tables[1].Rows[6][1] = smtpserver.Text;
				ds.Tables[1].Rows[7][1] = mailport.Text;
				ds.Tables[1].Rows[8][1] = username.Text;
				ds.Tables[1].Rows[9][1] = password.Text;
				ds.Tables[1].Rows[10][1] = mailfrom.Text;
				ds.Tables[1].Rows[11][1] = mailadv.Text;
				ds.Tables[1].Rows[12][1] = datapath.SelectedItem.Value;
				ds.Tables[1].Rows[13][1] = databasepath.Text;
				ds.Tables[1].Rows[14][1] = mssqlpath.Text;
				ds.Tables[1].Rows[15][1] = body.Text;
				ds.Tables[1].Rows[16][1] = tablebackcolor.Text;
				ds.Tables[1].Rows[17][1] = tabletitlecolor.Text;
				ds.Tables[1].Rows[18][1] = tableleftcolor.Text;
				ds.Tables[1].Rows[19][1] = tablebodycolor.Text;
				ds.AcceptChanges();
				//Web.config 一改站点就重启，会打断正在写的文件：先写到旁边，再一次换上
				ds.WriteXml(pathstr + ".new");
				// File.Replace needs Web.config to exist already; passing null keeps no backup
				// copy of the old file.
				System.IO.File.Replace(pathstr + ".new", pathstr, null);
				ds.Clear();

				// The page asks for a fresh login because saving Web.config restarts the site, as
				// the note above says.
				message.InnerHtml = "<p align=center><font color=red>系统设置修改成功！！请重新 <a href='admin_login.aspx' target=_parent>登陆管理</a>。</font></p>";
			}
			catch (Exception x) 
			{
				// Shows the full exception text, stack included, and leaves the file unchanged
				// when the failure happened before the replace.
				message.InnerHtml = "<p align=center><font color=red>写入文件发生错误！！</font><br>错误如下：</p>" + x.ToString();
			}
		}
		/// <summary>
		/// Copies settings from Web.config into the controls using the same row indexes as
		/// btn_click, so the two methods must change together. There is no catch here: a missing
		/// file or fewer than twenty rows throws out of Page_Load.
		/// </summary>
		private void Update_config()
		{
			string pathstr=Server.MapPath("Web.config");
			DataSet ds = new DataSet();
			ds.ReadXml(pathstr);
			newsname.Text = ds.Tables[1].Rows[0][1].ToString();
			newsurl.Text = ds.Tables[1].Rows[1][1].ToString();
			copyright.Text = ds.Tables[1].Rows[2][1].ToString();
			badword.Text = ds.Tables[1].Rows[3][1].ToString();
			pagecount.Text = ds.Tables[1].Rows[4][1].ToString();
			// Marks every dropdown item whose Value equals row 5's value; if none matches, the
			// list keeps its default selection.
			for (int i = 0; i < mailsend.Items.Count;i++) 
			{
				if (mailsend.Items[i].Value == ds.Tables[1].Rows[5][1].ToString()) 
				{
					mailsend.Items[i].Selected = true;
				}
			}
			smtpserver.Text = ds.Tables[1].Rows[6][1].ToString();
			mailport.Text = ds.Tables[1].Rows[7][1].ToString();
			username.Text = ds.Tables[1].Rows[8][1].ToString();
			password.Text = ds.Tables[1].Rows[9][1].ToString();
			mailfrom.Text = ds.Tables[1].Rows[10][1].ToString();
			mailadv.Text = ds.Tables[1].Rows[11][1].ToString();
			// Same matching as for mailsend, against row 12's value.
			for (int i = 0; i < datapath.Items.Count;i++) 
			{
				if (datapath.Items[i].Value == ds.Tables[1].Rows[12][1].ToString()) 
				{
					datapath.Items[i].Selected = true;
				}
			}
			databasepath.Text = ds.Tables[1].Rows[13][1].ToString();
			mssqlpath.Text = ds.Tables[1].Rows[14][1].ToString();
			body.Text = ds.Tables[1].Rows[15][1].ToString();
			tablebackcolor.Text = ds.Tables[1].Rows[16][1].ToString();
			tabletitlecolor.Text= ds.Tables[1].Rows[17][1].ToString();
			tableleftcolor.Text = ds.Tables[1].Rows[18][1].ToString();
			tablebodycolor.Text = ds.Tables[1].Rows[19][1].ToString();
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
