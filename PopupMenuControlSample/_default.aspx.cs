/*
 * Builds a three-level popup menu in code on every request and reports which item the user picked.
 * During page initialization it creates the menu control, adds three top-level items, gives each
 * one a submenu, and places the control inside the form container. It also creates a label that
 * starts with a "nothing clicked" message. The menu's click event is routed to a handler that
 * overwrites that label's text with the chosen item. The many constants below supply the text,
 * names, scripts, images and table IDs for each item.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PopupMenuControlSample
{
	public class _default : System.Web.UI.Page
	{
		/// <summary>
		/// ID of the container searched for in Page_Init; the menu is added only if a control with
		/// this ID is found.
		/// </summary>
		const string ControlContainer = "MainForm";
		/// <summary>
		/// Format string for the label after a click; {0} receives the clicked item's display text.
		/// </summary>
		const string ClickedMessage = "<BR/><BR/>The menu item '{0}' has been selected by the user.";
		const string NoMenuItemClicked = "<BR/><BR/>No menu item has been clicked yet.";
		const string MessageStyle = "Message";

		const string MenuControlID = "PopupMenu";
		/// <summary>
		/// Direction for the top-level menu; each top-level item also gets its own direction
		/// constant, while every submenu item uses Vertical directly.
		/// </summary>
		const UIControl.MenuItemDirection MenuDirection = UIControl.MenuItemDirection.Vertical;
		/// <summary>
		/// Matches the ID of the PopupMenuOwner label declared below, which ties the menu to that
		/// control on the page.
		/// </summary>
		const string PopupMenuParentID = "PopupMenuOwner";

		const string Services = "Services";
		const string ServicesAltText = "available services";
		const string ServicesName = "Services";
		/// <summary>
		/// Null script and image constants are passed through unchanged, so these items carry
		/// neither.
		/// </summary>
		const string ServicesJavaScript = null;
		const string ServicesImageUrl = null;
		const UIControl.MenuItemDirection ServicesDirection = UIControl.MenuItemDirection.Vertical;
		const string ServicesTableID = "Services";

		const string AboutMe = "About me";
		const string AboutMeAltText = "about me";
		const string AboutMeName = "AboutMe";
		const string AboutMeJavaScript = null;
		const string AboutMeImageUrl = null;
		const UIControl.MenuItemDirection AboutMeDirection = UIControl.MenuItemDirection.Vertical;
		const string AboutMeTableID = "AboutMe";

		const string UsefulLinks = "Useful links";
		const string UsefulLinksAltText = "useful links";
		const string UsefulLinksName = "UsefulLinks";
		const string UsefulLinksJavaScript = null;
		const string UsefulLinksImageUrl = null;
		const UIControl.MenuItemDirection UsefulLinksDirection = UIControl.MenuItemDirection.Vertical;
		const string UsefulLinksTableID = "UsefulLinks";

		const string Presenter = ".NET Presenter";
		const string PresenterAltText = "presenter for your .NET usergroup or show";
		const string PresenterName = "Presenter";
		const string PresenterJavaScript = null;
		/// <summary>
		/// Relative image paths resolve against the page's URL.
		/// </summary>
		const string PresenterImageUrl = @"images/presenter.gif";
		const string PresenterTableID = "Presenter";

		const string Author = ".NET author";
		const string AuthorAltText = "author for your .NET magazine";
		const string AuthorName = "Author";
		/// <summary>
		/// The only item given script; this text is a browser-side alert call passed to the control
		/// as is.
		/// </summary>
		const string AuthorJavaScript = "window.alert('Jane Doe, Chief Enterprise Architect');";
		const string AuthorImageUrl = null;
		const string AuthorTableID = "Author";

		const string Architect = ".NET architecture review";
		const string ArchitectAltText = "architecture review for your .NET project";
		const string ArchitectName = "Architect";
		const string ArchitectJavaScript = null;
		const string ArchitectImageUrl = @"images/review.gif";
		const string ArchitectTableID = "Architect";

		const string Resume = "Resume";
		const string ResumeAltText = "my resume";
		const string ResumeName = "Resume";
		const string ResumeJavaScript = null;
		const string ResumeImageUrl = null;
		const string ResumeTableID = "Resume";

		const string ContactMe = "Contact me";
		const string ContactMeAltText = "contact me";
		const string ContactMeName = "ContactMe";
		const string ContactMeJavaScript = null;
		const string ContactMeImageUrl = @"images/contactme.gif";
		const string ContactMeTableID = "ContactMe";

		const string CodeGuru = "CodeGuru";
		const string CodeGuruAltText = "CodeGuru";
		const string CodeGuruName = "CodeGuru";
		const string CodeGuruJavaScript = null;
		const string CodeGuruImageUrl = @"images/codeguru.gif";
		const string CodeGuruTableID = "CodeGuru";

		const string DeveloperLand = "DeveloperLand";
		const string DeveloperLandAltText = "DeveloperLand";
		const string DeveloperLandName = "DeveloperLand";
		const string DeveloperLandJavaScript = null;
		const string DeveloperLandImageUrl = @"images/developerland.gif";
		const string DeveloperLandTableID = "DeveloperLand";

		const string Msdn = "MSDN";
		const string MsdnAltText = "MSDN";
		const string MsdnName = "Msdn";
		const string MsdnJavaScript = null;
		const string MsdnImageUrl = @"images/msdn.gif";
		const string MsdnTableID = "Msdn";

		const string GotDotNet = "Got-Dot-Net";
		const string GotDotNetAltText = "Got-Dot-Net";
		const string GotDotNetName = "GotDotNet";
		const string GotDotNetJavaScript = null;
		const string GotDotNetImageUrl = null;
		const string GotDotNetTableID = "GotDotNet";

		/// <summary>
		/// Not bound from markup: Page_Init creates it through CreateLabel on each request.
		/// </summary>
		private Label Message;
		/// <summary>
		/// Protected so ASP.NET can bind it to the markup control with the same ID.
		/// </summary>
		protected Label PopupMenuOwner;

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// base.OnInit raises the Init event, so InitializeComponent must run first to
			// subscribe Page_Init, otherwise the menu is never built.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Init += new System.EventHandler(this.Page_Init);
		}

		/// <summary>
		/// Runs on every request, including postbacks, so the menu tree is rebuilt each time at the
		/// early stage where dynamically added controls can take part in view state and postback
		/// events.
		/// </summary>
		private void Page_Init(object sender, System.EventArgs e)
		{
			// Dynamically create the PopupMenuControl and place it into the
			// 'MainForm'
			//-------------------------------------------
			UIControl.PopupMenuControl MyPopupMenu = new UIControl.PopupMenuControl();

			// Display options are set before any item is added.
			MyPopupMenu.MenuDirection = MenuDirection;
			MyPopupMenu.MenuShowSubMenuIndicator = true;
			MyPopupMenu.PopupMenuParentID = PopupMenuParentID;
			MyPopupMenu.ShowVerticalMenuImageBar = true;
			MyPopupMenu.ID = MenuControlID;

			// The order of these three Add calls fixes the indexes 0, 1 and 2 used below to attach
			// submenus; reordering them would attach submenus to the wrong parent. Top-level items
			// pass true as the last argument, submenu items pass false.
			MyPopupMenu.PopupMenu.Add(new UIControl.PopupMenuItemDetails(Services, ServicesAltText, ServicesName, ServicesJavaScript, ServicesImageUrl, null, ServicesDirection, ServicesTableID, true));
			MyPopupMenu.PopupMenu.Add(new UIControl.PopupMenuItemDetails(AboutMe, AboutMeAltText, AboutMeName, AboutMeJavaScript, AboutMeImageUrl, null, AboutMeDirection, AboutMeTableID, true));
			MyPopupMenu.PopupMenu.Add(new UIControl.PopupMenuItemDetails(UsefulLinks, UsefulLinksAltText, UsefulLinksName, UsefulLinksJavaScript, UsefulLinksImageUrl, null, UsefulLinksDirection, UsefulLinksTableID, true));

			// Services popup submenu
			//-----------------------------
			MyPopupMenu.PopupMenu[0].PopupSubMenus = new UIControl.PopupMenuItemDetailsCollection();
			// Services submenu: three items, each added in the order shown.
			MyPopupMenu.PopupMenu[0].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(Presenter, PresenterAltText, PresenterName, PresenterJavaScript, PresenterImageUrl, null, UIControl.MenuItemDirection.Vertical, PresenterTableID, false));
			MyPopupMenu.PopupMenu[0].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(Author, AuthorAltText, AuthorName, AuthorJavaScript, AuthorImageUrl, null, UIControl.MenuItemDirection.Vertical, AuthorTableID, false));
			MyPopupMenu.PopupMenu[0].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(Architect, ArchitectAltText, ArchitectName, ArchitectJavaScript, ArchitectImageUrl, null, UIControl.MenuItemDirection.Vertical, ArchitectTableID, false));

			// AboutMe popup submenu
			//-----------------------------
			MyPopupMenu.PopupMenu[1].PopupSubMenus = new UIControl.PopupMenuItemDetailsCollection();
			// About me submenu: two items.
			MyPopupMenu.PopupMenu[1].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(Resume, ResumeAltText, ResumeName, ResumeJavaScript, ResumeImageUrl, null, UIControl.MenuItemDirection.Vertical, ResumeTableID, false));
			MyPopupMenu.PopupMenu[1].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(ContactMe, ContactMeAltText, ContactMeName, ContactMeJavaScript, ContactMeImageUrl, null, UIControl.MenuItemDirection.Vertical, ContactMeTableID, false));

			// UsefulLinks popup submenu
			//-----------------------------
			MyPopupMenu.PopupMenu[2].PopupSubMenus = new UIControl.PopupMenuItemDetailsCollection();
			// Useful links submenu: three links, a separator, then one more link, five entries in
			// all.
			MyPopupMenu.PopupMenu[2].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(DeveloperLand, DeveloperLandAltText, DeveloperLandName, DeveloperLandJavaScript, DeveloperLandImageUrl, null, UIControl.MenuItemDirection.Vertical, DeveloperLandTableID, false));
			MyPopupMenu.PopupMenu[2].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(CodeGuru, CodeGuruAltText, CodeGuruName, CodeGuruJavaScript, CodeGuruImageUrl, null, UIControl.MenuItemDirection.Vertical, CodeGuruTableID, false));
			MyPopupMenu.PopupMenu[2].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(GotDotNet, GotDotNetAltText, GotDotNetName, GotDotNetJavaScript, GotDotNetImageUrl, null, UIControl.MenuItemDirection.Vertical, GotDotNetTableID, false));

			// The separator comes from a factory method rather than the constructor, and it sits
			// at position 3 of this submenu, before the last link.
			MyPopupMenu.PopupMenu[2].PopupSubMenus.Add(UIControl.PopupMenuItemDetails.PopupMenuItemSeparator()); 
			
			MyPopupMenu.PopupMenu[2].PopupSubMenus.Add(
				new UIControl.PopupMenuItemDetails(Msdn, MsdnAltText, MsdnName, MsdnJavaScript, MsdnImageUrl, null, UIControl.MenuItemDirection.Vertical, MsdnTableID, false));

			// add the PopupMenu onto the 'MainForm'
			Control formObj = UIControl.BaseControl.FindControl(this.Controls, ControlContainer);
            
			// The handler is attached whether or not the container is found below.
			MyPopupMenu.MenuClicked += new UIControl.MenuClicked(this.MyPopupMenu_MenuClicked);


			// If the container lookup returns null, the menu is built but never added to the page,
			// and no error is raised.
			if (formObj != null) 
				formObj.Controls.Add(MyPopupMenu);

			// The label always starts with the "no item clicked" text; it changes only when the
			// click handler runs later in the same request.
			Message = UIControl.BaseControl.CreateLabel(this.Controls, NoMenuItemClicked);
			// Applies the "Message" CSS class to the label.
			Message.CssClass = MessageStyle;
		}

		/// <summary>
		/// Matches the MenuClicked delegate; the Controls argument is not used here.
		/// </summary>
		private void MyPopupMenu_MenuClicked(ControlCollection Controls, UIControl.MenuItemDetails ClickedMenuItem)
		{
			// For example, a clicked item whose DisplayText is "Resume" sets the label to two line
			// breaks followed by "The menu item 'Resume' has been selected by the user."
			Message.Text = string.Format(ClickedMessage, ClickedMenuItem.DisplayText);
		}
	}
}
