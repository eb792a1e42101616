<%@ Page language="c#" Codebehind="search.aspx.cs" AutoEventWireup="false" Inherits="mirenix.search" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>论坛搜索</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b> → <a href="index.aspx">首页</a> → <%=strPosition%>
 | <a href="search.aspx?action=1">我发表的主题</a> | <a href="search.aspx?action=2">我参与的话题</a> | <a href="search.aspx?action=3">查看新帖</a> | <a href="search.aspx?action=4">热门话题</a></p>
<div id="searchform" runat="server">
<form method="get" action="search.aspx">
<table cellspacing="1" cellpadding="3" width="60%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>论坛搜索</b></td></tr>
<tr><td align="center" bgcolor="#F2F5FA">关键字（用户ID、标题或内容）：<input type="text" name="keyword" size="30"> <input type="submit" value="搜 索"></td></tr>
</table>
</form>
</div>
<div id="pageinfo" runat="server"><table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="Label1" runat="server" /></td></tr></table></div>
<div id="main" runat="server">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="4" bgcolor="#C7D4E9"><b><%=strPagetitle%></b><%=dokeyword%>　共 <%=intTotalRecord%> 条</td></tr>
<tr bgcolor="#E4E8EF"><td width="8%">类型</td><td>标题</td><td width="15%">作者</td><td width="20%">时间</td></tr>
<asp:Repeater id="list" runat="server"><ItemTemplate>
<tr bgcolor="#F2F5FA"><td><%# getType(DataBinder.Eval(Container.DataItem, "type").ToString()) %></td>
<td><a href="dispbbs.aspx?rootid=<%# DataBinder.Eval(Container.DataItem, "rootid") %>&boardid=<%# DataBinder.Eval(Container.DataItem, "boardid") %>"><%# DataBinder.Eval(Container.DataItem, "title") %></a></td>
<td><a href="userinfo.aspx?u=<%# Server.UrlEncode(DataBinder.Eval(Container.DataItem, "userid").ToString()) %>"><%# DataBinder.Eval(Container.DataItem, "userid") %></a></td>
<td><%# DataBinder.Eval(Container.DataItem, "addtime") %></td></tr>
</ItemTemplate></asp:Repeater>
<tr><td colspan="4" bgcolor="#E4E8EF">分页：<%=strPages%></td></tr>
</table>
</div>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
