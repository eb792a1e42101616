/*
 * Runs the forum administration page, which manages board categories and the boards inside them in
 * an OLE DB database. Page_Load first checks the "bbslogin" cookie and the admin session, then
 * opens the shared connection held by obj. It reads the "action" query value and calls one method,
 * which shows one panel and, on the first load, fills it from the database. Page_Load closes the
 * connection after that method returns. Postback handlers such as order_click, addclass_click,
 * setmode_click and addnew run after Load, so each one opens the connection again before it writes
 * and closes it when done.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace mirenix
{
	/// <summary>
	///		admin_board 的摘要说明。
	/// </summary>
	public class admin_board : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the shared connection (mdbconn) and the helper calls open, olemycommand and oleds
		/// that every method here uses.
		/// </summary>
		public config obj=new config();
		private System.Data.OleDb.OleDbCommand mycommand;
		/// <summary>
		/// One reader is shared by all methods, and each method closes it before it runs its next
		/// command on the same connection.
		/// </summary>
		private System.Data.OleDb.OleDbDataReader rs;
		protected System.Data.OleDb.OleDbDataAdapter myadapter;
		protected System.Data.DataSet ds=new System.Data.DataSet();
		protected System.Web.UI.WebControls.TextBox newboardid;
		protected System.Web.UI.WebControls.RequiredFieldValidator detail_username;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl main;
		protected System.Web.UI.HtmlControls.HtmlGenericControl theboardinfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl add;
		protected System.Web.UI.WebControls.DropDownList classname;
		protected System.Web.UI.WebControls.TextBox content;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox boardmaster;
		protected System.Web.UI.HtmlControls.HtmlSelect lockboard;
		protected System.Web.UI.HtmlControls.HtmlGenericControl addclass;
		protected System.Web.UI.WebControls.TextBox b_classname;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox add_calssid;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.HtmlControls.HtmlGenericControl mode;
		protected System.Web.UI.HtmlControls.HtmlSelect boardskin;
		protected System.Web.UI.HtmlControls.HtmlTextArea vipuser;
		protected System.Web.UI.WebControls.TextBox indexIMG;
		protected System.Web.UI.HtmlControls.HtmlGenericControl orders;
		protected System.Web.UI.HtmlControls.HtmlInputText orderclassname;
		protected System.Web.UI.HtmlControls.HtmlInputText newid;
		public string dbpath;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pageerr;
		/// <summary>
		/// errmsg collects login errors as list-item HTML, and founderr marks that at least one was
		/// added.
		/// </summary>
		protected string errmsg="";
		protected string userid="";
		protected bool founderr=false;
		private System.Data.OleDb.OleDbDataAdapter myDataAdapter;
		protected System.Web.UI.HtmlControls.HtmlSelect topictype;
		private System.Data.DataSet myDataSet=new System.Data.DataSet();
		private string str;
		protected System.Web.UI.WebControls.TextBox boardtype;
		protected System.Web.UI.WebControls.Label boardname;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// If the cookie is missing, a blank cookie with grade "0" is written and a meta
			// refresh sends the browser to login.aspx. Response.End stops the request, so none of
			// the later code runs.
			HttpCookie userCookie =  Request.Cookies["bbslogin"];
			if (userCookie == null || userCookie.ToString()=="")
            {
				HttpCookie makecookie=new HttpCookie("bbslogin");
				makecookie["userid"]="";
				makecookie["userpassword"]="";
				makecookie["usergrade"]="0";
				makecookie["savedate"]="0";
				Response.Cookies.Add(makecookie);
				Response.Write("<meta http-equiv=refresh content=\"0;URL=login.aspx\">");
				Response.End();
			}
			else
			{
				userid=userCookie["userid"].ToString();
				if(userid=="")
				{
					founderr=true;
					errmsg+="<li>您尚未登陆，无权执行此操作！</li>";
				}
				if(founderr)
				{
					Response.Write("<p align=center><font color=red>"+errmsg+"</font></p>");
					Response.End();
				}
				else
				{
					// The cookie proves only a forum login, so admin rights also require both
					// session keys. The script sets parent.location so that the whole frameset,
					// not just this frame, moves to the admin login.
					if(Session["adminid"]==null || Session["adminLevel"]==null)
					{
						Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
						Response.End();
					}
					// Any action that is missing or unknown falls to the default and lists the
					// categories and boards.
					string action=Request["action"];
					obj.open();
					switch(action)
					{
						case "add":
							addboard();
							break;
						case "edit":
							edit();
							break;
						case "addclass":
							go_addclass();
							break;
						case "del":
							del_board();
							break;
						case "del1":
							del_class();
							break;
						case "mode":
							mode_set();
							break;
						case "orders":
							startorders();
							break;
						default:
							boardinfo();
							break;
					}
					// The connection is closed here, before any postback event handler runs.
					obj.mdbconn.Close();
				}
			}
		}

		/// <summary>
		/// Shows the panel for renaming or renumbering a category. On the first load it fills the
		/// name and id boxes and keeps the original id in ViewState["classid"] so order_click can
		/// tell whether the id changed.
		/// </summary>
		private void startorders()
		{
			orders.Visible=true;
			mode.Visible=false;
			addclass.Visible=false;
			add.Visible=false;
			theboardinfo.Visible=false;
			if(!Page.IsPostBack)
			{
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsclass where id="+int.Parse(Request["id"].ToString()),obj.mdbconn);
				rs=mycommand.ExecuteReader();
				if(rs.Read())
				{
					orderclassname.Value=rs["class"].ToString();
					newid.Value=rs["id"].ToString();
					ViewState["classid"]=rs["id"].ToString();
				}
				rs.Close();
			}
		}
		
		public void order_click(object sender, System.EventArgs e)
		{
			// The connection was closed at the end of Page_Load, so it has to be opened again
			// here.
			obj.mdbconn.Open();
			// If the id box still matches the saved original, only the name changes and no
			// uniqueness check is needed.
			if(ViewState["classid"].ToString()==newid.Value)
			{
				//只是修改名称
				mycommand=new System.Data.OleDb.OleDbCommand("update bbsclass set class=? where id="+int.Parse(newid.Value),obj.mdbconn);
				mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@class",orderclassname.Value));
				mycommand.ExecuteNonQuery();
				obj.mdbconn.Close();
				pageerr.InnerHtml="<p align=center>更新成功！</p>";
				main.Visible=false;
	
			}
			else
			{
				// The new id must not belong to another category yet. If a row is found, the
				// change stops and shows an error.
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsclass where id="+int.Parse(newid.Value),obj.mdbconn);
				rs=mycommand.ExecuteReader();
				if(rs.Read())
				{
					obj.mdbconn.Close();
					pageerr.InnerHtml="您输入的序号和其他分类序号相同，请重新输入。";
					main.Visible=false;
					return;
				}
				else
				{
					rs.Close();
					//首先修改主表
					mycommand=new System.Data.OleDb.OleDbCommand("update bbsclass set id="+int.Parse(newid.Value)+",class=? where id="+int.Parse(ViewState["classid"].ToString()),obj.mdbconn);
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@class",orderclassname.Value));
					mycommand.ExecuteNonQuery();
					//修改副表ID
					mycommand=new System.Data.OleDb.OleDbCommand("update bbsboard set classid="+int.Parse(newid.Value)+" where classid="+int.Parse(ViewState["classid"].ToString()),obj.mdbconn);
					mycommand.ExecuteNonQuery();
					obj.mdbconn.Close();
					pageerr.InnerHtml="<p align=center>更新成功！</p>";
					main.Visible=false;
				}

			}
		}

		/// <summary>
		/// Shows the add/edit form filled from the board named by editid. The original boardid and
		/// board master are kept in ViewState so that addnew can detect a changed id.
		/// </summary>
		private void edit()
		{
			orders.Visible=false;
			mode.Visible=false;
			addclass.Visible=false;
			add.Visible=true;
			theboardinfo.Visible=false;
			string classid="";
			if(!Page.IsPostBack)
			{
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsboard where boardid="+int.Parse(Request["editid"].ToString())+"",obj.mdbconn);
				rs=mycommand.ExecuteReader();
				if(rs.Read())
				{
					indexIMG.Text=rs["indexIMG"].ToString();
					ViewState["boardmaster"]=rs["boardmaster"].ToString();
					boardmaster.Text=rs["boardmaster"].ToString();
					content.Text=rs["content"].ToString();
					boardtype.Text=rs["boardname"].ToString();
					newboardid.Text=rs["boardid"].ToString();
					ViewState["boardid"]=rs["boardid"].ToString();
					classid=rs["classid"].ToString();
					topictype.Value=rs["topictype"].ToString();
					// The stored lockboard number is used directly as the option index, so the
					// list options must be in the same order as those stored values.
					lockboard.SelectedIndex=int.Parse(rs["lockboard"].ToString());
				}
				rs.Close();
				// Fills the category list in descending id order. When an item's id equals the
				// board's classid, it is selected right after it is added, at index Count-1.
				rs=obj.olemycommand("select * from bbsclass order by id desc").ExecuteReader();
				while(rs.Read())
				{
					classname.Items.Add(new ListItem(rs["class"].ToString(),rs["id"].ToString()));
					if(rs["id"].ToString()==classid)
						classname.SelectedIndex=classname.Items.Count-1;
				}
				rs.Close();
			}
		}

		/// <summary>
		/// Builds the default listing as raw HTML. For each category it writes a header with links
		/// for add, orders and del1, and then writes one row per board in that category, ordered by
		/// boardid, with links for edit, mode and del.
		/// </summary>
		private void boardinfo()
		{
			orders.Visible=false;
			mode.Visible=false;
			addclass.Visible=false;
			add.Visible=false;
			theboardinfo.Visible=true;
			myDataSet=obj.oleds("select * from bbsclass order by id desc",0,0,"class");
			for(int i=0;i<=myDataSet.Tables["class"].Rows.Count-1;i++)
			{
				// Column 2 of the category row is shown as its name and column 0 is used as its id
				// in the links. The str field starts as null, which C# treats as empty when
				// concatenating.
				str=str+"<table width=100% border=0 cellspacing=3 cellpadding=0><tr><td height=21><B>分类名："+myDataSet.Tables["class"].Rows[i][2].ToString()+"</b><a href=admin_board.aspx?action=add&id="+myDataSet.Tables["class"].Rows[i][0].ToString()+"><font color="+Application["TableContentColor"]+">新增论坛</font></a> | <a href=admin_board.aspx?action=orders&id="+myDataSet.Tables["class"].Rows[i][0].ToString()+"><font color="+Application["TableContentColor"]+">分类排序修改</font></a> | <a href=admin_board.aspx?action=del1&id="+myDataSet.Tables["class"].Rows[i][0].ToString()+" onclick=\"{if(confirm('删除将包括该分类下所有论坛的所有帖子，确定删除吗?')){return true;}return false;}\"><font color="+Application["TableContentColor"]+">删除分类</font></a></font></td></tr></table>";
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsboard where classid="+myDataSet.Tables["class"].Rows[i]["id"]+" order by boardid asc",obj.mdbconn);
				rs=mycommand.ExecuteReader();
				while(rs.Read())
				{
					str=str+" <table width=100% border=0 cellspacing=3 cellpadding=0><tr><td height=18 width=100%><font color="+Application["TableContentColor"]+">"+rs["boardname"].ToString()+"</font></td></tr>"+  " <tr><td height=15><a href=admin_board.aspx?action=edit&editid="+rs["boardid"].ToString()+"><font color="+Application["Boardlinkcolor"]+"><U>基本信息</U></font></a> | <a href=admin_board.aspx?action=mode&boardid="+rs["boardid"].ToString()+"><font color="+Application["Boardlinkcolor"]+"><U>论坛模式</U></font></a> | <a href=admin_board.aspx?action=del&boardid="+rs["boardid"].ToString()+" onclick=\"{if(confirm('删除将包括该论坛所有帖子，确定删除吗?')){return true;}return false;}\"><font color="+Application["Boardlinkcolor"]+"><U>删除</U></a></td></tr></table>";
				}
				rs.Close();
			}
			myDataSet.Clear();
			// The new HTML is appended after whatever markup the panel already has, so the page's
			// own header stays at the top.
			theboardinfo.InnerHtml=theboardinfo.InnerHtml+str;
		}

		/// <summary>
		/// Suggests the next category id as max(id)+1, or 1 if the table is empty; for example, a
		/// highest id of 5 gives 6. The box is filled only on the first load so that a value the
		/// admin typed is not overwritten on postback.
		/// </summary>
		private void go_addclass()
		{
			orders.Visible=false;
			mode.Visible=false;
			addclass.Visible=true;
			add.Visible=false;
			theboardinfo.Visible=false;
			rs=obj.olemycommand("select max(id) as rs from bbsclass").ExecuteReader();
			int classid;
			if(rs.Read() && !rs.IsDBNull(0))
				classid=int.Parse(rs.GetValue(0).ToString());
			else
				classid=0;
			rs.Close();
			classid++;
			if(!Page.IsPostBack) add_calssid.Text=classid.ToString();
		}

		public void addclass_click(object sender, System.EventArgs e)
		{
			// IsValid reflects the required-field validators on the name and id boxes. Nothing is
			// written unless they pass.
			if(Page.IsValid)
			{
				obj.open();
				// Category ids are set by hand, so an id that is already in use is rejected before
				// the insert.
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsclass where id="+int.Parse(add_calssid.Text),obj.mdbconn);
				rs=mycommand.ExecuteReader();
				if(rs.Read())
				{
					obj.mdbconn.Close();
					pageerr.InnerHtml="您输入的序号和其他分类序号相同，请重新输入。";
					main.Visible=false;
					return;
				}
				else
				{
					rs.Close();
					mycommand=new System.Data.OleDb.OleDbCommand("insert into bbsclass (id,class)values("+int.Parse(add_calssid.Text)+",?)",obj.mdbconn);
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@class",b_classname.Text));
					mycommand.ExecuteNonQuery();
					obj.mdbconn.Close();
					pageerr.InnerHtml="<p>更新成功！<br><br>";
					main.Visible=false;
				}
			}
		}

		/// <summary>
		/// Loads a board's skin and its allowed-user list. The list is stored comma-separated and
		/// shown one name per line in the text area.
		/// </summary>
		private void mode_set()
		{
			orders.Visible=false;
			mode.Visible=true;
			addclass.Visible=false;
			add.Visible=false;
			theboardinfo.Visible=false;
			if(!Page.IsPostBack)
			{
				mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsboard where boardid="+int.Parse(Request["boardid"].ToString())+" order by boardid asc",obj.mdbconn);
				rs=mycommand.ExecuteReader();
				if(rs.Read())
				{
					boardtype.Text=rs["boardname"].ToString();
					boardskin.Value=rs["boardskin"].ToString();
					string users=rs["boarduser"].ToString();
					if(users!= "" && users!=null)
						vipuser.Value=users.Replace(",","\n");
				}
				rs.Close();
			}
		}

		public void setmode_click(object sender, System.EventArgs e)
		{
			string infos="";
			string res="";
			// Builds a user list only when the posted skin is 4 and the text area is not empty. In
			// every other case res stays empty, and the update below clears boarduser.
			if(int.Parse(Request["boardskin"].ToString())==4 && (vipuser.Value!="" && vipuser.Value!=null))
			{
				// Carriage returns are removed and the text is split on line feeds, and blank
				// lines are skipped. For example, the lines "x", "", "y" give "x,y,", and
				// Substring then drops the trailing comma to leave "x,y".
				string[] strarray=vipuser.Value.Replace("\r","").Split('\n');
				for(int i=0;i<=strarray.Length-1;i++)
				{
					if(strarray[i]!="" && strarray[i]!=null)
					{
						infos=infos+strarray[i]+",";
					}
				}
				res=infos.Substring(0,infos.Length-1);
				// The list is HTML-encoded before it is echoed in the result message.
				infos="<p>添加用户："+Server.HtmlEncode(res)+"<br><br>";
			}
			obj.open();
			mycommand=new System.Data.OleDb.OleDbCommand("update bbsboard set boardskin="+int.Parse(boardskin.Value)+",boarduser=? where boardid="+int.Parse(Request["boardid"].ToString()),obj.mdbconn);
			mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@boarduser",res));
			mycommand.ExecuteNonQuery();
			obj.mdbconn.Close();
			pageerr.InnerHtml="<p>更新成功！<br><br>"+infos;
			main.Visible=false;
		}

		

		/// <summary>
		/// Suggests max(boardid)+1 as the new board id, or 1 if there are no boards. The category
		/// list is filled and the category whose id matches the "id" query value is preselected;
		/// that value comes from the add link in the listing.
		/// </summary>
		private void addboard()
		{
			orders.Visible=false;
			mode.Visible=false;
			addclass.Visible=false;
			add.Visible=true;
			theboardinfo.Visible=false;
			rs=obj.olemycommand("select max(boardid) as rs from bbsboard").ExecuteReader();
			int boardid;
			if(rs.Read() && !rs.IsDBNull(0))
				boardid=int.Parse(rs.GetValue(0).ToString())+1;
			else
				boardid=1;			
			rs.Close();
			if(!Page.IsPostBack) newboardid.Text=boardid.ToString();
			if(!Page.IsPostBack)
			{
				rs=obj.olemycommand("select * from bbsclass order by id desc").ExecuteReader();
				while(rs.Read())
				{
					classname.Items.Add(new ListItem(rs["class"].ToString(),rs["id"].ToString()));
					if(rs["id"].ToString()==Request["id"].ToString())
						classname.SelectedIndex=classname.Items.Count-1;
				}
				rs.Close();
			}
		}

		/// <summary>
		/// Saves the add/edit form for both actions. The action query value picks between updating
		/// the board in ViewState["boardid"] and inserting a new row.
		/// </summary>
		public void addnew(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				string upboardtopic="";
				obj.open();
				//增加论坛处理
				if(Request["action"].ToString()=="edit")
				{
					//进行判断，如果本次修改有修改到论坛ID的操作，则需要首先检查论坛ID是否唯一
					if(ViewState["boardid"].ToString()!=newboardid.Text)
					{
						mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsboard where boardid="+int.Parse(newboardid.Text),obj.mdbconn);
						rs=mycommand.ExecuteReader();
						if(rs.Read())
						{
							obj.mdbconn.Close();
							pageerr.InnerHtml="您不能指定和别的论坛一样的序号。";
							main.Visible=false;
							return;
						}
						rs.Close();
					}
					//继续修改
					mycommand=new System.Data.OleDb.OleDbCommand("update bbsboard set boardname=?,classid="+int.Parse(classname.SelectedItem.Value)+",boardmaster=?,content=?,lockboard="+int.Parse(lockboard.Value)+",indexIMG=?,boardid="+int.Parse(newboardid.Text)+",topictype=? where boardid="+int.Parse(ViewState["boardid"].ToString()),obj.mdbconn);
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@boardname",boardtype.Text));
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@boardmaster",boardmaster.Text));
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@content",content.Text));
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@indexIMG",indexIMG.Text));
					mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@topictype",topictype.Value));
					mycommand.ExecuteNonQuery();
					//如果修改到论坛ID则同时修改贴子表中的数据
					if(ViewState["boardid"].ToString()!=newboardid.Text)
					{
						// Posts in bbs and topic are found by boardid, so when the id changes they
						// are moved to the new id.
						mycommand=new System.Data.OleDb.OleDbCommand("update bbs set boardid="+int.Parse(newboardid.Text)+" where boardid="+int.Parse(ViewState["boardid"].ToString()),obj.mdbconn);
						mycommand.ExecuteNonQuery();
						mycommand=new System.Data.OleDb.OleDbCommand("update topic set boardid="+int.Parse(newboardid.Text)+" where boardid="+int.Parse(ViewState["boardid"].ToString()),obj.mdbconn);
						mycommand.ExecuteNonQuery();
						upboardtopic="<br>并将所有在该论坛的帖子更新了<br>";
					}
					// Every name in the board-master box is given grade 19. This runs after the
					// board row is saved.
					upmaster(boardmaster.Text);
					obj.mdbconn.Close();
					pageerr.InnerHtml="<p>修改论坛成功！<br>"+upboardtopic;
					main.Visible=false;
				}
				else//新增论坛
				{
					//进行检查
					mycommand=new System.Data.OleDb.OleDbCommand("select * from bbsboard where boardid="+int.Parse(newboardid.Text),obj.mdbconn);
					rs=mycommand.ExecuteReader();
					if(rs.Read())
					{
						obj.mdbconn.Close();
						pageerr.InnerHtml="您不能指定和别的论坛一样的序号。";
						main.Visible=false;
					}
					else
					{
						rs.Close();
						// The numeric values are parsed with int.Parse and written into the SQL
						// text, while the text fields are bound through the same ordered
						// placeholders used in the edit path.
						string sql="insert into bbsboard (boardid,boardname,classid,boardmaster,content,lockboard,indexIMG,topictype)values ("+int.Parse(newboardid.Text)+",?,"+int.Parse(classname.SelectedItem.Value)+",?,?,"+int.Parse(lockboard.Value)+",?,?)";
						mycommand=new System.Data.OleDb.OleDbCommand(sql,obj.mdbconn);
						mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@boardname",boardtype.Text));
						mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@boardmaster",boardmaster.Text));
						mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@content",content.Text));
						mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@indexIMG",indexIMG.Text));
						mycommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@topictype",topictype.Value));
						mycommand.ExecuteNonQuery();
						upmaster(boardmaster.Text);

						obj.mdbconn.Close();
						pageerr.InnerHtml="<p>论坛添加成功！<br>";
						main.Visible=false;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the board row and then every post in bbs and topic that carries its boardid. No
		/// confirmation is asked here; the listing link's JavaScript confirm is the only prompt.
		/// </summary>
		private void del_board()
		{
			//删除论坛
			mycommand=new System.Data.OleDb.OleDbCommand("delete from bbsboard where boardid="+int.Parse(Request["boardid"].ToString()),obj.mdbconn);
			mycommand.ExecuteNonQuery();
			//删除帖子
			mycommand=new System.Data.OleDb.OleDbCommand("delete from bbs where boardid="+int.Parse(Request["boardid"].ToString()),obj.mdbconn);
			mycommand.ExecuteNonQuery();
			mycommand=new System.Data.OleDb.OleDbCommand("delete from topic where boardid="+int.Parse(Request["boardid"].ToString()),obj.mdbconn);
			mycommand.ExecuteNonQuery();
			pageerr.InnerHtml="<p>论坛修改成功！<br>并删除这个版面的所有帖子";
			main.Visible=false;
		}

		/// <summary>
		/// Deletes the category first, then removes the posts of each board in it, and finally
		/// removes the boards themselves. The board ids have to be read before the boards are
		/// deleted, because bbs and topic rows can be found only by boardid.
		/// </summary>
		private void del_class()
		{
			mycommand=new System.Data.OleDb.OleDbCommand("delete from bbsclass where id="+int.Parse(Request["id"].ToString()),obj.mdbconn);
			mycommand.ExecuteNonQuery();
			//删除在该分类下所有论坛的帖子
			int i;
			// This local DataSet hides the myDataSet field of the same name.
			DataSet myDataSet=new DataSet();
			myDataAdapter=new System.Data.OleDb.OleDbDataAdapter("select * from bbsboard where classid="+int.Parse(Request["id"].ToString())+" order by boardid asc",obj.mdbconn);
			myDataAdapter.Fill(myDataSet,"bbsboard");
			for(i=0;i<=myDataSet.Tables["bbsboard"].Rows.Count-1;i++)
			{
				mycommand=new System.Data.OleDb.OleDbCommand("delete from bbs where boardid="+int.Parse(myDataSet.Tables["bbsboard"].Rows[i]["boardid"].ToString()),obj.mdbconn);
				mycommand.ExecuteNonQuery();
				mycommand=new System.Data.OleDb.OleDbCommand("delete from topic where boardid="+int.Parse(myDataSet.Tables["bbsboard"].Rows[i]["boardid"].ToString()),obj.mdbconn);
				mycommand.ExecuteNonQuery();
			}
			myDataSet.Clear();			
			//删除论坛
			mycommand=new System.Data.OleDb.OleDbCommand("delete from bbsboard where classid="+int.Parse(Request["id"].ToString()),obj.mdbconn);
			mycommand.ExecuteNonQuery();
			pageerr.InnerHtml="<p>删除分类成功！<br>并删除了在该分类的版面和帖子";
			main.Visible=false;
		}

		/// <summary>
		/// Splits the comma-separated names and sets grade 19 on each matching user. Empty pieces,
		/// such as those from "a,,b" or a trailing comma, are skipped, and names that do not exist
		/// update no rows.
		/// </summary>
		public void upmaster(string name)
		{
			string[] all=name.Split(',');
			for(int i=0;i<=all.Length-1;i++)
			{
				if(all[i]!="")
				{
					System.Data.OleDb.OleDbCommand gradecommand=obj.olemycommand("update user set grade=19  where username=?");
					gradecommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("@username",all[i]));
					gradecommand.ExecuteNonQuery();
				}

			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit and attaches only Page_Load. The click
		/// handlers are not wired in this method.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
