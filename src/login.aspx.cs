/*
 * Handles forum sign-in against an OleDb database reached through a shared config object.
 * Page_Load first makes sure the browser holds a bbslogin cookie. It then either shows the login
 * form or, when the query string asks for fastlogin, checks the posted credentials itself;
 * login_click runs the same checks from the button postback and also applies a chosen cookie
 * lifetime. Both paths look the user up, compare an MD5 hash of the password, reject locked
 * accounts, raise the login counter, write the bbslogin cookie and update or insert a row in the
 * online table keyed by the client address.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace mirenix
{
public class login : System.Web.UI.Page
{
    protected Label bbsname;
    protected HtmlGenericControl pageinfo;
    protected HtmlGenericControl loginchk;
    protected TextBox userid;
    protected TextBox userpassword;
    protected DropDownList CookieDate;
    protected Button button1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    private OleDbCommand command;
    /// <summary>
    /// Reused for every query in a request; each path closes it before the next command runs on
    /// obj.mdbconn or before that connection is closed.
    /// </summary>
    private OleDbDataReader rs;
    protected HtmlGenericControl success;
    protected Label successinfo;
    /// <summary>
    /// Milliseconds elapsed since obj.dtStartTime, measured when Page_Load runs.
    /// </summary>
    protected int intRunTime;
    public config obj=new config();
    /// <summary>
    /// Written to the stats column of the online row inserted at login.
    /// </summary>
    string pagename="用户登陆";
    /// <summary>
    /// Target of the success link; Page_Load takes it from the referrer, and login_click replaces
    /// it with the posted comeurl field.
    /// </summary>
    public string justurl="";
    /// <summary>
    /// Filled from the sign column of the user row once the password has matched.
    /// </summary>
    public string remark="";


    private void Page_Load(object sender, EventArgs e)
    {
            // Without a referrer, for example when the address is typed in, the success link falls
            // back to index.aspx.
            if (Request.ServerVariables["HTTP_REFERER"] != null )
            {
                justurl = obj.LocalUrl(Request.ServerVariables["HTTP_REFERER"].ToString());
            }
            else
            {
                justurl = "index.aspx";
            }
        // A first visit has no bbslogin cookie, so an empty one with grade 0 is issued and the
        // page reloads itself through a zero-second meta refresh. Response.End stops this request,
        // and the second request arrives carrying the cookie and takes the else branch.
        if (Request.Cookies["bbslogin"] == null || Request.Cookies["bbslogin"].ToString() == "")
        {
            string selfurl = Request.RawUrl;
            HttpCookie cookiebbslogin = new HttpCookie("bbslogin");
            cookiebbslogin["userid"] = "";
            cookiebbslogin["userpassword"] = "";
            cookiebbslogin["usergrade"] = "0";
            cookiebbslogin["savedate"] = "0";
            Response.Cookies.Add(cookiebbslogin);
            // The raw URL is attribute-encoded because it is placed inside the content attribute
            // of the meta tag.
            Response.Write("<meta http-equiv=refresh content=\"0;URL="+HttpUtility.HtmlAttributeEncode(selfurl)+"\">");
            Response.End();
        }
        else
        {
            bbsname.Text = obj.bbsname;
            // Default view: the form panel is shown and the message and success panels are hidden;
            // the branches below switch these.
            pageinfo.Visible = false;
            loginchk.Visible = true;
            success.Visible = false;
            intRunTime = (int)(System.DateTime.Now - obj.dtStartTime).TotalMilliseconds;
            // With no action in the query string the request only renders the login form; the
            // button postback is handled by login_click.
            if (Request.QueryString["action"] == null || Request.QueryString["action"].ToString() == "")
            {
                return;
            }
            else if (Request.QueryString["action"].ToString() == "fastlogin")
            {
                obj.open();
                bool check = false;
                string userid = Request.Form["userid"];
                // A missing password field becomes an empty string so the hash call gets a value;
                // the user ID is coalesced the same way when it is bound below.
                string userpassword = Request.Form["userpassword"] ?? "";
                // The result is an uppercase hexadecimal MD5 string, compared with the stored
                // userpassword column as an exact case-sensitive string, so stored values must use
                // the same form.
                string md5password=FormsAuthentication.HashPasswordForStoringInConfigFile(userpassword, "md5");
                obj.open();

                // OleDb binds ? placeholders by position, not by name, so the single parameter
                // added next fills this one.
                command = new OleDbCommand("select userid,userpassword from [user] where userid = ? ", obj.mdbconn);
                command.Parameters.AddWithValue("?", userid ?? "");
                rs = command.ExecuteReader();
                // No row means the ID is unknown: the error goes into pageinfo and the connection
                // is closed before returning, which leaves the form visible.
                if (!rs.Read())
                {
                    pageinfo.Visible = true;
                    pageinfo.InnerHtml = "<pre><br><font color=red>对不起，你所输入的登录用户ID不存在，请 <a href=register.aspx>注册</a>。</font></pre>";
                    rs.Close();
                    obj.mdbconn.Close();
                    return;
                }
                else
                {
                    if (md5password != rs.GetValue(1).ToString())
                    {
                        pageinfo.Visible = true;
                        pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您输入的密码有误！！</font></pre>";
                        rs.Close();
                        obj.mdbconn.Close();
                        return;
                    }
                    else
                    {
                        // The reader is closed here because the next query reuses the same
                        // connection.
                        check = true;
                        rs.Close();
                    }
                }
                if (check)
                {
                    // A second lookup reads grade, lock flag and signature. int.Parse throws if
                    // grade or lockuser holds text or a database null, because a null renders as
                    // an empty string.
                    command = new OleDbCommand("select grade,lockuser,sign from [user] where userid = ? ", obj.mdbconn);
                    command.Parameters.AddWithValue("?", userid);
                    rs = command.ExecuteReader();
                    int intusergrade;
                    if (rs.Read())
                    {
                        intusergrade = int.Parse(rs.GetValue(0).ToString());
                        int intuserlock = int.Parse(rs.GetValue(1).ToString());
                        remark = rs.GetValue(2).ToString();
                        // Only the value 1 counts as locked; any other number lets the login
                        // continue.
                        if (intuserlock == 1)
                        {
                            pageinfo.Visible = true;
                            pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您的帐号已经被锁定，请联系管理员！</font></pre>";
                            rs.Close();
                            obj.mdbconn.Close();
                            return;
                        }
                    }
                    else
                    {
                        // Reached only when this second lookup returns no row even though the
                        // first one did; a message is shown and the login stops.
                        pageinfo.Visible = true;
                        pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您的论坛服务尚未开通!</font></pre>";
                        rs.Close();
                        obj.mdbconn.Close();
                        return;
                    }
                    ////记录并显示用户登录信息///////////////////////////////////
                    rs.Close();
                    // Records the successful login: lastlogin is set from the database's now() and
                    // the times counter goes up by one.
                    command = new OleDbCommand("update [user] set lastlogin = now(),times = times + 1 where userid = ? ", obj.mdbconn);
                    command.Parameters.AddWithValue("?", userid);
                    command.ExecuteNonQuery();
                    // No Expires is set, so this cookie lasts only for the browser session. It
                    // carries the user ID, the password hash and the grade.
                    HttpCookie cookiebbslogin = new HttpCookie("bbslogin");
                    cookiebbslogin["userid"] = userid;
                    cookiebbslogin["userpassword"] = md5password;
                    cookiebbslogin["usergrade"] = intusergrade.ToString();
                    Response.Cookies.Add(cookiebbslogin);
                    // Copies the posted hidden field into its own cookie; the concatenation turns
                    // a missing field into an empty string.
                    Response.Cookies["bbshidden"].Value = "" + Request.Form["hidden"] + "";
                    command = new OleDbCommand("select id from [online] where id = ? ", obj.mdbconn);
                    command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
                    rs = command.ExecuteReader();
                    // An existing row for this address is reassigned to the user with a fresh
                    // start time; otherwise a new row is inserted.
                    if (rs.Read())
                    {
                        rs.Close();
                        // Parameters are added in the order the ? marks appear: userid first, then
                        // the address ID.
                        command = new OleDbCommand("update [online] set userid = ?, startime = now() where id = ? ", obj.mdbconn);
                        command.Parameters.AddWithValue("?", userid);
                        command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        rs.Close();
                        // Parameters follow the column order id, userid, userclass, ip, stats;
                        // both times come from now() in the SQL.
                        command = new OleDbCommand("insert into [online] (id,userid,userclass,ip,stats,startime,lastime) values (?, ?, ?, ?, ?, now(), now())", obj.mdbconn);
                        command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
                        command.Parameters.AddWithValue("?", userid);
                        command.Parameters.AddWithValue("?", obj.grade(intusergrade,1));
                        command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"]);
                        command.Parameters.AddWithValue("?", pagename);
                        command.ExecuteNonQuery();
                    }
                    // The URL is encoded once and used both as the finishstr argument and inside
                    // the href of the link.
                    string encodedurl = HttpUtility.HtmlAttributeEncode(justurl);
                    successinfo.Text = obj.finishstr("登陆成功！", encodedurl, "<li><a href=\"" + encodedurl + "\">您刚才访问得页面</a></li>");
                    command.Dispose();
                    obj.mdbconn.Close();
                    obj.mdbconn.Dispose();
                    pageinfo.Visible = false;
                    loginchk.Visible = false;
                    success.Visible = true;
                    // After five seconds the browser goes to index.aspx, whatever justurl holds.
                    Response.Write("<meta http-equiv=refresh content=\"5;URL=index.aspx\">");
                }
            }
        // Recomputed so the figure also covers the time spent in the fastlogin branch.
        intRunTime = (int)(System.DateTime.Now - obj.dtStartTime).TotalMilliseconds;
        }
    }

    /// <summary>
    /// Button handler for the login form. It repeats the fastlogin checks, but a failure in the
    /// first lookup only leaves check false instead of returning, and the chosen CookieDate value
    /// decides how long the login cookie lives.
    /// </summary>
    public void login_click(Object sender, EventArgs e)
    {
        bool check = false;
        string userid = Request.Form["userid"];
        // Unlike the fastlogin branch, the password is not coalesced here before hashing.
        string userpassword = Request.Form["userpassword"];
        string md5password=FormsAuthentication.HashPasswordForStoringInConfigFile(userpassword, "md5");
        obj.open();
        command = new OleDbCommand("select userid,userpassword from [user] where userid = ?", obj.mdbconn);
        command.Parameters.AddWithValue("?", userid ?? "");
        rs = command.ExecuteReader();
        if (!rs.Read())
        {
            pageinfo.Visible = true;
            pageinfo.InnerHtml = "<pre><br><font color=red>对不起，你所输入的登录用户ID不存在，请 <a href=register.aspx>注册</a>。</font></pre>";
            rs.Close();
            obj.mdbconn.Close();
        }
        else
        {
            if (md5password != rs.GetValue(1).ToString())
            {
                pageinfo.Visible = true;
                pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您输入的密码有误！！</font></pre>";
                rs.Close();
                obj.mdbconn.Close();
            }
            else
            {
                check = true;
                rs.Close();
            }
        }

        // check is true only when the user row exists and its stored hash equals md5password; the
        // connection is still open in that case.
        if (check)
        {
            command = new OleDbCommand("select grade,lockuser,sign from [user] where userid = ?", obj.mdbconn);
            command.Parameters.AddWithValue("?", userid);
            rs = command.ExecuteReader();
            int intusergrade;
            if (rs.Read())
            {
                intusergrade = int.Parse(rs.GetValue(0).ToString());
                int intuserlock = int.Parse(rs.GetValue(1).ToString());
                remark = rs.GetValue(2).ToString();
                if (intuserlock == 1)
                {
                    pageinfo.Visible = true;
                    pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您的帐号已经被锁定，请联系管理员！</font></pre>";
                    rs.Close();
                    obj.mdbconn.Close();
                    return;
                }
            }
            else
            {
                pageinfo.Visible = true;
                pageinfo.InnerHtml = "<pre><br><font color=red>对不起，您的论坛服务尚未开通!</a></font></pre>";
                rs.Close();
                obj.mdbconn.Close();
                return;
            }
            //记录并显示用户登录信息///////////////////////////////////
            rs.Close();
            command = new OleDbCommand("update [user] set lastlogin = now(),times = times + 1 where userid = ? ", obj.mdbconn);
            command.Parameters.AddWithValue("?", userid);
            command.ExecuteNonQuery();
            // The dropdown value is a number of days; int.Parse throws if it is not numeric.
            string date = CookieDate.SelectedItem.Value;
            HttpCookie cookiebbslogin = new HttpCookie("bbslogin");
            // A positive value gives a persistent cookie: for example, 7 sets Expires to seven
            // days from now. A value of 0 or less leaves a session cookie holding the same three
            // values.
            if (int.Parse(date) > 0)
            {
                cookiebbslogin["userid"] = userid;
                cookiebbslogin["userpassword"] = md5password;
                cookiebbslogin["usergrade"] = intusergrade.ToString();
                cookiebbslogin.Expires = DateTime.Now.AddDays(int.Parse(date));
                Response.Cookies.Add(cookiebbslogin);
            }
            else
            {
                HttpCookie cookiebbslogin1 = new HttpCookie("bbslogin");
                cookiebbslogin1["userid"] = userid;
                cookiebbslogin1["userpassword"] = md5password;
                cookiebbslogin1["usergrade"] = intusergrade.ToString();
                Response.Cookies.Add(cookiebbslogin1);
            }

            command = new OleDbCommand("select id from [online] where id = ? ", obj.mdbconn);
            command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
            rs = command.ExecuteReader();
            if (rs.Read())
            {
                rs.Close();
                command = new OleDbCommand("update [online] set userid=?,startime = now() where id = ? ", obj.mdbconn);
                command.Parameters.AddWithValue("?", userid);
                command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
                command.ExecuteNonQuery();
            }
            else
            {
                rs.Close();
                command = new OleDbCommand("insert into [online] (id,userid,userclass,ip,stats,startime,lastime) values (?, ?, ?, ?, ?, now(), now())", obj.mdbconn);
                command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"].Replace(".",""));
                command.Parameters.AddWithValue("?", userid);
                command.Parameters.AddWithValue("?", obj.grade(intusergrade,1));
                command.Parameters.AddWithValue("?", Request.ServerVariables["REMOTE_ADDR"]);
                command.Parameters.AddWithValue("?", pagename);
                command.ExecuteNonQuery();
            }
            // The success link target now comes from the posted comeurl field, which the form must
            // send, since ToString on a missing field throws.
            justurl = obj.LocalUrl(Request.Form["comeurl"].ToString());
            string encodedurl = HttpUtility.HtmlAttributeEncode(justurl);
            // finishstr receives the encoded URL both as its own argument and inside the link, as
            // in the fastlogin branch.
            successinfo.Text = obj.finishstr("登陆成功！", encodedurl, "<li><a href=\"" + encodedurl + "\">您刚才访问得页面</a></li>");
            pageinfo.Visible = false;
            loginchk.Visible = false;
            success.Visible = true;
            // Command and connection are disposed here only after a successful login.
            command.Dispose();
            obj.mdbconn.Close();
            obj.mdbconn.Dispose();
        }
    }

    /// <summary>
    /// Handlers are attached before the base initialisation so that Page_Load runs when Load fires.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Page_Load is private and hooked to Load by hand here.
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
    }
}
}
