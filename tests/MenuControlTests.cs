/*
 * Checks the markup and events that MenuControl produces. Each test renders a menu through
 * HostPage, which runs one GET request through a page and returns the HTML, then looks for exact
 * fragments or counts how often a fragment appears. Most tests start from the shared Fixture menu
 * and change one or two flags before rendering. Click raises the postback event on the link button
 * named "Command_" plus the item name, and it is called after Render so that the menu's controls
 * exist.
 */
using System.Text.RegularExpressions;
using System.Web.UI;
using Xunit;

namespace UIControl.Tests
{
	public class MenuControlTests
	{
		/// <summary>
		/// File holds a vertical sub-menu with a postback item, a separator and a script item;
		/// Help is a plain postback item.
		/// </summary>
		static MenuControl Fixture(MenuItemDirection Direction)
		{
			MenuControl Menu				=	new MenuControl();
			Menu.ID							=	"M";
			Menu.MainMenuDirection			=	Direction;
			MenuItemDetailsCollection File	=	new MenuItemDetailsCollection();
			// The second argument becomes the link's title and the fifth the image; Open has no
			// script, so it gets a postback link button.
			File.Add(new MenuItemDetails("Open", "open", "Open", null, "images/open.gif", null, MenuItemDirection.Vertical, "OpenMenu", false));
			File.Add(MenuItemDetails.MenuItemSeparator());
			// The fourth argument is a script, so About renders as a script link and gets no
			// postback button.
			File.Add(new MenuItemDetails("About", "about", "About", "About()", null, null, MenuItemDirection.Vertical, "AboutMenu", false));
			// The sub-menu id FileMenu becomes the hidden table id M_FileMenu, and "file" becomes
			// the alt text of images/file.gif in the image bar.
			Menu.Menu.Add(new MenuItemDetails("File", "file", "File", null, "images/file.gif", File, MenuItemDirection.Vertical, "FileMenu", true));
			Menu.Menu.Add(new MenuItemDetails("Help", "help", "Help", null, null, null, MenuItemDirection.Vertical, "HelpMenu", false));
			return Menu;
		}

		/// <summary>
		/// Escaping the text makes characters such as the dot in ".gif" or the parentheses literal,
		/// so this counts plain, non-overlapping occurrences.
		/// </summary>
		static int Count(string Html, string Text)
		{
			return Regex.Matches(Html, Regex.Escape(Text)).Count;
		}

		[Fact]
		public void HorizontalMenuRendersWithSubMenuAndRaisesItsEvents()
		{
			MenuControl Menu			=	Fixture(MenuItemDirection.Horizontal);
			int Created					=	0;
			MenuItemDetails Clicked		=	null;
			// MenuCreate is expected to fire once during the single rendered request.
			Menu.MenuCreate				+=	delegate(ControlCollection Controls) { Created++; };
			Menu.MenuClicked			+=	delegate(ControlCollection Controls, MenuItemDetails Item) { Clicked = Item; };

			string Html					=	HostPage.Render(Menu);
			// Open lives inside File's sub-menu, so Clicked must be that same nested instance and
			// not a copy.
			HostPage.Click(Menu, "Open");

			// The stylesheet and script come before the main table, whose id is prefixed with the
			// control ID M.
			Assert.Contains("<link rel=\"Stylesheet\" type=\"text/css\" href=\"MenuControl.css\" /><script language=\"javascript\" src=\"javascript/MenuControl.js\"></script><table id=\"M_MainMenuTable\" class=\"MainMenuTableStyle\" cellspacing=\"0\" cellpadding=\"2\"", Html);
			// ASP.NET encodes apostrophes in attributes as &#39;, and the postback target
			// M$Command_Help is the link button's UniqueID.
			Assert.Contains("href=\"javascript:__doPostBack(&#39;M$Command_Help&#39;,&#39;&#39;)\"><div style=\"width:100%;\">Help</div></a>", Html);
			Assert.Equal(1, Created);
			Assert.Same(Menu.Menu[0].SubMenus[0], Clicked);
		}

		[Fact]
		public void HorizontalMenuSharesOneRowAndVerticalMenuGivesEachItemARow()
		{
			// Horizontal gives one row for both main items, and vertical gives one row for each of
			// the two items.
			Assert.Equal(1, Count(HostPage.Render(Fixture(MenuItemDirection.Horizontal)), "<tr class=\"MainMenuRowStyle\">"));
			Assert.Equal(2, Count(HostPage.Render(Fixture(MenuItemDirection.Vertical)), "<tr class=\"MainMenuRowStyle\">"));
		}

		[Fact]
		public void ImageBarIsDrawnInVerticalMenusOnly()
		{
			MenuControl Horizontal				=	Fixture(MenuItemDirection.Horizontal);
			MenuControl Vertical				=	Fixture(MenuItemDirection.Vertical);
			Horizontal.ShowVerticalMenuImageBar	=	true;
			Vertical.ShowVerticalMenuImageBar	=	true;

			// The flag is set on both menus, but the horizontal menu still draws no bar.
			Assert.Equal(0, Count(HostPage.Render(Horizontal), "MainMenuImageBarStyle"));
			string Html							=	HostPage.Render(Vertical);
			Assert.Contains("<td class=\"MainMenuImageBarStyle\"><img src=\"images/file.gif\" alt=\"file\" /></td>", Html);
			// Help has no image, yet it still gets an empty bar cell, so the rows stay aligned.
			Assert.Contains("<td class=\"MainMenuImageBarStyle\"></td><td id=\"M_cellHelp\"", Html);
		}

		[Fact]
		public void SeparatorIsALineInACellWithoutIdOrHandlers()
		{
			// The separator keeps its empty image bar cell, and its line cell has no id and no
			// mouse handlers.
			Assert.Contains("<td class=\"SubMenuImageBarStyle\"></td><td class=\"MenuSeparatorCellStyle\"><hr class=\"MenuSeparatorStyle\"/></td>", HostPage.Render(Fixture(MenuItemDirection.Horizontal)));
		}

		[Fact]
		public void ScriptItemIsALinkThatClosesSubMenusAndPostsNothing()
		{
			MenuControl Menu	=	Fixture(MenuItemDirection.Horizontal);
			string Html			=	HostPage.Render(Menu);

			Assert.Contains("<a title=\"about\" class=\"SubMenuLinkStyle\" onmouseover=\"this.className=&#39;SubMenuLinkHighlightedStyle&#39;\" onmouseout=\"this.className=&#39;SubMenuLinkStyle&#39;\" href=\"javascript:CloseAllSubMenus(); About()\">", Html);
			// Only postback items get a Command_ control.
			Assert.Null(BaseControl.FindControl(Menu.Controls, "Command_About"));
			Assert.NotNull(BaseControl.FindControl(Menu.Controls, "Command_Open"));
		}

		[Fact]
		public void SubMenuIsAHiddenTableWithEnterAndLeaveHandlers()
		{
			string Html	=	HostPage.Render(Fixture(MenuItemDirection.Horizontal));

			// Hovering the File cell positions M_FileMenu against the main table and the cell,
			// passing the main menu direction and zero offsets.
			Assert.Contains("<td id=\"M_cellFile\" class=\"MainMenuCellStyle\" onmouseover=\"this.className=&#39;MainMenuCellHighlightedStyle&#39;; SetControlPosition(M_FileMenu,M_MainMenuTable,M_cellFile,&#39;Horizontal&#39;,0,0); EnterMenuCell(M_cellFile,M_FileMenu)\" onmouseout=\"this.className=&#39;MainMenuCellStyle&#39;\" onmouseleave=\"LeaveMenuCell(M_cellFile,M_FileMenu)\">", Html);
			Assert.Contains("</table><table id=\"M_FileMenu\" class=\"SubMenuTableStyle\" cellspacing=\"0\" cellpadding=\"2\" onmouseenter=\"EnterSubMenuTable(M_FileMenu)\" onmouseleave=\"LeaveSubMenuTable(M_FileMenu)\" style=\"border-collapse:collapse;display:none\">", Html);
			// Help has no sub-menus, so its HelpMenu id never becomes a table.
			Assert.DoesNotContain("M_HelpMenu", Html);
		}

		[Fact]
		public void IndicatorImageFollowsTheDirectionOfTheMenuThatHoldsTheItem()
		{
			MenuControl Horizontal						=	Fixture(MenuItemDirection.Horizontal);
			MenuControl Vertical						=	Fixture(MenuItemDirection.Vertical);
			Horizontal.MainMenuShowSubMenuIndicator		=	true;
			Vertical.MainMenuShowSubMenuIndicator		=	true;

			Assert.Contains("<a id=\"M_Command_File\" title=\"file\" class=\"MainMenuLinkStyle\" onmouseover=\"this.className=&#39;MainMenuLinkHighlightedStyle&#39;\" onmouseout=\"this.className=&#39;MainMenuLinkStyle&#39;\" href=\"javascript:__doPostBack(&#39;M$Command_File&#39;,&#39;&#39;)\"><DIV width=\"100%\">File&nbsp;<img src=\"images/horizontal.gif\" /></DIV></a>", HostPage.Render(Horizontal));
			Assert.Contains("File&nbsp;<img src=\"images/vertical.gif\" /></DIV>", HostPage.Render(Vertical));
			// Without the flag, no indicator image follows any item text.
			Assert.Equal(0, Count(HostPage.Render(Fixture(MenuItemDirection.Vertical)), ".gif\" /></DIV>"));
		}

		[Fact]
		public void FindMenuItemSearchesDepthFirstIgnoringCase()
		{
			MenuItemDetailsCollection Menu	=	Fixture(MenuItemDirection.Horizontal).Menu;
			// This top-level item also matches "OPEN" when case is ignored. The nested Open is
			// returned because File, at index 0, is searched into before later top-level items.
			Menu.Add(new MenuItemDetails("Open too", "open", "open", null, null, null, MenuItemDirection.Vertical, "OpenToo", false));

			Assert.Same(Menu[0].SubMenus[0], MenuControl.FindMenuItem(Menu, "OPEN"));
			Assert.Null(MenuControl.FindMenuItem(Menu, "Missing"));
		}

		[Fact]
		public void UnreadMenuGivesTheDefaultMenuAndAReadOneStaysEmpty()
		{
			MenuControl Unread	=	new MenuControl();
			MenuControl Read	=	new MenuControl();
			Unread.ID			=	"M";
			Read.ID				=	"M";
			// Reading Menu before render is what keeps it empty, and the test expects no default
			// items afterwards.
			Assert.Equal(0, Read.Menu.Count);

			string Html			=	HostPage.Render(Unread);
			// The unread menu falls back to two default items, the second one named MenuItem2.
			Assert.Equal(2, Count(Html, "<div style=\"width:100%;\">Menu item</div>"));
			Assert.Contains("id=\"M_Command_MenuItem2\"", Html);
			Assert.Equal(0, Count(HostPage.Render(Read), "<td"));
		}

		[Fact]
		public void ItemsGivenInPageMarkupFillTheMenu()
		{
			// A null web root gives an empty site holding only this page and the test assemblies.
			// The child elements in the markup become the menu's items.
			WebHost Host	=	WebHost.Start(null, "menu.aspx", "<%@ Page Language=\"C#\" %><%@ Register TagPrefix=\"ui\" Namespace=\"UIControl\" Assembly=\"UIControl\" %><form id=\"F\" runat=\"server\"><ui:MenuControl runat=\"server\" id=\"M\" MainMenuDirection=\"Vertical\"><ui:MenuItemDetails Name=\"Home\" DisplayText=\"Home page\" /><ui:MenuItemDetails Name=\"Mail\" DisplayText=\"Write\" JavaScriptFunction=\"Mail()\" /></ui:MenuControl></form>");
			string Html		=	Host.Get("menu.aspx");

			Assert.Contains("<div style=\"width:100%;\">Home page</div>", Html);
			Assert.Contains("href=\"javascript:CloseAllSubMenus(); Mail()\"><div style=\"width:100%;\">Write</div></a>", Html);
			// MainMenuDirection="Vertical" in the markup gives each of the two items its own row.
			Assert.Equal(2, Count(Html, "<tr class=\"MainMenuRowStyle\">"));
		}
	}
}
