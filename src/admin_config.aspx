<%@ Page language="c#" Codebehind="admin_config.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_config" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>基本设置</title></head>
<body>
<form runat="server">
<div id="message" runat="server"></div>
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>论坛基本设置</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">论坛名称：</td><td><asp:TextBox id="newsname" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">论坛地址：</td><td><asp:TextBox id="newsurl" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">版权信息：</td><td><asp:TextBox id="copyright" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">过滤词（逗号分隔）：</td><td><asp:TextBox id="badword" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">每页帖数：</td><td><asp:TextBox id="pagecount" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">邮件发送：</td><td><asp:DropDownList id="mailsend" runat="server"><asp:ListItem Value="0">不发送邮件</asp:ListItem><asp:ListItem Value="1">用 SMTP 发送</asp:ListItem></asp:DropDownList></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">SMTP 服务器：</td><td><asp:TextBox id="smtpserver" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">SMTP 端口：</td><td><asp:TextBox id="mailport" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">SMTP 用户名：</td><td><asp:TextBox id="username" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">SMTP 密码：</td><td><asp:TextBox id="password" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">发信地址：</td><td><asp:TextBox id="mailfrom" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">邮件附言：</td><td><asp:TextBox id="mailadv" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">数据库类型：</td><td><asp:DropDownList id="datapath" runat="server"><asp:ListItem Value="access">Access（databasepath）</asp:ListItem><asp:ListItem Value="mssql">SQL Server（mssqlpath）</asp:ListItem></asp:DropDownList></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">Access 数据库路径：</td><td><asp:TextBox id="databasepath" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">SQL Server 连接串：</td><td><asp:TextBox id="mssqlpath" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">页面 body 属性：</td><td><asp:TextBox id="body" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">表格边框颜色：</td><td><asp:TextBox id="tablebackcolor" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">表格标题颜色：</td><td><asp:TextBox id="tabletitlecolor" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">表格左栏颜色：</td><td><asp:TextBox id="tableleftcolor" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">表格内容颜色：</td><td><asp:TextBox id="tablebodycolor" Columns="50" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Button1" Text="保存设置" OnClick="btn_click" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
