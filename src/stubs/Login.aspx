<%-- Stand-in for the full site's admin sign-in, which is not in this code: any non-empty name is signed in. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.Form["name"]))
        {
            FormsAuthentication.RedirectFromLoginPage(Request.Form["name"], false);
        }
    }
</script>
<html>
<head><meta charset="utf-8" /><title>登录</title></head>
<body>
    <form method="post">
        用户名：<input name="name" /> <input type="submit" value="登录" />
    </form>
</body>
</html>
