<%@ Page language="c#" Codebehind="admin_doCommand.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_doCommand" ValidateRequest="false" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>执行 SQL</title></head>
<body>
<div id="info" runat="server"><asp:Label id="pageinfo" runat="server" /><asp:DataGrid id="selectGrid" runat="server" CellPadding="3" BackColor="#F2F5FA" BorderColor="#6687BA" HeaderStyle-BackColor="#C7D4E9" /></div>
<asp:Label id="Label1" runat="server" />
</body>
</html>
