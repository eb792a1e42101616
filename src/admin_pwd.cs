/*
 * Lets a logged-in admin replace the password of the admin named in Session["adminid"]. Page_Load
 * only guards: with no bbslogin cookie it refreshes to login.aspx, with an empty user id it prints
 * an error, and without the adminid or adminLevel session keys it sends the parent frame to the
 * admin login. On postback, validationAdminPa checks the old password against the stored MD5 hash.
 * Submit_OnClick writes the new hash only when that check and the other validators have passed.
 */
namespace mirenix
{

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Web.Security;


  public class admin_pwd : System.Web.UI.Page
    {
       public config obj=new config();

       OleDbCommand command;
       OleDbDataReader rs;
       protected Label Label1;
       protected CustomValidator CustomValidator1;
       protected CompareValidator CompareValidator;
       protected TextBox oldpassword;
       protected RequiredFieldValidator RequiredFieldValidator2;
       protected RegularExpressionValidator RegularExpressionValidator2;
       protected TextBox Password;
       protected RequiredFieldValidator RequiredFieldValidator1;
       protected RegularExpressionValidator RegularExpressionValidator1;
       protected TextBox rPassword;
       protected RequiredFieldValidator RequiredFieldValidator;
       protected RegularExpressionValidator RegularExpressionValidator;
       protected Button Submit;





      protected string errmsg="";
      protected string userid="";
      protected bool founderr=false;

private void Page_Load(System.Object sender, System.EventArgs e)
{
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
      	Response.Write("<meta http-equiv=refresh content=\"0;URL=login.aspx\">");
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
		 		Response.Write("<p align=center><font color=red>"+errmsg+"</font></p>");
		 		Response.End();
	    	}
			else
          		
          		if (Session["adminid"]==null ||Session["adminLevel"]==null)
              	{
                 		Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
                  		Response.End();
              	}

        }
}//page_load

  
 protected void Submit_OnClick(object Sender,EventArgs e)
{
 // Page.IsValid is false if any validator failed, including a server handler such as
 // validationAdminPa setting args.IsValid to false, and then nothing is written.
 if (Page.IsValid == true)
 {

  string  PasswordMd5 = FormsAuthentication.HashPasswordForStoringInConfigFile(this.Password.Text,"md5");


 //保存密码
 obj.open();
 // OleDb binds by position, so adminpwd must be added before adminid to match the order of the
 // placeholders here.
 string updatepwd="update [admin] set adminpwd = @adminpwd where adminid = @adminid";
	command = new OleDbCommand (updatepwd,obj.mdbconn);	
	command.Parameters.Add (new OleDbParameter("@adminpwd",OleDbType.Char ));
	command.Parameters.Add (new OleDbParameter("@adminid",OleDbType.Char)); 
	command.Parameters["@adminpwd"].Value =  PasswordMd5;
	command.Parameters["@adminid"].Value =  Convert.ToString(Session["adminid"]);
	try
	{
	  command.ExecuteNonQuery();
	  Label1.Text="<pre><font color=red>密码修改成功，请记住新密码！</font></pre>";
	}
	catch
	{
	  // The failure message shows the SQL text with its placeholders, not the values.
	  Label1.Text="<pre><font color=red>数据库操作失败！</font>操作语句："+updatepwd+"</pre>";
	}

	command.Dispose();
	obj.mdbconn.Close();
	obj.mdbconn.Dispose();

 }

} // Submit_OnClick





 public void validationAdminPa(Object source, ServerValidateEventArgs args)
{
	  	obj.open();
	  	string sql="select adminpwd from [admin] where adminid = ?";
	  	command=new OleDbCommand (sql,obj.mdbconn);
	  	// Convert.ToString turns a missing session value into an empty string, so a lost session
	  	// is queried with an empty id.
	  	command.Parameters.Add (new OleDbParameter("@adminid",OleDbType.VarWChar)).Value = Convert.ToString(Session["adminid"]);
	  	rs=command.ExecuteReader();
       if (rs.Read())
           {

		    // Both sides are MD5 hex as produced by HashPasswordForStoringInConfigFile, the same
		    // form that Submit_OnClick stores.
		    if (FormsAuthentication.HashPasswordForStoringInConfigFile(oldpassword.Text,"md5") == rs.GetValue(0).ToString()) 
		         {
		          args.IsValid = true;
		          rs.Close();
		         }
		    else
		         {
		          args.IsValid = false;
		          rs.Close();
		         }
	     }
      else
	   {
        rs.Close();
	    Label1.Text="<pre><font color=red>该管理员不存在！！</font></pre>";
	    args.IsValid = false;
	   }

 command.Dispose();
 obj.mdbconn.Close();
 obj.mdbconn.Dispose();

}//validationAdminPa


   override protected void OnInit(EventArgs e)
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
