/*
 * Runs the same two checks as the SQL command page before the admin main page is served: first a
 * bbslogin cookie with a non-empty user id, then session values for adminid and adminLevel.
 */
using System;
using System.Data.SqlClient;

namespace mirenix
{
    public class admin_main : System.Web.UI.Page
    {
        protected string errmsg="";
        protected string userid="";
        protected bool founderr=false;
        private void Page_Load(object sender, System.EventArgs e)
        {
 
			
			
			System.Web.HttpCookie cookie_user = Request.Cookies["bbslogin"];
			if(cookie_user==null || cookie_user.ToString()=="") 
			{
				System.Web.HttpCookie cookie1 = new System.Web.HttpCookie("bbslogin");
				cookie1["userid"]="";
				cookie1["userpassword"]="";
				cookie1["usergrade"]="0";
				cookie1["savedate"]="0";
				Response.Cookies.Add(cookie1);
				Response.Write("<meta http-equiv=refresh content=\"0;URL=login.aspx\">");
				Response.End();
			}
			else
			{
				// A cookie without the userid key yields null, which becomes empty and counts as
				// not logged in.
				userid=cookie_user["userid"] ?? "";
				if(userid == "") 
				{
					founderr = true ;
					errmsg+="<li>您尚未登陆，无权执行此操作！</li>" ;
				}
				if(founderr == true) 
				{
					// founderr is set only by the check above, so this branch runs exactly when
					// the user id is empty.
					Response.Write ("<p align=center><font color=red>"+errmsg+"</font></p>" );
					Response.End();
				}
				else
				{
					//判断是否不独立窗口登陆
					if(Session["adminid"]==null || Session["adminLevel"]==null)
					{
						Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
						Response.End();
					}
				} 
			}
		
		}

		override protected void OnInit(EventArgs e)
		{
			// Hooks Page_Load to Load before base initialization runs.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
    }
}
