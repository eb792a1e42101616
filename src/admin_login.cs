/*
 * Shows the admin login form and checks an admin id, password and validation code against the
 * admin table. Page_Load resets the three panels, guards on the bbslogin cookie, and shows
 * errorinfo instead of the form when the cookie has no user id. adminlogin_click reads the stored
 * hash and checks the code kept in Session["ValidateCode"]. It then compares an MD5 of the typed
 * password and, on a match, sets the adminid and adminLevel session keys that the other admin
 * pages require.
 */
namespace mirenix
{

using System;

using System.Data;

using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Web.Security;



  public class admin_login : System.Web.UI.Page
    {
       public config obj = new config();

       OleDbCommand command;
       OleDbDataReader rs;


	protected Label bbsname;
    protected HtmlGenericControl pageinfo;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected Button button1;

    protected HtmlGenericControl adminlogin;
    protected TextBox adminid;
    protected TextBox adminpwd;
    protected Label errMsg;
    protected HtmlGenericControl errorinfo;
    protected Label Massage;
    protected HtmlInputText validate;
    protected int intRunTime;

		


    // A property, not a field: Mono's page compiler matches the control errMsg to fields without regard to case.
    string errmsg { get; set; } = "";
    bool founderr=false;

   public string userid="";


private void Page_Load(System.Object sender, System.EventArgs e)
{

  // Every request starts with only the login form visible; later branches reveal pageinfo or
  // errorinfo.
  pageinfo.Visible=false;
  errorinfo.Visible=false;
  adminlogin.Visible=true;
  HttpCookie bbslogin;
  bbslogin = Request.Cookies["bbslogin"];

  		if (bbslogin==null || bbslogin.ToString()=="")
          {
	        HttpCookie aCookie = new HttpCookie("bbslogin");
	        aCookie.Values["userid"]="";
	        aCookie.Values["userpassword"]="";
	        aCookie.Values["usergrade"]="0";
	        aCookie.Values["savedate"]="0";
	        Response.AppendCookie(aCookie);
          	Response.Write("<meta http-equiv=refresh content=\"3;URL=index.aspx\">");
    		Response.End();
	      }
		else
		{
			userid=bbslogin["userid"].ToString();
			if (userid=="")
	    		{
		  			founderr=true;
		  			errmsg+="<li>您尚未登陆，无权执行此操作！</li>";
	 			}

			if (founderr==true)
	   			{
		   			this.pageinfo.Visible=false;
		   			this.errorinfo.Visible=true;
		   			this.adminlogin.Visible=false;
		   			this.errMsg.Text=errmsg;
	    		}
			// Milliseconds elapsed since obj.dtStartTime, taken at the end of Page_Load.
			intRunTime=(int)(System.DateTime.Now-obj.dtStartTime).TotalMilliseconds;
	 	}

}//page_load
 protected void adminlogin_click(object sender, System.EventArgs e)
  {

     obj.open();
	  	command=new OleDbCommand ("select adminpwd from [admin] where adminid = ? ",obj.mdbconn);
	  	command.Parameters.Add (new OleDbParameter("@adminid",OleDbType.VarWChar)).Value = adminid.Text;
	  	rs=command.ExecuteReader();
	  	if (rs.Read())
	 	{
		    // The typed code is upper-cased before the comparison, so the session value must be
		    // stored in upper case to match; the code is checked only after the admin id is found.
		    if (Session["ValidateCode"] == null || !this.validate.Value.ToUpper().Equals(Session["ValidateCode"])) 
		      {
		      pageinfo.Visible=true;
		      this.pageinfo.InnerHtml="<pre><br><font color=red>对不起，您输入的校验码有误！</font></pre>";
		      rs.Close();
		      obj.mdbconn.Close();
		      return;
		      }
    
	 
		    // HashPasswordForStoringInConfigFile returns the MD5 as upper-case hex, so the stored
		    // adminpwd must be in the same form.
		    if (FormsAuthentication.HashPasswordForStoringInConfigFile(adminpwd.Text,"md5") == rs.GetValue(0).ToString()) 
		         {
	 
		         Session.Add("adminid",adminid.Text);
                 Session.Add("adminLevel", "true");
		 
		         rs.Close();
		         obj.mdbconn.Close();
	     	     // Redirect ends this response, so nothing after it runs.
	     	     Response.Redirect("admin_main.aspx");
		        }
		    else
		        {
		         pageinfo.Visible=true;	
		         this.pageinfo.InnerHtml="<pre><br><font color=red>对不起，您输入的密码有误！</font></pre>";
		         rs.Close();
		         obj.mdbconn.Close();
		        }
	 	}
	  else
	 	{
	   		// An unknown admin id only closes the reader and connection; no message is set.
	   		rs.Close();
	   		command.Dispose();
	   		obj.mdbconn.Close();
	   		obj.mdbconn.Dispose();
	 	}	
}//admin_login

 override protected void OnInit(EventArgs e)
  {

    InitializeComponent();
    base.OnInit(e);
  }

  private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }

}//class admin_login

}//namespace
