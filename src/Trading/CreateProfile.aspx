<%@ Page Language="C#" %>
<% ProfileMain objProfileMain = (ProfileMain)Context.Handler; %>
<html>
<head><title>Profile</title></head>
<body>
<p>Profile Name: <%: objProfileMain.ProfileName %></p>
<p>Profile Id: <%: objProfileMain.ProfileId %></p>
<p>Template: <%: objProfileMain.TempName %></p>
</body>
</html>
