<%@ Page language="c#" Codebehind="_default.aspx.cs" AutoEventWireup="false" Inherits="PopupMenuControlSample._default" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>PopupMenuControl sample</title>
		<!-- the popup's sub-menus call the MenuControl's client functions -->
		<script language="javascript" src="javascript/MenuControl.js"></script>
	</HEAD>
	<body>
		<form id="MainForm" method="post" runat="server">
			<asp:Label id="PopupMenuOwner" runat="server">Click here to show the popup menu</asp:Label>
		</form>
	</body>
</HTML>
