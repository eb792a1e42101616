/*
 * Serves a preview page whose only code-behind work is to mark the response as already expired and
 * record the run time since obj.dtStartTime.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace mirenix
{
public class preview : System.Web.UI.Page
{
    protected Label Label2;
    protected HtmlGenericControl main;
    protected int intRunTime;
    protected config obj = new config();

    private void Page_Load(object sender, EventArgs e)
    {
        // An expiry of zero minutes means browsers must not reuse a cached copy of the preview.
        Response.Expires = 0;
        intRunTime = (int)(System.DateTime.Now - obj.dtStartTime).TotalMilliseconds;
    }

    protected override void OnInit(EventArgs e)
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
