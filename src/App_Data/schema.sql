-- mirenix 论坛数据库（SQLite）。./start.sh 在数据库不存在时用它建库。
create table [user] (
  id integer primary key autoincrement,
  userid text not null unique, userpassword text, username text, sex text, email text,
  question text, answer text, birthday text, oicq text, icq text, msn text, homepage text,
  myface text default '', sign text default '',
  grade int not null default 1, lockuser int not null default 0, times int not null default 0,
  articles int not null default 0, delarticles int not null default 0, cyf int not null default 0,
  zjf int not null default 0, applys int not null default 0, isbest int not null default 0,
  opentime text, lastlogin text
);
create table admin (id integer primary key autoincrement, adminid text not null unique, adminpwd text);
create table online (id text primary key, userid text, userclass text, ip text, stats text, startime text, lastime text);
create table bbsclass (id int primary key, orders int not null default 0, class text);
create table bbsboard (
  boardid int primary key, boardname text, classid int, boardmaster text default '', content text default '',
  lockboard int not null default 0, indexIMG text default '', topictype text default '0',
  boardskin int not null default 1, boarduser text default '',
  todaynum int not null default 0, topicnum int not null default 0, totalnum int not null default 0,
  articleid int not null default 0, title text, adduser text, addtime text
);
create table topic (
  id integer primary key autoincrement, userid text, title text, classid int, boardid int,
  hf int not null default 0, hits int not null default 0, isopen int not null default 1,
  addtime text, lastuserid text, lastcontent text, lastime text
);
create table bbs (
  id integer primary key autoincrement, userid text, pic text, title text, content text,
  ishtml int not null default 0, isubb int not null default 0, classid int, boardid int, rootid int,
  type int not null default 0, hf int not null default 0, hits int not null default 0,
  remail int not null default 0, mark int not null default 0, ip text, addtime text, changetime text
);
create table bbs_sysconfig (
  lastuser text, allusernum int not null default 0, topicnum int not null default 0,
  bbsnum int not null default 0, todaynum int not null default 0, yestodaynum int not null default 0,
  highnum int not null default 0
);
create table bbslink (id integer primary key autoincrement, name text, link text, bbscontent text, bbstype int not null default 0, bbslogo text);
create table message (
  id integer primary key autoincrement, fromer text, touser text, owner text, title text, content text,
  addtime text, haveread int not null default 0, stats int not null default 0
);

insert into bbs_sysconfig (lastuser) values ('');
-- 第一个管理员：admin，密码 admin（md5，与页面的散列方式相同）
insert into admin (adminid, adminpwd) values ('admin', '21232F297A57A5A743894A0E4A801FC3');
