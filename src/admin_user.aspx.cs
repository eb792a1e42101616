/*
 * Lets a logged-in admin list, page, sort, edit and delete rows of the [user] table through the
 * outboxnr DataGrid. Every handler redraws the grid through BindGrid, which fills ds from
 * GetUserData. Grid events set EditItemIndex or CurrentPageIndex before rebinding, so the redraw
 * shows the new state. Page_Load turns away requests missing either session key and binds only on
 * the first request, so on postbacks the event handlers must rebind. Writes run on obj.mdbconn
 * with positional parameters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using System.Data.OleDb;

namespace mirenix
{
	public class admin_user : System.Web.UI.Page
	{

		public config obj = new config();
		protected System.Web.UI.WebControls.DataGrid outboxnr;
		private System.Data.DataSet ds = new DataSet();
		private System.Data.OleDb.OleDbDataAdapter myDataAdapter;
		protected System.Web.UI.WebControls.LinkButton LBtnFirst;
		protected System.Web.UI.WebControls.LinkButton LBtnPrev;
		protected System.Web.UI.WebControls.LinkButton LBtnNext;
		protected System.Web.UI.WebControls.LinkButton LBtnLast;
		protected System.Web.UI.WebControls.Literal LtlPageIndex;
		protected System.Web.UI.WebControls.Literal LtlPageCount;
		protected System.Web.UI.WebControls.Literal LtlPageSize;
		protected System.Web.UI.WebControls.Literal LtlRecordCount;

		private OleDbCommand mycommand;


		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// Both session values must be present. Otherwise the frame's parent is sent to the
			// login page, and Response.End stops the request so no grid data is sent.
			if (Session["adminid"]==null || Session["adminLevel"]==null)
			{
				Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
				Response.End();
			}
		obj.open();
			if(!this.Page.IsPostBack)
				BindGrid();

		// The connection is already closed when postback events run. GetUserData still works then
		// because OleDbDataAdapter.Fill opens a closed connection itself and closes it again.
		obj.mdbconn.Close();
		
		}







		private System.Data.DataSet GetUserData()
		{ 

			// Rows come newest first, by id descending. The table is stored in ds under the name
			// userid, and BindGrid and Sort_Grid look it up by that name.
			myDataAdapter =new System.Data.OleDb.OleDbDataAdapter("select * from [user] order by id desc",obj.mdbconn);
			myDataAdapter.Fill(ds,"userid");
 
			return ds;
		}

		protected void BindGrid()
	{  
	outboxnr.DataSource=this.GetUserData().Tables["userid"].DefaultView;
	outboxnr.DataBind();
	}

	protected void changepage(Object sender, DataGridPageChangedEventArgs e) 
	{

		((DataGrid)sender).CurrentPageIndex = e.NewPageIndex;

		// The rebind is required here, since Page_Load skips binding on postbacks.
		this.BindGrid();

	}

	public void outboxnr_edit(Object sender, DataGridCommandEventArgs e)
	{

		obj.open();
		outboxnr.EditItemIndex=e.Item.ItemIndex;
		BindGrid();
		obj.mdbconn.Close();
	}
	//更新操作
	public void outboxnr_Update(Object sender,DataGridCommandEventArgs E)
	{
		string userid_new=((TextBox)(E.Item.Cells[0].Controls[0])).Text;
		string username_new=((TextBox)(E.Item.Cells[3].Controls[0])).Text;
		string myface_new=((TextBox)(E.Item.Cells[7].Controls[0])).Text;

		string password=((TextBox)(E.Item.Cells[1].Controls[0])).Text;

        // Numeric cells are parsed as Int16. Empty or non-numeric text throws FormatException and
        // a value such as 40000 throws OverflowException, so the update below never runs.
        short grade=Int16.Parse((((TextBox)(E.Item.Cells[2].Controls[0])).Text));
		short zjf=Int16.Parse((((TextBox)(E.Item.Cells[6].Controls[0])).Text));
		short cyf=Int16.Parse((((TextBox)(E.Item.Cells[5].Controls[0])).Text));
		short applys=Int16.Parse((((TextBox)(E.Item.Cells[4].Controls[0])).Text));
		short isbest=Int16.Parse((((TextBox)(E.Item.Cells[8].Controls[0])).Text));
		short articles=Int16.Parse((((TextBox)(E.Item.Cells[9].Controls[0])).Text));
		short delarticles=Int16.Parse((((TextBox)(E.Item.Cells[10].Controls[0])).Text));


		string mycmd;
		obj.open();

		// OleDb binds the ? placeholders in the order the parameters are added, not by their
		// names, so the Add calls below must keep this column order.
		mycmd="update [user] set zjf=?,applys=?,cyf=?,grade=?,username=?,myface=?,isbest=?,articles=?,delarticles=? where userid=?";
		mycommand=new OleDbCommand(mycmd,obj.mdbconn);
		mycommand.Parameters.Add(new OleDbParameter("@zjf",zjf));
		mycommand.Parameters.Add(new OleDbParameter("@applys",applys));
		mycommand.Parameters.Add(new OleDbParameter("@cyf",cyf));
		mycommand.Parameters.Add(new OleDbParameter("@grade",grade));
		mycommand.Parameters.Add(new OleDbParameter("@username",password));
		mycommand.Parameters.Add(new OleDbParameter("@myface",myface_new));
		mycommand.Parameters.Add(new OleDbParameter("@isbest",isbest));
		mycommand.Parameters.Add(new OleDbParameter("@articles",articles));
		mycommand.Parameters.Add(new OleDbParameter("@delarticles",delarticles));
		mycommand.Parameters.Add(new OleDbParameter("@userid",userid_new));

		

		mycommand.ExecuteNonQuery();
	
		// Setting -1 leaves edit mode, so the rebound grid shows the saved row read-only.
		outboxnr.EditItemIndex=-1;
		BindGrid();

		obj.mdbconn.Close();
	}

	//取消操作(其实是让它返回原来的模样)

	public void outboxnr_Cancel(Object sender, DataGridCommandEventArgs e) 
	{
		obj.open();
		outboxnr.EditItemIndex=-1;
		BindGrid();
		obj.mdbconn.Close();
	}

	//删除操作
	protected void outboxnr_Del(Object sender, DataGridCommandEventArgs E)
	{  
	obj.open();
	//获得要删除的记录的编号

	string userid=((TextBox)(E.Item.Cells[0].Controls[0])).Text;
		string username=((TextBox)(E.Item.Cells[1].Controls[0])).Text;
		string mycmd;

		// The user row, then that user's topic rows, then their bbs rows are deleted as three
		// separate commands with the same userid. If a later one fails, the earlier deletes stay
		// done.
		mycmd=
    "delete from [user] where userid=?";
    mycommand=new OleDbCommand(mycmd,obj.mdbconn);
	mycommand.Parameters.Add(new OleDbParameter("@userid",userid));
	mycommand.ExecuteNonQuery();

	    mycmd=
    "delete from topic where userid=?";
    mycommand=new OleDbCommand(mycmd,obj.mdbconn);
	mycommand.Parameters.Add(new OleDbParameter("@userid",userid));
	mycommand.ExecuteNonQuery();

		mycmd=
    "delete from bbs where userid=?";
    mycommand=new OleDbCommand(mycmd,obj.mdbconn);
	mycommand.Parameters.Add(new OleDbParameter("@userid",userid));
	mycommand.ExecuteNonQuery();

	obj.mdbconn.Close();

	//使编辑行再下面的操作中不能显示
	outboxnr.EditItemIndex=-1;
   	//动作完成后的一行的内容，需要再重新显示一遍
	if(E.Item.ItemIndex>=0)
	{
	//当这个操作是在表述区域的情况下，需要重新一行的内容的显示，如果是排序，则不用执行下面的语句
	if(E.Item.ItemType==ListItemType.EditItem) 
		userid=((TextBox)(E.Item.Cells[0].Controls[0])).Text;} 
	//重新绑定数据
	BindGrid();   
	}
    
	   
	//排序功能
	protected void Sort_Grid(Object sender,DataGridSortCommandEventArgs e)
	{
	//获得原来的数据

	System.Data.DataView myDataView=new System.Data.DataView(this.GetUserData().Tables["userid"]);
	// The sort comes from the clicked column and lasts only for this response. A later page change
	// or edit rebinds through BindGrid in id descending order.
	myDataView.Sort=e.SortExpression;
	outboxnr.DataSource=myDataView;
	outboxnr.DataBind();}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
