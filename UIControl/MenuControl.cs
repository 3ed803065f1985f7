using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;

namespace UIControl
{
	/// <summary>
	/// Represents a horizontal or vertical menu with sub-menus
	/// </summary>
	[DefaultProperty("Menu")]
	[DefaultEvent("MenuClicked")]
	[Designer(typeof(MenuControlsDesigner))]
	[ParseChildren( true, "Menu" )]
	[PersistChildren(false)]
	[ToolboxData("<{0}:MenuControl runat=server></{0}:MenuControl>")]
	public class MenuControl : BaseControl, System.Web.UI.INamingContainer
	{
		#region Public Constants 

		/// <summary>
		/// Constant for displaying this control
		/// </summary>
		public const string DisplayStyleShowControl = "display:''";

		/// <summary>
		/// Constant for hiding this control
		/// </summary>
		public const string DisplayStyleHideControl = "display:none";

		#endregion

		#region Private constants

		// this string contains the code for including a style
		// sheet within a web page
		private const string StyleSheetLink = "<link rel=\"Stylesheet\" type=\"text/css\" href=\"{0}\" />";

		// this string contains the code for including a javascript
		// code file within a web page
		private const string JavaScriptFile = "<script language=\"javascript\" src=\"{0}\"></script>";

		// constant indicating javascript code
		private const string JavaScriptPrefix = "javascript:";

		// close all javascript sub-menus
		private const string CloseAllSubMenusJavaScript = "CloseAllSubMenus(); ";

		// this is the string that we will use to prefix all menu item cells
		// the menu item name is appended to this string to create a unique ID
		// per cell - which is used by the javascript code
		private const string CellIDPrefix = "cell";

		/// <summary>
		/// The separator is an hr whose class is MenuSeparatorLineStyleSheet. For example,
		/// "MenuSeparatorStyle" gives &lt;hr class="MenuSeparatorStyle"/&gt;.
		/// </summary>
		private const string HrLine = "<hr class=\"{0}\"/>";
		/// <summary>
		/// Combined with the item name to form the link button ID. For example, "Save" gives
		/// "Command_Save".
		/// </summary>
		private const string LinkButtonPrefix = "Command_";

		// enter a menu cell
		private const string EnterMenuCellJavaScript = "EnterMenuCell({0}_{1},{0}_{2})";

		// leave a menu cell
		private const string LeaveMenuCellJavaScript = "LeaveMenuCell({0}_{1},{0}_{2})";

		// enter a sub-menu
		private const string EnterSubMenuTableJavaScript = "EnterSubMenuTable({0}_{1})";

		// leave a sub-menu
		private const string LeaveSubMenuTableJavaScript = "LeaveSubMenuTable({0}_{1})";

		// position a menu
		private const string PositionControlJavaScript = "SetControlPosition({0}_{1},{0}_{2},{0}_{3},'{4}',0,0)";

		// event handler constant key
		private const string OnMouseOverKey = "onmouseover";
		/// <summary>
		/// The client scripts are bound to onmouseleave and onmouseenter on the cells and sub-menu
		/// tables, while positioning and entering a cell use onmouseover.
		/// </summary>
		private const string OnMouseLeaveKey = "onmouseleave";
		/// <summary>
		/// Used only on sub-menu tables, so that moving into the pop-out keeps it open.
		/// </summary>
		private const string OnMouseEnterKey = "onmouseenter";

		// this contains the string to identify the main menu table id
		private const string DefaultMainMenuTableID = @"MainMenuTable";

		// this contains the style sheet string names
		private const string DefaultMainMenuTableStyleSheet = @"MainMenuTableStyle";
		/// <summary>
		/// These defaults are applied only in CreateChildControls and only where the matching field
		/// is still null. An empty string set by a caller is kept, not replaced.
		/// </summary>
		private const string DefaultMainMenuRowStyleSheet = @"MainMenuRowStyle";
		private const string DefaultMainMenuCellStyleSheet = @"MainMenuCellStyle";
		private const string DefaultMainMenuCellHighlightedStyleSheet = @"MainMenuCellHighlightedStyle";
		private const string DefaultMainMenuLinkStyleSheet = @"MainMenuLinkStyle";
		private const string DefaultMainMenuLinkHighlightedStyleSheet = @"MainMenuLinkHighlightedStyle";
		private const string DefaultMainMenuImageBarStyleSheet  = @"MainMenuImageBarStyle";
		private const string DefaultSubMenuTableStyleSheet = @"SubMenuTableStyle";
		private const string DefaultSubMenuRowStyleSheet = @"SubMenuRowStyle";
		private const string DefaultSubMenuCellStyleSheet = @"SubMenuCellStyle";
		private const string DefaultSubMenuCellHighlightedStyleSheet = @"SubMenuCellHighlightedStyle";
		private const string DefaultSubMenuLinkStyleSheet = @"SubMenuLinkStyle";
		private const string DefaultSubMenuLinkHighlightedStyleSheet = @"SubMenuLinkHighlightedStyle";
		private const string DefaultSubMenuImageBarStyleSheet  = @"SubMenuImageBarStyle";
		/// <summary>
		/// Emitted unchanged into the link href, so a relative name resolves against the requesting
		/// page's URL, not the control's location.
		/// </summary>
		private const string DefaultStyleSheetFileName = @"MenuControl.css";
		/// <summary>
		/// Emitted unchanged into the script src. The client functions referenced by the event
		/// handler strings must be defined in this file.
		/// </summary>
		private const string DefaultJavaScriptFileName = @"javascript/MenuControl.js";

		// this contains the style attribute string
		private const string StyleAttribute = @"style";

		// this contains the default menu strings
		private const string DefaultMenuItem = "Menu item";
		/// <summary>
		/// Item names become parts of the cell and link IDs. The two default items differ only by
		/// suffix so that their IDs stay distinct.
		/// </summary>
		private const string DefaultMenuItemName1 = "MenuItem1";
		private const string DefaultMenuItemName2 = "MenuItem2";
		/// <summary>
		/// Kept for default menu data. DefaultMenu itself passes String.Empty where an image URL
		/// would go.
		/// </summary>
		private const string DefaultMenuItemUrl = "Unknown";
		/// <summary>
		/// Used only when an item with sub-menus is drawn with an indicator while its menu runs
		/// vertically. Horizontal menus use the other image.
		/// </summary>
		private const string DefaultVerticalSubMenuIndicatorUrl = "images/vertical.gif";
		private const string DefaultHorizontalSubMenuIndicatorUrl = "images/horizontal.gif";
		// the menu separator display strings
		private const string DefaultMenuSeparatorStyleSheet = "MenuSeparatorCellStyle";
		/// <summary>
		/// Applied to the hr inside a separator cell, while MenuSeparatorCellStyle is applied to
		/// the cell. Separators get no cell ID and no mouse handlers.
		/// </summary>
		private const string DefaultMenuSeparatorLineStyleSheet = "MenuSeparatorStyle";

		// this allows the text to be surrounded in a span
		private const string OpenDivTag="<DIV width=\"100%\">{0}&nbsp;";
		private const string CloseDivTag="</DIV>";
		// the default cell padding of the main menu 
		private const int DefaultMainMenuTableCellPadding = 2;

		// the default cell spacing of the main menu 
		private const int DefaultMainMenuTableCellSpacing = 0;

		// the default cell padding of the sub menu 
		private const int DefaultSubMenuTableCellPadding = 2;

		// the default cell spacing of the sub menu 
		private const int DefaultSubMenuTableCellSpacing = 0;

		// access sub menu indicator 
		private const bool DefaultMainMenuShowSubMenuIndicator = false;
		/// <summary>
		/// Applies to every nested level below the main menu, because the recursive call passes the
		/// sub-menu settings for both levels.
		/// </summary>
		private const bool DefaultSubMenuShowSubMenuIndicator = false;
		/// <summary>
		/// Image bar cells are added before the item cell in vertical menus only. An item without
		/// an ImageUrl still gets an empty bar cell, which keeps the columns aligned.
		/// </summary>
		private const bool DefaultShowVerticalMenuImageBar = false;

		// the default menu direction
		private const MenuItemDirection DefaultMainMenuDirection = MenuItemDirection.Horizontal;
		#endregion

		#region Member Variables
		
		// the table id for this menu
		private string _MainMenuTableID;

		// the sub menu table cell padding
		private int _MainMenuTableCellPadding = Int16.MinValue;

		// the sub menu table cell spacing
		private int _MainMenuTableCellSpacing = Int16.MinValue;

		// the style sheets associated with menus
		private string _MainMenuTableStyleSheet;
		/// <summary>
		/// Each of these style fields stays null until CreateChildControls assigns the default, so
		/// the getters return null before the control is built.
		/// </summary>
		private string _MainMenuRowStyleSheet;
		private string _MainMenuCellStyleSheet;
		private string _MainMenuCellHighlightedStyleSheet;
		private string _MainMenuLinkStyleSheet;
		private string _MainMenuLinkHighlightedStyleSheet;
		private string _MainMenuImageBarStyleSheet;

		// indicates whether sub menus should be indicated by a image
		private bool _MainMenuShowSubMenuIndicator = DefaultMainMenuShowSubMenuIndicator;

		// horizontal or vertical
		private MenuItemDirection _MainMenuDirection = DefaultMainMenuDirection;

		// the sub menu table cell padding
		private int _SubMenuTableCellPadding = Int16.MinValue;

		// the sub menu table cell spacing
		private int _SubMenuTableCellSpacing = Int16.MinValue;

		// the style sheets associated with sub menus
		private string _SubMenuTableStyleSheet;
		/// <summary>
		/// Sub-menu styles are shared by every nested level, however deep the sub-menus go.
		/// </summary>
		private string _SubMenuRowStyleSheet;
		private string _SubMenuCellStyleSheet;
		private string _SubMenuCellHighlightedStyleSheet;
		private string _SubMenuLinkStyleSheet;
		private string _SubMenuLinkHighlightedStyleSheet;
		private string _SubMenuImageBarStyleSheet;

		// file names
		private string _StyleSheetFileName;
		/// <summary>
		/// Both file names are emitted as literals before the menu table, so the stylesheet and
		/// script links appear ahead of the markup that uses them.
		/// </summary>
		private string _JavaScriptFileName;

		// indicates whether sub menus should be indicated by a image
		private bool _SubMenuShowSubMenuIndicator = DefaultSubMenuShowSubMenuIndicator;
		/// <summary>
		/// Applies only to the main menu. Each sub-menu instead takes ShowVerticalMenuImageBar from
		/// its parent item, and horizontal menus never draw the bar.
		/// </summary>
		private bool _ShowVerticalMenuImageBar = DefaultShowVerticalMenuImageBar;
		/// <summary>
		/// Stays null until CreateChildControls fills in the default, so reading it earlier returns
		/// null.
		/// </summary>
		private string _VerticalSubMenuIndicatorUrl;
		private string _HorizontalSubMenuIndicatorUrl;

		// the menu separator display strings
		private string _MenuSeparatorStyleSheet;
		/// <summary>
		/// Stays null until CreateChildControls assigns MenuSeparatorStyle.
		/// </summary>
		private string _MenuSeparatorLineStyleSheet;

		// containers for the menus
		private MenuItemDetailsCollection _Menu;

		#endregion

		#region Events

		/// <summary>
		/// The menu create event handler
		/// </summary>
		public event MenuCreate MenuCreate;

		/// <summary>
		/// The menu clicked event handler
		/// </summary>
		public event MenuClicked MenuClicked;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the name of the Style Sheet file
		/// </summary>
		[DefaultValue(DefaultStyleSheetFileName), DescriptionAttribute("Name of the style-sheet file which contains all styles."), CategoryAttribute("MenuControl"), BrowsableAttribute(true)]
		public string StyleSheetFileName
		{
			// Returns null until CreateChildControls has supplied DefaultStyleSheetFileName. The
			// DefaultValue attribute only informs the designer.
			get { return _StyleSheetFileName; }
			set { _StyleSheetFileName = value; }
		}

		/// <summary>
		/// Gets or sets the name of the Javascript file
		/// </summary>
		[DefaultValue(DefaultJavaScriptFileName), DescriptionAttribute("Name of the java-script file which contains all client side java scripts."), CategoryAttribute("MenuControl"), BrowsableAttribute(true)]
		public string JavaScriptFileName
		{
			get { return _JavaScriptFileName; }
			set { _JavaScriptFileName = value; }
		}

		/// <summary>
		/// Gets or sets the url of the image to indicate a vertical sub menu
		/// </summary>
		[DefaultValue(DefaultVerticalSubMenuIndicatorUrl), DescriptionAttribute("Url of the image to indicate that there is a vertical sub-menu."), CategoryAttribute("MenuControl"), BrowsableAttribute(true)]
		public string VerticalSubMenuIndicatorUrl
		{
			get { return _VerticalSubMenuIndicatorUrl; }
			set { _VerticalSubMenuIndicatorUrl = value; }
		}

		/// <summary>
		/// Gets or sets the url of the image to indicate a horizontal sub menu
		/// </summary>
		[DefaultValue(DefaultHorizontalSubMenuIndicatorUrl), DescriptionAttribute("Url of the image to indicate that there is a horizontal sub-menu."), CategoryAttribute("MenuControl"), BrowsableAttribute(true)]
		public string HorizontalSubMenuIndicatorUrl
		{
			get { return _HorizontalSubMenuIndicatorUrl; }
			set { _HorizontalSubMenuIndicatorUrl = value; }
		}

		/// <summary>
		/// Gets or sets the name of the main menu table id
		/// </summary>
		[DefaultValue(DefaultMainMenuTableID), DescriptionAttribute("The ID of the main menu table."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuTableID
		{
			get{return _MainMenuTableID;}
			set{_MainMenuTableID=value;}
		}

		/// <summary>
		/// Gets or sets the direction of the main menu
		/// </summary>
		[DefaultValue(DefaultMainMenuDirection), DescriptionAttribute("Direction of the main menu - horizontal or vertical."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public MenuItemDirection MainMenuDirection
		{
			get { return _MainMenuDirection; }
			set { _MainMenuDirection = value; }
		}

		/// <summary>
		/// Gets or sets the cell padding of the main menu table
		/// </summary>
		[DefaultValue(DefaultMainMenuTableCellPadding), DescriptionAttribute("The cell padding of the main menu table."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public int MainMenuTableCellPadding
		{
			// Until child controls are created, this returns Int16.MinValue rather than the
			// default of 2, because the default is only filled in during CreateChildControls.
			get { return _MainMenuTableCellPadding; }
			set { _MainMenuTableCellPadding = value; }
		}

		/// <summary>
		/// Gets or sets the cell spacing of the main menu table
		/// </summary>
		[DefaultValue(DefaultMainMenuTableCellSpacing), DescriptionAttribute("The cell spacing of the main menu table."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public int MainMenuTableCellSpacing
		{
			get { return _MainMenuTableCellSpacing; }
			set { _MainMenuTableCellSpacing = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show a indicator if the main menu has a sub-menu associated
		/// </summary>
		[DefaultValue(DefaultMainMenuShowSubMenuIndicator), DescriptionAttribute("Show a indicator if the main menu item has a sub-menu associated."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public bool MainMenuShowSubMenuIndicator
		{
			get { return _MainMenuShowSubMenuIndicator; }
			set { _MainMenuShowSubMenuIndicator = value; }
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu table
		/// </summary>
		[DefaultValue(DefaultMainMenuTableStyleSheet), DescriptionAttribute("The style sheet class associated with the main menu table."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuTableStyleSheet
		{
			get{return _MainMenuTableStyleSheet;}
			set{_MainMenuTableStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu row
		/// </summary>
		[DefaultValue(DefaultMainMenuRowStyleSheet), DescriptionAttribute("The style sheet class associated with a main menu row."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuRowStyleSheet
		{
			get{return _MainMenuRowStyleSheet;}
			set{_MainMenuRowStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu cell
		/// </summary>
		[DefaultValue(DefaultMainMenuCellStyleSheet), DescriptionAttribute("The style sheet class associated with a main menu cell."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuCellStyleSheet
		{
			get{return _MainMenuCellStyleSheet;}
			set{_MainMenuCellStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu highlighted cell
		/// </summary>
		[DefaultValue(DefaultMainMenuCellHighlightedStyleSheet), DescriptionAttribute("The style sheet class associated with a main menu cell (when highlighted)."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuCellHighlightedStyleSheet
		{
			get{return _MainMenuCellHighlightedStyleSheet;}
			set{_MainMenuCellHighlightedStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu link
		/// </summary>
		[DefaultValue(DefaultMainMenuLinkStyleSheet), DescriptionAttribute("The style sheet class associated with a main menu link."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuLinkStyleSheet
		{
			get{return _MainMenuLinkStyleSheet;}
			set{_MainMenuLinkStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the main menu highlighted link
		/// </summary>
		[DefaultValue(DefaultMainMenuLinkHighlightedStyleSheet), DescriptionAttribute("The style sheet class associated with a main menu link (when highlighted)."), CategoryAttribute("MainMenuControl"), BrowsableAttribute(true)]
		public string MainMenuLinkHighlightedStyleSheet
		{
			get{return _MainMenuLinkHighlightedStyleSheet;}
			set{_MainMenuLinkHighlightedStyleSheet=value;}
		}
       
		/// <summary>
		/// Gets or sets the style sheet of the main menu image bar (for vertical menus only)
		/// </summary>
		[DefaultValue(DefaultMainMenuImageBarStyleSheet), DescriptionAttribute("The style sheet used for the image bar of the main menu (if it is vertical)."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string MainMenuImageBarStyleSheet
		{
			get { return _MainMenuImageBarStyleSheet; }
			set { _MainMenuImageBarStyleSheet = value; }
		}

		/// <summary>
		/// Gets or sets the cell padding of the sub menu table
		/// </summary>
		[DefaultValue(DefaultSubMenuTableCellPadding), DescriptionAttribute("The cell padding of the sub menu table."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public int SubMenuTableCellPadding
		{
			get { return _SubMenuTableCellPadding; }
			set { _SubMenuTableCellPadding = value; }
		}

		/// <summary>
		/// Gets or sets the cell spacing of the sub menu table
		/// </summary>
		[DefaultValue(DefaultSubMenuTableCellSpacing), DescriptionAttribute("The cell spacing of the sub menu table."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public int SubMenuTableCellSpacing
		{
			get { return _SubMenuTableCellSpacing; }
			set { _SubMenuTableCellSpacing = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show a indicator if the sub menu has a sub-menu associated
		/// </summary>
		[DefaultValue(DefaultSubMenuShowSubMenuIndicator), DescriptionAttribute("Show a indicator if the sub menu item has a sub-menu associated."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public bool SubMenuShowSubMenuIndicator
		{
			get { return _SubMenuShowSubMenuIndicator; }
			set { _SubMenuShowSubMenuIndicator = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show a image bar in vertical menus
		/// </summary>
		[DefaultValue(DefaultShowVerticalMenuImageBar), DescriptionAttribute("Show a image bar for vertical menus. Any menu item which has a image associated will shows its image in this bar."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public bool ShowVerticalMenuImageBar
		{
			get { return _ShowVerticalMenuImageBar; }
			set { _ShowVerticalMenuImageBar = value; }
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu table
		/// </summary>
		[DefaultValue(DefaultSubMenuTableStyleSheet), DescriptionAttribute("The style sheet class associated with the sub menu table."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuTableStyleSheet
		{
			get{return _SubMenuTableStyleSheet;}
			set{_SubMenuTableStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu row
		/// </summary>
		[DefaultValue(DefaultSubMenuRowStyleSheet), DescriptionAttribute("The style sheet class associated with a sub menu row."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuRowStyleSheet
		{
			get{return _SubMenuRowStyleSheet;}
			set{_SubMenuRowStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu cell
		/// </summary>
		[DefaultValue(DefaultSubMenuCellStyleSheet), DescriptionAttribute("The style sheet class associated with a sub menu cell."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuCellStyleSheet
		{
			get{return _SubMenuCellStyleSheet;}
			set{_SubMenuCellStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu highlighted cell
		/// </summary>
		[DefaultValue(DefaultSubMenuCellHighlightedStyleSheet), DescriptionAttribute("The style sheet class associated with a sub menu cell (when highlighted)."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuCellHighlightedStyleSheet
		{
			get{return _SubMenuCellHighlightedStyleSheet;}
			set{_SubMenuCellHighlightedStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu link
		/// </summary>
		[DefaultValue(DefaultSubMenuLinkStyleSheet), DescriptionAttribute("The style sheet class associated with a sub menu link."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuLinkStyleSheet
		{
			get{return _SubMenuLinkStyleSheet;}
			set{_SubMenuLinkStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the menu separator cell
		/// </summary>
		[DefaultValue(DefaultMenuSeparatorStyleSheet), DescriptionAttribute("The style sheet for any cell which contains a menu separator."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string MenuSeparatorStyleSheet
		{
			get{return _MenuSeparatorStyleSheet;}
			set{_MenuSeparatorStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the menu separator line
		/// </summary>
		[DefaultValue(DefaultMenuSeparatorLineStyleSheet), DescriptionAttribute("The style sheet for any menu separator."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string MenuSeparatorLineStyleSheet
		{
			get{return _MenuSeparatorLineStyleSheet;}
			set{_MenuSeparatorLineStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu highlighted link
		/// </summary>
		[DefaultValue(DefaultSubMenuLinkHighlightedStyleSheet), DescriptionAttribute("The style sheet class associated with a sub menu link (when highlighted)."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuLinkHighlightedStyleSheet
		{
			get{return _SubMenuLinkHighlightedStyleSheet;}
			set{_SubMenuLinkHighlightedStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the style sheet of the sub menu image bar (for vertical menus only)
		/// </summary>
		[DefaultValue(DefaultSubMenuImageBarStyleSheet), DescriptionAttribute("The style sheet used for the image bar of any vertical sub menu."), CategoryAttribute("SubMenuControl"), BrowsableAttribute(true)]
		public string SubMenuImageBarStyleSheet
		{
			get{return _SubMenuImageBarStyleSheet;}
			set{_SubMenuImageBarStyleSheet=value;}
		}

		/// <summary>
		/// Gets or sets the collection containing details for the menu
		/// </summary>
		[Category("MenuControl"), Description("Defines the complete menu to display."), Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
		public MenuItemDetailsCollection Menu
		{
			// The collection is created empty on first read. After any read, CreateChildControls
			// sees a non-null _Menu and never substitutes DefaultMenu, so an untouched but read
			// menu renders with no items.
			get
			{
				if (_Menu==null)
					_Menu = new MenuItemDetailsCollection();

				// Always non-null from here on, which also disables the DefaultMenu fallback in
				// CreateChildControls.
				return _Menu;
			}
		}
        
		/// <summary>
		/// Gets the composite controls
		/// </summary>
		[Browsable(false)]
		public ControlCollection CompositeControls
		{
			get
			{
				// Reading this property throws away every child control and sets
				// ChildControlsCreated to false, so EnsureChildControls runs CreateChildControls
				// again. Each read therefore rebuilds the whole menu and raises MenuCreate again.
				Controls.Clear();
				ChildControlsCreated = false;
				EnsureChildControls();
				return Controls;
			}
		}

		/// <summary>
		/// Gets the default menu
		/// </summary>
		[Browsable(false)]
		public static MenuItemDetailsCollection DefaultMenu
		{
			get
			{
				MenuItemDetailsCollection Menu;

				// A new collection is built on every read, so changes to one copy never reach the
				// next caller.
				Menu = new MenuItemDetailsCollection();

				Menu.Add(new MenuItemDetails(	DefaultMenuItem,
			       										DefaultMenuItem,
			       										DefaultMenuItemName1,
			       										null,
			       										String.Empty,
			       										null,
			       										MenuItemDirection.Vertical,
			       										null,
			       										false));

				Menu.Add(new MenuItemDetails(	DefaultMenuItem,
			       										DefaultMenuItem,
															DefaultMenuItemName2,
															null,
			       										String.Empty,
			       										null,
			       										MenuItemDirection.Vertical,
			       										null,
			       										false));

				// Both entries are vertical, have no sub-menus and no JavaScriptFunction, so they
				// render as postback link buttons named MenuItem1 and MenuItem2.
				return Menu;
			}
		}

		#endregion

		#region Private Static Methods

		/// <summary>
		/// Creates a menu control
		/// </summary>
		/// <param name="Menu">The details of the menu to display</param>
		/// <param name="MenuEventHandler">The method to call when a menu item is clicked</param>
		/// <param name="ParentControl">The parent control to put the menu into</param>
		/// <param name="MenuDirection">the direction of the menu (horizontal or vertical)</param>
		/// <param name="MenuTableID">the id of the table which houses the menu</param>
		/// <param name="MenuTableCellPadding">the cell padding of the table which houses the menu</param>
		/// <param name="MenuTableCellSpacing">the cell spacing of the table which houses the menu</param>
		/// <param name="MenuTableStyleSheet">the style sheet of the table which houses the menu</param>
		/// <param name="MenuRowStyleSheet">the style sheet of a row in the menu</param>
		/// <param name="MenuCellStyleSheet">the style sheet of a cell in the menu</param>
		/// <param name="MenuCellHighlightedStyleSheet">the style sheet of a highlighted cell in the menu</param>
		/// <param name="MenuLinkStyleSheet">the style sheet of a link in the menu</param>
		/// <param name="MenuLinkHighlightedStyleSheet">the style sheet of a highlighted link in the menu</param>
		/// <param name="MenuImageBarStyleSheet">the style sheet of the image bar (for vertical menus)</param>
		/// <param name="MenuShowSubMenuIndicator">whether to indicate sub-menus with an image</param>
		/// <param name="MenuDisplayStyle">whether to display this menu</param>
		/// <param name="SubMenuTableCellPadding">the cell padding of the table which houses the sub-menu(s)</param>
		/// <param name="SubMenuTableCellSpacing">the cell spacing of the table which houses the sub-menu(s)</param>
		/// <param name="SubMenuTableStyleSheet">the style sheet of the table which houses the sub-menu(s)</param>
		/// <param name="SubMenuRowStyleSheet">the style sheet of a row in the sub-menu(s)</param>
		/// <param name="SubMenuCellStyleSheet">the style sheet of a cell in the sub-menu(s)</param>
		/// <param name="SubMenuCellHighlightedStyleSheet">the style sheet of a highlighted cell in the sub-menu(s)</param>
		/// <param name="SubMenuLinkStyleSheet">the style sheet of a link in the sub-menu(s)</param>
		/// <param name="SubMenuLinkHighlightedStyleSheet">the style sheet of a highlighted link in the sub-menu(s)</param>
		/// <param name="SubMenuImageBarStyleSheet">the style sheet of the image bar (for vertical sub-menu(s))</param>
		/// <param name="SubMenuShowSubMenuIndicator">whether to indicate sub-menus with an image</param>
		/// <param name="HorizontalSubMenuIndicatorUrl">location of the image which indicates a horizontal sub menu exists</param>
		/// <param name="VerticalSubMenuIndicatorUrl">location of the image which indicates a vertical sub menu exists</param>
		/// <param name="MenuSeparatorStyleSheet">The style sheet of the menu separator cell</param>
		/// <param name="MenuSeparatorLineStyleSheet">The style sheet of the menu separator line</param>
		/// <param name="ShowVerticalMenuImageBar">indicates whether a image bar is displayed for this menu (vertical menus only)</param>
		/// <returns>a table containing the control</returns>
		public static Table CreateMenu(MenuItemDetailsCollection Menu,
													CommandEventHandler MenuEventHandler,
													WebControl ParentControl,
													MenuItemDirection MenuDirection,
													string MenuTableID,
													int MenuTableCellPadding,
													int MenuTableCellSpacing,
													string MenuTableStyleSheet,
													string MenuRowStyleSheet,
													string MenuCellStyleSheet,
													string MenuCellHighlightedStyleSheet,
													string MenuLinkStyleSheet,
													string MenuLinkHighlightedStyleSheet,
													string MenuImageBarStyleSheet,
													bool MenuShowSubMenuIndicator,
													string MenuDisplayStyle,
													int SubMenuTableCellPadding,
													int SubMenuTableCellSpacing,
													string SubMenuTableStyleSheet,
													string SubMenuRowStyleSheet,
													string SubMenuCellStyleSheet,
													string SubMenuCellHighlightedStyleSheet,
													string SubMenuLinkStyleSheet,
													string SubMenuLinkHighlightedStyleSheet,
													string SubMenuImageBarStyleSheet,
													bool SubMenuShowSubMenuIndicator,
													string HorizontalSubMenuIndicatorUrl,
													string VerticalSubMenuIndicatorUrl,
													string MenuSeparatorStyleSheet,
													string MenuSeparatorLineStyleSheet,
													bool ShowVerticalMenuImageBar)
		{
			// A horizontal menu shares one row for all items. A vertical menu replaces this with a
			// new row per item inside the loop.
			TableRow TableRow = null;

			// create a menu table
			Table MenuTable = BaseControl.CreateTable(ParentControl.Controls,
															MenuTableID,
															MenuTableCellPadding,
															MenuTableCellSpacing,
															MenuTableStyleSheet);

			// set-up the display style for the table
			MenuTable.Attributes.Add(StyleAttribute, MenuDisplayStyle);

			// if we are horizontal then create first row
			if (MenuDirection == MenuItemDirection.Horizontal)
				TableRow = BaseControl.CreateTableRow(MenuTable, null, MenuRowStyleSheet);

			// loop for each menu we have in this list
			for (int i = 0; i < Menu.Count; i++)
			{
				// The separator path and the item path each assign this cell. The item path also
				// uses it to attach the mouse handlers for its sub-menu.
				TableCell TableCell = null;

				// if we are vertical then create first row
				if (MenuDirection != MenuItemDirection.Horizontal)
					TableRow = BaseControl.CreateTableRow(MenuTable, null, MenuRowStyleSheet);

				// some display types place and image bar before the menu item link
				if (ShowVerticalMenuImageBar && (MenuDirection != MenuItemDirection.Horizontal))
				{
					// create the image bar cell
					TableCell ImageCell = BaseControl.CreateTableCell(TableRow,
																						null,
																						MenuImageBarStyleSheet,
																						null);

					// if there is an image URL
					if ((Menu[i].ImageUrl != null) && (Menu[i].ImageUrl.Length > 0))
						BaseControl.CreateImage(ImageCell.Controls,
														Menu[i].ImageUrl,
														Menu[i].AltText,
														null);
				}
				
				// see if this is a menu separator
				// if so - then just display a line.
				if (Menu[i].IsMenuSeparator)
				{
					// create the table cell
					TableCell = BaseControl.CreateTableCell(TableRow,
																		null,
																		MenuSeparatorStyleSheet,
																		null);

					// create a line
					BaseControl.CreateLiteral(TableCell.Controls, 
													String.Format(HrLine, MenuSeparatorLineStyleSheet));
				}
				// else - create a menu item
				else
				{
					// need to define this outside the scop so that we can access it later
					WebControl MenuWebControl = null;

					// create the table cell
					TableCell = BaseControl.CreateTableCell(TableRow,
																		CellIDPrefix + Menu[i].Name,
																		MenuCellStyleSheet,
																		MenuCellHighlightedStyleSheet);

					// if this is a link
					if (Menu[i].JavaScriptFunction != null)
					{
						// A non-null JavaScriptFunction, even an empty one, makes the entry a
						// client-side link. It closes all open sub-menus before running the
						// function and never posts back, so MenuClicked is not raised for it.
						HyperLink HyperLink;

						// create the hyper-link
						HyperLink =	BaseControl.CreateHyperLink(TableCell.Controls,
																				Menu[i].DisplayText,
																				Menu[i].AltText,
																				JavaScriptPrefix + CloseAllSubMenusJavaScript + Menu[i].JavaScriptFunction,
																				MenuLinkStyleSheet,
																				MenuLinkHighlightedStyleSheet);

						// The link is kept so that the sub-menu indicator code below can replace
						// its contents.
						MenuWebControl = HyperLink;
					}
					// else create a link button
					else
					{
						// Entries without a JavaScriptFunction post back. Their ID is "Command_"
						// plus the item name, and the command name is the bare item name. Item
						// names must therefore be unique, or control IDs clash and FindMenuItem
						// returns the first match.
						LinkButton LinkButton;

						// create the link button
						LinkButton =	BaseControl.CreateLinkButton(TableCell.Controls,
																				LinkButtonPrefix + Menu[i].Name,
																				Menu[i].DisplayText,
																				Menu[i].AltText,
																				MenuLinkStyleSheet,
																				MenuLinkHighlightedStyleSheet);

						// we need to know what command has been clicked

						// add the event handler
						LinkButton.Command += MenuEventHandler;

						// add the command name
						LinkButton.CommandName = Menu[i].Name;

						// When an indicator is shown, the control's children are cleared and
						// rebuilt as div, text, image and closing div. The text is inserted
						// unencoded.
						MenuWebControl = LinkButton;
					}

					// add the sub-menu
					if ((Menu[i].SubMenus != null) && (Menu[i].SubMenus.Count!=0))
					{
						// do we need to create an indicator
						if (MenuShowSubMenuIndicator)
						{
							// first remove any links
							MenuWebControl.Controls.Clear();
													
							// create a span around the link text
							BaseControl.CreateLiteral(MenuWebControl.Controls,String.Format(OpenDivTag,Menu[i].DisplayText));
							
							// create the image based on whether this menu is horizontal or vertical
							if (MenuDirection==MenuItemDirection.Horizontal)
								BaseControl.CreateImage(MenuWebControl.Controls,
																HorizontalSubMenuIndicatorUrl,
																null,
																null);
							else
								BaseControl.CreateImage(MenuWebControl.Controls,
																VerticalSubMenuIndicatorUrl,
																null,
																null);

							// create a span around the link text
							BaseControl.CreateLiteral(MenuWebControl.Controls,CloseDivTag);
						}

						// create the event handlers for positioning the sub-menu inside the "parent" cell
						BaseControl.AddControlAttribute(	TableCell,
																	OnMouseOverKey,
																	String.Format(PositionControlJavaScript,
																						ParentControl.ID,
																						Menu[i].SubMenuTableID,
																						MenuTableID,
																						CellIDPrefix + Menu[i].Name,
																						MenuDirection));

						// create event handlers for highlighting the menu cell
						BaseControl.AddControlAttribute(	TableCell,
																	OnMouseOverKey,
																	String.Format(EnterMenuCellJavaScript,
																						ParentControl.ID,
																						CellIDPrefix + Menu[i].Name,
																						Menu[i].SubMenuTableID));

						// Highlighting on leave uses onmouseleave. Entering is wired through
						// onmouseover together with the positioning script, so both scripts target
						// the same attribute key on this cell.
						BaseControl.AddControlAttribute(	TableCell,
																	OnMouseLeaveKey,
																	String.Format(LeaveMenuCellJavaScript,
																						ParentControl.ID,
																						CellIDPrefix + Menu[i].Name,
																						Menu[i].SubMenuTableID));
					
						// create the sub-menu table
						Table SubMenu;
						
						// create the sub menu
						SubMenu =	CreateMenu(	Menu[i].SubMenus,
														MenuEventHandler,
														ParentControl,
														Menu[i].SubMenuDirection,
														Menu[i].SubMenuTableID,
														SubMenuTableCellPadding,
														SubMenuTableCellSpacing,
														SubMenuTableStyleSheet,
														SubMenuRowStyleSheet,
														SubMenuCellStyleSheet,
														SubMenuCellHighlightedStyleSheet,
														SubMenuLinkStyleSheet,
														SubMenuLinkHighlightedStyleSheet,
														SubMenuImageBarStyleSheet,
														SubMenuShowSubMenuIndicator,
														DisplayStyleHideControl,
														SubMenuTableCellPadding,
														SubMenuTableCellSpacing,
														SubMenuTableStyleSheet,
														SubMenuRowStyleSheet,
														SubMenuCellStyleSheet,
														SubMenuCellHighlightedStyleSheet,
														SubMenuLinkStyleSheet,
														SubMenuLinkHighlightedStyleSheet,
														SubMenuImageBarStyleSheet,
														SubMenuShowSubMenuIndicator,
														HorizontalSubMenuIndicatorUrl,
														VerticalSubMenuIndicatorUrl,
														MenuSeparatorStyleSheet,
														MenuSeparatorLineStyleSheet,
														Menu[i].ShowVerticalMenuImageBar);

						// create event handlers for highlighting the menu cell
						BaseControl.AddControlAttribute(	SubMenu,
																	OnMouseEnterKey,
																	String.Format(EnterSubMenuTableJavaScript,
																						ParentControl.ID,
																						Menu[i].SubMenuTableID));

						BaseControl.AddControlAttribute(	SubMenu,
																	OnMouseLeaveKey,
																	String.Format(LeaveSubMenuTableJavaScript,
																						ParentControl.ID,
																						Menu[i].SubMenuTableID));

					}
				}
			}

			// Sub-menu tables are created with ParentControl as their container, not nested in
			// this table's cells. They start hidden with display:none and are moved into place on
			// the client by SetControlPosition.
			return MenuTable;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Creates the child controls of this composite control
		/// </summary>
		protected override void CreateChildControls()
		{
			// call the base
			base.CreateChildControls();

			// if no table id then set a default
			if (_MainMenuTableID == null)
				_MainMenuTableID = DefaultMainMenuTableID;

			// if no table style sheet then set a default
			if (_MainMenuTableStyleSheet == null)
				_MainMenuTableStyleSheet = DefaultMainMenuTableStyleSheet;

			// if no row style sheet then set a default
			if (_MainMenuRowStyleSheet == null)
				_MainMenuRowStyleSheet = DefaultMainMenuRowStyleSheet;

			// if no menu cell highlighted style sheet then set a default
			if (_MainMenuCellHighlightedStyleSheet == null)
				_MainMenuCellHighlightedStyleSheet = DefaultMainMenuCellHighlightedStyleSheet;

			// if no menu cell style sheet then set a default
			if (_MainMenuCellStyleSheet == null)
				_MainMenuCellStyleSheet = DefaultMainMenuCellStyleSheet;

			// if no menu link style sheet then set a default
			if (_MainMenuLinkStyleSheet == null)
				_MainMenuLinkStyleSheet = DefaultMainMenuLinkStyleSheet;

			// if no menu highlighted link style sheet then set a default
			if (_MainMenuLinkHighlightedStyleSheet == null)
				_MainMenuLinkHighlightedStyleSheet = DefaultMainMenuLinkHighlightedStyleSheet;

			// if no menu image bar stylesheet then set a default
			if (_MainMenuImageBarStyleSheet == null)
				_MainMenuImageBarStyleSheet = DefaultMainMenuImageBarStyleSheet;

			// if no table style sheet then set a default
			if (_SubMenuTableStyleSheet == null)
				_SubMenuTableStyleSheet = DefaultSubMenuTableStyleSheet;

			// if no row style sheet then set a default
			if (_SubMenuRowStyleSheet == null)
				_SubMenuRowStyleSheet = DefaultSubMenuRowStyleSheet;

			// if no menu cell highlighted style sheet then set a default
			if (_SubMenuCellHighlightedStyleSheet == null)
				_SubMenuCellHighlightedStyleSheet = DefaultSubMenuCellHighlightedStyleSheet;

			// if no menu cell style sheet then set a default
			if (_SubMenuCellStyleSheet == null)
				_SubMenuCellStyleSheet = DefaultSubMenuCellStyleSheet;

			// if no menu link style sheet then set a default
			if (_SubMenuLinkStyleSheet == null)
				_SubMenuLinkStyleSheet = DefaultSubMenuLinkStyleSheet;

			// if no menu highlighted link style sheet then set a default
			if (_SubMenuLinkHighlightedStyleSheet == null)
				_SubMenuLinkHighlightedStyleSheet = DefaultSubMenuLinkHighlightedStyleSheet;

			// if no menu image bar stylesheet then set a default
			if (_SubMenuImageBarStyleSheet == null)
				_SubMenuImageBarStyleSheet = DefaultSubMenuImageBarStyleSheet;

			// if no style sheet file name then set a default
			if (_StyleSheetFileName == null)
				_StyleSheetFileName = DefaultStyleSheetFileName;
			
			// if no javascript file name then set a default
			if (_JavaScriptFileName == null)
				_JavaScriptFileName = DefaultJavaScriptFileName;

			// if no vertical sub-menu indicator url then set a default
			if (_VerticalSubMenuIndicatorUrl == null)
				_VerticalSubMenuIndicatorUrl = DefaultVerticalSubMenuIndicatorUrl;

			// if no horizontal sub-menu indicator url then set a default
			if (_HorizontalSubMenuIndicatorUrl == null)
				_HorizontalSubMenuIndicatorUrl = DefaultHorizontalSubMenuIndicatorUrl;

			// if no menu separator cell style sheet then set a default
			if (_MenuSeparatorStyleSheet == null)
				_MenuSeparatorStyleSheet = DefaultMenuSeparatorStyleSheet;

			// if no menu separator line style sheet then set a default
			if (_MenuSeparatorLineStyleSheet == null)
				_MenuSeparatorLineStyleSheet = DefaultMenuSeparatorLineStyleSheet;

			// if no menu then set a default
			if (_Menu == null)
				_Menu = DefaultMenu;

			// if no cell padding then set a default
			if (_MainMenuTableCellPadding == Int16.MinValue)
				_MainMenuTableCellPadding = DefaultMainMenuTableCellPadding;

			// if no cell spacing then set a default
			if (_MainMenuTableCellSpacing == Int16.MinValue)
				_MainMenuTableCellSpacing = DefaultMainMenuTableCellSpacing;

			// if no cell padding then set a default
			if (_SubMenuTableCellPadding == Int16.MinValue)
				_SubMenuTableCellPadding = DefaultSubMenuTableCellPadding;

			// if no cell spacing then set a default
			if (_SubMenuTableCellSpacing == Int16.MinValue)
				_SubMenuTableCellSpacing = DefaultSubMenuTableCellSpacing;

			// generate the html
			
			// create the style sheet
			BaseControl.CreateLiteral(Controls,
												String.Format(StyleSheetLink,_StyleSheetFileName));

			// include the javascript
			BaseControl.CreateLiteral(Controls,
												String.Format(JavaScriptFile,_JavaScriptFileName));

			// create the menu
			CreateMenu(_Menu,
							new CommandEventHandler(LinkButtonControl_Command),
							this,
							_MainMenuDirection,
							_MainMenuTableID,
							_MainMenuTableCellPadding,
							_MainMenuTableCellSpacing,
							_MainMenuTableStyleSheet,
							_MainMenuRowStyleSheet,
							_MainMenuCellStyleSheet,
							_MainMenuCellHighlightedStyleSheet,
							_MainMenuLinkStyleSheet,
							_MainMenuLinkHighlightedStyleSheet,
							_MainMenuImageBarStyleSheet,
							_MainMenuShowSubMenuIndicator,
							DisplayStyleShowControl,
							_SubMenuTableCellPadding,
							_SubMenuTableCellSpacing,
							_SubMenuTableStyleSheet,
							_SubMenuRowStyleSheet,
							_SubMenuCellStyleSheet,
							_SubMenuCellHighlightedStyleSheet,
							_SubMenuLinkStyleSheet,
							_SubMenuLinkHighlightedStyleSheet,
							_SubMenuImageBarStyleSheet,
							_SubMenuShowSubMenuIndicator,
							_HorizontalSubMenuIndicatorUrl,
							_VerticalSubMenuIndicatorUrl,
							_MenuSeparatorStyleSheet,
							_MenuSeparatorLineStyleSheet,
							_ShowVerticalMenuImageBar);

			// invoke the event
			if (MenuCreate!=null)
				MenuCreate(Controls);
        }
		#endregion

		/// <summary>
		/// Finds the menu item details
		/// </summary>
		/// <param name="Menu">the menu to search</param>
		/// <param name="MenuItemName">the name of the item</param>
		/// <returns>the menu details or null</returns>
		public static MenuItemDetails FindMenuItem(MenuItemDetailsCollection Menu,string MenuItemName)
		{
			// loop for each menu we have in this list
			for (int i = 0; i < Menu.Count; i++)
			{
				// check the text is the same
				if (String.Compare(Menu[i].Name,MenuItemName,true,CultureInfo.InvariantCulture)==0)
					return Menu[i];

				// if we have a sub-menu then search it
				if (Menu[i].SubMenus !=null)
				{
					// perform the search
					MenuItemDetails SubMenuItem = MenuControl.FindMenuItem(Menu[i].SubMenus,MenuItemName);

					// return the sub menu item if it exists
					if (SubMenuItem != null)
						return SubMenuItem;
				}
			}

			// Reached when no name matches at any depth. The search is depth-first: an item is
			// checked before its own sub-menu, and a sub-menu before the following siblings. The
			// comparison ignores case under the invariant culture.
			return null;
		}

		#region Event Handlers

		/// <summary>
		/// Handles menu clicking events
		/// </summary>
		/// <param name="sender">the sending object</param>
		/// <param name="e">the command event arguments</param>
		private void LinkButtonControl_Command(object sender, CommandEventArgs e)
		{
			// if we have assigned a menu clicked event
			if (MenuClicked!=null)
			{
				// FindMenuItem returns null when no item matches CommandName, so handlers must
				// accept a null item. The control's Controls collection is passed as the sender
				// argument.
				MenuClicked(Controls,FindMenuItem(_Menu,e.CommandName));
			}
		}
		#endregion
	}
}
