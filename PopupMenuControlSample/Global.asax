<%@ Application Codebehind="Global.asax.cs" Inherits="PopupMenuControlSample.Global" %>
