/*
 * Starts the program through its static Main and through the main window's menu, answering each
 * window as it appears. Main, given -p: and -w: switches plus an unknown argument, must show the
 * evaluation notice, then a message naming the bad argument, then the main window. That window
 * must show the tool path, with the working directory made current.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace VisualXsd.Tests
{
	public class StartTests : UiTest
	{
		[Fact]
		public void MainReadsSwitchesAndOpensTheWindow()
		{
			string workDir = NewFolder();
			string pathBox = null, currentDir = null;
			var args = new[] { "-p:" + Xsd, "-w:" + workDir, "bogus" };

			// Main returns only once the main window closes, so the answer reads the path and
			// current directory and then closes it.
			List<Form> seen = Answering(() => Call("Main", new object[] { args }), f => {
				if(f is MainForm) {
					pathBox = Find<TextBox>(f, "tbPgmPath").Text;
					currentDir = Environment.CurrentDirectory;
					f.Close();
				} else {
					f.DialogResult = DialogResult.OK;
				}
			});

			Assert.Equal(3, seen.Count);
			Assert.IsType<DlgEvaluation>(seen[0]);
			Assert.Equal("Invalid programargument: bogus", MessageOf(seen[1]));
			Assert.IsType<MainForm>(seen[2]);
			Assert.Equal(Xsd, pathBox);
			Assert.Equal(workDir, currentDir);
		}

		[Fact]
		public void HelpAboutOpensAndClosesTheAboutBox()
		{
			using(MainForm form = OpenMainForm(Xsd)) {
				List<Form> seen = Answering(() => MenuItem(form, "aboutToolStripMenuItem1").PerformClick(),
					f => f.DialogResult = DialogResult.OK);

				Assert.IsType<DlgAboutBox>(Assert.Single(seen));
				// OK hides the About box, while the main window stays open.
				Assert.False(seen[0].Visible);
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void FileExitClosesTheWindow()
		{
			// There is no using here, because the Exit item itself must dispose the window.
			MainForm form = OpenMainForm(Xsd);

			MenuItem(form, "exitToolStripMenuItem1").PerformClick();
			// Processes the pending close before checking that the form is disposed.
			Application.DoEvents();

			Assert.True(form.IsDisposed);
		}
	}
}
