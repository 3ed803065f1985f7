using System;
using System.Collections;
using System.Web.UI;
using System.ComponentModel;


namespace UIControl
{
	#region Delegate Declarations

	/// <summary>
	/// Delegate used to create Navigation controls.
	/// </summary>
	public delegate void MenuCreate(ControlCollection Controls);

	/// <summary>
	/// Delegate used when a menu item is clicked.
	/// </summary>
	public delegate void MenuClicked(ControlCollection Controls, MenuItemDetails ClickedMenuItem);


	/// <summary>
	/// Defines the direction of the menu.
	/// </summary>
	public enum MenuItemDirection
	{
		Horizontal,
		Vertical
	}

	#endregion


	#region MenuItemDetails Class



	/// <summary>
	/// Defines a menu item instance
	/// </summary>
	[
	DefaultPropertyAttribute("Name"), 
	TypeConverterAttribute(typeof(ExpandableObjectConverter))	
	]
	public class MenuItemDetails
	{
		private const string DefaultDisplayText = "Menu item";
		private const string DefaultAltText = "Menu item";
		private const string DefaultName = "MenuItem";
		/// <summary>
		/// Null means no client script is attached. DefaultValue(null) on JavaScriptFunction keeps
		/// a fresh item's property reported as unchanged.
		/// </summary>
		private const string DefaultJavascriptFunction = null;
		private const string DefaultImageUrl = "images/menuitem.gif";
		private const string DefaultSubMenuTableID = "SubMenuTableID";
		private const bool DefaultIsMenuSeparator = false;
		private const bool DefaultShowVerticalMenuImageBar = false;
		private const MenuItemDirection DefaultSubMenuDirection = MenuItemDirection.Vertical;
		
		private string _DisplayText;
		private string _AltText;
		private string _Name;
		private string _JavaScriptFunction;
		private string _ImageUrl;
		private string _SubMenuTableID;

		private bool _IsMenuSeparator;		//Set this property to true if you want to show
													//this object as a menu item separator

		private bool _ShowVerticalMenuImageBar;	//Set this property to true to show a vertical icon bar
												//which will show the image associated with the menu items,
												//going down the table for the submenu created with this
												//menu item.

		private MenuItemDirection _SubMenuDirection;	//The direction of the submenu. Set this to 
														// MenuItemDirection.Horizontal or MenuItemDirection.Vertical

		private MenuItemDetailsCollection _SubMenus;

		/// <summary>
		/// NotifyParentProperty makes an edit here mark the owning property as changed in the
		/// designer. DefaultValue must match the constant set in the default constructor.
		/// </summary>
		[
		DescriptionAttribute("The display text of the menu item."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultDisplayText),
		BrowsableAttribute(true)
		]
		public string DisplayText
		{
			get{return _DisplayText;}
			set{_DisplayText = value;}
		}	

		[
		DescriptionAttribute("The alt-text of the menu item."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultAltText),
		BrowsableAttribute(true)
		]
		public string AltText
		{
			get{return _AltText;}
			set{_AltText = value;}
		}	

		[
		DescriptionAttribute("The name of the menu item."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultName),
		BrowsableAttribute(true)
		]
		public string Name
		{
			get{return _Name;}
			set{_Name = value;}
		}	

		[
		DescriptionAttribute("A java script function associated with the menu item. Gets executed at the client side."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultJavascriptFunction),
		BrowsableAttribute(true)
		]
		public string JavaScriptFunction
		{
			get{return _JavaScriptFunction;}
			set{_JavaScriptFunction = value;}
		}	

		[
		DescriptionAttribute("Url of an image to show with this menu item."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultImageUrl),
		BrowsableAttribute(true)
		]
		public string ImageUrl
		{
			get{return _ImageUrl;}
			set{_ImageUrl = value;}
		}

		[
		DescriptionAttribute("This is menu item is a menu item separator to show."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultIsMenuSeparator),
		BrowsableAttribute(true)
		]
		public bool IsMenuSeparator
		{
			get{return _IsMenuSeparator;}
			set{_IsMenuSeparator = value;}
		}

		[
		DescriptionAttribute("Show a vertical image bar for the sub-menu. Any menu item which has a image associated will show its image in this bar."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultShowVerticalMenuImageBar),
		BrowsableAttribute(true)
		]
		public bool ShowVerticalMenuImageBar
		{
			get{return _ShowVerticalMenuImageBar;}
			set{_ShowVerticalMenuImageBar = value;}
		}

		/// <summary>
		/// Hidden from the property grid and not reporting changes to the parent, unlike the other
		/// properties, so edits to the nested items do not come from this grid.
		/// </summary>
		[
		NotifyParentProperty(false),
		BrowsableAttribute(false)
		]
		public virtual MenuItemDetailsCollection SubMenus
		{
			get{return _SubMenus;}
			set{_SubMenus = value;}
		}

		[
		DescriptionAttribute("The direction of the sub-menu - horizontal or vertical."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultSubMenuDirection),
		BrowsableAttribute(true)
		]
		public MenuItemDirection SubMenuDirection
		{
			get{return _SubMenuDirection;}
			set{_SubMenuDirection = value;}
		}


		[
		DescriptionAttribute("The ID associated with the sub-menu table."),
		CategoryAttribute("MenuItem"),		
		NotifyParentProperty(true),
		DefaultValueAttribute(DefaultSubMenuTableID),
		BrowsableAttribute(true)
		]
		public string SubMenuTableID
		{
			get{return _SubMenuTableID;}
			set{_SubMenuTableID = value;}
		}





		/// <summary>
		/// Parameterized contructor - sets all the parameters.
		/// </summary>
		/// <param name="DisplayText">the display text for the menu item</param>
		/// <param name="AltText">alt text for the menu item</param>
		/// <param name="Name">the name of the menu item</param>
		/// <param name="JavascriptFunction">any javascript function which will be assigned to this menu item at the client side</param>
		/// <param name="ImageUrl">image url for this menu item</param>
		/// <param name="SubMenus">all the menu items which form the sub-menu of this menu bar</param>
		/// <param name="SubMenuDirection">the direction of the sub-menu - horizontal or vertical</param>
		/// <param name="SubMenuTableID">the ID associated with the sub-menu table.</param>
		/// <param name="ShowVerticalMenuImageBar">show a image bar in the sub-menu, going vertically in the table</param>
		public MenuItemDetails(	string DisplayText,
								string AltText,
								string Name,
								string JavascriptFunction,
								string ImageUrl,
								MenuItemDetailsCollection SubMenus,
								MenuItemDirection SubMenuDirection,
								string SubMenuTableID,
								bool ShowVerticalMenuImageBar)
		{			
			// Arguments are stored as given, so null strings or a null SubMenus are kept as they
			// are. Only IsMenuSeparator is forced, to false.
			_DisplayText = DisplayText;
			_AltText = AltText;
			_Name = Name;			
			_JavaScriptFunction = JavascriptFunction;
			_ImageUrl = ImageUrl;
			_IsMenuSeparator = false;
			_SubMenus = SubMenus;
			_SubMenuDirection = SubMenuDirection;
			_SubMenuTableID = SubMenuTableID;
			_ShowVerticalMenuImageBar = ShowVerticalMenuImageBar;
		}

		/// <summary>
		/// Gives the values named in the DefaultValue attributes below, so the designer treats a
		/// fresh item as unchanged and skips writing those properties.
		/// </summary>
		public MenuItemDetails()
		{			
			_DisplayText = DefaultDisplayText;
			_AltText = DefaultAltText;
			_Name = DefaultName;
			_JavaScriptFunction = DefaultJavascriptFunction;
			_ImageUrl = DefaultImageUrl;
			_IsMenuSeparator = DefaultIsMenuSeparator;
			_ShowVerticalMenuImageBar = DefaultShowVerticalMenuImageBar;
			
			// A new item starts with no submenu collection at all rather than an empty one, so
			// callers must check SubMenus for null before adding to it.
			_SubMenus = null;
			_SubMenuDirection = DefaultSubMenuDirection;
			_SubMenuTableID = DefaultSubMenuTableID;			
		}

		/// <summary>
		/// Builds an item that only marks a separator: empty texts and image, no script, no
		/// submenus. IsMenuSeparator has to be set after construction because the parameterized
		/// constructor always clears it.
		/// </summary>
		public static MenuItemDetails MenuItemSeparator()
		{
			MenuItemDetails MenuSep = new MenuItemDetails(string.Empty,
															string.Empty,
															string.Empty,
															null,
															string.Empty,
															null,
															MenuItemDirection.Horizontal,
															string.Empty,
															false);

			MenuSep.IsMenuSeparator = true;															

			return MenuSep;
		}



	}
	#endregion


	#region MenuItemDetailsCollection Class


	/// <summary>
	/// A class which defines a collection of MenuItem instances
	/// </summary>
	public class MenuItemDetailsCollection: CollectionBase
	{		
		/// <summary>Indexer to get a MenuItem instance with Index</summary>		
		public MenuItemDetails this[int Index]
		{
			// Index must lie in 0..Count-1, or the inner list throws ArgumentOutOfRangeException.
			get { return (MenuItemDetails)InnerList[Index];}
			set { InnerList[Index] = value;}
		}

		
		/// <summary>
		/// Method to add a MenuItem instance to the collection
		/// </summary>		
		public void Add(MenuItemDetails NewMenuItem)
		{
			InnerList.Add(NewMenuItem);
		}
		
		/// <summary>
		/// Method to insert a MenuItem instance at a given index
		/// </summary>		
		public void AddAt(int Index, MenuItemDetails NewMenuItem)
		{
			InnerList.Insert(Index, NewMenuItem);
		}

		/// <summary>
		/// Method to insert a MenuItem instance at a given index
		/// </summary>		
		public void Insert(int Index, MenuItemDetails NewMenuItem)
		{
			InnerList.Insert(Index, NewMenuItem);
		}

		/// <summary>
		/// Method to remove a MenuItem instance
		/// </summary>		
		public void Remove(MenuItemDetails MenuItem)
		{
			// Only the first matching entry is removed, and an item that isn't in the list is
			// ignored. The inner list is changed directly, so CollectionBase's OnRemove hooks are
			// not raised.
			InnerList.Remove(MenuItem);
		}

		/// <summary>
		/// Method to find out if a MenuItem instance exists in the collection		
		/// </summary>
		public bool Contains(MenuItemDetails MenuItem)
		{
			// Matching uses Equals, which MenuItemDetails does not override, so this tests
			// reference identity.
			return InnerList.Contains(MenuItem);
		}

		/// <summary>
		/// Method to return the index of a MenuItem instance in the collection
		/// </summary>		
		public int IndexOf(MenuItemDetails MenuItem)
		{
			// Returns -1 when the item is absent.
			return InnerList.IndexOf(MenuItem);
		}

		/// <summary>
		/// Method to copy the collection to a MenuItem array
		/// </summary>		
		public void CopyTo(MenuItemDetails[] MenuItems, int Index)
		{
			// The target array needs Count free slots starting at Index, or it throws.
			InnerList.CopyTo(MenuItems, Index);
		}



	}
	#endregion

}
