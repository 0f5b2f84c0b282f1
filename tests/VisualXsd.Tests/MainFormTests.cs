/*
 * Drives the main window as a user would, finding text boxes, check boxes and buttons by name,
 * then clicking btExec. The tests check the built command line, the output text and which output
 * tab is selected. The input file's extension decides which option controls are enabled. Real runs
 * use the xsd tool, and other executables put into the program-path field check quoting, error
 * output and large output.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VisualXsd.Tests
{
	public class MainFormTests : UiTest
	{
		/// <summary>
		/// Takes the direct children of every control named panel1 and of the form itself. It keeps
		/// the enabled ones whose names start with cbOption or rbOption and sorts the names, so the
		/// comparison does not depend on control order.
		/// </summary>
		static string[] EnabledOptions(Form form)
		{
			return form.Controls.Find("panel1", true).Concat(new[] { form }).SelectMany(c => c.Controls.Cast<Control>())
				.Where(c => (c.Name.StartsWith("cbOption") || c.Name.StartsWith("rbOption")) && c.Enabled)
				.Select(c => c.Name).OrderBy(n => n).ToArray();
		}

		/// <summary>
		/// The input text is set before the click, so the window's reaction to the new file name
		/// has already run.
		/// </summary>
		static void Execute(Form form, string input)
		{
			Find<TextBox>(form, "tbInputFile").Text = input;
			Find<Button>(form, "btExec").PerformClick();
		}

		[Fact]
		public void InputFileTypeEnablesTheOptionsThatFit()
		{
			using(MainForm form = OpenMainForm(Xsd)) {
				var input = Find<TextBox>(form, "tbInputFile");
				var classes = Find<RadioButton>(form, "rbOptionClasses");
				var ns = Find<CheckBox>(form, "cbOptionNamespace");
				var output = Find<CheckBox>(form, "cbOptionOutput");

				// An .xsd file enables the class/dataset choice with all its options, and Classes
				// comes preselected.
				input.Text = "orders.xsd";
				Assert.Equal(new[] { "cbOptionElement", "cbOptionEnableDataBinding", "cbOptionFields", "cbOptionLanguage", "cbOptionNamespace",
					"cbOptionOrder", "cbOptionOutput", "cbOptionUri", "rbOptionClasses", "rbOptionDataset" }, EnabledOptions(form));
				Assert.True(classes.Checked);
				ns.Checked = true;
				output.Checked = true;

				// Switching to .dll unchecks options that no longer apply, such as Classes and
				// Namespace, while Output, still enabled, stays checked.
				input.Text = "orders.dll";
				Assert.Equal(new[] { "cbOptionOutput", "cbOptionTypeName" }, EnabledOptions(form));
				Assert.False(classes.Checked);
				Assert.False(ns.Checked);
				Assert.True(output.Checked);

				input.Text = "orders.exe";
				Assert.Equal(new[] { "cbOptionOutput", "cbOptionTypeName" }, EnabledOptions(form));
				foreach(string name in new[] { "orders.xml", "orders.xdr" }) {
					input.Text = name;
					Assert.Equal(new[] { "cbOptionOutput" }, EnabledOptions(form));
				}
				// A name with no extension enables no option at all.
				input.Text = "orders";
				Assert.Empty(EnabledOptions(form));
			}
		}

		[Fact]
		public void ExecuteRunsXsdWithTheChosenOptions()
		{
			string folder = NewFolder();
			string schema = Path.Combine(folder, "orders.xsd");
			string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
			File.WriteAllText(schema, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='order'><xs:complexType><xs:sequence>"
				+ "<xs:element name='id' type='xs:int'/></xs:sequence></xs:complexType></xs:element></xs:schema>");

			using(MainForm form = OpenMainForm(Xsd)) {
				Find<TextBox>(form, "tbInputFile").Text = schema;
				Find<CheckBox>(form, "cbOptionNamespace").Checked = true;
				Find<TextBox>(form, "tbNamespaceName").Text = "Orders";
				Find<CheckBox>(form, "cbOptionOutput").Checked = true;
				Find<TextBox>(form, "tbOutputDirName").Text = output;
				Find<CheckBox>(form, "cbOptionLanguage").Checked = true;
				// Picks the VB entry from the list, as a user does
				var language = Find<ComboBox>(form, "clbLanguage");
				// FindString returns the first entry whose text starts with "VB".
				language.SelectedIndex = language.FindString("VB");
				Find<Button>(form, "btExec").PerformClick();

				// The expected command is the tool path, then the quoted input, then /c, then each
				// option quoted in the order l, n, o. Namespace was checked before Language, so
				// this order comes from the window, not from the order of clicks.
				Assert.Equal(Xsd + " \"" + schema + "\" /c \"/l:VB\" \"/n:Orders\" \"/o:" + output + "\"", Find<TextBox>(form, "tbXsdCmd").Text);
				Assert.Contains("Written file " + Path.Combine(output, "orders.vb"), Find<TextBox>(form, "tbExecuteResult").Text);
				Assert.Equal("tabPageResult", Find<TabControl>(form, "tabOutput").SelectedTab.Name);
				Assert.Contains("Namespace Orders", File.ReadAllText(Path.Combine(output, "orders.vb")));
			}
		}

		[Fact]
		public void CommandLineDropsQuotesAndDoublesTrailingBackslashes()
		{
			using(MainForm form = OpenMainForm("/bin/echo")) {
				// The input C:\in"put\ loses its quote to become C:\input\. Its trailing backslash
				// is then doubled, giving "C:\input\\", so the closing quote is not escaped.
				Execute(form, @"C:\in""put\");

				Assert.Equal(@"/bin/echo ""C:\input\\""", Find<TextBox>(form, "tbXsdCmd").Text);
			}
		}

		[Fact]
		public void ExecuteChecksItsInputBeforeRunning()
		{
			using(MainForm form = OpenMainForm(Xsd)) {
				var messages = new List<string>();
				// Two message boxes are expected in turn: one for the empty input, then one for
				// the namespace checked without a name.
				Answering(() => {
					Execute(form, "");
					Find<TextBox>(form, "tbInputFile").Text = "orders.xsd";
					Find<CheckBox>(form, "cbOptionNamespace").Checked = true;
					Find<Button>(form, "btExec").PerformClick();
				}, f => {
					messages.Add(MessageOf(f));
					f.DialogResult = DialogResult.OK;
				});

				Assert.Equal(new[] { "Missing input filename", "Namespace option is checked, but no namespace name is spesified" }, messages.ToArray());
				// Neither attempt ran the tool, so the command box stays empty and the output tabs
				// stay hidden.
				Assert.Equal("", Find<TextBox>(form, "tbXsdCmd").Text);
				Assert.False(Find<TabControl>(form, "tabOutput").Visible);
			}
		}

		[Fact]
		public void ErrorOutputShowsOnTheErrorsTab()
		{
			string folder = NewFolder();
			string data = Path.Combine(folder, "data.txt");
			string tool = Path.Combine(folder, "tool.sh");
			// 35000 lines of "x\n" make 70000 characters.
			File.WriteAllText(data, string.Concat(Enumerable.Repeat("x\n", 35000)));
			// Writes more than a pipe holds to each stream; timeout ends it when nothing reads them
			File.WriteAllText(tool, "timeout 10 cat '" + data + "'; timeout 10 cat '" + data + "' >&2\n");

			// A program path that does not exist still ends on the errors tab with some text.
			using(MainForm form = OpenMainForm(Path.Combine(folder, "missing"))) {
				var tab = Find<TabControl>(form, "tabOutput");
				var error = Find<TextBox>(form, "tbExecuteError");
				Execute(form, tool);
				Assert.Equal("tabPageError", tab.SelectedTab.Name);
				Assert.NotEmpty(error.Text);

				Find<TextBox>(form, "tbPgmPath").Text = "/bin/ls";
				// ls names the missing file in what it writes to its error stream.
				Execute(form, "/nonexistent/missing.xml");
				Assert.Equal("tabPageError", tab.SelectedTab.Name);
				Assert.Contains("missing.xml", error.Text);

				Find<TextBox>(form, "tbPgmPath").Text = "/bin/sh";
				Execute(form, tool);
				// Both streams arrive in full, 35000 times two characters each. If either stream
				// were left unread while the process ran, timeout would stop cat and the counts
				// would fall short.
				Assert.Equal(70000, Find<TextBox>(form, "tbExecuteResult").Text.Length);
				Assert.Equal(70000, error.Text.Length);
			}
		}
	}
}
