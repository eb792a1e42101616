/*
 * Serves the forum's search and listing page. Page_Load checks the login cookie, picks a query
 * from the action or keyword parameter, verifies the login through the shared config object, and
 * then calls doSql. doSql counts the matching rows, fills one page of rows into the list repeater
 * and builds the page-link HTML in strPages. The SQL fragment in strSql and the values in
 * sqlParams are set together in Page_Load, and addParams reuses them for both queries, so
 * placeholders and values must stay in step. getTitle and getType format a row's title and type
 * for display.
 */
namespace mirenix
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.OleDb;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		search 的摘要说明。
	/// </summary>
	public class search : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl searchform;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		/// <summary>
		/// Collects error list items, which are shown in Label1 when founderr is set.
		/// </summary>
		public string errmsg="";
		protected bool founderr=false;
		public string pagename="论坛搜索";
		public string action="";
	    OleDbCommand command;
		OleDbDataReader rs;

		/// <summary>
		/// Holds the FROM and WHERE part chosen in Page_Load, for example "[bbs] where userid = ?";
		/// doSql overwrites it with the full statement it runs.
		/// </summary>
		public string strSql="";
		/// <summary>
		/// Values bound in order to the ? placeholders of strSql; it stays empty for actions 3 and
		/// 4, whose fragment has no placeholders.
		/// </summary>
		private string[] sqlParams=new string[0];
		public string strOrder="";
		public string strPosition="";
		/// <summary>
		/// Base query string for page links; it starts with "?" so doSql can append "&amp;page=N",
		/// giving for example "?action=1&amp;page=2".
		/// </summary>
		public string strLink="";
		public string dokeyword="";
		public config obj=new config();

		protected StringBuilder strPagetitle = new StringBuilder();
		protected StringBuilder strPages = new StringBuilder();
		protected int intCurrentPage = 1;       //设置当前页为1
		protected int intTotalPage = 0;        //设置页总数为0
		protected int intPageSize = 20;         //设置每页显示20条记录
		protected int intTotalRecord = 0;      //设置记录总数为0
		protected System.Web.UI.WebControls.Repeater list;
		protected int intRunTime;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			bbsname.Text=obj.bbsname;
			
			// Without the bbslogin cookie, a blank cookie with grade "0" is issued and the page
			// refreshes to its own URL; on the next request the cookie exists, the login check
			// fails and the guest error is shown.
			HttpCookie aCookie=Request.Cookies["bbslogin"];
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
				// Response.End stops the request here, so none of the search code runs on this
				// pass.
				Response.End();
			}
			else
			{
				string username=aCookie["userid"].ToString();
				string userpwd=aCookie["userpassword"].ToString();
				
				// All three panels start hidden, and each branch below shows the one it needs:
				// pageinfo for errors, main for results, searchform for the empty form.
				pageinfo.Visible=false;
				main.Visible=false;
				searchform.Visible=false;
				obj.open();
				string keyword="";

				if(Request.Params["action"]==null || Request.Params["action"]=="")
				{
					// With neither an action nor a keyword there is nothing to query, so only the
					// search form is shown and the connection is closed before returning.
					if(Request.Params["keyword"]==null || Request.Params["keyword"]=="")
					{
						pageinfo.Visible=false;
						main.Visible=false;
						searchform.Visible=true;
						obj.mdbconn.Close();
						return;
					}
					else
					{
						keyword=Request.Params["keyword"].ToString();		
					}
				}
				else
				{
					pageinfo.Visible=false;
					main.Visible=true;
					searchform.Visible=false;
				}



				// Any value other than "1" to "4", including a missing one, takes the keyword
				// search in default.
				switch(Request.QueryString["action"])
				{
					case "1":
						pagename="论坛搜索";strPosition="我发表的主题";
						strSql="[bbs] where userid = ? and type = 0";
						sqlParams=new string[]{username};
						strOrder=" order by id desc";
						strPagetitle.Append("我发表的主题");
						strLink="?action=1";
						break;
					case "2":
						pagename="论坛搜索";strPosition="我参与的话题";
						strSql="[bbs] where userid = ?";
						sqlParams=new string[]{username};
						strOrder=" order by id desc";
						strPagetitle.Append("我参与的话题");
						strLink="?action=2";
						break;
					case "3":
						pagename="查看新帖";strPosition="查看新帖";
						strSql="[bbs]";
						strOrder=" order by id desc";
						strPagetitle.Append("查看新帖");
						strLink="?action=3";
						break;
					case "4":
						pagename="热门话题";strPosition="热门话题";
						strSql="[bbs]";
						strOrder=" order by hits desc";
						strPagetitle.Append("热门话题");
						strLink="?action=4";
						break;
					default:
						pagename="论坛搜索";strPosition="论坛搜索";
						dokeyword=" 您搜索的关键字： <font color=red>" + Server.HtmlEncode(keyword) + "</font>";
						strSql="[bbs] where userid like ? or title like ? or content like ?";
						// Each of the three placeholders gets its own copy of the wrapped keyword;
						// "abc" becomes "%abc%", which matches it anywhere in the user id, title
						// or content.
						sqlParams=new string[]{"%"+keyword+"%","%"+keyword+"%","%"+keyword+"%"};
						strOrder=" order by id desc";
						strPagetitle.Append("论坛搜索");
						strLink="?keyword="+Server.UrlEncode(keyword);
						break;
				}

				// The grade is read before the password check and is used only when the check
				// passes; guests are recorded with grade 0.
				int grade=obj.usergrade(username);
				if (obj.olelogin(username,userpwd)==false)
				{
					founderr=true;
					errmsg=errmsg+"<li>您还没有登陆，不能执行此操作！<li>如果您已经是会员，请从这里 <a href=login.aspx>登陆</a>。<li>如果您不是会员，请从这里 <a href=register.aspx>注册</a>。</li>";
					// The last argument is the client address with its dots removed.
					obj.userlogin("客人",pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),0,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));			
				}
				else
				{
					obj.userlogin(username,pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),grade,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
				}
				if (founderr==true)
				{
					pageinfo.Visible=true;
					main.Visible=false;
					searchform.Visible=false;	
					Label1.Text=errmsg;
				}
				else
				{
					doSql(strSql,strOrder);
					// Milliseconds elapsed since the config object's start time, kept for display.
					intRunTime=(int)(DateTime.Now-obj.dtStartTime).TotalMilliseconds;
				}
			}
		}

		/// <summary>
		/// OleDb binds ? placeholders by position, not by name, so parameters are added in
		/// sqlParams order; the same values go to both the count query and the page query.
		/// </summary>
		private void addParams(OleDbCommand cmd)
		{
			foreach(string p in sqlParams)
			{
				cmd.Parameters.Add(new OleDbParameter("?",p));
			}
		}

		public void doSql(string sql,string strorder)
		{
            // Counting first lets the page total be worked out and the requested page be clamped
            // before any rows are fetched.
            strSql = "select Count(*) from "+sql;
				obj.open();
				command=new OleDbCommand(strSql,obj.mdbconn);
				addParams(command);
				intTotalRecord = (int)command.ExecuteScalar();	
						
				// With no matches, the current page and the total are both set to 0 and the page
				// bar shows just "[0]".
				if (intTotalRecord == 0)
				{
					intCurrentPage = 0; //设置当前页为0
					intTotalPage = 0;   //设置页总数为0
		 			intTotalRecord = 0; //设置记录总数为0
					strPages.Append("[0]");
					main.Visible=true;
					obj.mdbconn.Close();
				}
				else  //如果记录总数不为0
				{
					// Rounds up: for 45 records at 20 per page, 45 % 20 = 5, so the total is 45 /
					// 20 + 1 = 3 pages.
					intTotalPage = (intTotalRecord % intPageSize == 0) ? (intTotalRecord / intPageSize) : (intTotalRecord / intPageSize + 1);
					//计算页总数
					if (Request.QueryString["page"] != null && Request.QueryString["page"]!="")
						intCurrentPage = Int32.Parse(Request.QueryString["page"]); //设置当前页
					// A page beyond the last is clamped to the last one; the page value is read
					// with Int32.Parse, which throws on text that is not a number.
					if (intCurrentPage > intTotalPage)  //如果当前页大于页总数
						intCurrentPage = intTotalPage;  //设置当前页为页总数
					// Zero-based offset of the first row on the page: page 3 gives 20 * 2 = 40.
					int startrecord=intPageSize*(intCurrentPage-1);


                    DataSet ds=new DataSet();


					strSql="select id,title,userid,type,addtime,rootid,boardid FROM " + sql +strorder;

					OleDbDataAdapter myDataAdapter=new OleDbDataAdapter(strSql,obj.mdbconn);
					addParams(myDataAdapter.SelectCommand);
					// Fill skips startrecord rows and keeps at most intPageSize rows in the table
					// "bbs"; on page 3 of 45 records that is rows 40 to 44.
					myDataAdapter.Fill(ds,startrecord,intPageSize,"bbs");
		
					list.DataSource=ds.Tables["bbs"].DefaultView;
					list.DataBind();
					pageinfo.Visible=false;
					searchform.Visible=false;
					main.Visible=true;
					// After binding, the adapter, data set and connection are released; the rest
					// of the method only builds link text.
					list.Dispose();
					myDataAdapter.Dispose();
					ds.Clear();
                    ds.Dispose();

					obj.mdbconn.Close();
                    obj.mdbconn.Dispose();
					// Near the start, pages 1 to 5 are listed (fewer if there are fewer pages),
					// followed by a jump to the last page when there are more than 5; for example,
					// 8 pages viewed on page 2 gives [1] [2] [3] [4] [5] ... [8] with [2] in red.
					if (intCurrentPage <= 3)
					{
						for (int i = 1; i <= 5; i++)  //循环记数
						{
							if (i <= intTotalPage)  //如果记数小于或等于页总数
							{
								// AppendFormat fills {0} with the page number; the current page
								// gets a red bold label instead of a link.
								StringBuilder strtmp = new StringBuilder(" <a href=\"" +  strLink + "&page={0}\">[{0}]</a>");
								if (i == intCurrentPage)
									strtmp = new StringBuilder(" <font color=\"#FF0000\"><b>[{0}]</b></font>");
								strPages.AppendFormat(strtmp.ToString(), i);
							}
							else  //如果记数不小于页总数时跳出
							{
								break;
							}
						}
						if (intTotalPage > 5) 
							strPages.AppendFormat(" ... <a href=\"{0}&page={1}\">[{1}]</a>", strLink, intTotalPage);
					}
					else if (intCurrentPage <= intTotalPage - 3)
					{
						// In the middle range, a link to page 1 comes first, then the current page
						// with two pages on each side, then the last page; 10 pages viewed on page
						// 6 gives [1] ... [4] [5] [6] [7] [8] ... [10].
						strPages.AppendFormat(" <a href=\"{0}&page=1\">[1]</a> ...", strLink);
						for (int pageindex = intCurrentPage - 2; pageindex <= intCurrentPage + 2; pageindex++)//循环记数
						{
							if (pageindex < intTotalPage)  //如果记数小于或等于页总数
							{
								StringBuilder strtmp = new StringBuilder(" <a href=\"" +  strLink + "&page={0}\">[{0}]</a>");
								if (pageindex == intCurrentPage)
									strtmp = new StringBuilder(" <font color=\"#FF0000\"><b>[{0}]</b></font>");
								strPages.AppendFormat(strtmp.ToString(), pageindex);
							}
							else  //如果记数不小于页总数时跳出
							{
								break;
							}
						}
						strPages.AppendFormat(" ... <a href=\"{0}&page={1}\">[{1}]</a>", strLink, intTotalPage);
					}
					else
					{
						// Within three pages of the end, page 1 is shown followed by the last
						// three pages; 10 pages viewed on page 9 gives [1] ... [8] [9] [10].
						strPages.AppendFormat(" <a href=\"{0}&page=1\">[1]</a> ...", strLink);
						for (int pageindex = intTotalPage - 2 ; pageindex <= intTotalPage; pageindex++)
						{
							StringBuilder strtmp = new StringBuilder(" <a href=\""+  strLink + "&page={0}\">[{0}]</a>");
							if (pageindex == intCurrentPage)
								strtmp = new StringBuilder(" <font color=\"#FF0000\"><b>[{0}]</b></font>");
							strPages.AppendFormat(strtmp.ToString(), pageindex);
						}
					}
				}
		}

		/// <summary>
		/// Maps the type column text to a label: "1" gives 帖子, "0" gives 主题, and anything else
		/// gives an empty string.
		/// </summary>
		protected string getType(string type)
		{
			string str="";
			if(type=="1")
			{
				str="帖子";
			}
			else if(type=="0")
			{
				str="主题";
			}
			return str;
		}
	
		/// <summary>
		/// Only way 1 reads a row, and any other way returns an empty string; in every case the
		/// shared connection is closed and disposed before returning.
		/// </summary>
		public string getTitle(int id,int way)
		{
			string str="";
			obj.open();
			if(way==1)
			{
					// id is an int, so it enters the statement as a number.
					command=new OleDbCommand("select type,title,content from [bbs] where id = "+id,obj.mdbconn);
					rs=command.ExecuteReader();
					if(rs.Read())
					{
						// Rows of type "0" show their title, and other rows show their content cut
						// to 20 characters, so 25 characters of content become the first 20 plus
						// "...".
						if(rs.GetValue(0).ToString()=="0")
						{
							str=rs.GetValue(1).ToString();
						}
						else
						{
							if(rs.GetValue(2).ToString().Length>20)
							{
								str=rs.GetValue(2).ToString().Substring(0,20)+"...";
							}
							else
							{
								str=rs.GetValue(2).ToString();
							}
						}
						rs.Close();
					}
					else
					{
						rs.Close();
						// When no row has this id, red error text is returned in place of a title.
						str="<font color=red>数据库读出数据发生错误！</font>";
					}
				command.Dispose();
			}
			else if(way==2)
			{
			}
			obj.mdbconn.Close();
            obj.mdbconn.Dispose();
			return str;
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
