/*
 * Shows the profile of the member named by the u query parameter, after the same cookie and login
 * check as the search page. The user row is read once with a data reader into HTML-encoded display
 * fields, and then read again through a data adapter into the list repeater. Up to five of the
 * member's posts are then listed, with a search page instance's getTitle supplying each title. The
 * choice between the error panel and the profile is made at the end.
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
	/// UserInfo 的摘要说明。
	/// </summary>
	public class userinfo : System.Web.UI.Page
	{
		OleDbCommand command;
		OleDbDataReader rs;
		
		public string errmsg="";
		public string str_body="";
		public string u="";
		protected bool founderr=false;
		public config obj=new config();
		public string pagename="查看用户资料";
		/// <summary>
		/// These default texts stay in place for any column that is empty in the user row.
		/// </summary>
		protected string strName=null;
		protected string strUserName="无";
		protected string strSex="未填";
		protected string strBirth="未填";
		protected string strStar="未填";
		protected string strEmail="未填";
		protected string strQQ="未填";
		protected string strICQ="未填";
		protected string strMSN="未填";
		protected string strHomePage="未填";
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected string strFace;
		protected System.Web.UI.WebControls.Repeater list;
		protected int intRunTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			bbsname.Text=obj.bbsname;
			
			HttpCookie aCookie=Request.Cookies["bbslogin"];
			// On a first visit, a blank bbslogin cookie is issued and the page reloads itself,
			// which ends this request.
			if (aCookie == null || aCookie.ToString()=="")
			{
				string gotoURL = Request.RawUrl;
				HttpCookie Cookie = new HttpCookie("bbslogin");
				Cookie["userid"]="";
				Cookie["userpassword"]="";
				Cookie["usergrade"]="0";
				Cookie["savedate"] = "0";
				Response.Cookies.Add(Cookie);
				Response.Write("<meta http-equiv=refresh content=\"0;URL=" + HttpUtility.HtmlAttributeEncode(gotoURL) + "\">");
				Response.End();
			}
			else
			{
				string username=aCookie["userid"].ToString();
				string userpwd=aCookie["userpassword"].ToString();
				
				pageinfo.Visible=false;
				main.Visible=false;
				obj.open();

				int grade=obj.usergrade(username);
				// A failed login does not stop the code below; the error is shown only at the
				// founderr checks.
				if (obj.olelogin(username,userpwd)==false)
				{
					founderr=true;
					errmsg=errmsg+"<li>您还没有登陆，不能执行此操作！<li>如果您已经是会员，请从这里 <a href=login.aspx>登陆</a>。<li>如果您不是会员，请从这里 <a href=register.aspx>注册</a>。</li>";
					obj.userlogin("客人",pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),0,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));			
				}
				else
				{
					obj.userlogin(username,pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),grade,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
				}
				
				// A missing u adds a second error item, so a guest without u sees both messages.
				if(Request.QueryString["u"]==null || Request.QueryString["u"]=="")
				{
					founderr=true;
					errmsg=errmsg+"<li>请选择您要查看的用户资料的用户名！";
				}
				else
				{
					u=Request.QueryString["u"].ToString();
				}

				// This check covers login and missing-u errors; a user not found in the table is
				// caught only by the later check, after the post list has been built.
				if (founderr==true)
				{
					pageinfo.Visible=true;
					main.Visible=false;
					Label1.Text=errmsg;
					obj.mdbconn.Close();
				}
				else
				{
					string sql="select * from [user] where userid = ?";						
					command=new OleDbCommand(sql,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("?",u));
					rs=command.ExecuteReader();
					if(rs.Read())
					{
						strName=Server.HtmlEncode(rs["userid"].ToString());
						strUserName=Server.HtmlEncode(rs["username"].ToString());
						// An empty myface shows the no-avatar text; otherwise the encoded path
						// goes into an img tag 64 pixels wide.
						strFace=(rs["myface"].ToString()=="")?"无头像":"<img src='"+Server.HtmlEncode(rs["myface"].ToString())+"' border=0 width=64 hspace=2 align=absmiddle>";
						strSex=Server.HtmlEncode(rs["sex"].ToString());
						strBirth=Server.HtmlEncode(rs["birthday"].ToString());						
						// An empty email keeps the default text; otherwise the encoded address is
						// used both as the mailto target and as the link text.
						strEmail=(rs["email"].ToString()!="")?"<a href=\"mailto:"+Server.HtmlEncode(rs["email"].ToString())+"\">"+Server.HtmlEncode(rs["email"].ToString())+"</a>":strEmail;
						strQQ=(rs["oicq"].ToString()!="")?Server.HtmlEncode(rs["oicq"].ToString()):strQQ;
						strICQ=(rs["icq"].ToString()!="")?Server.HtmlEncode(rs["icq"].ToString()):strICQ;
						strMSN=(rs["msn"].ToString()!="")?Server.HtmlEncode(rs["msn"].ToString()):strMSN;
						strHomePage=(rs["homepage"].ToString()!="")?"<a href=\""+Server.HtmlEncode(rs["homepage"].ToString())+"\" target=_blank>"+Server.HtmlEncode(rs["homepage"].ToString())+"</a>":strHomePage;

						rs.Close();
						pageinfo.Visible=false;
						main.Visible=true;
					}
					else
					{
						rs.Close();
						founderr=true;							
						errmsg=errmsg+"<li>无此用户的身份资料！";
					}
					
					command.Dispose();

					DataSet ds=new DataSet();

					// Runs the same statement with the same parameter again, so the repeater gets
					// the row as a table named "user".
					OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(sql,obj.mdbconn);
					myDataAdapter.SelectCommand.Parameters.Add(new OleDbParameter("?",u));
					myDataAdapter.Fill(ds,"user");
		
					list.DataSource=ds.Tables["user"].DefaultView;
					list.DataBind();
					list.Dispose();
					myDataAdapter.Dispose();
					ds.Clear();
                    ds.Dispose();

					//显示该用户发或参与的话题		
					str_body="<p style='line-height:150%;'>";
					// A search page instance is created only to call its getTitle, which works
					// through that instance's own config connection.
					search objSearch=new search();
					int i=0;
					sql="select id,pic,rootid,boardid,addtime from [bbs] where userid = ? order by id desc";
					command=new OleDbCommand(sql,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("?",u));
					rs=command.ExecuteReader();
					// A do-while is used because the first Read has already taken a row; when
					// there is no row, the message that the user has posted nothing is shown.
					if(!rs.Read())
					{
						rs.Close();
						str_body+="该用户还没有发出任何帖子或主题！";
					}
					else
					{
						do
						{
							// Each line shows the face image, a link built from rootid and
							// boardid, the title from getTitle with way 1, and the add time.
							str_body=str_body+"<img src=face/"+rs.GetValue(1)+" border=0> <a href=dispbbs.aspx?rootid="+rs.GetValue(2)+"&boardid="+rs.GetValue(3)+" target=_blank>"+objSearch.getTitle(int.Parse(rs.GetValue(0).ToString()),1)+"</a> —— "+rs.GetValue(4)+"<br>";
							i++;
							// i counts the rows written, so the break after the fifth row (when i
							// = 5) limits the list to five posts.
							if (i>4)
							{
								break;
							}
						}
						while(rs.Read());
						rs.Close();
					}
					str_body+="</p>";	
					command.Dispose();
					objSearch.Dispose();

			// Catches the missing-user error set during the read; otherwise the connection and the
			// config object are released and the run time is computed.
			if (founderr==true)
				{
					pageinfo.Visible=true;
					main.Visible=false;
					Label1.Text=errmsg;
					obj.mdbconn.Close();
				}
				else
				{

						obj.mdbconn.Close();
                        obj.mdbconn.Dispose();
						obj.Dispose();
						
						intRunTime=(int)(DateTime.Now-obj.dtStartTime).TotalMilliseconds;
				}

				}

				
			}
		}

		/// <summary>
		/// Share of deleted articles as a whole percentage using integer division: 3 deleted and 9
		/// kept give 300 / 12 = 25; with none deleted it returns 0 without dividing.
		/// </summary>
		public int getPercent(int delarticles,int articles)
		{
			int pc=0;
			if(delarticles==0)
			{
				pc=0;
			}
			else
			{
				pc=delarticles*100/(delarticles+articles);
			}
			return pc;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
