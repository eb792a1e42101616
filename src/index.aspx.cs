/*
 * Builds the forum front page. When no bbslogin cookie arrives, it sends a default one with an
 * empty user and grade 0. It then lists every class with its boards from a single left-joined
 * query into str_body.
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
	///		index：论坛首页，列出各分类和版面，并有快速登陆表单。
	/// </summary>
	public class index : System.Web.UI.Page
	{
		OleDbCommand command;
		OleDbDataReader rs;
		public config obj=new config();
		public string str_body="";
		protected System.Web.UI.WebControls.Label bbsname;
		protected int intRunTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			bbsname.Text=obj.bbsname;

			HttpCookie aCookie=Request.Cookies["bbslogin"];
			if (aCookie == null || aCookie.ToString()=="")
			{
				HttpCookie Cookie = new HttpCookie("bbslogin");
				Cookie["userid"]="";
				Cookie["userpassword"]="";
				Cookie["usergrade"]="0";
				Cookie["savedate"] = "0";
				Response.Cookies.Add(Cookie);
			}

			//各分类及其版面
			obj.open();
			// The left join keeps a class that has no board as one row with NULL board columns;
			// sorting by class first keeps each class's rows together.
			command=new OleDbCommand("select [bbsclass].id,[bbsclass].class,[bbsboard].boardid,[bbsboard].boardname,[bbsboard].content from [bbsclass] left join [bbsboard] on [bbsboard].classid = [bbsclass].id order by [bbsclass].orders,[bbsclass].id,[bbsboard].boardid",obj.mdbconn);
			rs=command.ExecuteReader();
			string classid="";
			while(rs.Read())
			{
				// A header row is written whenever the class id differs from the previous row's,
				// so the sort above is what gives one header per class.
				if(rs.GetValue(0).ToString()!=classid)
				{
					classid=rs.GetValue(0).ToString();
					str_body+="<tr><td colspan=2 bgcolor="+obj.tabletitlecolor+"><b>"+rs.GetValue(1)+"</b></td></tr>";
				}
				// A class without boards gets its header but no board row.
				if(!rs.IsDBNull(2))
				{
					str_body+="<tr bgcolor="+obj.tablebodycolor+"><td width=25%><a href=list.aspx?classid="+classid+"&boardid="+rs.GetValue(2)+">"+rs.GetValue(3)+"</a></td><td>"+rs.GetValue(4)+"</td></tr>";
				}
			}
			rs.Close();
			command.Dispose();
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
