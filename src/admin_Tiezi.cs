/*
 * Lets an admin send a system message to named users or to every unlocked user, and run a
 * once-a-day rollover of the forum's post counters. Page_Load guards on the bbslogin cookie and
 * the admin session, and disables Button1 if Application["doit"] already holds today's date. On
 * postback it splits the recipient list and calls SendSys_sms once per name; SendSys_sms raises
 * count or appends to erruser, and Page_Load reports both in Div1. Begin sums and resets the
 * per-board daily counts, rolls the sum into bbs_sysconfig and stamps Application["doit"], so the
 * button stays off until the date changes.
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



  public class admin_Tiezi : System.Web.UI.Page
    {
       public config obj = new config();

       /// <summary>
       /// Counts the messages actually inserted during this request; unknown recipients do not add
       /// to it.
       /// </summary>
       public int count=0;
       OleDbCommand command;
       OleDbDataReader rs;

     protected Button Button1;
    protected HtmlGenericControl main;
    protected HtmlGenericControl Div1;


    protected HtmlGenericControl sendmessage;
    protected HtmlInputText touser;
    protected HtmlInputText from;
    protected HtmlInputText topic;
    protected HtmlTextArea message;


		

    protected string errmsg="";
      protected string userid="";
      protected string strSql="";
      /// <summary>
      /// Comma-separated names that SendSys_sms could not find in the user table.
      /// </summary>
      protected string erruser="";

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
		   		Response.Write("<p align=center><font color=red>"+errmsg+"</font></p>");
		   		Response.End();
	    		}
		else
		{
          		if (Session["adminid"]==null ||Session["adminLevel"]==null)
              		{
                 		Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
                  		Response.End();
              		}
                else
                {
                        main.Visible=false;
                        
                        if  (Application["doit"]!=null)
                        {
                              // Application state is shared by every session, so once any admin
                              // runs Begin today the button is disabled for all of them; the match
                              // is on the server's short date string.
                              if (Application["doit"].ToString()==DateTime.Today.ToShortDateString())
                              {
                                    Button1.Text="一天只能执行一次该程序";
                                    Button1.Enabled=false;
                              }
                        
                        }
                }

if (this.Page.IsPostBack)
{
  String userName="";

  // The all-users marker builds the list from every user whose lockuser is not 1, with a comma
  // after each name.
  if (touser.Value=="[所有人]")
    {
   obj.open();
	  	command=new OleDbCommand ("select userid from [user] where lockuser <> 1",obj.mdbconn);
	  	rs=command.ExecuteReader();
	  	if (rs.Read())
	    	{
		 		do
		   		{	
			     	userName=userName+rs.GetValue(0)+",";
		   		}while(rs.Read());
	    		rs.Close();
	    	}
       	else
	    		{
	     	rs.Close();
	    		}
     command.Dispose();
   }
  else
   {	
   userName=touser.Value;	 
   }
 
 String title=topic.Value;
 String content=message.Value;
 String fromuser=from.Value;

 // A trailing comma leaves an empty last entry: "a,b," splits to "a", "b" and "", and SendSys_sms
 // returns early on the empty one.
 String[] users = userName.Split(',');
  for(int i=0; i<users.Length;i++)
  {
    SendSys_sms(users[i],fromuser,title,content);
  }  
	      
 Div1.InnerHtml+="<p align=center>共发出 <font color=red>"+count+"</font> 条系统短信息！</p>";    
    if ( erruser !="" )
    {
	           Div1.InnerHtml+="<div align=left>信息在发送给下列用户时发生错误： <font color=blue>" +erruser+"</font> </div> ";
     }
            
}

		}
            }

}//page_load

			



// 发送用户短信
	 public void SendSys_sms(string user,string thefrom,string thetitle,string thecontent)
	 {
	  // Empty or null names are skipped without being recorded as errors.
	  if (user == null || user == "")
	   {
	    return;
		}
	  obj.open();
	  	command=new OleDbCommand ("select userid from [user] where userid = ?",obj.mdbconn);
	  	command.Parameters.Add (new OleDbParameter ("@userid",OleDbType.VarWChar)).Value =user;
	  	rs=command.ExecuteReader();
	  	// The recipient must exist; a missing one is added to erruser and the connection is closed
	  	// before returning, so the caller's loop goes on to the next name.
	  	if (rs.Read())
	   		{
	    			rs.Close();
	   		}
		else
 	   		{
		    		rs.Close();
		    		erruser=erruser+user+", ";
		    		obj.mdbconn.Close();
		    		return;
       			}


	      // OleDb ignores the @ names and binds parameters by position, so the Add calls must keep
	      // the column order fromer, touser, owner, title, content, addtime, haveread, stats.
	      strSql="INSERT INTO [message] (fromer,touser,owner,title,content,addtime,haveread,stats) values "+" (@fromer,@touser,@owner,@title,@content,@addtime,@haveread,@stats)";
	      command=new OleDbCommand (strSql,obj.mdbconn);

	      command.Parameters.Add (new OleDbParameter ("@fromer",OleDbType.Char)).Value =thefrom;
	      command.Parameters.Add (new OleDbParameter ("@touser",OleDbType.Char)).Value =user;
	      // The recipient is also the owner of the new row; haveread starts at 0 and stats at 1.
	      command.Parameters.Add (new OleDbParameter ("@owner",OleDbType.Char)).Value =user;
	      command.Parameters.Add (new OleDbParameter ("@title",OleDbType.Char)).Value =thetitle;
	      command.Parameters.Add (new OleDbParameter ("@content",OleDbType.VarChar)).Value =thecontent;
	      command.Parameters.Add (new OleDbParameter ("@addtime",OleDbType.Date)).Value =DateTime.Now;
	      command.Parameters.Add (new OleDbParameter ("@haveread",OleDbType.Integer)).Value =0;
	      command.Parameters.Add (new OleDbParameter ("@stats",OleDbType.Integer)).Value =1;
	        
	      command.ExecuteNonQuery();
	      count++;

	      // Each call closes the connection it opened, so every recipient in the loop gets its own
	      // open and close.
	      command.Dispose();
	      obj.mdbconn.Close();
	      obj.mdbconn.Dispose();
	      obj.Dispose();
	}


		
                

 protected void Begin(Object Source,EventArgs e)
{
	 if (this.Page.IsPostBack)
	 {
   		obj.open();
	   		int needUpdateNum=0;
	   		int bNum=0;
	   		string retu="";
	   		// Only boards with boardskin above 0 are summed and counted; todaynum values 5 and 7
	   		// give needUpdateNum 12 and bNum 2. int.Parse throws if a todaynum is NULL.
	   		string sql="select todaynum from [bbsboard] where boardskin > 0";
		   	command=new OleDbCommand (sql,obj.mdbconn);
	   		rs=command.ExecuteReader();
	   		if (rs.Read())
	     
               {	
		        do
		        {
		         needUpdateNum+=int.Parse(rs.GetValue(0).ToString());
		         bNum++;
		        }while(rs.Read());
		       } 
		      rs.Close();



	   		retu=retu+"论坛本次统计：<br><blockquote style='line-height:180%;'>"+"共对 "+bNum+" 个版面进行了统计。"+"<br>今日最新帖共计 — <font color=red>"+needUpdateNum+"</font><blockquote>";
	

	   // This update has no where clause, so every board's todaynum becomes 0, not only the boards
	   // summed above.
	   sql="update [bbsboard] set todaynum = 0";
	   command=new OleDbCommand (sql,obj.mdbconn);
	   command.ExecuteNonQuery();

	   int todaynum=0;
	   int yestodaynum=0;
	   int highnum=0;

	   sql="select todaynum,yestodaynum,highnum from [bbs_sysconfig]";
	   command=new OleDbCommand (sql,obj.mdbconn);
	   rs=command.ExecuteReader();
	   
	   // Only the first bbs_sysconfig row is read; with no row the three values stay 0.
	   if (rs.Read())
	   	{
	     	todaynum=int.Parse(rs.GetValue(0).ToString());
	     	yestodaynum=int.Parse(rs.GetValue(1).ToString());
	     	highnum=int.Parse(rs.GetValue(2).ToString());
	   	}

	   	rs.Close();

	   	retu=retu+"<br><br>执行统计前： 论坛今日共发帖 — "+needUpdateNum+"，昨日共发帖 — "+yestodaynum+"，最高日发帖量 — "+highnum+"";

	   	// The sum replaces the record only if it is higher: with highnum 10 and 12 posts, highnum
	   	// becomes 12, yestodaynum 12 and todaynum 0.
	   	if (needUpdateNum>highnum)
	    		highnum=needUpdateNum;

	   	yestodaynum=needUpdateNum;
	   	todaynum=0;

	   	retu=retu+"<br><br>执行统计后： 论坛今日共发帖 — <font color=red>"+todaynum+"</font>， 昨日共发帖 — <font color=blue>"+yestodaynum+"</font>， 最高日发帖量 — <font color=blue>"+highnum+"</font>";
	   	sql="update [bbs_sysconfig] set todaynum = "+todaynum+",yestodaynum = "+yestodaynum+",highnum = "+highnum+"";
	   	command=new OleDbCommand (sql,obj.mdbconn);
	   	command.ExecuteNonQuery();
	 

	  command.Dispose();
   	  obj.mdbconn.Close();
      obj.mdbconn.Dispose();

   	  // The date is stamped after the writes, so Page_Load disables the button on later requests
   	  // the same day.
   	  Application["doit"]=DateTime.Today.ToShortDateString();

	  main.Visible=true;
	  main.InnerHtml=retu;

	Button1.Text="一天只能执行一次该程序";
       Button1.Enabled=false;

  }//if (this.Page.IsPostBack)



}// void Begin

 override protected void OnInit(EventArgs e)
  {

    InitializeComponent();
    base.OnInit(e);
  }

  private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
}//class admin_Tiezi

}//namespace
