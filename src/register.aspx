<%@ Page language="c#" Codebehind="register.aspx.cs" AutoEventWireup="false" Inherits="mirenix.register" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>用户注册</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b> → 用户注册</p>
<form runat="server">
<div id="pageerr" runat="server"></div>
<div id="agree" runat="server">
<table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>服务条款</b></td></tr>
<tr><td bgcolor="#F2F5FA"><ul>
<li>请遵守国家的有关法律法规，不发表违法的言论。</li>
<li>请尊重其他用户，不发表人身攻击、广告和灌水的帖子。</li>
<li>管理员有权删除违反条款的帖子和用户。</li>
</ul></td></tr>
<tr><td align="center" bgcolor="#F2F5FA"><asp:Button id="Button1" Text="我同意" CausesValidation="false" OnClick="checkreg1_onclick" runat="server" /></td></tr>
</table>
</div>
<div id="reg2" runat="server">
<table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>填写注册资料</b></td></tr>
<tr bgcolor="#F2F5FA"><td>用户ID：</td><td><asp:TextBox id="username" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="username" ErrorMessage="请输入用户ID" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="username" ValidationExpression="[^\s',;&lt;&gt;&quot;]{1,20}" ErrorMessage="用户ID不能超过20个字符，且不能含空格和 ',;&lt;&gt;&quot;" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>密码：</td><td><input type="password" id="password" runat="server">
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="password" ValidationExpression=".{6,20}" ErrorMessage="密码为6到20个字符" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>确认密码：</td><td><input type="password" id="rpassword" runat="server">
<asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="rpassword" ErrorMessage="请再输入一次密码" Display="Dynamic" />
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="rpassword" ControlToCompare="password" ErrorMessage="两次输入的密码不同" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>密码问题：</td><td><input type="text" id="question" runat="server">
<asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="question" ErrorMessage="请输入密码问题" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator4" runat="server" ControlToValidate="question" ValidationExpression=".{1,50}" ErrorMessage="不能超过50个字符" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>问题答案：</td><td><input type="text" id="answer" runat="server">
<asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="answer" ErrorMessage="请输入问题答案" Display="Dynamic" />
<asp:RegularExpressionValidator id="Regularexpressionvalidator5" runat="server" ControlToValidate="answer" ValidationExpression=".{1,50}" ErrorMessage="不能超过50个字符" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>Email：</td><td><input type="text" id="email" runat="server">
<asp:RequiredFieldValidator id="RequiredFieldValidator6" runat="server" ControlToValidate="email" ErrorMessage="请输入Email" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="email" ValidationExpression="[\w.+-]+@[\w-]+(\.[\w-]+)+" ErrorMessage="Email格式不对" Display="Dynamic" />
<asp:RegularExpressionValidator id="RegularExpressionValidator6" runat="server" ControlToValidate="email" ValidationExpression=".{1,50}" ErrorMessage="不能超过50个字符" Display="Dynamic" /></td></tr>
<tr bgcolor="#F2F5FA"><td>性别：</td><td><asp:RadioButton id="sex" GroupName="sex" Text="男" Checked="true" runat="server" /> <asp:RadioButton id="sex1" GroupName="sex" Text="女" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="submitform" Text="注 册" OnClick="reg_click" runat="server" /></td></tr>
</table>
</div>
</form>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
