<%@ Page language="c#" Codebehind="admin_left.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_left" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>管理菜单</title></head>
<body bgcolor="#F2F5FA">
<table cellspacing="1" cellpadding="3" width="100%" bgcolor="#6687BA" border="0">
<tr><td bgcolor="#C7D4E9"><b>论坛设置</b></td></tr>
<tr><td bgcolor="#F2F5FA"><a href="admin_config.aspx" target="main">基本设置</a><br><a href="admin_pwd.aspx" target="main">修改管理密码</a></td></tr>
<tr><td bgcolor="#C7D4E9"><b>版面管理</b></td></tr>
<tr><td bgcolor="#F2F5FA"><a href="admin_board.aspx" target="main">分类和版面</a><br><a href="admin_board.aspx?action=addclass" target="main">新增分类</a></td></tr>
<tr><td bgcolor="#C7D4E9"><b>用户和链接</b></td></tr>
<tr><td bgcolor="#F2F5FA"><a href="admin_user.aspx" target="main">用户管理</a><br><a href="Admin_Link_Add.aspx" target="main">添加友情链接</a><br><a href="Admin_Link_List.aspx" target="main">友情链接管理</a></td></tr>
<tr><td bgcolor="#C7D4E9"><b>统计和短信</b></td></tr>
<tr><td bgcolor="#F2F5FA"><a href="admin_Tiezi.aspx" target="main">帖子统计和系统短信</a></td></tr>
<tr><td bgcolor="#C7D4E9"><b>系统工具</b></td></tr>
<tr><td bgcolor="#F2F5FA"><a href="admin_Database.aspx" target="main">数据库</a><br><a href="admin_Sqlcommand.aspx" target="main">SQL 命令</a><br><a href="Sqlcommand_help.aspx" target="main">SQL 帮助</a><br><a href="Admin_EditText.aspx?PartsName=index.aspx" target="main">编辑文件</a></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Literal id="Info" runat="server" /></td></tr>
</table>
</body>
</html>
