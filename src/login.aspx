<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="mirenix.login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>用户登陆</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b> → 用户登陆</p>
<form runat="server">
<div id="pageinfo" runat="server"></div>
<div id="loginchk" runat="server">
<table cellspacing="1" cellpadding="3" width="60%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>用户登陆</b></td></tr>
<tr bgcolor="#F2F5FA"><td>用户ID：</td><td><asp:TextBox id="userid" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="userid" ErrorMessage="请输入用户ID" /></td></tr>
<tr bgcolor="#F2F5FA"><td>密码：</td><td><asp:TextBox id="userpassword" TextMode="Password" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="userpassword" ErrorMessage="请输入密码" /></td></tr>
<tr bgcolor="#F2F5FA"><td>Cookie：</td><td><asp:DropDownList id="CookieDate" runat="server">
<asp:ListItem Value="0">不保存</asp:ListItem><asp:ListItem Value="1">保存一天</asp:ListItem>
<asp:ListItem Value="30">保存一月</asp:ListItem><asp:ListItem Value="365">保存一年</asp:ListItem>
</asp:DropDownList></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><input type="hidden" name="comeurl" value="<%=Server.HtmlEncode(justurl)%>">
<asp:Button id="button1" Text="登 陆" OnClick="login_click" runat="server" /> <a href="register.aspx">注册新用户</a></td></tr>
</table>
</div>
<div id="success" runat="server"><asp:Label id="successinfo" runat="server" /></div>
</form>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
