<%@ Page Language="C#" Inherits="ProfileMain" %>
<!-- #include virtual="~/UserControls/ProfileMain.inc" -->
