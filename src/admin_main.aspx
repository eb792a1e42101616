<%@ Page language="c#" Codebehind="admin_main.cs" AutoEventWireup="false" Inherits="mirenix.admin_main" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>论坛管理</title></head>
<frameset rows="40,*" border="0">
<frame src="admin_head.aspx" name="head" scrolling="no" noresize>
<frameset cols="180,*">
<frame src="admin_left.aspx" name="left">
<frame src="admin_board.aspx" name="main">
</frameset>
</frameset>
</html>
