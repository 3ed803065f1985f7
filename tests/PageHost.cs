using System;
using System.IO;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using UIControl;

namespace UIControl.Tests
{
	/// <summary>
	/// A page that holds the controls under test beside an owner label, and runs them through the
	/// page lifecycle of one request.
	/// </summary>
	public class HostPage : Page
	{
		public Control[] Held;

		public Label Owner;

		// The held controls sit in a panel, not a server form, so nothing needs a browser.
		public override void VerifyRenderingInServerForm(Control control) {}

		protected override void OnInit(EventArgs e)
		{
			Panel Form		=	new Panel();
			Form.ID			=	"MainForm";
			Owner			=	BaseControl.CreateLabel(Form.Controls, "owner");
			Owner.ID		=	"Owner";
			Controls.Add(Form);
			foreach (Control HeldControl in Held)
				Form.Controls.Add(HeldControl);
			base.OnInit(e);
		}

		/// <summary>
		/// Runs a GET request through the page and gives the rendered HTML.
		/// </summary>
		public static string Render(HostPage Page, params Control[] Held)
		{
			StringWriter Writer	=	new StringWriter();
			Page.Held			=	Held;
			((IHttpHandler)Page).ProcessRequest(new HttpContext(new HttpRequest("page.aspx", "http://localhost/page.aspx", ""), new HttpResponse(Writer)));
			return Writer.ToString();
		}

		public static string Render(params Control[] Held)
		{
			return Render(new HostPage(), Held);
		}

		/// <summary>
		/// Clicks a menu item: raises the postback event on the link button that the menu built.
		/// </summary>
		public static void Click(Control Menu, string ItemName)
		{
			((IPostBackEventHandler)BaseControl.FindControl(Menu.Controls, "Command_" + ItemName)).RaisePostBackEvent(null);
		}
	}

	/// <summary>
	/// Mono's ASP.NET runtime in its own application domain, serving a copy of a web root (or an
	/// empty one) with a page written into it and the test assembly in bin/.
	/// </summary>
	public class WebHost : MarshalByRefObject
	{
		public static WebHost Start(string WebRoot, string PageName, string PageMarkup)
		{
			string Root	=	Path.Combine(Path.GetTempPath(), "uicontrol-" + Guid.NewGuid().ToString("N"));
			if (WebRoot != null)
			{
				foreach (string Folder in Directory.GetDirectories(WebRoot, "*", SearchOption.AllDirectories))
					Directory.CreateDirectory(Folder.Replace(WebRoot, Root));
				foreach (string File in Directory.GetFiles(WebRoot, "*", SearchOption.AllDirectories))
					System.IO.File.Copy(File, File.Replace(WebRoot, Root));
			}
			Directory.CreateDirectory(Path.Combine(Root, "bin"));
			foreach (string File in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
				System.IO.File.Copy(File, Path.Combine(Root, "bin", Path.GetFileName(File)), true);
			if (PageName != null)
				System.IO.File.WriteAllText(Path.Combine(Root, PageName), PageMarkup);
			return (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", Root);
		}

		public string Get(string PageName)
		{
			StringWriter Writer	=	new StringWriter();
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest(PageName, "", Writer));
			return Writer.ToString();
		}

		public string GlobalAsaxBaseType()
		{
			return BuildManager.GetGlobalAsaxType().BaseType.FullName;
		}
	}
}
