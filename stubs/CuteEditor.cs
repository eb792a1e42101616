// Plain stand-in for the commercial CuteEditor rich-text control, which no registry serves:
// a textarea whose posted value comes back as Text.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CuteEditor
{
	public class Editor : WebControl, IPostBackDataHandler
	{
		public string Text
		{
			get { return (string)ViewState["Text"] ?? ""; }
			set { ViewState["Text"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<textarea name=\"" + UniqueID + "\" id=\"" + ClientID + "\" rows=\"12\" cols=\"80\">"
				+ HttpUtility.HtmlEncode(Text) + "</textarea>");
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			Text = postCollection[postDataKey];
			return false;
		}

		public void RaisePostDataChangedEvent() { }
	}
}
