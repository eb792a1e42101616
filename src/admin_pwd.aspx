<%@ Page language="c#" Codebehind="admin_pwd.cs" AutoEventWireup="false" Inherits="mirenix.admin_pwd" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>修改管理密码</title></head>
<body>
<form runat="server">
<table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>修改管理密码</b></td></tr>
<tr bgcolor="#F2F5FA"><td>原密码：</td><td><asp:TextBox id="oldpassword" TextMode="Password" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="oldpassword" ErrorMessage="请输入原密码" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="oldpassword" ValidationExpression=".{1,20}" ErrorMessage="不能超过20个字符" Display="Dynamic" />
<asp:CustomValidator id="CustomValidator1" runat="server" ControlToValidate="oldpassword" OnServerValidate="validationAdminPa" ErrorMessage="原密码错误" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>新密码：</td><td><asp:TextBox id="Password" TextMode="Password" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="Password" ErrorMessage="请输入新密码" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="Password" ValidationExpression=".{5,20}" ErrorMessage="密码为5到20个字符" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>确认新密码：</td><td><asp:TextBox id="rPassword" TextMode="Password" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator" runat="server" ControlToValidate="rPassword" ErrorMessage="请再输入一次新密码" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator" runat="server" ControlToValidate="rPassword" ValidationExpression=".{5,20}" ErrorMessage="密码为5到20个字符" Display="Dynamic" />
<asp:CompareValidator id="CompareValidator" runat="server" ControlToValidate="rPassword" ControlToCompare="Password" ErrorMessage="两次输入的密码不同" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Submit" Text="修 改" OnClick="Submit_OnClick" runat="server" /></td></tr>
</table>
<p align="center"><asp:Label id="Label1" runat="server" /></p>
</form>
</body>
</html>
