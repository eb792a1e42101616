/*
 * Signs the user out: it deletes the online rows recorded for the user ID in the bbslogin cookie,
 * blanks that cookie's values, clears the session and sends the browser to index.aspx after two
 * seconds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace mirenix
{
public class logout : System.Web.UI.Page
{
    protected HtmlGenericControl main;
    private OleDbCommand command;
    protected int intRunTime;
    protected config obj = new config();
    
    private void Page_Load(object sender, EventArgs e)
    {
        // Without a cookie an empty one is used, so the delete runs with an empty user ID and a
        // reset cookie is still issued.
        HttpCookie cookiebbslogin = Request.Cookies["bbslogin"] ?? new HttpCookie("bbslogin");
        obj.open();
        //删除在线用户表的“本用户登录记录”
        command = new OleDbCommand("delete * from [online] where userid=?", obj.mdbconn);
        command.Parameters.AddWithValue("?", cookiebbslogin["userid"] ?? "");
        command.ExecuteNonQuery();

        command.Dispose();
        obj.mdbconn.Close();
        obj.mdbconn.Dispose();
        // Values are overwritten rather than expired, giving the same blank grade-0 cookie the
        // login page issues on a first visit.
        cookiebbslogin["userid"] = "";
        cookiebbslogin["userpassword"] = "";
        cookiebbslogin["usergrade"] = "0";
        cookiebbslogin["savedate"] = "0";
        Response.Cookies.Add(cookiebbslogin);
        Session.Clear();
        Response.Write("<meta http-equiv=refresh content=\"2;URL=index.aspx\">");
        intRunTime = (int)(System.DateTime.Now - obj.dtStartTime).TotalMilliseconds;
    }

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
    }
}
}
