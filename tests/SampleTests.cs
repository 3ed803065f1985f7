/*
 * Starts the sample web application from a folder found relative to the test output directory,
 * then requests its default page. It also checks that global.asax resolves to the sample's Global
 * class.
 */
using System;
using System.IO;
using Xunit;

namespace UIControl.Tests
{
	public class SampleTests
	{
		[Fact]
		public void GlobalAsaxLoadsTheApplicationClassWhenTheApplicationStarts()
		{
			string WebRoot	=	Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../PopupMenuControlSample"));
			WebHost Host	=	WebHost.Start(WebRoot, null, null);

			Assert.Contains("No menu item has been clicked yet.", Host.Get("_default.aspx"));
			Assert.Equal("PopupMenuControlSample.Global", Host.GlobalAsaxBaseType());
		}
	}
}
