<%@ Page language="c#" Codebehind="logout.aspx.cs" AutoEventWireup="false" Inherits="mirenix.logout" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>退出登陆</title></head>
<body>
<div id="main" runat="server"><p align="center">您已经退出登陆，两秒后返回 <a href="index.aspx">论坛首页</a>。</p></div>
</body>
</html>
