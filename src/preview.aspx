<%@ Page language="c#" Codebehind="preview.aspx.cs" AutoEventWireup="false" Inherits="mirenix.preview" ValidateRequest="false" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>预览帖子</title></head>
<body>
<div id="main" runat="server">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>预览：<%=Server.HtmlEncode(Request.Form["subject"] ?? "")%></b></td></tr>
<tr><td bgcolor="#F2F5FA"><%=Request.Form["content"]%></td></tr>
<tr><td align="center" bgcolor="#F2F5FA"><a href="javascript:window.close()">关闭窗口</a></td></tr>
</table>
</div>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
