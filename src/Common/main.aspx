<%@ Page Language="C#" Inherits="ProjBasePage" %>
<!DOCTYPE html>
<meta charset="utf-8">
已登入
