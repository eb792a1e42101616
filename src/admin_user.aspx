<%@ Page language="c#" Codebehind="admin_user.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_user" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>用户管理</title></head>
<body>
<form runat="server">
<p align="center"><b>用户管理</b>（删除用户时同时删除其主题和帖子）</p>
<asp:DataGrid id="outboxnr" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true" CellPadding="3" Width="100%" BackColor="#F2F5FA" BorderColor="#6687BA"
 OnPageIndexChanged="changepage" OnSortCommand="Sort_Grid" OnEditCommand="outboxnr_edit" OnUpdateCommand="outboxnr_Update" OnCancelCommand="outboxnr_Cancel" OnDeleteCommand="outboxnr_Del">
<HeaderStyle BackColor="#C7D4E9" Font-Bold="true" /><PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="用户ID" SortExpression="userid"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "userid") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "userid") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="姓名" SortExpression="username"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "username") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "username") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级" SortExpression="grade"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "grade") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "grade") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="密码" SortExpression="userpassword"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "userpassword") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "userpassword") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="applys" SortExpression="applys"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "applys") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "applys") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="经验" SortExpression="cyf"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "cyf") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "cyf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="zjf" SortExpression="zjf"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "zjf") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "zjf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="头像" SortExpression="myface"><ItemTemplate><asp:TextBox runat="server" Columns="12" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "myface") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="12" Text='<%# DataBinder.Eval(Container.DataItem, "myface") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="isbest" SortExpression="isbest"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "isbest") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "isbest") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="文章" SortExpression="articles"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "articles") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "articles") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="被删" SortExpression="delarticles"><ItemTemplate><asp:TextBox runat="server" Columns="4" ReadOnly="true" BorderWidth="0" Text='<%# DataBinder.Eval(Container.DataItem, "delarticles") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox runat="server" Columns="4" Text='<%# DataBinder.Eval(Container.DataItem, "delarticles") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
