<%@ Page language="c#" Codebehind="userinfo.aspx.cs" AutoEventWireup="false" Inherits="mirenix.userinfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>查看用户资料</title></head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b> → <a href="index.aspx">首页</a> → 查看用户资料</p>
<div id="pageinfo" runat="server"><table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="Label1" runat="server" /></td></tr></table></div>
<div id="main" runat="server">
<table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="3" align="center" bgcolor="#C7D4E9"><b><%=strName%> 的资料</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="20%">用户ID：</td><td><%=strName%></td><td rowspan="9" width="80" align="center"><%=strFace%></td></tr>
<tr bgcolor="#F2F5FA"><td>姓名：</td><td><%=strUserName%></td></tr>
<tr bgcolor="#F2F5FA"><td>性别：</td><td><%=strSex%></td></tr>
<tr bgcolor="#F2F5FA"><td>生日：</td><td><%=strBirth%></td></tr>
<tr bgcolor="#F2F5FA"><td>Email：</td><td><%=strEmail%></td></tr>
<tr bgcolor="#F2F5FA"><td>QQ：</td><td><%=strQQ%></td></tr>
<tr bgcolor="#F2F5FA"><td>ICQ：</td><td><%=strICQ%></td></tr>
<tr bgcolor="#F2F5FA"><td>MSN：</td><td><%=strMSN%></td></tr>
<tr bgcolor="#F2F5FA"><td>主页：</td><td><%=strHomePage%></td></tr>
<asp:Repeater id="list" runat="server"><ItemTemplate>
<tr bgcolor="#F2F5FA"><td>发帖：</td><td colspan="2">文章 <%# DataBinder.Eval(Container.DataItem, "articles") %> 篇，被删 <%# DataBinder.Eval(Container.DataItem, "delarticles") %> 篇（<%# getPercent(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "delarticles")), Convert.ToInt32(DataBinder.Eval(Container.DataItem, "articles"))) %>%），经验 <%# DataBinder.Eval(Container.DataItem, "cyf") %>，登陆 <%# DataBinder.Eval(Container.DataItem, "times") %> 次，注册于 <%# DataBinder.Eval(Container.DataItem, "opentime") %></td></tr>
</ItemTemplate></asp:Repeater>
<tr bgcolor="#F2F5FA"><td>最近发表：</td><td colspan="2"><%=str_body%></td></tr>
</table>
</div>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
