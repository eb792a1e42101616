<%@ Page language="c#" Codebehind="dispbbs.aspx.cs" AutoEventWireup="false" Inherits="mirenix.dispbbs" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>浏览帖子</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b><asp:Label id="classname" runat="server" /></p>
<div id="pageinfo" runat="server"><table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="Label1" runat="server" /></td></tr></table></div>
<div id="main" runat="server">
<p><a href="reannounce.aspx?boardid=<%=boardid%>&rootid=<%=rootid%>">回复</a></p>
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" bgcolor="#C7D4E9"><b><%=title%></b></td></tr>
<%=str_body%>
</table>
<form method="post" action="reannounce.aspx?boardid=<%=boardid%>&rootid=<%=rootid%>">
<input type="hidden" name="action" value="quickhf">
<input type="hidden" name="userid" value="<%=Server.HtmlEncode(userid)%>"><input type="hidden" name="userpassword" value="<%=Server.HtmlEncode(userpassword)%>">
<input type="hidden" name="classid" value="<%=classid%>"><input type="hidden" name="boardid" value="<%=boardid%>"><input type="hidden" name="rootid" value="<%=rootid%>">
<input type="hidden" name="pic" value="face1.gif"><input type="hidden" name="comeurl" value="<%=Server.HtmlEncode(justurl)%>">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>快速回复</b></td></tr>
<tr><td align="center" bgcolor="#F2F5FA"><textarea name="Body" rows="5" cols="70"></textarea><br><input type="submit" value="回 复"></td></tr>
</table>
</form>
</div>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
