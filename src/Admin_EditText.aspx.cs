/*
 * Lets a logged-in administrator load, edit and save a text file on the server through a browser
 * form. Page_Load checks the bbslogin cookie and the admin session, then builds ServerPath from
 * the PartsName query value. It shows a public URL for that file and, on first load, reads the
 * file into HtmlContent. Button1_Click writes the edited text back. Both the read and the write
 * pass through GetFileTypeBool, which checks the extension against the FtpEditFileType setting,
 * and through MapEditPath, which resolves the path and requires it to lie under the application
 * root.
 */
using System;
using System.IO;
using System.Web;

namespace mirenix
{
	/// <summary>
	///		Admin_EditText 的摘要说明。
	/// </summary>
	public class Admin_EditText : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox IngUrl;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Prefix joined in front of PartsName to form ServerPath; Page_Load sets it to empty, so
		/// ServerPath is PartsName exactly as given in the query string.
		/// </summary>
		private string FdDirectory;
		private string ServerPath;
		protected System.Web.UI.WebControls.TextBox HtmlContent;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Label Massage;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Button Add;
		protected System.Web.UI.WebControls.Button Reduce;
		private string PartsName;
		protected string errmsg="";
		protected string userid="";
		protected bool founderr = false;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			HttpCookie	myCookie	=	Request.Cookies["bbslogin"];
			// A missing or empty cookie is replaced by a blank, grade-zero bbslogin cookie and the
			// browser is refreshed to login.aspx; Response.End stops the rest of the page.
			if (myCookie==null || myCookie.ToString()=="")
			{	
				HttpCookie	Cookie	=	new	HttpCookie("bbslogin");
				Cookie["userid"]	=	"";
				Cookie["userpassword"]	=	"";
				Cookie["usergrade"]	=	"0";
				Cookie["savedate"]	=	"0";
				Response.Cookies.Add(Cookie);
				Response.Write("<meta http-equiv=refresh content=\"0;URL=login.aspx\">");
				Response.End();
			}
			else
			{
				userid=	myCookie["userid"].ToString();
				if (userid=="" || userid==null)
				{
					founderr	=	true;
					errmsg	=	errmsg	+	"<li>您尚未登陆，无权执行此操作！</li>";
				}

				if (founderr==true)
				{
					Response.Write("<p align=center><font color=red>"	+	errmsg	+	"</font></p>");
					Response.End();
				}
				// Both session keys must be present; otherwise the script sends the parent window,
				// not just this page, to admin_login.aspx.
				if (Session["adminid"]	==	null	||	Session["adminLevel"]	==	null)//权限不正确
				{
					Response.Write("<script>parent.location.href='admin_login.aspx';</script>");
					Response.End();
				}

				FdDirectory	=	"";
			
			
				DirByte();

				PartsName=Request.QueryString["PartsName"];					
				ServerPath=FdDirectory+PartsName;									

				// Removes the last path segment from the request URL to get this page's folder, so
				// a path ending /app/Admin_EditText.aspx keeps /app/, and ServerPath without any
				// "../" is appended to it.
				string Http	=	Request.Url.GetLeftPart(System.UriPartial.Path);	

				string[]	words	=	Http.Split('/');
				int Fileleng	=	words[words.Length-1].Length;
				Http	=	Http.Substring(0,Http.Length-Fileleng);
				IngUrl.Text=Http+ServerPath.Replace("../","");						

				// The file is read only on the first request; on postback the text box keeps the
				// user's edits, so Button1_Click saves those instead of the disk copy.
				if (!(Page.IsPostBack)&&PartsName!=""&&PartsName!=null)
				{
					string	MyExt	=	Path.GetExtension(PartsName);
					if (GetFileTypeBool(MyExt)==true)
					{
						try
						{						
							// MapEditPath throws for a path outside the application root, and the
							// catch below shows that message in Massage instead of loading
							// anything.
							StreamReader sr = new StreamReader(MapEditPath(ServerPath), System.Text.Encoding.Default);
							HtmlContent.Text = sr.ReadToEnd();
							sr.Close();												
						}
						catch(Exception Exp)
						{
							Massage.Text=Exp.Message;						
						}
					}
					else
					{
						Massage.Text="此文件不能在本系统上编辑！";
						Panel1.Visible	=	false;
					}
				}
			}
		}
		/// <summary>
		/// Maps virtualPath to a full physical path and throws UnauthorizedAccessException unless
		/// that path lies strictly under the application's physical root, compared
		/// case-insensitively. The root gets a trailing separator, so a sibling folder whose name
		/// starts with the root's name fails the prefix test. The length test rejects the root
		/// itself. If MapPath throws, full stays empty, and the same test rejects it.
		/// </summary>
		private string MapEditPath(string virtualPath)
		{
			string root = Path.GetFullPath(Request.PhysicalApplicationPath);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
				root += Path.DirectorySeparatorChar;
			string full = "";
			try { full = Path.GetFullPath(Server.MapPath(virtualPath)); }
			catch (HttpException) { }	// MapPath refuses a leading "..": the check below answers it
			if (full.Length <= root.Length || String.Compare(full, 0, root, 0, root.Length, true) != 0)
				throw new UnauthorizedAccessException("此文件不能在本系统上编辑！");
			return full;
		}
		private void DirByte()		
		{
			DirectoryInfo DirS	=	new	DirectoryInfo(Server.MapPath(FdDirectory));
		}	
		/// <summary>
		/// Adds the lengths of all files in d, then recurses into each subfolder and adds their
		/// totals, giving the size of the whole tree in bytes.
		/// </summary>
		private static long DirSize(DirectoryInfo d)	
		{	
			long Size	=	0;
			//	 Add file sizes.	
			FileInfo[]	fis	=	d.GetFiles();	
			foreach	(FileInfo	fi	in	fis)	
			{	
				Size	+=	fi.Length;	
			}	
			//	 Add subdirectory sizes.	
			DirectoryInfo[]	dis	=	d.GetDirectories();	
			foreach	(DirectoryInfo	di	in	dis)	
			{	
				Size	+=	DirSize(di);	
			}	
			return	Size;	
		}
		/// <summary>
		/// Lower-cases the extension and accepts it when it appears anywhere in the FtpEditFileType
		/// setting string; for example, ".txt" passes if that setting contains ".txt".
		/// </summary>
		public	bool	GetFileTypeBool(string	fileExtension)	
		{
			fileExtension	=	fileExtension.ToLower();				
			string fileType	=System.Configuration.ConfigurationSettings.AppSettings["FtpEditFileType"];
			return	fileType.IndexOf(fileExtension)	!=	-1;
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Reduce.Click += new System.EventHandler(this.Reduce_Click);
			this.Add.Click += new System.EventHandler(this.Add_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object	sender,	System.EventArgs	e)
		{
			if	(PartsName != ""	&&	PartsName	!=	null)
			{
				string	MyExt	=	Path.GetExtension(PartsName);
				if	(GetFileTypeBool(MyExt)==true)
				{
					try
					{						
						// The false argument overwrites the file instead of appending to it, and
						// the encoding matches the one used for the read, so the text is saved in
						// the same code page it was loaded in.
						StreamWriter	sr	=	new	StreamWriter(MapEditPath(ServerPath),false,	System.Text.Encoding.Default);
						sr.Write(HtmlContent.Text);
						sr.Close();
						// Drops the cached DirSizestring entry after the write, so anything
						// reading that key does not get a value from before the change.
						Cache.Remove("DirSizestring");
					}
					catch(Exception	Exp)
					{						
						Massage.Text=Exp.Message;						
					}
				}
				else
				{
					Massage.Text="此文件不能在本系统上编辑！";
					Panel1.Visible	=	false;
				}
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// The URL is JavaScript-string-encoded so that quotes in it cannot end the string
			// literal passed to open.
			Response.Write("<script>var win = open('"+HttpUtility.JavaScriptStringEncode(IngUrl.Text)+"');</script>");						
		}

		private void Add_Click(object sender, System.EventArgs e)
		{
			// Grows the text box by four rows per click, with no upper limit.
			HtmlContent.Rows=HtmlContent.Rows+4;			
		}

		private void Reduce_Click(object sender, System.EventArgs e)
		{
			// Shrinks only while Rows is above 4, so 8 becomes 4, 6 becomes 2, and 4 stays at 4.
			if (HtmlContent.Rows>4)
				HtmlContent.Rows=HtmlContent.Rows-4;
		}
	}
}
