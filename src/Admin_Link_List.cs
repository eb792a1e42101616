/*
 * Lists the rows of the bbslink table in a pageable, sortable, editable DataGrid for a logged-in
 * admin. Page_Load checks the bbslogin cookie and the adminid and adminLevel session keys, then
 * binds the grid on the first view. The edit, update, cancel, delete, page and sort handlers
 * change the grid's state and rebind through BindGrid, so each response shows the table's current
 * rows. Page_Load closes obj.mdbconn when it finishes, so the handlers that write to the table
 * reopen it with obj.open().
 */
namespace mirenix
{
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;

  public class Admin_Link_List : System.Web.UI.Page
{

 public config obj=new config();
	 
 protected DataGrid bbslink;
 private OleDbDataAdapter myDataAdapter;
 private OleDbCommand mycommand;
 private DataSet ds = new DataSet();

 protected string errmsg="";
 protected string userid="";
 protected bool founderr=false;

 private void Page_Load(System.Object sender, System.EventArgs e)
 {
    HttpCookie bbslogin;
    bbslogin = Request.Cookies["bbslogin"];

    // With no cookie the visitor gets an emptied bbslogin cookie with grade 0 and is refreshed to
    // login.aspx; Response.End stops the page before any data is read.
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
        	{
          		// admin_login sets both keys on a correct password; if either is missing, the
          		// whole frame set is sent to the admin login.
          		if (Session["adminid"]==null ||Session["adminLevel"]==null)
            	{
               		Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
                	Response.End();
            	}

 				obj.open();
				// On postbacks the handlers below rebind after changing the page, edit or sort
				// state, so Page_Load binds only on the first view.
				if (!IsPostBack)
		   		{
		    		BindGrid();
		   		}
           		obj.mdbconn.Close();
			}
      }
 }
   private DataSet GetLinkData()
   {
      // Fill opens a closed connection itself and closes it again, which is how changepage and
      // Sort_Grid can bind without calling obj.open().
      myDataAdapter=new OleDbDataAdapter("select * from [bbslink] order by id desc",obj.mdbconn);
      myDataAdapter.Fill(ds,"name");
      return ds;
   }


   protected  void BindGrid()
   {
      bbslink.DataSource = GetLinkData().Tables["name"].DefaultView;
      bbslink.DataBind();
   }


   protected void changepage(Object  sender,DataGridPageChangedEventArgs e) 
   {
      ((DataGrid)sender).CurrentPageIndex = e.NewPageIndex;
      BindGrid();
   }

    public void bbslink_edit(Object  sender, DataGridCommandEventArgs e)
    {
        obj.open();
	  	bbslink.EditItemIndex = e.Item.ItemIndex;
	  	BindGrid();
      	obj.mdbconn.Close();
    }
  public void bbslink_Update(Object  sender, DataGridCommandEventArgs E)
  {
      // Cells 0 to 5 must stay in the grid's column order id, name, link, bbscontent, bbstype,
      // logo; Int16.Parse throws for text that is not a whole number from -32768 to 32767.
      String strid=((TextBox)E.Item.Cells[0].Controls[0]).Text ;
      short id=  Int16.Parse(strid) ;
      String thename=  ((TextBox)E.Item.Cells[1].Controls[0]).Text ;
      String link=  ((TextBox)E.Item.Cells[2].Controls[0]).Text ;
      String bbscontent=  ((TextBox)E.Item.Cells[3].Controls[0]).Text ;
      String strbbstype=  ((TextBox)E.Item.Cells[4].Controls[0]).Text ;
      short bbstype= short.Parse(strbbstype );
      String logourl= ((TextBox)E.Item.Cells[5].Controls[0]).Text ;
      obj.open();
      // OleDb binds ? placeholders by position, not by name, so the Parameters.Add calls must
      // follow this order and end with id.
      String sql="update [bbslink] set name=?,link=?,bbscontent=?,bbstype=?,bbslogo=? where id=?";
      mycommand = new OleDbCommand(sql, obj.mdbconn);
      mycommand.Parameters.Add(new OleDbParameter("@name",OleDbType.VarWChar)).Value=thename;
      mycommand.Parameters.Add(new OleDbParameter("@link",OleDbType.VarWChar)).Value=link;
      mycommand.Parameters.Add(new OleDbParameter("@bbscontent",OleDbType.VarWChar)).Value=bbscontent;
      mycommand.Parameters.Add(new OleDbParameter("@bbstype",OleDbType.SmallInt)).Value=bbstype;
      mycommand.Parameters.Add(new OleDbParameter("@bbslogo",OleDbType.VarWChar)).Value=logourl;
      mycommand.Parameters.Add(new OleDbParameter("@id",OleDbType.SmallInt)).Value=id;
      mycommand.ExecuteNonQuery();
      bbslink.EditItemIndex = -1;
      BindGrid();
      obj.mdbconn.Close();
  }

  public void bbslink_Cancel(Object sender,DataGridCommandEventArgs e)
    {
        obj.open();
         bbslink.EditItemIndex = -1;
         BindGrid();
      	obj.mdbconn.Close();
   }


  protected void  bbslink_del(Object sender, DataGridCommandEventArgs E)
    {
    obj.open();
	String strid=((TextBox)E.Item.Cells[0].Controls[0]).Text ;

    mycommand = new OleDbCommand ("delete from [bbslink] where id=?",obj.mdbconn);
    mycommand.Parameters.Add(new OleDbParameter("@id",OleDbType.SmallInt)).Value=strid;
    mycommand.ExecuteNonQuery();

      bbslink.EditItemIndex = -1;

      BindGrid();
      obj.mdbconn.Close();
    }

     protected void Sort_Grid(System.Object Sender, DataGridSortCommandEventArgs e)
     {
   			// The sort lasts only for this response: SortExpression is not kept, so the next page
   			// change or edit rebinds in id-descending order.
   			DataView dv = new DataView(GetLinkData().Tables["name"]);
			dv.Sort = e.SortExpression;
			bbslink.DataSource = dv;
			bbslink.DataBind();
   }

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
