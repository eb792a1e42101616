<%@ Page language="c#" Codebehind="Admin_Link_Add.aspx.cs" AutoEventWireup="false" Inherits="mirenix.Admin_Link_Add" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>添加友情链接</title></head>
<body>
<form runat="server">
<p align="center"><b>添加友情链接</b>　<a href="Admin_Link_List.aspx">友情链接管理</a></p>
<asp:Table id="Table1" runat="server" CellSpacing="1" CellPadding="3" Width="80%" HorizontalAlign="Center" BackColor="#F2F5FA" BorderColor="#6687BA" BorderWidth="1">
<asp:TableRow><asp:TableCell>名称：</asp:TableCell><asp:TableCell><asp:TextBox id="name" Columns="40" runat="server" />
<asp:RequiredFieldValidator runat="server" ControlToValidate="name" ErrorMessage="请输入名称" Text="*" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>地址：</asp:TableCell><asp:TableCell><asp:TextBox id="link" Columns="40" Text="http://" runat="server" />
<asp:RequiredFieldValidator runat="server" ControlToValidate="link" ErrorMessage="请输入地址" Text="*" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>简介：</asp:TableCell><asp:TableCell><asp:TextBox id="bbscontent" Columns="40" runat="server" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>类型：</asp:TableCell><asp:TableCell><asp:TextBox id="bbstype" Columns="4" Text="0" runat="server" />
<asp:RegularExpressionValidator runat="server" ControlToValidate="bbstype" ValidationExpression="\d{1,4}" ErrorMessage="类型是一个数字（0 文字链接，1 图片链接）" Text="*" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell>Logo 地址：</asp:TableCell><asp:TableCell><asp:TextBox id="bbslogo" Columns="40" runat="server" /></asp:TableCell></asp:TableRow>
<asp:TableRow><asp:TableCell ColumnSpan="2" HorizontalAlign="Center"><asp:Button id="btnSave" Text="添 加" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form>
</body>
</html>
