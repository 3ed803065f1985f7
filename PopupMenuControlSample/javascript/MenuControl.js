// Client side functions of the MenuControl, called by the handlers that MenuControl.CreateMenu
// writes into its cells and sub-menu tables. A sub-menu stays open while the pointer is on its
// cell, on its table or on one of its own open sub-menus.

// every sub-menu table that has been positioned, so that all can be closed at once
var SubMenuTables = new Array();

// how long (ms) a sub-menu stays after the pointer has left it, to let the pointer cross over
var SubMenuCloseDelay = 300;

// places the sub-menu beside its cell: below it in a horizontal menu, to its right in a vertical one
function SetControlPosition(subMenuTable, menuTable, cell, direction, x, y)
{
	var CellRect = cell.getBoundingClientRect();

	subMenuTable.ParentMenuTable = menuTable;
	if (SubMenuTables.indexOf(subMenuTable) == -1)
		SubMenuTables.push(subMenuTable);

	subMenuTable.style.position = 'absolute';
	if (direction == 'Horizontal')
	{
		subMenuTable.style.left = (CellRect.left + window.pageXOffset + x) + 'px';
		subMenuTable.style.top = (CellRect.bottom + window.pageYOffset + y) + 'px';
	}
	else
	{
		subMenuTable.style.left = (CellRect.right + window.pageXOffset + x) + 'px';
		subMenuTable.style.top = (CellRect.top + window.pageYOffset + y) + 'px';
	}
}

// shows the cell's sub-menu instead of any other open sub-menu of the same menu
function EnterMenuCell(cell, subMenuTable)
{
	for (var i = 0; i < SubMenuTables.length; i++)
		if ((SubMenuTables[i] != subMenuTable) && (SubMenuTables[i].ParentMenuTable == subMenuTable.ParentMenuTable))
			HideSubMenu(SubMenuTables[i]);

	subMenuTable.OnCell = true;
	subMenuTable.style.display = '';
}

function LeaveMenuCell(cell, subMenuTable)
{
	subMenuTable.OnCell = false;
	CloseSubMenuLater(subMenuTable);
}

function EnterSubMenuTable(subMenuTable)
{
	subMenuTable.OnTable = true;
}

function LeaveSubMenuTable(subMenuTable)
{
	subMenuTable.OnTable = false;
	CloseSubMenuLater(subMenuTable);
}

// closes every sub-menu, as script items do before they run
function CloseAllSubMenus()
{
	for (var i = 0; i < SubMenuTables.length; i++)
		HideSubMenu(SubMenuTables[i]);
}

function CloseSubMenuLater(subMenuTable)
{
	window.setTimeout(function () { CloseSubMenu(subMenuTable); }, SubMenuCloseDelay);
}

// closes the sub-menu once the pointer has left it, then looks at the menu that holds it
function CloseSubMenu(subMenuTable)
{
	if ((subMenuTable.style.display == 'none') || IsSubMenuHeld(subMenuTable))
		return;

	HideSubMenu(subMenuTable);
	if (SubMenuTables.indexOf(subMenuTable.ParentMenuTable) != -1)
		CloseSubMenu(subMenuTable.ParentMenuTable);
}

function IsSubMenuHeld(subMenuTable)
{
	if (subMenuTable.OnCell || subMenuTable.OnTable)
		return true;

	for (var i = 0; i < SubMenuTables.length; i++)
		if ((SubMenuTables[i].ParentMenuTable == subMenuTable) && (SubMenuTables[i].style.display != 'none') && IsSubMenuHeld(SubMenuTables[i]))
			return true;

	return false;
}

// hides the sub-menu with its own sub-menus
function HideSubMenu(subMenuTable)
{
	subMenuTable.style.display = 'none';
	subMenuTable.OnCell = false;
	subMenuTable.OnTable = false;

	for (var i = 0; i < SubMenuTables.length; i++)
		if ((SubMenuTables[i].ParentMenuTable == subMenuTable) && (SubMenuTables[i].style.display != 'none'))
			HideSubMenu(SubMenuTables[i]);
}
