<%@ Page language="c#" Codebehind="Sqlcommand_help.aspx.cs" AutoEventWireup="false" Inherits="mirenix.Sqlcommand_help" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>SQL 帮助</title></head>
<body>
<table cellspacing="1" cellpadding="3" width="97%" align="center" bgcolor="#6687BA" border="0">
<tr><td align="center" bgcolor="#C7D4E9"><b>怎样写 SQL 语句</b>　<a href="admin_Sqlcommand.aspx">返回 SQL 命令</a></td></tr>
<tr><td bgcolor="#F2F5FA">
<p>论坛的数据表：[user]（用户）、bbs（帖子）、topic（主题）、bbsboard（版面）、bbsclass（分类）、bbslink（友情链接）、message（短信）、online（在线用户）、admin（管理员）、bbs_sysconfig（论坛统计）。
表名 user 是保留字，要写成 [user]。字符串用单引号括起来。每次只执行一条语句，语句必须以 select、update、insert 或 delete 开头。</p>
<p><b>select</b> 查询：<br>select userid,email,articles from [user] order by articles desc<br>
select id,title,userid,addtime from bbs where boardid=1 and type=0</p>
<p><b>update</b> 修改：<br>update [user] set grade=19 where userid='tom'<br>update bbsboard set lockboard=1 where boardid=2</p>
<p><b>insert</b> 添加：<br>insert into bbslink (name,link,bbscontent,bbstype) values ('示例','http://example.com/','简介',0)</p>
<p><b>delete</b> 删除：<br>delete from message where haveread=1<br>delete from online</p>
<p>update 和 delete 不加 where 会修改或删除整个表，请小心使用。</p>
</td></tr>
</table>
</body>
</html>
