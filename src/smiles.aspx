<%@ Page language="c#" Codebehind="smiles.aspx.cs" AutoEventWireup="false" Inherits="mirenix.smiles" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>插入表情</title>
<script>
function insert(name) {
	var editor = window.opener && window.opener.document.getElementById("Editor1");
	if (editor) editor.value += "<img src=face/" + name + ">";
	window.close();
}
</script>
</head>
<body>
<table cellspacing="1" cellpadding="6" align="center" bgcolor="#6687BA" border="0">
<tr><td colspan="6" align="center" bgcolor="#C7D4E9"><b>点击表情插入帖子</b></td></tr>
<tr bgcolor="#F2F5FA">
<td><a href="javascript:insert('face1.gif')"><img src="face/face1.gif" border="0"></a></td>
<td><a href="javascript:insert('face2.gif')"><img src="face/face2.gif" border="0"></a></td>
<td><a href="javascript:insert('face3.gif')"><img src="face/face3.gif" border="0"></a></td>
<td><a href="javascript:insert('face4.gif')"><img src="face/face4.gif" border="0"></a></td>
<td><a href="javascript:insert('face5.gif')"><img src="face/face5.gif" border="0"></a></td>
<td><a href="javascript:insert('face6.gif')"><img src="face/face6.gif" border="0"></a></td>
</tr>
</table>
</body>
</html>
