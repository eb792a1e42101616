<%@ Page language="c#" Codebehind="Admin_Link_List.cs" AutoEventWireup="false" Inherits="mirenix.Admin_Link_List" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>友情链接管理</title></head>
<body>
<form runat="server">
<p align="center"><b>友情链接管理</b>　<a href="Admin_Link_Add.aspx">添加友情链接</a></p>
<asp:DataGrid id="bbslink" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true" CellPadding="3" Width="100%" BackColor="#F2F5FA" BorderColor="#6687BA"
 OnPageIndexChanged="changepage" OnSortCommand="Sort_Grid" OnEditCommand="bbslink_edit" OnUpdateCommand="bbslink_Update" OnCancelCommand="bbslink_Cancel" OnDeleteCommand="bbslink_del">
<HeaderStyle BackColor="#C7D4E9" Font-Bold="true" /><PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="序号" SortExpression="id"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="名称" SortExpression="name"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址" SortExpression="link"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "link") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "link") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="简介" SortExpression="bbscontent"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "bbscontent") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "bbscontent") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型" SortExpression="bbstype"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "bbstype") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "bbstype") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Logo" SortExpression="bbslogo"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "bbslogo") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "bbslogo") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
