// Client side functions of the PopupMenuControl: its owner's onclick shows the popup menu, and
// the menu table's onblur closes it. The popup's sub-menus use MenuControl.js.

// how long (ms) the popup stays after it has lost the focus: the blur comes when the focus
// moves, before a click on one of the menu's items lands, and the click must still reach it
var PopupMenuCloseDelay = 250;

// shows the popup menu below its owner, moved by the offsets, and gives it the focus, so that a
// click elsewhere blurs it
function ShowPopupMenu(owner, menuTable, offsetX, offsetY)
{
	var OwnerRect = owner.getBoundingClientRect();

	window.clearTimeout(menuTable.CloseTimer);
	menuTable.style.position = 'absolute';
	menuTable.style.left = (OwnerRect.left + window.pageXOffset + offsetX) + 'px';
	menuTable.style.top = (OwnerRect.bottom + window.pageYOffset + offsetY) + 'px';
	menuTable.style.display = '';
	menuTable.tabIndex = -1;
	menuTable.focus();
}

// closes the popup menu and its sub-menus
function ClosePopupMenu(owner, menuTable)
{
	menuTable.CloseTimer = window.setTimeout(function ()
	{
		menuTable.style.display = 'none';
		if (typeof CloseAllSubMenus == 'function')
			CloseAllSubMenus();
	}, PopupMenuCloseDelay);
}
