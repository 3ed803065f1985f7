using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace UIControl
{
	/// <summary>
	/// Summary description for BaseControl.
	/// </summary>
	[ToolboxData("<{0}:BaseControl runat=server></{0}:BaseControl>")]
	public class BaseControl : System.Web.UI.WebControls.WebControl
	{

		#region Copyright Information

		private const string CopyrightInfo = "<!-- control provided in courtesy by Jane Doe - http://www.vendor.example -->";

		#endregion
		#region Table and Linktag Attributes

		/// <summary>
		/// The text is placed as raw markup inside a full-width div. It is not encoded, so callers
		/// must pass markup they intend to render.
		/// </summary>
		private const string DivTag						=	"<div style=\"width:100%;\">{0}</div>";
		private const string OnMouseOverKey				=	"onmouseover";	
		/// <summary>
		/// {0} receives a CSS class name and is written into a single-quoted script string.
		/// </summary>
		private const string OnMouseOverValue			=	"this.className='{0}'";	
		private const string OnMouseOutKey				=	"onmouseout";
		private const string OnMouseOutValue			=	"this.className='{0}'";
		private const string OnClickEvent				=	"onclick";
		private const string AttributeSpearator			=	"; ";

		#endregion

		#region Public and Protected methods

		/// <summary>
		/// Creates a WebControl.Table from the specified methods parameters
		/// </summary>
		/// <param name="Controls">ControlCollection, in which the table is placed</param>
		/// <param name="TableID">Name of the table</param>
		/// <param name="CellPadding">Cellpadding of the table</param>
		/// <param name="CellSpacing">CellSpacing of the table</param>
		/// <param name="StyleSheet">CSS-Style used for this table</param>
		/// <returns>The newly created table</returns>
		protected static Table CreateTable(System.Web.UI.ControlCollection Controls, string TableID, int CellPadding, int CellSpacing, string StyleSheet)
		{
			Table objTable			=	new Table();

			objTable.CellPadding	=	CellPadding;
			objTable.CellSpacing	=	CellSpacing;
			if(StyleSheet != null)
				objTable.CssClass	=	StyleSheet;
			if(TableID != null)
				objTable.ID			=	TableID;

			if (Controls != null)
				Controls.Add(objTable); 

			return objTable ;
		}

		/// <summary>
		/// Creates a WebControl.TableRow from the specified methods parameters
		/// </summary>
		/// <param name="TableForRow">WebControl.Table, in which the row is placed</param>
		/// <param name="RowID">Name of the row</param>
		/// <param name="StyleSheet">CSS-Style used for this row</param>
		/// <returns>The newly created row</returns>
		protected static TableRow CreateTableRow(Table TableForRow, string RowID,  string StyleSheet)
		{
			TableRow objTableRow	=	new TableRow() ;
			if(StyleSheet != null)
				objTableRow.CssClass=	 StyleSheet;
			if(RowID != null)
				objTableRow.ID		=	RowID;

			// TableForRow must not be null. Unlike the collection helpers, it is used without a
			// check.
			TableForRow.Rows.Add(objTableRow);
			return objTableRow  ;
		}

		/// <summary>
		/// Creates a WebControl.TableCell from the specified methods parameters
		/// </summary>
		/// <param name="RowForCell">WebControl.TableRow, in which the cell is placed</param>
		/// <param name="CellID">Name of the Cell</param>
		/// <param name="StyleSheet">CSS-Style used for this Cell</param>
		/// <returns>The newly created cell</returns>
		protected static TableCell CreateTableCell(TableRow RowForCell, string CellID, string StyleSheet, string HighlightedStyleSheet)
		{
			TableCell objTableCell	=	new TableCell() ;
			if(StyleSheet != null)
				objTableCell.CssClass	=	StyleSheet;
			if(CellID != null)
				objTableCell.ID				=	CellID;

			// RowForCell must not be null. The cell is attached before the handlers are set, and
			// attributes still render because they are stored on the control.
			RowForCell.Cells.Add(objTableCell);

			// The mouse handlers are only added when a highlight class is given. Mouse-out
			// restores StyleSheet. If StyleSheet is null, mouse-out sets className to an empty
			// string.
			if(HighlightedStyleSheet != null)
			{
				objTableCell.Attributes.Add(OnMouseOverKey,	string.Format(OnMouseOverValue, HighlightedStyleSheet));
				objTableCell.Attributes.Add(OnMouseOutKey, string.Format(OnMouseOutValue, StyleSheet ));
			}

			return objTableCell ;
		}

		/// <summary>
		/// Creates a WebControl.Hyperlink from the specified methods parameters
		/// </summary>
		/// <param name="Controls">The control collection, in which the hyperlink should be added</param>
		/// <param name="Text">The displayed text of that link</param>
		/// <param name="AltText">The alternate text for that link</param>
		/// <param name="Url">The url for that link</param>
		/// <param name="StyleSheet">A specific css for that link, if null it uses the css determined by the application</param>
		/// <param name="HighlightedStyleSheet">A specific css for that link's mouse over, if null it uses the css determined by the application</param>
		protected static HyperLink CreateHyperLink(ControlCollection Controls, string Text, string AltText, string Url , string StyleSheet, string HighlightedStyleSheet)
		{
			HyperLink	objHyperLink	=	new HyperLink();			
			objHyperLink.NavigateUrl	=	Url;

			if(Text != null)
				CreateLiteral(objHyperLink.Controls, string.Format(DivTag,Text));
			if(AltText != null)
				objHyperLink.ToolTip		=	AltText;
			if(StyleSheet != null)
				objHyperLink.CssClass		=	StyleSheet;
			if(HighlightedStyleSheet != null)
			{
				// Same hover pattern as the table cell: mouse-over switches to the highlight class
				// and mouse-out returns to StyleSheet.
				objHyperLink.Attributes.Add(OnMouseOverKey,	string.Format(OnMouseOverValue, HighlightedStyleSheet));
				objHyperLink.Attributes.Add(OnMouseOutKey, string.Format(OnMouseOutValue, StyleSheet ));
			}

			// A null collection is allowed. The link is then returned unattached, so the caller
			// can place it.
			if (Controls != null)
				Controls.Add(objHyperLink); 

			return objHyperLink;
		}

		/// <summary>
		/// Creates a Link button that depends on the infrastructure
		/// </summary>
		protected static LinkButton CreateLinkButton(ControlCollection Controls, string Name, string Text, string AltText, string StyleSheet, string HighlightedStyleSheet)
		{
			LinkButton objLinkButton		=	new LinkButton();
			// Name becomes the ID, which postback events rely on to find this button. It is set
			// even when Name is null.
			objLinkButton.ID				=	Name;

			if(Text != null)
				CreateLiteral(objLinkButton.Controls, string.Format(DivTag,Text));
			if(AltText != null)
				objLinkButton.ToolTip		=	AltText;
			if(StyleSheet != null)
				objLinkButton.CssClass		=	StyleSheet;
			if(HighlightedStyleSheet != null)
			{
				objLinkButton.Attributes.Add(OnMouseOverKey,	string.Format(OnMouseOverValue, HighlightedStyleSheet));
				objLinkButton.Attributes.Add(OnMouseOutKey, string.Format(OnMouseOutValue, StyleSheet ));
			}

			if (Controls != null)
				Controls.Add(objLinkButton); 

			return objLinkButton;
		}

		public static Label CreateLabel(ControlCollection Controls, string Text)
		{
			Label objLabel	=	new Label();
			objLabel.Text	=	Text;
			if (Controls != null)
				Controls.Add(objLabel); 

			return objLabel;
		}

		/// <summary>
		/// Creates an Infastructure independent image 
		/// </summary>
		/// <param name="Controls">The controlls, in which the image is added to</param>
		/// <param name="ImageUrl">The path to our image</param>
		/// <param name="ImageText">The Alternative Text for this image</param>
		/// <param name="OnClickJavaScriptFunction">Some javascript, that is executed on the images onClick event</param>
		/// <returns>The newly created image</returns>
		protected static Image CreateImage(ControlCollection Controls, string ImageUrl, string ImageText, string OnClickJavaScriptFunction)
		{
			Image objImage	=	new Image();
			objImage.ImageUrl=	ImageUrl;

			if(ImageText != null)
				objImage.AlternateText	=	ImageText;	

			if (Controls != null)
				Controls.Add(objImage);

			// The script is used as the onclick value exactly as passed.
			if(OnClickJavaScriptFunction != null)
				objImage.Attributes.Add(OnClickEvent, OnClickJavaScriptFunction);
			return objImage;
		}

		/// <summary>
		/// Finds a control in the ControlCollection 
		/// and all its children - recursiv
		/// </summary>
		/// <param name="Controls">ControlCollection that is searched</param>
		/// <param name="Name">The control id, that is searched for</param>
		/// <returns>The found control or Null</returns>
		public static Control FindControl(ControlCollection Controls, string Name)
		{
			Control objReturnControl;

			foreach(Control objSubControl in Controls)
			{
				// The match ignores case and uses invariant culture. The search is depth-first: a
				// control is tested before its children, and the first hit in document order wins.
				// If Name is null, the first control without an ID matches.
				if(string.Compare(objSubControl.ID, Name, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					return objSubControl;
				else
				{
					objReturnControl	=	FindControl(objSubControl.Controls, Name);
					if(objReturnControl != null)
						return objReturnControl;
				}
			}
			// The search reached the end of this collection and all its descendants without a
			// match.
			return null;
		}

		protected static void AddControlAttribute(WebControl Control, string AttributeName, string AttributeValue)
		{
			// Merges a value into an existing attribute, joined by AttributeSpearator, so that
			// script handlers can stack. For example, onclick "a()" plus "b()" gives "a(); b()".
			// The value is skipped when it already appears anywhere in the current text, including
			// as part of a longer value.
			if(Control.Attributes[AttributeName] != null)
			{
				if(Control.Attributes[AttributeName].IndexOf(AttributeValue) == -1)
					Control.Attributes[AttributeName] = Control.Attributes[AttributeName] + AttributeSpearator + AttributeValue;
			}
			else
				Control.Attributes.Add(AttributeName, AttributeValue);
		}

		/// <summary>
		/// Creates a WebControl.Literal from the specified methods parameters
		/// </summary>
		/// <param name="Controls">The control collection, that the literal should be added to</param>
		/// <param name="Text">The content of that literal</param>
		/// <returns>The newly created literal</returns>
		public static Literal CreateLiteral(ControlCollection Controls, string Text)
		{
			Literal objLiteral	=	new Literal();
			objLiteral.Text		=	Text;
			if (Controls != null)
				Controls.Add(objLiteral); 

			return objLiteral; 
		}

		/// <summary>
		/// Adds some provider specific information into one of the controls
		/// </summary>
		protected static void AddProviderInfo(ControlCollection Controls)
		{
			CreateLiteral(Controls, CopyrightInfo);
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Runs on every init, after the base init, so each instance of this control and its
			// subclasses gets the notice as a child literal.
			AddProviderInfo(this.Controls);
		}

		public static HtmlInputHidden CreateHiddenField(ControlCollection Controls, string Name, string Value)
		{
			HtmlInputHidden objHiddenField	=	new HtmlInputHidden();
			// Name becomes the control ID, and Value is set even when null.
			objHiddenField.ID				=	Name;
			objHiddenField.Value			=	Value;
			
			if (Controls != null)
				Controls.Add(objHiddenField); 

			return objHiddenField;

		}

		public static string AddUrlArgument(string Url, string UrlArgumentName, string UrlArgumentValue)
		{
			// Sets or replaces one query argument. The argument is found by its name after '?' or
			// '&' and before '=', and only appended when the Url holds no such argument. Url must
			// not be null. For example, "page.aspx" with a=9 gives "page.aspx?a=9", and
			// "page.aspx?x=1" gives "page.aspx?x=1&a=9".
			int intArgument				=	Url.IndexOf("?" + UrlArgumentName + "=");
			if(intArgument == -1)
				intArgument				=	Url.IndexOf("&" + UrlArgumentName + "=");
			if(intArgument == -1)
				if(Url.IndexOf("?") != -1)
					Url				=	Url + "&" + UrlArgumentName + "=" + UrlArgumentValue;
				else
					Url				=	Url + "?" + UrlArgumentName + "=" + UrlArgumentValue;
			else
			{
				// The cut falls just past the argument's '='. For example, "page.aspx?a=1&b=2"
				// with a=9 keeps "page.aspx?a=", drops "1" up to the next '&', and gives
				// "page.aspx?a=9&b=2".
				int intCutHere			=	intArgument + UrlArgumentName.Length + 2;
				string strBegin			=	Url.Substring(0, intCutHere);
				string strEnd			=	Url.Substring(intCutHere, Url.Length - intCutHere);
				// When no '&' follows, the old value runs to the end of the Url and is dropped
				// entirely.
				if(strEnd.IndexOf("&") == -1)
					strEnd				=	string.Empty;
				else
					strEnd				=	strEnd.Substring(strEnd.IndexOf("&"), strEnd.Length - strEnd.IndexOf("&"));

				Url						=	strBegin + UrlArgumentValue + strEnd;
			}
			return Url;
		}
		
		#endregion

	}
}
