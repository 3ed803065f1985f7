/*
 * Produces design-time HTML for a MenuControl component, returning the standard ControlDesigner
 * rendering unchanged.
 */
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;

namespace UIControl
{
	public class MenuControlsDesigner:ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			ControlCollection CC = ((MenuControl)(this.Component)).CompositeControls;
			return base.GetDesignTimeHtml();
		}
	}
}
