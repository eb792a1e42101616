<%@ Page language="c#" Codebehind="admin_Database.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_Database" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>数据库</title></head>
<body>
<table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>数据库工具</b></td></tr>
<tr><td bgcolor="#F2F5FA"><ul>
<li><a href="admin_Sqlcommand.aspx">SQL 命令</a>：直接对论坛数据库执行 select、update、insert、delete 语句。</li>
<li><a href="Sqlcommand_help.aspx">SQL 帮助</a>：论坛的数据表和 SQL 语句的写法。</li>
<li><a href="Admin_EditText.aspx?PartsName=index.aspx">编辑文件</a>：在线编辑论坛的页面和文本文件。</li>
</ul></td></tr>
</table>
</body>
</html>
