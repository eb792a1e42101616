<%@ Page language="c#" Codebehind="admin_head.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_head" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>论坛管理</title></head>
<body bgcolor="#6687BA" style="margin:8px">
<font color="#FFFFFF"><b>mirenix 论坛管理中心</b></font>
　<a href="index.aspx" target="_top"><font color="#FFFFFF">论坛首页</font></a> | <a href="logout.aspx" target="_top"><font color="#FFFFFF">退出</font></a>
</body>
</html>
