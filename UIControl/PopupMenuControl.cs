/*
 * Renders a client-side popup menu as an ASP.NET composite control: a stylesheet link, a script
 * include, a menu table built by MenuControl.CreateMenu, and script attributes that open the table
 * from a parent control and close it on blur. Markup inside the tag fills the PopupMenu
 * collection. CreateChildControls replaces unset fields with defaults, copies the typed item
 * collection into the base MenuItemDetailsCollection, and passes LinkButtonControl_Command as the
 * command handler, so item clicks come back here as MenuClicked. PopupMenuItemDetails keeps its
 * sub-menus in a typed collection and converts them to and from the base type on demand. The
 * designer forces a rebuild and then shows a one-line status span.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace UIControl {
	/// <summary>
	/// ParseChildren(true, "PopupMenu") makes the parser read the tag's inner content into the
	/// PopupMenu property rather than treating it as child controls, and PersistChildren(false)
	/// keeps the designer from writing it back as child controls.
	/// </summary>
	[
	DefaultEvent("MenuClicked"),
	ToolboxData("<{0}:PopupMenuControl runat=server></{0}:PopupMenuControl>"),
	Designer(typeof(PopupMenuDesigner)),
	DefaultProperty("PopupMenu"),
	ParseChildren(true, "PopupMenu"),
	PersistChildren(false)
	]

	public class PopupMenuControl : BaseControl, INamingContainer
	{	// Private control strings
		/// <summary>
		/// {0} receives the control's ID. The text is shown as a label in place of the script
		/// wiring whenever PopupMenuParentID is null.
		/// </summary>
		private const String SetPopupOwnerControl = "You need to set the property 'PopupMenuParentID' for the popup menu control '{0}' to function properly";
		/// <summary>
		/// {0} is the StyleSheetFileName value, inserted into the markup as is with no encoding.
		/// </summary>
		private const String StyleSheetLink = "<link rel=\"Stylesheet\" type=\"text/css\" href=\"{0}\" />";
		/// <summary>
		/// {0} is the JavaScriptFileName value, inserted in the same way as the stylesheet link.
		/// </summary>
		private const String JavaScriptFile = "<script language=\"javascript\" src=\"{0}\"></script>";

		// Private constants
		private const String DefaultMenuTableID = "PopupMenuTable";
		private const String DefaultMenuTableStyleSheet = "PopupMenuTableStyle";
		private const String DefaultMenuRowStyleSheet = "PopupMenuRowStyle";
		private const String DefaultMenuCellStyleSheet = "PopupMenuCellStyle";
		private const String DefaultMenuCellHighlightedStyleSheet = "PopupMenuCellHighlightedStyle";
		private const String DefaultMenuLinkStyleSheet = "PopupMenuLinkStyle";
		private const String DefaultMenuLinkHighlightedStyleSheet = "PopupMenuLinkHighlightedStyle";
		private const String DefaultMenuImageBarStyleSheet = "PopupMenuImageBarStyle";
		private const String DefaultStyleSheetFileName = "PopupMenuControl.css";
		private const String DefaultJavaScriptFileName = "javascript/PopupMenuControl.js";
		private const String DefaultVerticalSubMenuIndicatorUrl = "images/vertical.gif";
		private const String DefaultHorizontalSubMenuIndicatorUrl = "images/horizontal.gif";

		private const String DefaultMenuSeparatorStyleSheet = "MenuSeparatorCellStyle";
		private const String DefaultMenuSeparatorLineStyleSheet = "MenuSeparatorStyle";

		private const String DefaultMenuItem = "Menu item";
		private const String DefaultMenuItemName1 = "MenuItem1";
		private const String DefaultMenuItemName2 = "MenuItem2";

		private const String OnClickKey = "onclick";
		private const String OnBlurKey = "onblur";
		/// <summary>
		/// Placeholders are {0}=ID, {1}=PopupMenuParentID, {2}=MenuTableID, and {3},{4}=the X and Y
		/// offsets. For example ID "Popup1", parent "Button1", table "PopupMenuTable" and offsets
		/// "0","0" give ShowPopupMenu(Button1,Popup1_PopupMenuTable,0,0).
		/// </summary>
		private const String ClickJavaScript = "ShowPopupMenu({1},{0}_{2},{3},{4})";
		/// <summary>
		/// Takes the same {0}-{2} as ClickJavaScript, so with the values above it gives
		/// ClosePopupMenu(Button1,Popup1_PopupMenuTable).
		/// </summary>
		private const String CloseJavaScript = "ClosePopupMenu({1},{0}_{2})";
		private const Int32 DefaultMenuTableCellPadding = 2;
		private const Int32 DefaultMenuTableCellSpacing = 0;
		/// <summary>
		/// The offsets are strings because they are pasted straight into the ClickJavaScript call
		/// rather than computed with.
		/// </summary>
		private const String DefaultPopupMenuPositionOffsetX = "0";
		private const String DefaultPopupMenuPositionOffsetY = "0";
		private const Boolean DefaultMenuShowSubMenuIndicator = false;
		private const Boolean DefaultShowVerticalMenuImageBar = false;
		private const MenuItemDirection DefaultMenuDirection = MenuItemDirection.Horizontal;

		// Private member variables
		private String _MenuTableID;
		private String _MenuTableStyleSheet;
		private String _MenuRowStyleSheet;
		private String _MenuCellStyleSheet;
		private String _MenuCellHighlightedStyleSheet;
		private String _MenuLinkStyleSheet;
		private String _MenuLinkHighlightedStyleSheet;
		private String _MenuImageBarStyleSheet;
		private String _StyleSheetFileName;
		private String _JavaScriptFileName;
		private String _VerticalSubMenuIndicatorUrl;
		private String _HorizontalSubMenuIndicatorUrl;

		private String _MenuSeparatorStyleSheet;
		private String _MenuSeparatorLineStyleSheet;

		private String _PopupMenuParentID;
		private String _PopupMenuPositionOffsetX;
		private String _PopupMenuPositionOffsetY;

		/// <summary>
		/// Int16.MinValue marks "not set" and CreateChildControls swaps it for the default. As a
		/// result, an explicit value of -32768 can never stick and is also replaced.
		/// </summary>
		private Int32 _MenuTableCellPadding = Int16.MinValue;
		private Int32 _MenuTableCellSpacing = Int16.MinValue;

		private Boolean _MenuShowSubMenuIndicator;
		private Boolean _ShowVerticalMenuImageBar;

		private MenuItemDirection _MenuDirection;

		/// <summary>
		/// This field is created lazily by the PopupMenu getter, or filled with DefaultPopupMenu in
		/// CreateChildControls if it is still null there.
		/// </summary>
		private PopupMenuItemDetailsCollection _PopupMenu;
		/// <summary>
		/// Stays null until CreateChildControls has run. It is exposed through PopupMenuTable.
		/// </summary>
		private Table _PopupMenuTable = null;

		/// <summary>
		/// MenuCreate fires at the end of CreateChildControls with the finished Controls.
		/// MenuClicked fires from LinkButtonControl_Command.
		/// </summary>
		public event MenuCreate MenuCreate;
		public event MenuClicked MenuClicked;

		/// <summary>
		/// The backing fields of the string properties start as null. The DefaultValue only becomes
		/// the real value once CreateChildControls has run, so the getters return null before then.
		/// </summary>
		[
		DefaultValue(DefaultStyleSheetFileName),
		Browsable(true),
		Category("PopupMenuControl"),
        Description("Name of the style-sheet file which contains all styles.")
		]

		public String StyleSheetFileName
		{	get { return _StyleSheetFileName; }
			set { _StyleSheetFileName = value; }
		}


		[
		Description("Name of the java-script file which contains all client side java scripts."),
		Category("PopupMenuControl"),
		Browsable(true),
		DefaultValue(DefaultJavaScriptFileName)
		]

		public String JavaScriptFileName
		{	get { return _JavaScriptFileName; }
			set { _JavaScriptFileName = value; }
		}


		[
		DefaultValue(DefaultVerticalSubMenuIndicatorUrl),
		Category("PopupMenuControl"),
		Description("Url of the image to indicate that there is a vertical sub-menu."),
		Browsable(true)
		]

		public String VerticalSubMenuIndicatorUrl
		{	get { return _VerticalSubMenuIndicatorUrl; }
			set { _VerticalSubMenuIndicatorUrl = value; }
		}


		[
		DefaultValue(DefaultHorizontalSubMenuIndicatorUrl),
		Description("Url of the image to indicate that there is a horizontal sub-menu."),
		Browsable(true),
		Category("PopupMenuControl")
		]

		public String HorizontalSubMenuIndicatorUrl
		{	get { return _HorizontalSubMenuIndicatorUrl; }
			set { _HorizontalSubMenuIndicatorUrl = value; }
		}


		[
		Category("PopupMenuControl"),
		Browsable(true),
		Description("The ID of the menu table."),
		DefaultValue(DefaultMenuTableID)
		]

		public String MenuTableID
		{	get { return _MenuTableID; }
			set { _MenuTableID = value; }
		}


		[
		Description("Direction of the menu - horizontal or vertical."),
		DefaultValue(DefaultMenuDirection),
		Category("PopupMenuControl"),
		Browsable(true)
		]

		public MenuItemDirection MenuDirection
		{	get { return _MenuDirection; }
			set { _MenuDirection = value; }
		}


		/// <summary>
		/// Before CreateChildControls has run, the getter returns the Int16.MinValue sentinel
		/// rather than 2.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(DefaultMenuTableCellPadding),
		Category("PopupMenuControl"),
		Description("The cell padding of the menu table.")
		]

		public Int32 MenuTableCellPadding
		{	get { return _MenuTableCellPadding; }
			set { _MenuTableCellPadding = value; }
		}


		[
		Category("PopupMenuControl"),
		Description("The cell spacing of the menu table."),
		DefaultValue(DefaultMenuTableCellSpacing),
		Browsable(true)
		]

		public Int32 MenuTableCellSpacing
		{	get { return _MenuTableCellSpacing; }
			set { _MenuTableCellSpacing = value; }
		}


		[
		Category("PopupMenuControl"),
		Browsable(true),
		DefaultValue(DefaultMenuShowSubMenuIndicator),
		Description("Show a indicator if the menu item has a sub-menu associated.")
		]

		public Boolean MenuShowSubMenuIndicator
		{	get { return _MenuShowSubMenuIndicator; }
			set { _MenuShowSubMenuIndicator = value; }
		}


		[
		Browsable(true),
		DefaultValue(DefaultShowVerticalMenuImageBar),
		Category("PopupMenuControl"),
		Description("Show a image bar for vertical menus. Any menu item which has a image associated will shows its image in this bar.")
		]

		public Boolean ShowVerticalMenuImageBar
		{	get { return _ShowVerticalMenuImageBar; }
			set { _ShowVerticalMenuImageBar = value; }
		}


		[
		DefaultValue(DefaultMenuTableStyleSheet),
		Browsable(true),
		Category("PopupMenuControl"),
		Description("The style sheet class associated with the menu table.")
		]

		public String MenuTableStyleSheet
		{	get { return _MenuTableStyleSheet; }
			set { _MenuTableStyleSheet = value; }
		}


		[
		Category("PopupMenuControl"),
		Browsable(true),
		DefaultValue(DefaultMenuRowStyleSheet),
		Description("The style sheet class associated with a menu row.")
		]

		public String MenuRowStyleSheet
		{	get { return _MenuRowStyleSheet; }
			set { _MenuRowStyleSheet = value; }
		}


		[
		Description("The style sheet class associated with a menu cell."),
		Browsable(true),
		DefaultValue(DefaultMenuCellStyleSheet),
		Category("PopupMenuControl")
		]

		public String MenuCellStyleSheet
		{	get { return _MenuCellStyleSheet; }
			set { _MenuCellStyleSheet = value; }
		}


		[
		Browsable(true),
		DefaultValue(DefaultMenuCellHighlightedStyleSheet),
		Category("PopupMenuControl"),
		Description("The style sheet class associated with a menu cell (when highlighted).")
		]

		public String MenuCellHighlightedStyleSheet
		{	get { return _MenuCellHighlightedStyleSheet; }
			set { _MenuCellHighlightedStyleSheet = value; }
		}


		[
		Browsable(true),
		Description("The style sheet class associated with a menu link."),
		DefaultValue(DefaultMenuLinkStyleSheet),
		Category("PopupMenuControl")
		]

		public String MenuLinkStyleSheet
		{	get { return _MenuLinkStyleSheet; }
			set { _MenuLinkStyleSheet = value; }
		}


		[
		Description("The style sheet for any cell which contains a menu separator."),
		DefaultValue(DefaultMenuSeparatorStyleSheet),
		Browsable(true),
		Category("PopupMenuControl")
		]

		public String MenuSeparatorStyleSheet
		{	get { return _MenuSeparatorStyleSheet; }
			set { _MenuSeparatorStyleSheet = value; }
		}


		[
		Category("PopupMenuControl"),
		Browsable(true),
		DefaultValue(DefaultMenuSeparatorLineStyleSheet),
		Description("The style sheet for any menu separator.")
		]

		public String MenuSeparatorLineStyleSheet
		{	get { return _MenuSeparatorLineStyleSheet; }
			set { _MenuSeparatorLineStyleSheet = value; }
		}


		[
		Description("The style sheet class associated with a menu link (when highlighted)."),
		DefaultValue(DefaultMenuLinkHighlightedStyleSheet),
		Category("PopupMenuControl"),
		Browsable(true)
		]

		public String MenuLinkHighlightedStyleSheet
		{	get { return _MenuLinkHighlightedStyleSheet; }
			set { _MenuLinkHighlightedStyleSheet = value; }
		}


		[
		Browsable(true),
		DefaultValue(DefaultMenuImageBarStyleSheet),
		Category("PopupMenuControl"),
		Description("The style sheet used for the image bar of any popup menu (if it is vertical).")
		]

		public String MenuImageBarStyleSheet
		{	get { return _MenuImageBarStyleSheet; }
			set { _MenuImageBarStyleSheet = value; }
		}


		/// <summary>
		/// The property has no setter, so the parser and callers add items to the returned
		/// instance. Any read before CreateChildControls creates an empty collection, and that
		/// empty collection then stops DefaultPopupMenu from being used, so the menu renders with
		/// no items.
		/// </summary>
		[
		PersistenceMode(PersistenceMode.InnerProperty),
		Browsable(true),
		Category("PopupMenuControl"),
		Description("Defines the complete popup menu to display."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]

		public PopupMenuItemDetailsCollection PopupMenu
		{	get
			{	if (_PopupMenu == null)
					_PopupMenu = new PopupMenuItemDetailsCollection();

				return _PopupMenu;
			}
		}


		/// <summary>
		/// Builds a new two-item collection on every call, so callers can change it without
		/// affecting each other. Both items have no sub-menus, a vertical sub-menu direction and a
		/// null sub-menu table ID.
		/// </summary>
		[
		Browsable(false)
		]

		public static PopupMenuItemDetailsCollection DefaultPopupMenu
		{	get
			{	PopupMenuItemDetailsCollection MenuItems = new PopupMenuItemDetailsCollection();

				// The arguments are display text, alt text, name, script function, image URL,
				// sub-menus, direction, sub-menu table ID and the image-bar flag.
				MenuItems.Add(new PopupMenuItemDetails(DefaultMenuItem,
								DefaultMenuItem,
								DefaultMenuItemName1,
								null,
								String.Empty,
								null,
								MenuItemDirection.Vertical,
								null,
								false));

				MenuItems.Add(new PopupMenuItemDetails(DefaultMenuItem,
								DefaultMenuItem,
								DefaultMenuItemName2,
								null,
								String.Empty,
								null,
								MenuItemDirection.Vertical,
								null,
								false));

				return MenuItems;
			}
		}


		/// <summary>
		/// The control is looked up through FindControl over Page.Controls. When this is null, a
		/// warning label is rendered and no script attributes are added.
		/// </summary>
		[
		DefaultValue(null),
		Browsable(true),
		Description("The ID of the control which shows the popup menu (when the user clicks on it)."),
		Category("PopupMenuControl")
		]

		public String PopupMenuParentID
		{	get { return _PopupMenuParentID; }
			set { _PopupMenuParentID = value; }
		}


		/// <summary>
		/// The value is not validated. It lands verbatim in the ShowPopupMenu call as its fourth
		/// argument.
		/// </summary>
		[
		DefaultValue(DefaultPopupMenuPositionOffsetX),
		Category("PopupMenuControl"),
		Browsable(true),
		Description("Offset to the X-position of the popup menu (can also be negative).")
		]

		public String PopupMenuPositionOffsetX
		{	get { return _PopupMenuPositionOffsetX; }
			set { _PopupMenuPositionOffsetX = value; }
		}


		[
		Category("PopupMenuControl"),
		Description("Offset to the Y-position of the popup menu (can also be negative)."),
		DefaultValue(DefaultPopupMenuPositionOffsetY),
		Browsable(true)
		]

		public String PopupMenuPositionOffsetY
		{	get { return _PopupMenuPositionOffsetY; }
			set { _PopupMenuPositionOffsetY = value; }
		}


		/// <summary>
		/// Returns null until child controls have been created. After a rebuild through
		/// CompositeControls it refers to the newly created table.
		/// </summary>
		[
		Browsable(false)
		]

		public WebControl PopupMenuTable
		{	get { return _PopupMenuTable; }
		}


		/// <summary>
		/// Every read throws away the current children and runs CreateChildControls again. This
		/// makes the designer pick up property changes, but it also repeats the default filling and
		/// the script attribute wiring each time.
		/// </summary>
		[
		Browsable(false)
		]

		public ControlCollection CompositeControls
		{	get
			{	Controls.Clear();
				ChildControlsCreated = false;
				EnsureChildControls();
				return Controls;
			}
		}


		protected override void CreateChildControls()
		{	base.CreateChildControls();

			// Set defaults
			if (_MenuTableID == null)
				_MenuTableID = DefaultMenuTableID;

			// Only null counts as unset. An empty string set in markup is kept and passed on as
			// is.
			if (_MenuTableStyleSheet == null)
				_MenuTableStyleSheet = DefaultMenuTableStyleSheet;

			if (_MenuRowStyleSheet == null)
				_MenuRowStyleSheet = DefaultMenuRowStyleSheet;

			if (_MenuCellHighlightedStyleSheet == null)
				_MenuCellHighlightedStyleSheet = DefaultMenuCellHighlightedStyleSheet;

			if (_MenuCellStyleSheet == null)
				_MenuCellStyleSheet = DefaultMenuCellStyleSheet;

			if (_MenuLinkStyleSheet == null)
				_MenuLinkStyleSheet = DefaultMenuLinkStyleSheet;

			if (_MenuLinkHighlightedStyleSheet == null)
				_MenuLinkHighlightedStyleSheet = DefaultMenuLinkHighlightedStyleSheet;

			if (_StyleSheetFileName == null)
				_StyleSheetFileName = DefaultStyleSheetFileName;

			if (_JavaScriptFileName == null)
				_JavaScriptFileName = DefaultJavaScriptFileName;

			if (_VerticalSubMenuIndicatorUrl == null)
				_VerticalSubMenuIndicatorUrl = DefaultVerticalSubMenuIndicatorUrl;

			if (_HorizontalSubMenuIndicatorUrl == null)
				_HorizontalSubMenuIndicatorUrl = DefaultHorizontalSubMenuIndicatorUrl;

			if (_MenuSeparatorStyleSheet == null)
				_MenuSeparatorStyleSheet = DefaultMenuSeparatorStyleSheet;

			if (_MenuSeparatorLineStyleSheet == null)
				_MenuSeparatorLineStyleSheet = DefaultMenuSeparatorLineStyleSheet;

			if (_MenuImageBarStyleSheet == null)
				_MenuImageBarStyleSheet = DefaultMenuImageBarStyleSheet;

			// A null collection becomes the two placeholder items, but an empty collection is kept
			// (see the PopupMenu getter).
			if (_PopupMenu == null)
				_PopupMenu = DefaultPopupMenu;

			if (_PopupMenuPositionOffsetX == null)
				_PopupMenuPositionOffsetX = DefaultPopupMenuPositionOffsetX;

			if (_PopupMenuPositionOffsetY == null)
				_PopupMenuPositionOffsetY = DefaultPopupMenuPositionOffsetY;

			// Set defaults for undefined values
			if (_MenuTableCellPadding == Int16.MinValue)
				_MenuTableCellPadding = DefaultMenuTableCellPadding;

			// Sentinel check for cell padding and spacing: Int16.MinValue becomes 2 for padding
			// and 0 for spacing.
			if (_MenuTableCellSpacing == Int16.MinValue)
				_MenuTableCellSpacing = DefaultMenuTableCellSpacing;

			// First create style sheet link
			CreateLiteral(Controls, String.Format(StyleSheetLink, _StyleSheetFileName));
			// The literals are added before the table, so the stylesheet link and script include
			// come before the menu in the output. Next, the items are copied into a base
			// collection and handed to MenuControl.CreateMenu with this control as the naming
			// container and LinkButtonControl_Command as the command handler.
			CreateLiteral(Controls, String.Format(JavaScriptFile, _JavaScriptFileName));

			// Popup menu
			_PopupMenuTable = MenuControl.CreateMenu(
				PopupMenuItemDetails.CopyToMenuItemDetailsCollection(_PopupMenu),
				new CommandEventHandler(LinkButtonControl_Command),
				this,
				_MenuDirection,
				_MenuTableID,
				_MenuTableCellPadding,
				_MenuTableCellSpacing,
				_MenuTableStyleSheet,
				_MenuRowStyleSheet,
				_MenuCellStyleSheet,
				_MenuCellHighlightedStyleSheet,
				_MenuLinkStyleSheet,
				_MenuLinkHighlightedStyleSheet,
				_MenuImageBarStyleSheet,
				_MenuShowSubMenuIndicator,
				MenuControl.DisplayStyleHideControl,
				_MenuTableCellPadding,
				_MenuTableCellSpacing,
				_MenuTableStyleSheet,
				_MenuRowStyleSheet,
				_MenuCellStyleSheet,
				_MenuCellHighlightedStyleSheet,
				_MenuLinkStyleSheet,
				_MenuLinkHighlightedStyleSheet,
				_MenuImageBarStyleSheet,
				_MenuShowSubMenuIndicator,
				_HorizontalSubMenuIndicatorUrl,
				_VerticalSubMenuIndicatorUrl,
				_MenuSeparatorStyleSheet,
				_MenuSeparatorLineStyleSheet,
				_ShowVerticalMenuImageBar);

			// And attach events
			if (_PopupMenuParentID != null)
			{	AddControlAttribute(_PopupMenuTable, OnBlurKey, String.Format(CloseJavaScript, ID, _PopupMenuParentID, _MenuTableID));

				// A control that is not found comes back as null and gets no onclick, while the
				// table keeps its onblur. A control that is found but is not a WebControl makes
				// the cast throw an InvalidCastException.
				WebControl ParentControl = (WebControl) FindControl(Page.Controls, _PopupMenuParentID);
				if (ParentControl != null)
					AddControlAttribute(ParentControl, OnClickKey, String.Format(ClickJavaScript, ID, _PopupMenuParentID, _MenuTableID, _PopupMenuPositionOffsetX, _PopupMenuPositionOffsetY));
			}
			else
				CreateLabel(Controls, String.Format(SetPopupOwnerControl, ID));

			// Let listeners know we have finished creating the menu
			if (MenuCreate != null)
				MenuCreate(Controls);
		}


		/// <summary>
		/// Routes a menu-item command to MenuClicked. e.CommandName is taken as the item name and
		/// looked up in a fresh base-typed copy of _PopupMenu, so lookups always see the current
		/// item list. Nothing happens if no listener is attached.
		/// </summary>
		private void LinkButtonControl_Command(Object sender, CommandEventArgs e)
		{	if (MenuClicked != null)
				MenuClicked(Controls, MenuControl.FindMenuItem(PopupMenuItemDetails.CopyToMenuItemDetailsCollection(_PopupMenu), e.CommandName));
		}
	}


	/// <summary>
	/// Design-surface renderer for PopupMenuControl. It shows a short styled text rather than the
	/// real menu table.
	/// </summary>
	public class PopupMenuDesigner : ControlDesigner
	{	private const String UnsupportedControl = "<span style=\"{0}\">Designer is attached to an unsupported control. Only attach to a PopupMenuControl control.</span>";
		private const String DesignHtmlPopupMenuUnattached = "<span style=\"{0}\">Poup menu which has not been attached to a control yet.</span>";
		private const String DesignHtml = "<span style=\"{0}\">Poup menu attached to control '{1}'.</span>";
		private const String HtmlStyle = "font: normal normal normal small/normal Arial; color: blue;";

		public override String GetDesignTimeHtml()
		{	if (Component is PopupMenuControl)
			{	PopupMenuControl PopupMenuControlTmp = (PopupMenuControl) Component;
				// Reading CompositeControls rebuilds the children, which runs CreateChildControls
				// at design time and fills in defaults before the status text is chosen.
				ControlCollection CreateCompositeControls = PopupMenuControlTmp.CompositeControls;

				// The message depends only on whether PopupMenuParentID is set, not on whether
				// that control exists on the page.
				if (PopupMenuControlTmp.PopupMenuParentID != null)
					return String.Format(DesignHtml, HtmlStyle, PopupMenuControlTmp.PopupMenuParentID);
				else
					return String.Format(DesignHtmlPopupMenuUnattached, HtmlStyle);
			}
			else
				return String.Format(UnsupportedControl, HtmlStyle);
		}
	}


	/// <summary>
	/// A menu item whose sub-menus are kept in a typed PopupMenuItemDetailsCollection. The base
	/// class receives null for sub-menus and reads them through the SubMenus override, which
	/// converts on each access.
	/// </summary>
	public class PopupMenuItemDetails : MenuItemDetails
	{	private PopupMenuItemDetailsCollection _PopupSubMenus;

		/// <summary>
		/// SubMenus is stored here rather than passed to the base, so there is a single source of
		/// sub-menu items.
		/// </summary>
		public PopupMenuItemDetails(String DisplayText,
			String AltText,
			String Name,
			String JavascriptFunction,
			String ImageUrl,
			PopupMenuItemDetailsCollection SubMenus,
			MenuItemDirection SubMenuDirection,
			String SubMenuTableID,
			Boolean ShowVerticalMenuImageBar) :

			base (DisplayText, AltText, Name, JavascriptFunction, ImageUrl, null, SubMenuDirection, SubMenuTableID, ShowVerticalMenuImageBar)

		{	_PopupSubMenus = SubMenus;
		}


		/// <summary>
		/// Lets an item be created with no arguments, with sub-menus starting as null. The other
		/// fields keep whatever the base parameterless constructor sets.
		/// </summary>
		public PopupMenuItemDetails()
		{	_PopupSubMenus = null;
		}


		/// <summary>
		/// Builds a separator item: empty texts and name, no sub-menus, and IsMenuSeparator set to
		/// true so the menu builder can treat it as a divider rather than a link.
		/// </summary>
		public static PopupMenuItemDetails PopupMenuItemSeparator()
		{	PopupMenuItemDetails MenuItem = new PopupMenuItemDetails(String.Empty,
									String.Empty,
									String.Empty,
									null,
									String.Empty,
									null,
									MenuItemDirection.Horizontal,
									String.Empty,
									false);

			MenuItem.IsMenuSeparator = true;

			return MenuItem;
		}


		[
		Browsable(false)
		]

		public PopupMenuItemDetailsCollection PopupSubMenus
		{	get { return _PopupSubMenus; }
			set { _PopupSubMenus = value; }
		}


		/// <summary>
		/// The getter returns a new base collection on every call, so adding to what it returns
		/// does not change _PopupSubMenus. The setter needs every item to be a
		/// PopupMenuItemDetails, or the cast throws. A null value maps to null in both directions.
		/// </summary>
		[
		NotifyParentProperty(false),
		Browsable(false)
		]

		public override MenuItemDetailsCollection SubMenus
		{	get { return CopyToMenuItemDetailsCollection(_PopupSubMenus); }
			set { _PopupSubMenus = CopyFromMenuItemDetailsCollection(value); }
		}


		/// <summary>
		/// Shallow copy: it creates a new list but holds the same item objects, so changes to an
		/// item are visible through both collections. Null input returns null, and an empty
		/// collection gives an empty one.
		/// </summary>
		public static MenuItemDetailsCollection CopyToMenuItemDetailsCollection(PopupMenuItemDetailsCollection MenuItems)
		{	if (MenuItems != null)
			{	MenuItemDetailsCollection CollectionTmp = new MenuItemDetailsCollection();

				for (Int32 Index = 0; Index < MenuItems.Count; Index ++)
					CollectionTmp.Add(MenuItems[Index]);

				return CollectionTmp;
			}
			else
				return null;
		}


		/// <summary>
		/// Each item is cast to PopupMenuItemDetails, so a plain MenuItemDetails in the input
		/// throws an InvalidCastException partway through. Null input returns null.
		/// </summary>
		public static PopupMenuItemDetailsCollection CopyFromMenuItemDetailsCollection(MenuItemDetailsCollection MenuItems)
		{	if (MenuItems != null)
			{	PopupMenuItemDetailsCollection CollectionTmp = new PopupMenuItemDetailsCollection();

				for (Int32 Index = 0; Index < MenuItems.Count; Index ++)
					CollectionTmp.Add((PopupMenuItemDetails) MenuItems[Index]);

				return CollectionTmp;
			}
			else
				return null;
		}
	}


	/// <summary>
	/// Typed wrapper over CollectionBase that stores PopupMenuItemDetails in InnerList. Duplicates
	/// and null items are accepted.
	/// </summary>
	public class PopupMenuItemDetailsCollection : System.Collections.CollectionBase
	{	public PopupMenuItemDetails this[Int32 Index]
		{	get { return (PopupMenuItemDetails) InnerList[Index]; }
			// Assigning replaces the item at Index. An index outside 0..Count-1 throws.
			set { InnerList[Index] = value; }
		}


		public void Add(PopupMenuItemDetails NewMenuItem)
		{	InnerList.Add(NewMenuItem);
		}


		/// <summary>
		/// Does the same thing as Insert. Index may equal Count to append, and anything beyond
		/// Count throws.
		/// </summary>
		public void AddAt(Int32 Index, PopupMenuItemDetails NewMenuItem)
		{	InnerList.Insert(Index, NewMenuItem);
		}


		public void Insert(Int32 Index, PopupMenuItemDetails NewPopupMenuItem)
		{	InnerList.Insert(Index, NewPopupMenuItem);
		}


		public void Remove(PopupMenuItemDetails PopupMenuItem)
		{	InnerList.Remove(PopupMenuItem);
		}


		/// <summary>
		/// Contains, IndexOf and Remove compare through the items' Equals. IndexOf returns -1 when
		/// the item is missing, and Remove does nothing in that case.
		/// </summary>
		public Boolean Contains(PopupMenuItemDetails PopupMenuItem)
		{	return InnerList.Contains(PopupMenuItem);
		}


		public Int32 IndexOf(PopupMenuItemDetails PopupMenuItem)
		{	return InnerList.IndexOf(PopupMenuItem);
		}


		/// <summary>
		/// Copies the items into the array starting at Index. It throws if the array has fewer than
		/// Index + Count slots.
		/// </summary>
		public void CopyTo(PopupMenuItemDetails[] PopupMenuItems, Int32 Index)
		{	InnerList.CopyTo(PopupMenuItems, Index);
		}
	}
}
