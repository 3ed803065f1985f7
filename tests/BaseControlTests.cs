/*
 * Exercises BaseControl's helpers and checks the HTML they render or the values they return. Small
 * subclasses of BaseControl make its protected helpers callable. HostPage.Render turns a built
 * control tree into markup that the tests search for fragments. The cases cover hover class
 * swapping, the provider notice comment, merging of attribute values, depth-first lookup that
 * ignores case, and setting one query argument.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace UIControl.Tests
{
	public class BaseControlTests
	{
		/// <summary>
		/// Builds one of each helper's controls, as the menus do.
		/// </summary>
		class Builder : BaseControl
		{
			public Table Table;

			protected override void CreateChildControls()
			{
				Table				=	CreateTable(Controls, "Table", 1, 0, "TableStyle");
				TableCell Cell		=	CreateTableCell(CreateTableRow(Table, null, "RowStyle"), "Cell", "CellStyle", "CellOn");
				CreateHyperLink(Cell.Controls, "Link", "alt", "page.aspx", "LinkStyle", "LinkOn");
				CreateLinkButton(Cell.Controls, "Button", "Press", null, "LinkStyle", null);
				CreateLabel(Cell.Controls, "Label text");
				CreateImage(Cell.Controls, "images/menuitem.gif", "picture", "Go()");
				CreateLiteral(Cell.Controls, "<b>raw</b>");
				CreateHiddenField(Cell.Controls, "Hidden", "7");
				// The second onclick value is merged with the first rather than replacing it, and
				// the render shows them joined as "A(); B()".
				AddControlAttribute(Table, "onclick", "A()");
				AddControlAttribute(Table, "onclick", "B()");
			}
		}

		[Fact]
		public void HelpersBuildTheirControlsWithHoverClassesAndTheProviderNotice()
		{
			string Html	=	HostPage.Render(new Builder());

			Assert.Contains("<!-- control provided in courtesy by Jane Doe", Html);
			Assert.Contains("class=\"TableStyle\" cellspacing=\"0\" cellpadding=\"1\" onclick=\"A(); B()\"", Html);
			Assert.Contains("<tr class=\"RowStyle\">", Html);
			Assert.Contains("<td id=\"Cell\" class=\"CellStyle\" onmouseover=\"this.className=&#39;CellOn&#39;\" onmouseout=\"this.className=&#39;CellStyle&#39;\">", Html);
			Assert.Contains("title=\"alt\" class=\"LinkStyle\" onmouseover=\"this.className=&#39;LinkOn&#39;\" onmouseout=\"this.className=&#39;LinkStyle&#39;\" href=\"page.aspx\"><div style=\"width:100%;\">Link</div></a>", Html);
			Assert.Contains("<a id=\"Button\" class=\"LinkStyle\" href=\"javascript:__doPostBack(&#39;Button&#39;,&#39;&#39;)\"><div style=\"width:100%;\">Press</div></a>", Html);
			Assert.Contains("<span>Label text</span>", Html);
			Assert.Contains("<img onclick=\"Go()\" src=\"images/menuitem.gif\" alt=\"picture\" />", Html);
			Assert.Contains("<b>raw</b>", Html);
			Assert.Contains("id=\"Hidden\" type=\"hidden\" value=\"7\"", Html);
		}

		[Fact]
		public void FindControlSearchesDepthFirstIgnoringCase()
		{
			Panel Root			=	new Panel();
			Panel Outer			=	new Panel();
			Label Deep			=	BaseControl.CreateLabel(Outer.Controls, null);
			Label Later			=	BaseControl.CreateLabel(Root.Controls, null);
			// Inserting Outer at index 0 puts it before Later, so a depth-first search reaches
			// Deep inside Outer before the shallower Later, which also matches once case is
			// ignored.
			Root.Controls.AddAt(0, Outer);
			Deep.ID				=	"Target";
			Later.ID			=	"target";

			Assert.Same(Deep, BaseControl.FindControl(Root.Controls, "TARGET"));
			Assert.Null(BaseControl.FindControl(Root.Controls, "Missing"));
		}

		/// <summary>
		/// Exposes the protected AddControlAttribute through a public static wrapper so a test can
		/// call it on a plain Label.
		/// </summary>
		class Attributes : BaseControl
		{
			public static void Add(WebControl Control, string Value)
			{
				AddControlAttribute(Control, "onclick", Value);
			}
		}

		[Fact]
		public void AddControlAttributeMergesAndSkipsAValueAlreadyThere()
		{
			Label Control	=	new Label();
			Attributes.Add(Control, "Show()");
			Attributes.Add(Control, "Hide()");
			Attributes.Add(Control, "Show()");
			// The expected value shows that "Hide", a substring of the existing "Hide()", is also
			// treated as already present and is not appended.
			Attributes.Add(Control, "Hide");

			Assert.Equal("Show(); Hide()", Control.Attributes["onclick"]);
		}

		/// <summary>
		/// Covers a URL with no query ("?" added), an existing query ("&amp;" added), and an
		/// in-place replacement that keeps the other arguments, and shows that "data" and "ba" are
		/// not taken for the argument "a".
		/// </summary>
		[Theory]
		[InlineData("page.aspx", "page.aspx?a=9")]
		[InlineData("page.aspx?x=1", "page.aspx?x=1&a=9")]
		[InlineData("page.aspx?a=1&b=2", "page.aspx?a=9&b=2")]
		[InlineData("page.aspx?data=1", "page.aspx?data=1&a=9")]
		[InlineData("page.aspx?ba=1&a=2", "page.aspx?ba=1&a=9")]
		public void AddUrlArgumentSetsOrReplacesOneQueryArgument(string Url, string Expected)
		{
			Assert.Equal(Expected, BaseControl.AddUrlArgument(Url, "a", "9"));
		}
	}
}
