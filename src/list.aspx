<%@ Page language="c#" Codebehind="list.aspx.cs" AutoEventWireup="false" Inherits="mirenix.list" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>主题列表</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b><asp:Label id="classname" runat="server" /></p>
<div id="pageinfo" runat="server"><table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="Label1" runat="server" /></td></tr></table></div>
<div id="main" runat="server">
<p><a href="announce.aspx?boardid=<%=boardid%>">发表新帖</a></p>
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr bgcolor="#C7D4E9"><td>主题</td><td width="15%">作者</td><td width="8%">回复</td><td width="20%">时间</td></tr>
<%=str_body%>
</table>
</div>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
