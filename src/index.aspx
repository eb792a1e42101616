<%@ Page language="c#" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title><%= System.Configuration.ConfigurationManager.AppSettings["newsname"] %></title></head>
<body>
<table width="97%" align="center" cellspacing="1" cellpadding="3" border="0" bgcolor="#6687BA">
<tr><td align="center" bgcolor="#C7D4E9"><b><%= System.Configuration.ConfigurationManager.AppSettings["newsname"] %></b></td></tr>
<tr><td bgcolor="#F2F5FA">
<ul>
<li><a href="login.aspx">登陆</a> | <a href="register.aspx">注册</a> | <a href="logout.aspx">退出</a></li>
<li><a href="search.aspx">论坛搜索</a> | <a href="search.aspx?action=1">我发表的主题</a> | <a href="search.aspx?action=2">我参与的话题</a> | <a href="search.aspx?action=3">查看新帖</a> | <a href="search.aspx?action=4">热门话题</a></li>
<li><a href="admin_login.aspx">论坛管理</a></li>
</ul>
</td></tr>
</table>
</body>
</html>
