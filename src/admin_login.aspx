<%@ Page language="c#" Codebehind="admin_login.cs" AutoEventWireup="false" Inherits="mirenix.admin_login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>论坛管理登陆</title></head>
<body>
<form runat="server">
<div id="pageinfo" runat="server"></div>
<div id="errorinfo" runat="server"><table cellspacing="1" cellpadding="3" width="60%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="errMsg" runat="server" /><li><a href="login.aspx">登陆论坛</a></li></td></tr></table></div>
<div id="adminlogin" runat="server">
<table cellspacing="1" cellpadding="3" width="60%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>论坛管理登陆</b></td></tr>
<tr bgcolor="#F2F5FA"><td>管理员：</td><td><asp:TextBox id="adminid" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="adminid" ErrorMessage="请输入管理员名" /></td></tr>
<tr bgcolor="#F2F5FA"><td>密码：</td><td><asp:TextBox id="adminpwd" TextMode="Password" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="adminpwd" ErrorMessage="请输入密码" /></td></tr>
<tr bgcolor="#F2F5FA"><td>校验码：</td><td><input type="text" id="validate" size="6" runat="server"> <img src="ValidateCode.aspx" align="absmiddle" alt="校验码">
<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="validate" ErrorMessage="请输入校验码" /></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="button1" Text="登 陆" OnClick="adminlogin_click" runat="server" /></td></tr>
</table>
</div>
</form>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
