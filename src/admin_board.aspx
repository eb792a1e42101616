<%@ Page language="c#" Codebehind="admin_board.aspx.cs" AutoEventWireup="false" Inherits="mirenix.admin_board" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>分类和版面</title></head>
<body>
<form runat="server">
<p align="center"><b>分类和版面管理</b>　<a href="admin_board.aspx">分类和版面列表</a> | <a href="admin_board.aspx?action=addclass">新增分类</a></p>
<div id="pageerr" runat="server"></div>
<div id="main" runat="server">
<div id="theboardinfo" runat="server"></div>
<div id="add" runat="server">
<table cellspacing="1" cellpadding="3" width="90%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>论坛版面</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">版面名称：</td><td><asp:TextBox id="boardtype" Columns="30" runat="server" />
<asp:RequiredFieldValidator id="detail_username" runat="server" ControlToValidate="boardtype" ValidationGroup="add" ErrorMessage="请输入版面名称" /></td></tr>
<tr bgcolor="#F2F5FA"><td>版面序号：</td><td><asp:TextBox id="newboardid" Columns="6" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="newboardid" ValidationGroup="add" ErrorMessage="请输入版面序号" /></td></tr>
<tr bgcolor="#F2F5FA"><td>所属分类：</td><td><asp:DropDownList id="classname" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td>版面说明：</td><td><asp:TextBox id="content" Columns="50" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="content" ValidationGroup="add" ErrorMessage="请输入版面说明" /></td></tr>
<tr bgcolor="#F2F5FA"><td>版主（逗号分隔）：</td><td><asp:TextBox id="boardmaster" Columns="30" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td>状态：</td><td><select id="lockboard" runat="server"><option value="0">正常</option><option value="1">锁定（不能发帖）</option></select></td></tr>
<tr bgcolor="#F2F5FA"><td>首页图片：</td><td><asp:TextBox id="indexIMG" Columns="30" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td>主题类型：</td><td><select id="topictype" runat="server"><option value="0">普通帖子</option><option value="1">允许投票</option></select></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Button1" Text="保 存" ValidationGroup="add" OnClick="addnew" runat="server" /></td></tr>
</table>
</div>
<div id="addclass" runat="server">
<table cellspacing="1" cellpadding="3" width="90%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>新增分类</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">分类名称：</td><td><asp:TextBox id="b_classname" Columns="30" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="b_classname" ValidationGroup="addclass" ErrorMessage="请输入分类名称" /></td></tr>
<tr bgcolor="#F2F5FA"><td>分类序号：</td><td><asp:TextBox id="add_calssid" Columns="6" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="add_calssid" ValidationGroup="addclass" ErrorMessage="请输入分类序号" /></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Button2" Text="添 加" ValidationGroup="addclass" OnClick="addclass_click" runat="server" /></td></tr>
</table>
</div>
<div id="mode" runat="server">
<table cellspacing="1" cellpadding="3" width="90%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>论坛模式</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">模式：</td><td><select id="boardskin" runat="server"><option value="1">普通论坛</option><option value="4">认证论坛（只有下列用户）</option></select></td></tr>
<tr bgcolor="#F2F5FA"><td>认证用户（每行一个）：</td><td><textarea id="vipuser" rows="6" cols="30" runat="server"></textarea></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Button3" Text="保 存" CausesValidation="false" OnClick="setmode_click" runat="server" /></td></tr>
</table>
</div>
<div id="orders" runat="server">
<table cellspacing="1" cellpadding="3" width="90%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>分类排序修改</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="25%">分类名称：</td><td><input type="text" id="orderclassname" runat="server"></td></tr>
<tr bgcolor="#F2F5FA"><td>分类序号：</td><td><input type="text" id="newid" size="6" runat="server"></td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><asp:Button id="Button4" Text="保 存" CausesValidation="false" OnClick="order_click" runat="server" /></td></tr>
</table>
</div>
</div>
</form>
</body>
</html>
