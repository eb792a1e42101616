<%@ Page language="c#" Codebehind="admin_Tiezi.cs" AutoEventWireup="false" Inherits="mirenix.admin_Tiezi" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>帖子统计和系统短信</title></head>
<body>
<form runat="server">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>帖子统计</b></td></tr>
<tr><td bgcolor="#F2F5FA">把今日帖数转为昨日帖数，更新最高日发帖量，并把各版面今日帖数清零。每天执行一次。<br>
<asp:Button id="Button1" Text="开始统计" OnClick="Begin" runat="server" />
<div id="main" runat="server"></div></td></tr>
<tr><td align="center" bgcolor="#C7D4E9"><b>发送系统短信</b></td></tr>
<tr><td bgcolor="#F2F5FA"><div id="sendmessage" runat="server">
收信人：<input type="text" id="touser" size="50" runat="server"> 多个用户用逗号分隔，[所有人] 发给所有未锁定的用户<br>
发信人：<input type="text" id="from" value="系统管理员" runat="server"><br>
标题：<input type="text" id="topic" size="50" runat="server"><br>
内容：<textarea id="message" rows="6" cols="60" runat="server"></textarea><br>
<input type="submit" value="发 送">
</div>
<div id="Div1" runat="server"></div></td></tr>
</table>
</form>
</body>
</html>
