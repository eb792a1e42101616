/*
 * Shows one topic with all its posts. It reads rootid from the query string, looks up the topic's
 * title, class and board to build the breadcrumb, adds one to the hit count, then appends one
 * table row per post, in id order, to str_body for the page markup to print. Errors collect in
 * errmsg as list items; when there are any, the pageinfo panel shows them and main stays hidden.
 * The bbslogin cookie's userid and password are read into public fields.
 */
namespace mirenix
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		dispbbs：显示主题及其全部回复，带快速回复表单。
	/// </summary>
	public class dispbbs : System.Web.UI.Page
	{
		OleDbCommand command;
		OleDbDataReader rs;
		public config obj=new config();
		public string errmsg="";
		public string str_body="";
		public string title="";
		public string userid="";
		public string userpassword="";
		public string justurl="";
		public int rootid;
		public int boardid;
		public string classid="";
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.WebControls.Label classname;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected int intRunTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bbsname.Text=obj.bbsname;
			pageinfo.Visible=false;
			main.Visible=false;
			justurl=Request.RawUrl;
			HttpCookie aCookie=Request.Cookies["bbslogin"];
			if (aCookie != null)
			{
				userid=aCookie["userid"];
				userpassword=aCookie["userpassword"];
			}
			obj.open();
			// A missing or non-numeric rootid fails TryParse and leaves rootid at 0.
			if(!int.TryParse(Request.QueryString["rootid"],out rootid))
			{
				errmsg+="<li>请选择您要查看的帖子！</li>";
			}
			else
			{
				command=new OleDbCommand("select title,classid,boardid from [topic] where id = ?",obj.mdbconn);
				command.Parameters.Add(new OleDbParameter("?",rootid));
				rs=command.ExecuteReader();
				if(!rs.Read())
				{
					// The reader is closed on both paths before getname and the later commands use
					// the same connection.
					rs.Close();
					errmsg+="<li>该帖子不存在或已被删除！</li>";
				}
				else
				{
					// The title is encoded once here and then inserted as it is into the
					// breadcrumb.
					title=Server.HtmlEncode(rs.GetValue(0).ToString());
					classid=rs.GetValue(1).ToString();
					boardid=Convert.ToInt32(rs.GetValue(2));
					rs.Close();
					classname.Text=" → <a href=index.aspx?classid="+classid+">"+obj.getname(int.Parse(classid),1)+"</a> → <a href=list.aspx?classid="+classid+"&boardid="+boardid+">『 "+obj.getname(boardid,2)+" 』</a> → "+title;

					// Only rows of this rootid whose type is 0 gain a hit.
					command=new OleDbCommand("update [bbs] set hits = hits + 1 where rootid = ? and type = 0",obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("?",rootid));
					command.ExecuteNonQuery();

					command=new OleDbCommand("select id,userid,pic,title,content,addtime from [bbs] where rootid = ? order by id",obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("?",rootid));
					rs=command.ExecuteReader();
					while(rs.Read())
					{
						// The user id is URL-encoded in the link and HTML-encoded in the text, the
						// post title is HTML-encoded, and the content column is written as stored;
						// the quote and edit links carry the post id.
						str_body+="<tr bgcolor="+obj.tablebodycolor+"><td width=15% valign=top><img src=face/"+rs.GetValue(2)+" border=0> <a href=userinfo.aspx?u="+Server.UrlEncode(rs.GetValue(1).ToString())+">"+Server.HtmlEncode(rs.GetValue(1).ToString())+"</a></td>"
							+"<td valign=top><b>"+Server.HtmlEncode(rs.GetValue(3).ToString())+"</b><br>"+rs.GetValue(4)+"<br><br><font color=gray>"+rs.GetValue(5)+"</font>"
							+" <a href=reannounce.aspx?boardid="+boardid+"&rootid="+rootid+"&act=quote&id="+rs.GetValue(0)+">引用</a> <a href=changeAnn.aspx?boardid="+boardid+"&id="+rs.GetValue(0)+">编辑</a></td></tr>";
					}
					rs.Close();
					main.Visible=true;
				}
			}
			if(errmsg!="")
			{
				pageinfo.Visible=true;
				Label1.Text=errmsg;
			}
			// Closed on every path, error paths included, before the run time is measured.
			obj.mdbconn.Close();
			intRunTime=(int)(DateTime.Now-obj.dtStartTime).TotalMilliseconds;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
