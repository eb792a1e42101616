<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="mirenix.index" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title><%= obj.bbsname %></title></head>
<body>
<table width="97%" align="center" cellspacing="1" cellpadding="3" border="0" bgcolor="#6687BA">
<tr><td align="center" bgcolor="#C7D4E9"><b><asp:Label id="bbsname" runat="server" /></b></td></tr>
<tr><td bgcolor="#F2F5FA">
<ul>
<li><a href="login.aspx">登陆</a> | <a href="register.aspx">注册</a> | <a href="logout.aspx">退出</a></li>
<li><a href="search.aspx">论坛搜索</a> | <a href="search.aspx?action=1">我发表的主题</a> | <a href="search.aspx?action=2">我参与的话题</a> | <a href="search.aspx?action=3">查看新帖</a> | <a href="search.aspx?action=4">热门话题</a></li>
<li><a href="admin_login.aspx">论坛管理</a></li>
</ul>
<form method="post" action="login.aspx?action=fastlogin">快速登陆：用户ID <input type="text" name="userid" size="12"> 密码 <input type="password" name="userpassword" size="12"> <input type="submit" value="登 陆"></form>
</td></tr>
</table>
<br>
<table width="97%" align="center" cellspacing="1" cellpadding="3" border="0" bgcolor="#6687BA">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>论坛版面</b></td></tr>
<%=str_body%>
</table>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
