/*
 * Replies to a forum thread. Page_Load first checks that boardid and rootid came with the request,
 * finds the board's class and reads the bbslogin cookie. It then checks the login and the board
 * status, and takes one of three paths: a post with action "quickhf" writes the reply straight
 * from raw form fields, a first GET shows the reply form, and any other postback calls addreAnn.
 * Both writing paths insert a row into bbs and then update counters in bbs, topic, bbs_sysconfig,
 * bbsboard and user. Errors collect in errmsg under founderr and show in pageinfo through Label2,
 * while success shows Label3 in the success panel. All queries share obj.mdbconn and the command
 * and rs fields.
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
	public class reannounce : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.WebControls.Label classname;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox Htmlable;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Page_Load hides pageinfo (errors), main (the reply form) and success at the start of
		/// every request, and each path then makes at most one of them visible.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		/// <summary>
		/// The hidden fields carry the board, topic and class ids across the postback, so addreAnn
		/// reads them from the posted form rather than from the query string.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden BoardID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden RootID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden ClassID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected System.Web.UI.HtmlControls.HtmlInputText UserID;
		protected System.Web.UI.HtmlControls.HtmlSelect doTitle;
		protected System.Web.UI.HtmlControls.HtmlInputText subject;
		protected CuteEditor.Editor Editor1;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox sign;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox email;
		protected System.Web.UI.HtmlControls.HtmlGenericControl success;
		
		//funtion variant
		OleDbCommand command;
		/// <summary>
		/// Every query reuses command and rs on the one shared connection, and the code closes each
		/// reader before it runs the next command.
		/// </summary>
		OleDbDataReader rs;
		string pagename = "回复帖子";
		/// <summary>
		/// Holds the return link: the Referer passed through obj.LocalUrl, or "index.aspx" when
		/// there is no Referer; addreAnn replaces it with the posted comeurl.
		/// </summary>
		public string justurl = "";
		// Properties, not fields: Mono's page compiler matches the controls UserID, ClassID, BoardID, RootID to fields without regard to case.
		public string userid { get; set; } = "";
		/// <summary>
		/// Read from the cookie and used only for the obj.olelogin check; both reply paths take the
		/// password from the posted form instead.
		/// </summary>
		public string userpassword = "";
		/// <summary>
		/// Holds HTML list items that every failing check appends; once founderr is set, nothing in
		/// the page clears it again.
		/// </summary>
		public string errmsg = "";
		public string classid { get; set; } = "";
		public string boardid { get; set; } = "";
		public string rootid { get; set; } = "";
		public config obj = new config();
		bool founderr = false;
		protected int intRunTime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.ServerVariables["HTTP_REFERER"]==null)justurl="index.aspx";else justurl = obj.LocalUrl(Request.ServerVariables["HTTP_REFERER"].ToString());
			pageinfo.Visible = false;
			main.Visible = false;
			success.Visible = false;
			bbsname.Text = obj.bbsname;
			// Both id checks run before anything is reported, so a request missing both ids shows
			// both messages.
			if(Request["boardid"] == null || Request["boardid"].ToString() == "")
			{
				founderr = true;
				errmsg += "<li>请不要直接键入路径来发帖！（<font color=red>未选择回帖论坛版面</font>）</li>";
			}
			else
			{
				boardid = Request["boardid"].ToString();
			}
			if(Request["rootid"] == null || Request["rootid"].ToString() == "")
			{
				founderr = true;
				errmsg += "<li>请选择您要回复的帖子</li>";
			}
			else
			{
				rootid = Request["rootid"].ToString();
			}
			if(founderr == true)
			{
				pageinfo.Visible = true;
				Label2.Text = errmsg;
			}
			else
			{
				obj.open();
				// A non-numeric boardid makes int.Parse throw, so the request ends with an
				// exception rather than an error message.
				command = new System.Data.OleDb.OleDbCommand("select classid from [bbsboard] where boardid = " + int.Parse(boardid),obj.mdbconn);
				rs = command.ExecuteReader();
				// An unknown boardid writes an error page, closes the connection and ends the
				// response, and no panel is rendered.
				if(rs.Read())
				{
					classid = rs.GetValue(0).ToString();
					ClassID.Value = classid;
					rs.Close();
				}
				else
				{
					rs.Close();
					obj.mdbconn.Close();
					Response.Write("<pre><p align=center><font color=red>论坛发生未知错误，请 <a href=index.aspx>返回主页面</a></font></p></pre>");
					Response.End();
					return;
				}
				// Builds the breadcrumb from the class id, the board id and the names that
				// obj.getname returns for each.
				classname.Text = " → <a href=index.aspx?classid="+classid+">"+obj.getname(int.Parse(classid),1)+"</a> → <a href=list.aspx?classid="+classid+"&boardid="+boardid+">『 "+obj.getname(int.Parse(boardid),2)+" 』</a>";

				HttpCookie bbscookie;
				string myjumpurl;
				HttpCookie mycookie;
				bbscookie = Request.Cookies["bbslogin"]; // 注意修改cookies的值，名称必须和要读取的一致
				// With no bbslogin cookie, the page sets an empty one with grade "0" and reloads
				// the same URL through a meta refresh, so the next request takes the else branch
				// with an empty userid.
				if(bbscookie == null || bbscookie.ToString() == "")
				{
					myjumpurl = Request.RawUrl;

					mycookie = new HttpCookie("bbslogin");
					mycookie["userid"] = "";
					mycookie["userpassword"] = "";
					mycookie["usergrade"] = "0";
					mycookie["savedate"] = "0";
					Response.Cookies.Add(mycookie);
					obj.mdbconn.Close();
					Response.Write("<meta http-equiv=refresh content=\"0;URL=" + HttpUtility.HtmlAttributeEncode(myjumpurl) + "\">");
					Response.End();
				}
				else
				{
					userid = bbscookie["userid"].ToString();
					userpassword = bbscookie["userpassword"].ToString();
					UserID.Value = userid;
					// The grade is looked up before the login check, and both the activity record
					// and the board status check use it.
					int usergrade = obj.usergrade(userid);
					if(obj.olelogin(userid,userpassword) == false)
					{
						founderr = true;
						errmsg+= "<li>您还尚未登陆，不能回复帖子！<li>如果您已经是会员，请从这里 <a href=login.aspx>登陆</a>。<li>如果您不是会员，请从这里 <a href=register.aspx>注册</a>。</li>";
						obj.userlogin("客人",pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),0,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
					}
					else
					{
						obj.userlogin(userid,pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),usergrade,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
					}
					// An empty string from status_bbsBoard means the board accepts this user; any
					// other string is appended to the errors as it is.
					if(obj.status_bbsBoard(int.Parse(boardid),usergrade) == "")
					{
					}
					else
					{
						founderr = true;
						errmsg += (obj.status_bbsBoard(int.Parse(boardid),usergrade));
					}
					if(founderr == true)
					{
						pageinfo.Visible = true;
						Label2.Text = errmsg;
					}
					else
					{
						// The quick reply path reads every value from Request.Form and checks the
						// credentials posted with the form, not the ones in the cookie.
						if(Request.Form["action"] != null && Request.Form["action"].ToString() == "quickhf")
						{
							string strselectsql;
							strselectsql = "select userpassword from [user] where userid = @userid";
							command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
							command.Parameters.Add(new OleDbParameter("@userid",Request.Form["userid"].ToString()));
							rs = command.ExecuteReader();
							if(rs.Read() == false)
							{
								rs.Close();
								founderr = true;
								errmsg += "<li>该用户不存在！</li>";
							}
							else
							{
								string strpassword = Request.Form["userpassword"].ToString();
								// The login succeeds when the stored value equals the password as
								// typed, or equals the MD5 hex hash that register.aspx stores.
								if(strpassword == rs.GetValue(0).ToString() || FormsAuthentication.HashPasswordForStoringInConfigFile(strpassword,"md5") == rs.GetValue(0).ToString())
								{
									rs.Close();
									string content = "";
									if(Request.Form["Body"] == null || Request.Form["Body"].ToString() == "")
									{
										founderr = true;
										errmsg += "<li>请输入您要回复的帖子的内容！</li>";
									}
									else
									{
										content = Request.Form["Body"].ToString();
									}
									// An empty body stops here: the connection is closed and the
									// remaining steps are skipped.
									if(founderr == true)
									{
										pageinfo.Visible = true;
										Label2.Text = errmsg;
										obj.mdbconn.Close();
										return;
									}
									int rm_email = 0;
									int rm_sign = 0;
									// A flag becomes 1 only when its value is exactly "yes"; any
									// other value leaves it at 0.
									if(Request.Form["email"] == null || Request.Form["email"].ToString() == "")
									{
										rm_email = 0;
									}
									else if(Request.Form["email"].ToString() == "yes")
									{
										rm_email = 1;
									}

									if(Request.Form["sign"] == null || Request.Form["sign"].ToString() == "")
									{
										rm_sign = 0;
									}
									else if(Request.Form["sign"].ToString() == "yes")
									{
										rm_sign = 1;
									}

									// The reply is inserted as type 1, and its class, board and
									// root ids are parsed from the posted form. The content goes
									// through obj.rebadword and is then HTML-decoded.
									strselectsql = "insert into [bbs] (userid,pic,content,ishtml,isubb,classid,boardid,rootid,addtime,changetime,type,ip,remail,mark) values (@userid,@pic,@content,0,1,"+int.Parse(Request.Form["classid"].ToString()) + "," +int.Parse(Request.Form["boardid"].ToString()) + "," + int.Parse(Request.Form["rootid"].ToString()) + ",Now(),Now(),1,@ip,"+rm_email+","+rm_sign+")";
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.Parameters.Add(new OleDbParameter("@userid",Request.Form["userid"].ToString()));
									command.Parameters.Add(new OleDbParameter("@pic",Request.Form["pic"].ToString()));
									command.Parameters.Add(new OleDbParameter("@content",Server.HtmlDecode(obj.rebadword(content))));
									command.Parameters.Add(new OleDbParameter("@ip",Request.ServerVariables["REMOTE_ADDR"].ToString()));
									command.ExecuteNonQuery();
									// Only rows of this thread with type 0 are counted; the reply
									// just inserted has type 1, so it is not among them. This
									// rootid comes from Request, not from Request.Form.
									strselectsql = "update [bbs] set hf = hf + 1 where rootid = "+int.Parse(rootid)+" and type = 0";
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.ExecuteNonQuery();
									// Shortens the preview stored in topic; a 45-character body
									// becomes its first 20 characters plus "...".
									if(content.Length > 20)content = content.Substring(0,20) + "...";
									strselectsql = "update [topic] set hf = hf + 1, lastuserid = @lastuserid, lastcontent = @lastcontent, lastime = Now() where id = "+int.Parse(Request.Form["rootid"].ToString());
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.Parameters.Add(new OleDbParameter("@lastuserid",Request.Form["userid"].ToString()));
									command.Parameters.Add(new OleDbParameter("@lastcontent",content));
									command.ExecuteNonQuery();
									strselectsql = "update [bbs_sysconfig] set todaynum = todaynum + 1, bbsnum = bbsnum + 1";
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.ExecuteNonQuery();
									string title = "";
									string adduser = "";
									string addtime = "";
									// Reads the topic after its hf was raised; when hf is exactly
									// 10, isopen is set to 2. The reader is closed before that
									// update runs on the same connection.
									command = new System.Data.OleDb.OleDbCommand("select hf,title,userid,addtime from [topic] where id = "+int.Parse(rootid),obj.mdbconn);
									rs = command.ExecuteReader();
									if(rs.Read())
									{
										title = rs.GetValue(1).ToString();
										adduser = rs.GetValue(2).ToString();
										addtime = rs.GetValue(3).ToString();
										if(rs.GetValue(0).ToString() == "10")
										{
											rs.Close();
											command = new System.Data.OleDb.OleDbCommand("update [topic] set isopen = 2 where id = "+int.Parse(rootid),obj.mdbconn);
											command.ExecuteNonQuery();
										}
										else rs.Close();
									}
									else rs.Close();
									// The board's latest-post columns get the topic's title,
									// author and addtime, not the reply's. All three stay empty
									// when the topic row is missing.
									strselectsql = "update [bbsboard] set articleid = "+int.Parse(rootid)+", title = @title, adduser = @adduser, addtime = @addtime, todaynum = todaynum + 1, totalnum = totalnum + 1 where boardid = " + int.Parse(Request.Form["boardid"].ToString());
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.Parameters.Add(new OleDbParameter("@title",title));
									command.Parameters.Add(new OleDbParameter("@adduser",adduser));
									command.Parameters.Add(new OleDbParameter("@addtime",addtime));
									command.ExecuteNonQuery();
									strselectsql = "update [user] set articles = articles + 1,cyf = cyf + 1 where userid = @userid";
									command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
									command.Parameters.Add(new OleDbParameter("@userid",Request.Form["userid"].ToString()));
									command.ExecuteNonQuery();
									pageinfo.Visible = false;
									main.Visible = false;
									success.Visible = true;
									// justurl is attribute-encoded because it goes into the href
									// of the success links.
									string encodedurl = HttpUtility.HtmlAttributeEncode(justurl);
									Label3.Text = obj.finishstr("回复帖子成功！",encodedurl,"<li><a href=list.aspx?classid="+int.Parse(Request.Form["classid"].ToString())+"&boardid="+int.Parse(Request.Form["boardid"].ToString())+">『"+obj.getname(int.Parse(Request.Form["boardid"].ToString()),2)+"』</a></li><li><a href=\""+encodedurl+"\">您所回复的帖子</a></li>");
								}
								else
								{
									rs.Close();
									founderr = true;
									errmsg += "<li>该用户输入的密码错误！</li>";
								}
							}
							// Only the failure branches reach this point with founderr set; a
							// successful reply falls through to the cleanup after the branches.
							if(founderr == true)
							{
								pageinfo.Visible = true;
								Label2.Text = errmsg;
								obj.mdbconn.Close();
								return;
							}
						}
						else if(! Page.IsPostBack)
						{
							// A first GET with act=quote and an id fills the editor with that
							// post's content wrapped in [quote] tags. Any other act value leaves
							// the editor empty.
							if(Request.QueryString["act"] != null && Request.QueryString["id"] != null)
							{
								int sid;
								sid = int.Parse(Request.QueryString["id"].ToString());
								obj.open();
								if(Request.QueryString["act"].ToString() == "quote")
								{
									command = new System.Data.OleDb.OleDbCommand("select content from [bbs] where id = "+sid,obj.mdbconn);
									rs = command.ExecuteReader();
									if(rs.Read())
									{
										Editor1.Text = "[quote]"+rs.GetValue(0).ToString()+"[/quote]";
										rs.Close();
									}
									else rs.Close();
								}
							}
							// These hidden values are what addreAnn parses when the form is posted
							// back.
							BoardID.Value = boardid;
							RootID.Value = rootid;
							if(founderr == true)
							{
								pageinfo.Visible = true;
								Label2.Text = errmsg;
								return;
							}
							main.Visible = true;
						}
						else
						{
							// addreAnn closes and disposes the connection itself, and the shared
							// cleanup below then runs on it as well.
							addreAnn();
						}
						command.Dispose();
						obj.mdbconn.Close();
						obj.mdbconn.Dispose();
						// Milliseconds since obj.dtStartTime; the page reads this field as the
						// render time.
						intRunTime = (int)(DateTime.Now - obj.dtStartTime).TotalMilliseconds;
					}
				}
			}
		}

		/// <summary>
		/// Writes a reply posted from the full form. The user comes from the hidden UserID field,
		/// which holds the cookie's userid, while the password comes from the form. The text comes
		/// from Editor1 and subject, and the ids from the hidden fields. It then updates the same
		/// counters as the quick reply path.
		/// </summary>
		protected void addreAnn()
		{
			obj.open();
			string strselectsql;
			strselectsql = "select userpassword from [user] where userid = @userid";
			command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
			command.Parameters.Add(new OleDbParameter("@userid",UserID.Value));
			rs = command.ExecuteReader();
			if(rs.Read() == false)
			{
				rs.Close();
				founderr = true;
				errmsg += "<li>该用户不存在！</li>";
			}
			else
			{
				string strpassword = Request.Form["userpassword"].ToString();
				if(strpassword == rs.GetValue(0).ToString() || FormsAuthentication.HashPasswordForStoringInConfigFile(strpassword,"md5") == rs.GetValue(0).ToString())
				{
					rs.Close();
					string content = "";
					// The subject length is measured by obj.Len against 50. The subject check and
					// the body check both run before returning, so both messages can appear; after
					// this early return, Page_Load closes the connection.
					if(obj.Len(subject.Value) > 50)
					{
						founderr = true;
						errmsg += "<li>主题长度不得超过 25 个汉字或50个英文字符</li>";
					}
					if(Editor1.Text == null || Editor1.Text == "")
					{
						founderr = true;
						errmsg += "<li>请输入您要回复的帖子的内容！</li>";
					}
					else
					{
						content = Editor1.Text;
					}

					if(founderr == true)
					{
						pageinfo.Visible = true;
						Label2.Text = errmsg;
						return;
					}
					int rm_email = 0;
					int rm_sign = 0;
					if(email.Value == null || email.Value == "")
					{
						rm_email = 0;
					}
					else if(email.Value == "yes")
					{
						rm_email = 1;
					}

					if(sign.Value == null || sign.Value == "")
					{
						rm_sign = 0;
					}
					else if(sign.Value == "yes")
					{
						rm_sign = 1;
					}
					// Both values are 1, so the swapped order against the ishtml, isubb columns in
					// the insert below makes no difference.
					int ubb = 1;
					int html = 1;

					strselectsql = "insert into [bbs] (userid,pic,title,content,ishtml,isubb,classid,boardid,rootid,addtime,changetime,type,ip,remail,mark) values (@userid,@pic,@title,@content,"+ubb + "," +html + "," + int.Parse(ClassID.Value) + "," +int.Parse(BoardID.Value) + "," + int.Parse(RootID.Value) + ",Now(),Now(),1,@ip,"+rm_email+","+rm_sign+")";
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@userid",UserID.Value));
					command.Parameters.Add(new OleDbParameter("@pic",Request.Form["Expression"].ToString()));
					command.Parameters.Add(new OleDbParameter("@title",obj.rebadword(subject.Value)));
					// The content parameter is given the VarChar type first and its value is
					// assigned afterwards.
					command.Parameters.Add(new OleDbParameter("@content",OleDbType.VarChar));
					command.Parameters["@content"].Value = Server.HtmlDecode(obj.rebadword(content));
					command.Parameters.Add(new OleDbParameter("@ip",Request.ServerVariables["REMOTE_ADDR"].ToString()));
					command.ExecuteNonQuery();
					strselectsql = "update [bbs] set hf = hf + 1 where rootid = "+int.Parse(RootID.Value)+" and type = 0";
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					command.ExecuteNonQuery();
					if(content.Length > 20)content = content.Substring(0,20) + "...";
					strselectsql = "update [topic] set hf = hf + 1, lastuserid = @lastuserid, lastcontent = @lastcontent, lastime = Now() where id = "+int.Parse(RootID.Value);
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@lastuserid",UserID.Value));
					command.Parameters.Add(new OleDbParameter("@lastcontent",content));
					command.ExecuteNonQuery();
					strselectsql = "update [bbs_sysconfig] set todaynum = todaynum + 1, bbsnum = bbsnum + 1";
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					command.ExecuteNonQuery();
					string title = "";
					string adduser = "";
					string addtime = "";
					// This query uses the rootid property taken from the request, while the
					// statements above use RootID.Value.
					command = new System.Data.OleDb.OleDbCommand("select hf,title,userid,addtime from [topic] where id = "+int.Parse(rootid),obj.mdbconn);
					rs = command.ExecuteReader();
					if(rs.Read())
					{
						title = rs.GetValue(1).ToString();
						adduser = rs.GetValue(2).ToString();
						addtime = rs.GetValue(3).ToString();
						if(rs.GetValue(0).ToString() == "10")
						{
							rs.Close();
							command = new System.Data.OleDb.OleDbCommand("update [topic] set isopen = 2 where id = "+int.Parse(rootid),obj.mdbconn);
							command.ExecuteNonQuery();
						}
						else rs.Close();
					}
					else rs.Close();
					strselectsql = "update [bbsboard] set articleid = "+int.Parse(rootid)+", title = @title, adduser = @adduser, addtime = @addtime, todaynum = todaynum + 1, totalnum = totalnum + 1 where boardid = " + int.Parse(BoardID.Value);
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					command.Parameters.Add(new OleDbParameter("@title",title));
					command.Parameters.Add(new OleDbParameter("@adduser",adduser));
					command.Parameters.Add(new OleDbParameter("@addtime",addtime));
					command.ExecuteNonQuery();
					strselectsql = "update [user] set articles = articles + 1,cyf = cyf + 1 where userid = @userid";
					command = new System.Data.OleDb.OleDbCommand(strselectsql,obj.mdbconn);
					// The author's article counters are keyed on the cookie's userid property,
					// whereas the insert used UserID.Value.
					command.Parameters.Add(new OleDbParameter("@userid",userid));
					command.ExecuteNonQuery();
					// Request.Form["comeurl"] must be posted, or ToString throws here after all
					// the writes have finished.
					justurl = obj.LocalUrl(Request.Form["comeurl"].ToString());
					pageinfo.Visible = false;
					main.Visible = false;
					success.Visible = true;
					string encodedurl = HttpUtility.HtmlAttributeEncode(justurl);
					Label3.Text = obj.finishstr("回复帖子成功！",encodedurl,"<li><a href=list.aspx?classid="+int.Parse(ClassID.Value)+"&boardid="+int.Parse(BoardID.Value)+">『"+obj.getname(int.Parse(BoardID.Value),2)+"』</a></li><li><a href=\""+encodedurl+"\">您所回复的帖子</a></li>");
				}
				else
				{
					rs.Close();
					founderr = true;
					errmsg += "<li>该用户输入的密码错误！</li>";
				}
			}
			// The connection is closed here on both success and failure, and only then are the
			// collected errors shown.
			command.Dispose();
			obj.mdbconn.Close();
			obj.mdbconn.Dispose();
			if(founderr == true)
			{
				pageinfo.Visible = true;
				Label2.Text = errmsg;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, so Page_Load runs as the
		/// Load handler.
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
