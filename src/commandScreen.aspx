<%@ Page language="c#" Codebehind="commandScreen.aspx.cs" AutoEventWireup="false" Inherits="mirenix.commandScreen" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>命令结果</title></head>
<body style="font-size:12px"></body>
</html>
