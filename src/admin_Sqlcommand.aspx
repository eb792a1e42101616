<%@ Page language="c#" Codebehind="admin_Sqlcommand.cs" AutoEventWireup="false" Inherits="mirenix.admin_Sqlcommand" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>SQL 命令</title></head>
<body>
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>SQL 命令</b>　<a href="Sqlcommand_help.aspx">怎样写 SQL 语句</a></td></tr>
<tr><td bgcolor="#F2F5FA"><iframe name="commandScreen" src="commandScreen.aspx" width="100%" height="360"></iframe></td></tr>
<tr><td bgcolor="#F2F5FA">
<form method="post" action="admin_doCommand.aspx" target="doCommand">
<textarea name="body" rows="4" cols="90"></textarea><br>
<input type="submit" value="执 行"> 只能执行 select、update、insert、delete 语句
</form>
</td></tr>
</table>
<iframe name="doCommand" width="0" height="0" style="display:none"></iframe>
</body>
</html>
