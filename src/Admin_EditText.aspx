<%@ Page language="c#" Codebehind="Admin_EditText.aspx.cs" AutoEventWireup="false" Inherits="mirenix.Admin_EditText" ValidateRequest="false" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>编辑文件</title></head>
<body>
<form runat="server">
<p align="center"><b>编辑文件</b>　<asp:Label id="Massage" ForeColor="Red" runat="server" /></p>
<asp:Panel id="Panel1" runat="server">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td bgcolor="#C7D4E9">文件：<asp:TextBox id="IngUrl" Columns="60" ReadOnly="true" runat="server" />
<asp:Button id="Button2" Text="打开文件" runat="server" /></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:TextBox id="HtmlContent" TextMode="MultiLine" Rows="20" Columns="100" runat="server" /></td></tr>
<tr><td align="center" bgcolor="#F2F5FA"><asp:Button id="Button1" Text="保 存" runat="server" />
<asp:Button id="Add" Text="增大编辑框" runat="server" /> <asp:Button id="Reduce" Text="减小编辑框" runat="server" /></td></tr>
</table>
</asp:Panel>
<script>
// Mono writes a multi-line TextBox's text after a line break and one indent tab: take the tab off again.
var content = document.getElementById("HtmlContent");
if (content) content.value = content.value.replace(/^\t/, "");
</script>
</form>
</body>
</html>
