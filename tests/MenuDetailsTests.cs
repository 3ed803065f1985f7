/*
 * Checks how popup menu items expose their sub-menus as plain menu item collections and take them
 * back. The checks cover which instances are kept, how null is handled and what happens when an
 * item cannot be converted.
 */
using System;
using Xunit;

namespace UIControl.Tests
{
	public class MenuDetailsTests
	{
		[Fact]
		public void PopupSubMenusAreSharedWithTheMenuItemCollections()
		{
			PopupMenuItemDetails Parent			=	new PopupMenuItemDetails();
			PopupMenuItemDetails Child			=	new PopupMenuItemDetails("Child", "child", "Child", null, null, null, MenuItemDirection.Vertical, "Child", false);
			Parent.PopupSubMenus				=	new PopupMenuItemDetailsCollection();
			Parent.PopupSubMenus.Add(Child);
			Parent.PopupSubMenus.Add(PopupMenuItemDetails.PopupMenuItemSeparator());

			MenuItemDetailsCollection SubMenus	=	Parent.SubMenus;
			// SubMenus hands out the same instances that PopupSubMenus holds.
			Assert.Same(Child, SubMenus[0]);
			Assert.True(SubMenus[1].IsMenuSeparator);
			Assert.True(MenuItemDetails.MenuItemSeparator().IsMenuSeparator);

			SubMenus.Remove(Child);
			// Assigning the edited collection back replaces PopupSubMenus, leaving only the
			// separator.
			Parent.SubMenus						=	SubMenus;
			Assert.Equal(1, Parent.PopupSubMenus.Count);
			Assert.True(Parent.PopupSubMenus[0].IsMenuSeparator);
		}

		[Fact]
		public void CopiesKeepNullAndRefuseItemsThatAreNotPopupItems()
		{
			MenuItemDetailsCollection Plain	=	new MenuItemDetailsCollection();
			Plain.Add(new MenuItemDetails());

			Assert.Null(new PopupMenuItemDetails().SubMenus);
			Assert.Null(PopupMenuItemDetails.CopyFromMenuItemDetailsCollection(null));
			// A plain MenuItemDetails is not a popup item, so the copy fails with a cast
			// exception.
			Assert.Throws<InvalidCastException>(() => PopupMenuItemDetails.CopyFromMenuItemDetailsCollection(Plain));
		}
	}
}
