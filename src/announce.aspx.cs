/*
 * Serves the page for posting a new forum topic. The first request checks the board, login cookie
 * and board status, then shows the form. The postback checks the password again, inserts the
 * topic, and updates the counters. State passes between the two requests in the hidden fields
 * BoardID, ClassID and UserID. Each path makes exactly one of the pageinfo, main or success panels
 * visible. Errors collect in errmsg while founderr is set, and are shown together in Label2.
 */
namespace mirenix {
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data;
	using System.Data.OleDb;
	using System.Web.Security;

	/// <summary>
	/// Post article class.
	/// </summary>		
	public class announce : System.Web.UI.Page  {
		/// <summary>
		/// Shared helper instance; both request paths take their connection from obj.mdbconn, open
		/// it with obj.open(), and read the request start time from obj.dtStartTime.
		/// </summary>
		protected config obj = new config();
				
		/// <summary>
		/// Reused for every query in turn; each step replaces the command and reader, so a reader
		/// must be closed before the next command runs on the same connection.
		/// </summary>
		private OleDbCommand command;
		private OleDbDataReader rs;
		
		protected System.Web.UI.WebControls.TextBox vote_subject;
		protected System.Web.UI.WebControls.Literal vote_maxnum;
		protected System.Web.UI.WebControls.TextBox vote_data;

		
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.WebControls.Label classname;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox Htmlable;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.HtmlControls.HtmlInputHidden BoardID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden ClassID;
		protected System.Web.UI.HtmlControls.HtmlInputText UserID;
		protected System.Web.UI.HtmlControls.HtmlSelect doTitle;
		protected System.Web.UI.HtmlControls.HtmlInputText subject;
		protected CuteEditor.Editor Editor1;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox sign;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox email;
		protected System.Web.UI.HtmlControls.HtmlGenericControl success;
		protected System.Web.UI.WebControls.Panel vote;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected System.Web.UI.HtmlControls.HtmlSelect Select1;
		protected System.Web.UI.HtmlControls.HtmlInputText Text1;
		
		/// <summary>
		/// justurl starts as the referrer and is replaced by the form's comeurl after a successful
		/// post.
		/// </summary>
		public string justurl="",userpassword="",errmsg="";
		// Properties, not fields: Mono's page compiler matches the controls UserID, ClassID, BoardID, RootID to fields without regard to case.
		public string userid { get; set; } = "";
		public string classid { get; set; } = "";
		public string boardid { get; set; } = "";

		protected int intRunTime;

		/// <summary>
		/// Once set, later checks still run and append to errmsg, so several problems are reported
		/// at once.
		/// </summary>
		private bool founderr=false;
		
		/// <summary>
		/// Page label passed to obj.userlogin when the visit is recorded.
		/// </summary>
		private string pagename="发表帖子";

		private void Page_Load(object sender, System.EventArgs e) {
		// 在此处放置用户代码以初始化页面
			Response.Expires=0;
			Response.Buffer = true;
			// Requests without a referrer fall back to index.aspx.
			if (Request.ServerVariables["HTTP_REFERER"] == null) {
				justurl = "index.aspx";
			} else {
				justurl=Request.ServerVariables["HTTP_REFERER"].ToString();
			}
			
			// All panels start hidden; each branch below turns on the one it needs.
			pageinfo.Visible=false;
			main.Visible=false;
			success.Visible=false;

			bbsname.Text=obj.bbsname;
			
			// The first request prepares the form; a postback goes straight to addreAnn, which
			// does its own checks.
			if (!Page.IsPostBack) {
				//验证表单提交是否合法。begin------------
				if (Request["boardid"]==null || Request["boardid"].ToString()=="") {
					founderr=true;errmsg+="<li>请不要直接键入路径来发帖！（<font color=red>未选择发帖论坛版面</font>）</li>";
				} else {
					// Any non-numeric boardid gets past this check but makes int.Parse throw
					// below, for example "abc".
					boardid=Request["boardid"].ToString();
				}				
				// Stored in the hidden field so the postback reads the board from the form rather
				// than the query string.
				BoardID.Value=boardid;
				//验证表单提交是否合法。end------------
				
				if (founderr==true) {
					pageinfo.Visible=true;
					Label2.Text=errmsg;
					return;
				}

				obj.open();
				
				// Finds the class that owns the board. If no row matches, the response ends with
				// an error page.
				command=new OleDbCommand("select classid from [bbsboard] where boardid = "+int.Parse(boardid) ,obj.mdbconn);
				rs=command.ExecuteReader();
				if (rs.Read()) {
					classid=rs.GetValue(0).ToString();
					ClassID.Value=classid;
					rs.Close();
				} else {
					rs.Close();
					obj.mdbconn.Close();
					Response.Write("<pre><p align=center><font color=red>论坛发生未知错误，请 <a href=index.aspx>返回主页面</a></font></p></pre>");
					Response.End();
					return;
				}

				// Builds the breadcrumb from class and board names looked up through obj.getname,
				// using kind 1 for a class and 2 for a board.
				classname.Text=" → <a href=index.aspx?classid="+classid+">"+obj.getname(int.Parse(classid),1)+"</a> → <a href=list.aspx?classid="+classid+"&boardid="+boardid+">『 "+obj.getname(int.Parse(boardid),2)+" 』</a>";				

				HttpCookie bbscookie;
				bbscookie=Request.Cookies["bbslogin"];
				
				// With no login cookie, an empty one with grade "0" is set and the page reloads
				// itself at once, so the next request always carries a cookie.
				if (bbscookie == null || bbscookie.ToString() == "") {
					string urladdress;
					urladdress=Request.RawUrl;
					HttpCookie cookie=new HttpCookie("bbslogin");
					cookie["userid"]="";
					cookie["userpassword"]="";
					cookie["usergrade"]="0";
					cookie["savedate"]="0";
					Response.Cookies.Add(cookie);
					obj.mdbconn.Close();
					Response.Write("<meta http-equiv=refresh content=\"0;URL="+HttpUtility.HtmlAttributeEncode(urladdress)+"\">");
					Response.End();
					return;
				}

				userid=bbscookie["userid"].ToString();
				userpassword=bbscookie["userpassword"].ToString();
				UserID.Value=userid;
				int intUsergrade;
				// The grade is read before the login is checked, so the board status check below
				// uses it even for a failed login.
				intUsergrade=obj.usergrade(userid);
				if (!obj.olelogin(userid,userpassword)) {
					founderr=true;
					errmsg+="<li>您还尚未登陆，不能回复帖子！<li>如果您已经是会员，请从这里 <a href=login.aspx>登陆</a>。<li>如果您不是会员，请从这里 <a href=register.aspx>注册</a>。</li>";
					//记录用户的访问状态
					obj.userlogin("客人",pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),0,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));	
				} else {
					//记录用户的访问状态
					obj.userlogin(userid,pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),intUsergrade,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));	
				}
				// A non-empty string from status_bbsBoard is taken as an error message to display.
				if (obj.status_bbsBoard(int.Parse(boardid),intUsergrade)!="") {
					founderr=true;
					errmsg+=obj.status_bbsBoard(int.Parse(boardid),intUsergrade);
				}
				if (founderr==true) {
					pageinfo.Visible=true;
					Label2.Text=errmsg;
					obj.mdbconn.Close();
					return;
				}

				main.Visible=true;
							
				obj.mdbconn.Close();
			} else {
				addreAnn();
			}

			// Elapsed milliseconds since obj.dtStartTime, so 1.5 seconds gives 1500. The early
			// returns above skip this, leaving it at 0.
			intRunTime=(int)(DateTime.Now-obj.dtStartTime).TotalMilliseconds;
		}
		
		//发表帖子过程
		protected void addreAnn() {
			
			// The password is checked again against the user table here, because the postback
			// trusts no state from the first request.
			obj.open();
			
			string strCommand="select userpassword from [user] where userid = @userid";
			command=new OleDbCommand(strCommand,obj.mdbconn);
			command.Parameters.Add(new OleDbParameter("@userid",OleDbType.VarWChar));
			command.Parameters["@userid"].Value=UserID.Value;
			rs=command.ExecuteReader();
			if (!rs.Read()) {
				rs.Close();
				founderr=true;
				errmsg+="<li>该用户不存在！</li>";
				
			} else {
				string password;
				password=Request.Form["userpassword"].ToString();
				// Accepts the submitted password if it equals the stored value as is, or if its
				// MD5 hash does.
				if (password==rs.GetValue(0).ToString() || FormsAuthentication.HashPasswordForStoringInConfigFile(password,"md5")==rs.GetValue(0).ToString()) {
					rs.Close();
					string strsubject="";
					string strSaveContent="";
					
					if (subject.Value==null ||subject.Value=="") {
						founderr=true;
						errmsg+="<li>请输入您要发帖子的主题！</li>";
					} else {
						strsubject=subject.Value;
						// Rejects subjects whose length by obj.Len is more than 50.
						if (obj.Len(strsubject) > 50) {
							founderr=true;
							errmsg+="<li>主题长度不得超过 25 个汉字或50个英文字符</li>";
						}
					}
					
					if (Editor1.Text==null ||Editor1.Text=="") {
						founderr=true;
						errmsg+="<li>请输入您要发帖子的内容！</li>";
					} else {
						// Double quotes become single quotes, so <a href="x"> is stored as <a
						// href='x'>.
						strSaveContent=Editor1.Text.Replace("\"","'");
					}
					// The board status is checked again with the grade of the user named in the
					// hidden field.
					string boardstatus=obj.status_bbsBoard(int.Parse(BoardID.Value),obj.usergrade(UserID.Value));
					if (boardstatus!="") {
						founderr=true;
						errmsg+=boardstatus;
					}

					if (founderr==true) {
						pageinfo.Visible=true;
						Label2.Text=errmsg;
						obj.mdbconn.Close();
						return;
					}
					
					int intEmail=0;
					int intMark=0;
					// Only the exact value "yes" sets the flag; any other value leaves it 0.
					if (Request.Form["email"]==null || Request.Form["email"].ToString()=="") {
						intEmail=0;
					} else {
						if (Request.Form["email"].ToString()=="yes") {
							intEmail=1;
						}
					}
					if (Request.Form["sign"]==null || Request.Form["sign"].ToString()=="") {
						intMark=0;
					} else {
						if (Request.Form["sign"].ToString()=="yes") {
							intMark=1;
						}
					}					
					
					// Posts from this page are always stored as HTML with UBB off.
					int intHtml=1;
					int intUBB=0;
					
					//插入[topic]表
					strCommand="insert into [topic] (userid,hf,title,classid,boardid,addtime,isopen) values (@userid,0,@title,"+int.Parse(ClassID.Value)+","+int.Parse(BoardID.Value)+",Now(),1)";
					command=new OleDbCommand(strCommand,obj.mdbconn);
					// OleDb binds parameters by position, so they are added in the same order as
					// the placeholders in the SQL.
					command.Parameters.Add(new OleDbParameter("@userid",OleDbType.VarWChar));
					command.Parameters.Add(new OleDbParameter("@title",OleDbType.VarWChar));
					command.Parameters["@userid"].Value=UserID.Value;
					command.Parameters["@title"].Value=obj.rebadword(subject.Value);
					command.ExecuteNonQuery();
					
					//取得插入topic表后的ID值
					int rootid;
					// Reads back the new topic's id: the highest id among rows with this user, hf
					// = 0 and this title. That row becomes rootid for the post and the board.
					command=new OleDbCommand("select id from [topic] where userid = @userid and hf = 0 and title = @title order by id desc",obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@userid",OleDbType.VarWChar));
					command.Parameters.Add(new OleDbParameter("@title",OleDbType.VarWChar));
					command.Parameters["@userid"].Value=UserID.Value;
					command.Parameters["@title"].Value=obj.rebadword(subject.Value);
					rs=command.ExecuteReader();
					if (rs.Read()) {
						rootid=int.Parse(rs.GetValue(0).ToString());
					} else {
						return;
					}
					rs.Close();

					//插入[bbs]表
					strCommand="insert into [bbs] (userid,pic,title,content,ishtml,isubb,classid,boardid,rootid,addtime,changetime,type,ip,remail,mark) values (@userid,@pic,@title,@content,@ishtml,@isubb,@classid,@boardid,@rootid,@addtime,@changetime,@type,@ip,@remail,@mark)";
					command=new OleDbCommand(strCommand,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@userid",OleDbType.Char));
					command.Parameters.Add(new OleDbParameter("@pic",OleDbType.Char));
					command.Parameters.Add(new OleDbParameter("@title",OleDbType.Char));
					command.Parameters.Add(new OleDbParameter("@content",OleDbType.VarChar));
					command.Parameters.Add(new OleDbParameter("@ishtml",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@isubb",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@classid",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@boardid",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@rootid",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@addtime",OleDbType.Date));
					command.Parameters.Add(new OleDbParameter("@changetime",OleDbType.Date));
					command.Parameters.Add(new OleDbParameter("@type",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@ip",OleDbType.Char));
					command.Parameters.Add(new OleDbParameter("@remail",OleDbType.Integer));
					command.Parameters.Add(new OleDbParameter("@mark",OleDbType.Integer));
					command.Parameters["@userid"].Value=UserID.Value;
					command.Parameters["@pic"].Value=Request.Form["Expression"].ToString();
					command.Parameters["@title"].Value=obj.rebadword(subject.Value);
					// The content goes through rebadword first and is then HTML-decoded before
					// storage.
					command.Parameters["@content"].Value=(Server.HtmlDecode(obj.rebadword(strSaveContent)));
					command.Parameters["@ishtml"].Value=intHtml;
					command.Parameters["@isubb"].Value=intUBB;
					command.Parameters["@classid"].Value=int.Parse(ClassID.Value);
					command.Parameters["@boardid"].Value=int.Parse(BoardID.Value);
					command.Parameters["@rootid"].Value=rootid;
					command.Parameters["@addtime"].Value=DateTime.Now;
					command.Parameters["@changetime"].Value=DateTime.Now;
					command.Parameters["@type"].Value=0;
					command.Parameters["@ip"].Value=Request.ServerVariables["REMOTE_ADDR"].ToString();
					command.Parameters["@remail"].Value=intEmail;
					command.Parameters["@mark"].Value=intMark;
					command.ExecuteNonQuery();

					

					//更新论坛主题表
					strCommand="update [bbsboard] set todaynum = todaynum + 1, topicnum = topicnum + 1, totalnum = totalnum + 1, articleid = "+rootid+", title = @title, adduser = @adduser, addtime = now() where boardid = "+int.Parse(BoardID.Value)+"";
					command=new OleDbCommand(strCommand,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@title",OleDbType.VarWChar));
					command.Parameters.Add(new OleDbParameter("@adduser",OleDbType.VarWChar));
					command.Parameters["@title"].Value=obj.rebadword(subject.Value);
					command.Parameters["@adduser"].Value=UserID.Value;
					command.ExecuteNonQuery();

					//更新论坛系统配置信息表
					strCommand="update [bbs_sysconfig] set topicnum = topicnum + 1, todaynum = todaynum + 1, bbsnum = bbsnum + 1";
					command=new OleDbCommand(strCommand,obj.mdbconn);
					command.ExecuteNonQuery();

					//更新用户资料表
					strCommand="update [user] set articles = articles + 1, cyf = cyf + 2 where userid = @userid";
					command=new OleDbCommand(strCommand,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@userid",OleDbType.VarWChar));
					command.Parameters["@userid"].Value=UserID.Value;
					command.ExecuteNonQuery();

					justurl=Request.Form["comeurl"].ToString();
					
					pageinfo.Visible=false;
					main.Visible=false;
					success.Visible=true;
					// Success message with a link to the new post and links back to the board
					// list.
					Label3.Text=obj.finishstr("发表帖子成功！","dispbbs.aspx?boardid="+BoardID.Value+"&rootid="+rootid,"<li><a href=list.aspx?classid="+ClassID.Value+"&boardid="+BoardID.Value+">『"+obj.getname(int.Parse(BoardID.Value),2)+"』</a></li><li><a href=dispbbs.aspx?boardid="+BoardID.Value+"&rootid="+rootid+">您所发表的帖子</a></li>");
				} else {
					rs.Close();
					founderr=true;
					errmsg+="<li>该用户输入的密码错误！</li>";
				}
			}
			// Reached after an unknown user or a wrong password, or after a successful post; the
			// connection is closed and disposed in every case.
			command.Dispose();
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
			if (founderr==true) {
				pageinfo.Visible=true;
				Label2.Text=errmsg;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// page's load stage.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			this.ID = "Announce";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
