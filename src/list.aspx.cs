/*
 * Lists a board's topics, highest id first. It parses boardid, finds the board's class to build
 * the breadcrumb, then appends one row per topic to str_body, each linking to dispbbs.aspx.
 * Problems go into errmsg and appear in the pageinfo panel, while main stays hidden.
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
	///		list：版面的主题列表。
	/// </summary>
	public class list : System.Web.UI.Page
	{
		OleDbCommand command;
		OleDbDataReader rs;
		public config obj=new config();
		public string errmsg="";
		public string str_body="";
		public int boardid;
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
			obj.open();
			// A missing or non-numeric boardid leaves it at 0 and adds the message.
			if(!int.TryParse(Request.QueryString["boardid"],out boardid))
			{
				errmsg+="<li>请选择您要查看的论坛版面！</li>";
			}
			else
			{
				command=new OleDbCommand("select classid from [bbsboard] where boardid = ?",obj.mdbconn);
				command.Parameters.Add(new OleDbParameter("?",boardid));
				object classid=command.ExecuteScalar();
				// Null means no board has this id.
				if(classid==null)
				{
					errmsg+="<li>该论坛版面不存在！</li>";
				}
				else
				{
					classname.Text=" → <a href=index.aspx?classid="+classid+">"+obj.getname(Convert.ToInt32(classid),1)+"</a> → <a href=list.aspx?classid="+classid+"&boardid="+boardid+">『 "+obj.getname(boardid,2)+" 』</a>";
					// Columns are read by position: id, title, userid, hf, addtime; hf and addtime
					// are written as stored.
					command=new OleDbCommand("select id,title,userid,hf,addtime from [topic] where boardid = ? order by id desc",obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("?",boardid));
					rs=command.ExecuteReader();
					while(rs.Read())
					{
						// Topic titles and user ids are encoded here, and the link carries both
						// boardid and the topic id as rootid.
						str_body+="<tr bgcolor="+obj.tablebodycolor+"><td><a href=dispbbs.aspx?boardid="+boardid+"&rootid="+rs.GetValue(0)+">"+Server.HtmlEncode(rs.GetValue(1).ToString())+"</a></td><td><a href=userinfo.aspx?u="+Server.UrlEncode(rs.GetValue(2).ToString())+">"+Server.HtmlEncode(rs.GetValue(2).ToString())+"</a></td><td>"+rs.GetValue(3)+"</td><td>"+rs.GetValue(4)+"</td></tr>";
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
			// Closed on the error paths too, before the run time is measured.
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
