/*
 * Draws a four-character code on a 60×22 GIF with ten random silver lines over it, stores the code
 * in session first and sends the image, uncached, as the whole response.
 */
namespace mirenix
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Web;

	/// <summary>
	///		ValidateCode：生成随机校验码图片，校验码以大写存入 Session["ValidateCode"]。
	/// </summary>
	public class ValidateCode : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The 32 symbols leave out I, O, 0 and 1; four draws give 32^4 = 1,048,576 possible
			// codes.
			string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			Random random = new Random();
			string code = "";
			for (int i = 0; i < 4; i++)
				code += chars[random.Next(chars.Length)];
			Session["ValidateCode"] = code;

			Bitmap image = new Bitmap(60, 22);
			Graphics g = Graphics.FromImage(image);
			g.Clear(Color.White);
			for (int i = 0; i < 10; i++)
				g.DrawLine(Pens.Silver, random.Next(image.Width), random.Next(image.Height), random.Next(image.Width), random.Next(image.Height));
			g.DrawString(code, new Font("DejaVu Sans", 12, FontStyle.Bold), Brushes.DarkBlue, 2, 1);
			g.DrawRectangle(Pens.Gray, 0, 0, image.Width - 1, image.Height - 1);
			// The GIF is encoded into memory before the graphics objects are disposed, and it is
			// written only after ClearContent drops any page output.
			MemoryStream ms = new MemoryStream();
			image.Save(ms, ImageFormat.Gif);
			g.Dispose();
			image.Dispose();
			Response.ClearContent();
			Response.ContentType = "image/gif";
			Response.Cache.SetNoStore();
			Response.BinaryWrite(ms.ToArray());
			Response.End();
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
