/*
 * Checks PopupMenuControl through HostPage, whose OnInit puts a label with ID "Owner" beside the
 * held controls so that PopupMenuParentID can name it. When it is rendered, the popup attaches an
 * onclick to that label that opens a hidden table, and it raises MenuCreate and MenuClicked like
 * the main menu. A popup without a parent renders only a notice.
 */
using System.Web.UI;
using Xunit;

namespace UIControl.Tests
{
	public class PopupMenuControlTests
	{
		[Fact]
		public void PopupOpensFromItsParentAndReportsTheClickedSubMenuItem()
		{
			PopupMenuControl Popup				=	new PopupMenuControl();
			Popup.ID							=	"P";
			Popup.PopupMenuParentID				=	"Owner";
			Popup.MenuDirection					=	MenuItemDirection.Vertical;
			Popup.PopupMenu.Add(new PopupMenuItemDetails("Services", "services", "Services", null, null, null, MenuItemDirection.Vertical, "Services", true));
			Popup.PopupMenu[0].PopupSubMenus	=	new PopupMenuItemDetailsCollection();
			Popup.PopupMenu[0].PopupSubMenus.Add(new PopupMenuItemDetails("Presenter", "presenter", "Presenter", null, null, null, MenuItemDirection.Vertical, "Presenter", false));
			int Created							=	0;
			MenuItemDetails Clicked				=	null;
			Popup.MenuCreate					+=	delegate(ControlCollection Controls) { Created++; };
			Popup.MenuClicked					+=	delegate(ControlCollection Controls, MenuItemDetails Item) { Clicked = Item; };

			// The page is kept so the test can read the Owner label's attributes after rendering.
			HostPage Page						=	new HostPage();
			string Html							=	HostPage.Render(Page, Popup);
			HostPage.Click(Popup, "Presenter");

			// The call gets the owner label, the popup table id prefixed with P, and zero offsets.
			Assert.Equal("ShowPopupMenu(Owner,P_PopupMenuTable,0,0)", Page.Owner.Attributes["onclick"]);
			Assert.Contains("<link rel=\"Stylesheet\" type=\"text/css\" href=\"PopupMenuControl.css\" /><script language=\"javascript\" src=\"javascript/PopupMenuControl.js\"></script><table id=\"P_PopupMenuTable\" class=\"PopupMenuTableStyle\" cellspacing=\"0\" cellpadding=\"2\" onblur=\"ClosePopupMenu(Owner,P_PopupMenuTable)\" style=\"border-collapse:collapse;display:none\">", Html);
			// The last constructor argument, "Services", becomes the sub-menu table id P_Services.
			Assert.Contains("<table id=\"P_Services\" class=\"PopupMenuTableStyle\"", Html);
			Assert.Equal(1, Created);
			// Presenter is nested under Services, so the handler must receive that exact instance.
			Assert.Same(Popup.PopupMenu[0].PopupSubMenus[0], Clicked);
		}

		[Fact]
		public void PopupWithoutParentShowsANoticeInstead()
		{
			PopupMenuControl Popup	=	new PopupMenuControl();
			Popup.ID				=	"P";
			HostPage Page			=	new HostPage();
			string Html				=	HostPage.Render(Page, Popup);

			Assert.Contains("<span>You need to set the property 'PopupMenuParentID' for the popup menu control 'P' to function properly</span>", Html);
			// Without a parent, no table with an onblur close handler is drawn, and the owner
			// label gets no onclick.
			Assert.DoesNotContain("onblur", Html);
			Assert.Null(Page.Owner.Attributes["onclick"]);
		}

		[Fact]
		public void UnreadPopupMenuGivesTheDefaultTwoItems()
		{
			PopupMenuControl Popup	=	new PopupMenuControl();
			Popup.ID				=	"P";
			string Html				=	HostPage.Render(Popup);

			// A popup menu that is never read renders the default items MenuItem1 and MenuItem2.
			Assert.Contains("id=\"P_Command_MenuItem1\"", Html);
			Assert.Contains("id=\"P_Command_MenuItem2\"", Html);
		}
	}
}
