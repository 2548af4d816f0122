<%@ Page Language="C#" Inherits="Index" %>
<!DOCTYPE html>
<meta charset="utf-8">
<script src="/javascript/jquery/jquery.min.js"></script>
<%= InjectScript() %>
<div id="loginPanel" runat="server">
系統別 <span id="ddlSysType" runat="server"></span>
帳號 <input id="txtID">
密碼 <input id="txtPWD" type="password">
<button onclick="login()">登入</button>
</div>
<script>
var l10n_Index = { wrongID: '查無此帳號', wrongPWD: '密碼錯誤', didNotActivate: '帳號尚未啟用', expired: '帳號已過期', notLogin: '請先登入' };
$.localizedValue = function (key, group) { return window[group][key] || key; };
$.alert = function (msg, fn) { alert(msg); if (fn) fn(); };
var sysType = $('<select>').appendTo('#ddlSysType');
$.each(JSON.parse($('#ddlSysType').attr('source')), function (i, o) { sysType.append(new Option(o.text, o.value)); });
var login = function () {
    $.post($('#loginPanel').attr('url'), { action: 'doLogin', id: $('#txtID').val(), pwd: $('#txtPWD').val(), systype: sysType.val() }, function (text) {
        try { var o = JSON.parse(text); } catch (e) { return $.alert(text); }
        if (o.result === 'True') location.href = o.msg;
        else $.alert($.localizedValue(o.msg, 'l10n_Index'));
    });
};
InjectScript(function () { if ($('#txtID').val()) login(); });
</script>
