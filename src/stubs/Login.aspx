<%-- Stand-in for the trading system's sign-in: puts a User for ?UserCode= into the session, then opens the profile page. --%>
<%@ Page Language="C#" %>
<%
    FT.SessionManager.GetLoggedinUser = new FT.TradingBL.User(Request.QueryString["UserCode"]);
    Response.Redirect("~/Trading/ProfileMain.aspx");
%>
