/*
 * Lets the author of a forum post edit its subject, body and flags. On the first request,
 * Page_Load reads the board and post ids, checks the login cookie and that the stored post belongs
 * to that user, then fills the form. On postback, dochangeAnn checks the posted password and
 * ownership again, validates the input and updates the post row. For type "0" posts it also
 * updates the matching topic row and the board's summary row. Both paths share the obj connection,
 * which Page_Load closes at the end. Errors build up in errmsg and are shown in Label2.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web.Security;

namespace mirenix
{
	/// <summary>
	///		changeAnn 的摘要说明。
	/// </summary>
	public class changeAnn : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label bbsname;
		protected System.Web.UI.WebControls.Label classname;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox Htmlable;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected System.Web.UI.HtmlControls.HtmlSelect doTitle;
		protected System.Web.UI.HtmlControls.HtmlInputText subject;
		protected CuteEditor.Editor Editor1;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox sign;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox email;
		protected System.Web.UI.HtmlControls.HtmlGenericControl success;
		/// <summary>
		/// Milliseconds from obj.dtStartTime to the end of Page_Load, set only when the ids were
		/// present.
		/// </summary>
		protected int intRunTime;
		OleDbCommand command;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _BoardID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _changeID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden _ClassID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Type;
		protected System.Web.UI.HtmlControls.HtmlInputText _UserID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden RootID;
		protected System.Web.UI.HtmlControls.HtmlTextArea Body;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		OleDbDataReader rs;
		/// <summary>
		/// Page label passed to obj.userlogin with each visit record.
		/// </summary>
		private string pagename = "修改帖子";
		/// <summary>
		/// Return address: the referer passed through obj.LocalUrl, or index.aspx when there is no
		/// referer; on a successful save it is replaced by the posted comeurl.
		/// </summary>
		public string justurl="";
		public string userid="";
		public string userpassword="";
		public string errmsg="";
		public string classid="";
		public string boardid="";
		public string changeid="";

		/// <summary>
		/// Shared helper that owns the database connection mdbconn; each path opens it with open()
		/// and must close it before returning.
		/// </summary>
		public config obj = new config();
		/// <summary>
		/// Once set, stays true for the rest of the request; each check adds its message to errmsg
		/// instead of stopping at the first failure.
		/// </summary>
		private bool founderr = false;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Servers omit HTTP_REFERER when the browser sends none, so the lookup can be null
			// here.
			if(Request.ServerVariables["HTTP_REFERER"]==null)
				justurl="index.aspx";
			else
				justurl=obj.LocalUrl(Request.ServerVariables["HTTP_REFERER"].ToString());
			// All three panels start hidden, so only the branch taken below decides which one is
			// shown.
			pageinfo.Visible=false;
			main.Visible=false;
			success.Visible=false;

			bbsname.Text=obj.bbsname;

			//检查提交数据合法性开始
			if(Request["boardid"] == null || Request["boardid"].ToString() == "")
			{
				founderr = true;
				errmsg += "<li>请不要直接键入路径来修改帖子！（<font color=red>未选择回帖论坛版面</font>）</li>";
			}
			else
			{
				boardid = Request["boardid"].ToString();
			}
			if(Request["id"] == null || Request["id"].ToString() == "")
			{
				founderr = true;
				errmsg += "<li>请选择您要修改的帖子</li>";
			}
			else
			{
				changeid = Request["id"].ToString();
			}
		
			// Both query values are required on every request, postbacks included, because
			// dochangeAnn later uses boardid.
			if(founderr)
			{
				pageinfo.Visible = true;
				main.Visible = false;
				Label2.Text = errmsg;
			}
			else
			{
				//所属版面
				if(!Page.IsPostBack)
				{
					obj.open();
					// boardid goes through int.Parse before it is concatenated, so a non-numeric
					// value throws here instead of reaching the SQL text.
					command = new OleDbCommand("select classid from [bbsboard] where boardid = " + int.Parse(boardid),obj.mdbconn);
					rs = command.ExecuteReader();
					if(rs.Read())
					{
						classid = rs.GetValue(0).ToString();
						_ClassID.Value = classid;
						rs.Close();
					}
					else
					{
						rs.Close();
						obj.mdbconn.Close();
						// No board row means no class to build the breadcrumb, so the response
						// ends with a plain message.
						Response.Write("<pre><p align=center><font color=red>论坛发生未知错误，请 <a href=index.aspx>返回主页面</a></font></p></pre>");
						Response.End();
						return;
					}
					// Breadcrumb of class and board links; obj.getname gets 1 with the class id
					// and 2 with the board id.
					classname.Text = " → <a href=index.aspx?classid=" + classid + ">" + obj.getname(int.Parse(classid),1) + "</a> → <a href=list.aspx?classid=" + classid + "&boardid=" + boardid + ">『 " + obj.getname(int.Parse(boardid),2) + " 』</a>";
					HttpCookie userCookie;
					userCookie = Context.Request.Cookies["bbslogin"];
					//判断是否获得了cookies,如果没有则清除登录信息并刷新本页
					if (userCookie == null || userCookie.ToString()=="")
					{
						string selfurl=Request.RawUrl;
						HttpCookie delbbslogin;
						delbbslogin = new HttpCookie("bbslogin");
						delbbslogin["userid"] = "";
						delbbslogin["userpassword"] = "";
						delbbslogin["usergrade"] = "0";
						delbbslogin["savedate"] = "0";
						Response.Cookies.Add(delbbslogin); 
						
						obj.mdbconn.Close();
						Response.Write("<meta http-equiv=refresh content=\"0;URL=" + HttpUtility.HtmlAttributeEncode(selfurl) + "\">");
						Response.End();
						return;
					}
					userid = userCookie["userid"].ToString();
					userpassword = userCookie["userpassword"].ToString();
					_UserID.Value = userid;
					// The grade is read before the login check but used only when the login
					// succeeds.
					int intgrade = obj.usergrade(userid);
					//验证用户信息
					if(!obj.olelogin(userid,userpassword))
					{
						founderr = true;
						errmsg+="<li>您还尚未登陆，不能修改帖子！<li>如果您已经是会员，请从这里 <a href=login.aspx>登陆</a>。<li>如果您不是会员，请从这里 <a href=register.aspx>注册</a>。</li>";
						obj.userlogin("客人",pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),0,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
					}
					else
					{
						obj.userlogin(userid,pagename,Request.ServerVariables["REMOTE_ADDR"].ToString(),intgrade,Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
					}
			
					if(founderr)
					{
						pageinfo.Visible = true;
						Label2.Text = errmsg;
						obj.mdbconn.Close();
						return;
					}
					else
					{
						command = new OleDbCommand("select * from [bbs] where id = @id",obj.mdbconn);
						command.Parameters.Add(new OleDbParameter("@id", OleDbType.Integer)).Value = int.Parse(changeid);
						rs = command.ExecuteReader();
						if(rs.Read())
						{
							// Only the author may edit: the stored userid must match the cookie
							// userid exactly, as a string.
							if(rs["userid"].ToString() != userid)
							{
								founderr = true;
								errmsg += "<li>您无权修改该帖子！</li>";
							}
							else
							{
								main.Visible = true;
								_BoardID.Value = rs["boardid"].ToString();
								_ClassID.Value = rs["classid"].ToString();
								// Hidden fields carry the ids to the postback, where dochangeAnn
								// reads them.
								_changeID.Value = changeid;
								RootID.Value = rs["rootid"].ToString();
								Type.Value = rs["type"].ToString();
								subject.Value = rs["title"].ToString();
								Editor1.Text = rs["content"].ToString();
								// The flag columns hold "1" for set; any other value leaves the
								// checkbox clear.
								if(rs["remail"].ToString()=="1")
									email.Checked= true;
								else
									email.Checked= false;
								if(rs["mark"].ToString()=="1")
									sign.Checked= true;
								else
									sign.Checked= false;
							}
							rs.Close();
							if(founderr)
							{
								pageinfo.Visible = true;
								Label2.Text = errmsg;
								obj.mdbconn.Close();
								return;
							}
						}
                    }
				}
				else
					dochangeAnn();

				// Runs after either branch, so both the form-filling path and dochangeAnn leave
				// command set; the connection is closed and disposed here.
				command.Dispose();
				obj.mdbconn.Close();
				obj.mdbconn.Dispose();

				intRunTime = (int)(DateTime.Now - obj.dtStartTime).TotalMilliseconds;
			}
		}
        protected void dochangeAnn()
        {
            obj.open();

            // The posted user id is looked up again because the postback cannot rely on the checks
            // made when the form was filled.
            string sql = "select userpassword from [user] where userid = @userid";
            command = new OleDbCommand(sql, obj.mdbconn);
            command.Parameters.Add(new OleDbParameter("@userid", OleDbType.VarChar)).Value = _UserID.Value;
            rs = command.ExecuteReader();

            // auth user
            if (!rs.Read())
            {
                rs.Close();
                founderr = true;
                errmsg += "<li>该用户不存在！</li>";
            }
            else
            {
                string password = Request.Form["_userpassword"].ToString();
                // The stored value matches either the plain posted password or its MD5 digest,
                // which HashPasswordForStoringInConfigFile returns as uppercase hex, so both
                // storage forms are accepted.
                if (password == rs.GetValue(0).ToString()
                    || FormsAuthentication.HashPasswordForStoringInConfigFile(
                        password, "md5") == rs.GetValue(0).ToString())
                {
                    rs.Close();

                    command = new OleDbCommand("select userid, rootid, type from [bbs] where id = @id", obj.mdbconn);
                    command.Parameters.Add(new OleDbParameter("@id", OleDbType.Integer)).Value = int.Parse(_changeID.Value);
                    rs = command.ExecuteReader();
                    // Ownership is checked again, and rootid and type are reloaded from the row,
                    // so the stored values and not the posted hidden fields decide the branches
                    // below.
                    if (rs.Read() && rs["userid"].ToString() == _UserID.Value)
                    {
                        RootID.Value = rs["rootid"].ToString();
                        Type.Value = rs["type"].ToString();
                    }
                    else
                    {
                        founderr = true;
                        errmsg += "<li>您无权修改该帖子！</li>";
                    }
                    rs.Close();

                    string strBody = "";

                    // A subject is required only for type "0" posts; other types may save an empty
                    // one.
                    if (Type.Value == "0")
                    {
                        if (subject.Value == null || subject.Value == "")
                        {
                            founderr = true;
                            errmsg += "<li>请输入主题内容！</li>";
                        }
                    }

                    // obj.Len measures the subject; any result over 50 fails, whatever the type.
                    if (obj.Len(subject.Value) > 50)
                    {
                        founderr = true;
                        errmsg += "<li>主题长度不得超过 25 个汉字或50个英文字符</li>";
                    }
                    if (Editor1.Text == null || Editor1.Text == "")
                    {
                        founderr = true;
                        errmsg += "<li>请输入您要修改的帖子的内容！</li>";
                    }
                    else
                    {
                        strBody = Editor1.Text;
                    }
                    // Validation failures return here, so the connection is left open for
                    // Page_Load to close.
                    if (founderr)
                    {
                        pageinfo.Visible = true;
                        main.Visible = false;
                        Label2.Text = errmsg;
                        return;
                    }
                    else
                    {
                        // ishtml and isubb are always stored as 1, whatever the form sends.
                        int intHtml = 1;
                        int isubb = 1;
                        int intEmail = 0;
                        int intMark = 0;
                        if (email.Checked) { intEmail = 1; }
                        if (sign.Checked) { intMark = 1; }

                        // OleDb binds parameters by position, so the Add calls below must follow
                        // the order of the placeholders in the SQL.
                        command = new OleDbCommand("update [bbs] set pic = @pic, title = @title, content = @content, ishtml = @ishtml, isubb = @isubb, changetime = @changetime, ip = @ip, remail = @remail, mark = @mark where id = @id", obj.mdbconn);
                        command.Parameters.Add(new OleDbParameter("@pic", OleDbType.Char)).Value = Request.Form["Expression"].ToString();
                        command.Parameters.Add(new OleDbParameter("@title", OleDbType.Char)).Value = obj.rebadword(subject.Value);
                        // The body goes through obj.rebadword first and is then HTML-decoded
                        // before it is stored.
                        command.Parameters.Add(new OleDbParameter("@content", OleDbType.VarChar)).Value = Server.HtmlDecode(obj.rebadword(strBody));
                        command.Parameters.Add(new OleDbParameter("@ishtml", OleDbType.Integer)).Value = intHtml;
                        command.Parameters.Add(new OleDbParameter("@isubb", OleDbType.Integer)).Value = isubb;
                        command.Parameters.Add(new OleDbParameter("@changetime", OleDbType.Date)).Value = DateTime.Now;
                        command.Parameters.Add(new OleDbParameter("@ip", OleDbType.Char)).Value = Request.ServerVariables["REMOTE_ADDR"].ToString();
                        command.Parameters.Add(new OleDbParameter("@remail", OleDbType.Integer)).Value = intEmail;
                        command.Parameters.Add(new OleDbParameter("@mark", OleDbType.Integer)).Value = intMark;
                        command.Parameters.Add(new OleDbParameter("@id", OleDbType.Integer)).Value = int.Parse(_changeID.Value);
                        command.ExecuteNonQuery();

                        // Only type "0" posts also update the topic row keyed by rootid and the
                        // board summary.
                        if (Type.Value == "0")
                        {
                            sql = "update [topic] set title = @title where id = @id";
                            command = new OleDbCommand(sql, obj.mdbconn);
                            command.Parameters.Add(new OleDbParameter("@title", OleDbType.VarChar)).Value = subject.Value;
                            command.Parameters.Add(new OleDbParameter("@id", OleDbType.Integer)).Value = int.Parse(RootID.Value);
                            command.ExecuteNonQuery();

                            // The board row changes only if its articleid already equals this root
                            // id; articleid is set to the same value while title and adduser
                            // change.
                            sql = "update [bbsboard] set"
                                + " articleid = @articleid"
                                + ", title = @title"
                                + ", adduser = @adduser"
                                + " where boardid = @boardid and articleid = @articleid";
                            command = new OleDbCommand(sql, obj.mdbconn);
                            // Because binding is by position, the articleid value is added twice:
                            // once for the SET clause and once for the WHERE clause.
                            command.Parameters.Add(new OleDbParameter("@articleid", OleDbType.Integer)).Value = int.Parse(RootID.Value);
                            command.Parameters.Add(new OleDbParameter("@title", OleDbType.VarChar)).Value = subject.Value;
                            command.Parameters.Add(new OleDbParameter("@adduser", OleDbType.VarChar)).Value = _UserID.Value;
                            // Uses boardid from the request parameter read in Page_Load, not the
                            // _BoardID hidden field.
                            command.Parameters.Add(new OleDbParameter("@boardid", OleDbType.Integer)).Value = int.Parse(boardid);
                            command.Parameters.Add(new OleDbParameter("@articleid", OleDbType.Integer)).Value = int.Parse(RootID.Value);
                            command.ExecuteNonQuery();
                        }


                        // The posted comeurl goes through obj.LocalUrl and is attribute-encoded
                        // before it is placed in the success links.
                        justurl = obj.LocalUrl(Request.Form["comeurl"].ToString());
                        //show ok information
                        pageinfo.Visible = false;
                        main.Visible = false;
                        success.Visible = true;
                        string encodedurl = HttpUtility.HtmlAttributeEncode(justurl);
                        Label3.Text = obj.finishstr("帖子修改成功！", encodedurl, "<li><a href=list.aspx?classid=" + _ClassID.Value + "&boardid=" + _BoardID.Value + ">『" + obj.getname(int.Parse(_BoardID.Value), 2) + "』</a></li><li><a href=\"" + encodedurl + "\">您所修改的帖子</a></li>");
                    }
                }
                else
                {
                    rs.Close();
                    founderr = true;
                    errmsg += "<li>该用户输入的密码错误！</li>";
                }
            }

			// Reached when the user is missing or the password is wrong; validation failures have
			// already returned above.
			if(founderr)
			{
				pageinfo.Visible = true;
				main.Visible = false;
				Label2.Text = errmsg;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached to Load
		/// before the page raises it.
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
