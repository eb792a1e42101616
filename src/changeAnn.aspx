<%@ Page language="c#" Codebehind="changeAnn.aspx.cs" AutoEventWireup="false" Inherits="mirenix.changeAnn" ValidateRequest="false" %>
<%@ Register TagPrefix="CE" Namespace="CuteEditor" Assembly="mirenix" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>修改帖子</title>
<script>
function preview() {
	var p = document.getElementById("previewform");
	p.subject.value = document.getElementById("subject").value;
	p.content.value = document.getElementById("Editor1").value;
	p.submit();
}
</script>
</head>
<body>
<p><b><asp:Label id="bbsname" runat="server" /></b><asp:Label id="classname" runat="server" /> → 修改帖子</p>
<form runat="server">
<div id="pageinfo" runat="server"><table cellspacing="1" cellpadding="3" width="80%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>出错了</b></td></tr>
<tr><td bgcolor="#F2F5FA"><asp:Label id="Label2" runat="server" /></td></tr></table></div>
<div id="main" runat="server">
<input type="hidden" id="_BoardID" runat="server"><input type="hidden" id="_ClassID" runat="server"><input type="hidden" id="_changeID" runat="server"><input type="hidden" id="RootID" runat="server"><input type="hidden" id="Type" runat="server">
<input type="hidden" name="comeurl" value="<%=Server.HtmlEncode(justurl)%>">
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="2" align="center" bgcolor="#C7D4E9"><b>修改帖子</b></td></tr>
<tr bgcolor="#F2F5FA"><td width="15%">用户名：</td><td><input type="text" id="_UserID" readonly runat="server"> 密码：<input type="password" name="_userpassword" value="<%=userpassword%>"> <a href="register.aspx">注册新用户</a></td></tr>
<tr bgcolor="#F2F5FA"><td>主题：</td><td><input type="text" id="subject" size="60" maxlength="50" runat="server"> 不超过25个汉字或50个英文字符</td></tr>
<tr bgcolor="#F2F5FA"><td>心情：</td><td>
<input type="radio" name="Expression" value="face1.gif" checked><img src="face/face1.gif">
<input type="radio" name="Expression" value="face2.gif"><img src="face/face2.gif">
<input type="radio" name="Expression" value="face3.gif"><img src="face/face3.gif">
<input type="radio" name="Expression" value="face4.gif"><img src="face/face4.gif">
<input type="radio" name="Expression" value="face5.gif"><img src="face/face5.gif">
<input type="radio" name="Expression" value="face6.gif"><img src="face/face6.gif"></td></tr>
<tr bgcolor="#F2F5FA"><td>内容：<br><a href="#" onclick="window.open('smiles.aspx', 'smiles', 'width=320,height=120'); return false;">插入表情</a></td><td><CE:Editor id="Editor1" runat="server" /></td></tr>
<tr bgcolor="#F2F5FA"><td>选项：</td><td><input type="checkbox" id="email" value="yes" runat="server">有回复时用Email通知我 <input type="checkbox" id="sign" value="yes" runat="server">显示签名</td></tr>
<tr bgcolor="#F2F5FA"><td colspan="2" align="center"><input type="submit" value="修 改"> <input type="button" value="预 览" onclick="preview()"></td></tr>
</table>
</div>
<div id="success" runat="server"><asp:Label id="Label3" runat="server" /></div>
</form>
<form id="previewform" method="post" action="preview.aspx" target="_blank"><input type="hidden" name="subject"><input type="hidden" name="content"></form>
<p align="center">页面执行时间：<%=intRunTime%> 毫秒</p>
</body>
</html>
