<%@ Control Language="C#" Inherits="PageMenuMUC" %>
<asp:HyperLink ID="lnkMarketWatch" runat="server" NavigateUrl="~/LBS/MarketWatchM.aspx" Text="Market Watch" /> |
<asp:HyperLink ID="lnkProfile" runat="server" NavigateUrl="~/LBS/ProfileMainM.aspx" Text="Profile" />
