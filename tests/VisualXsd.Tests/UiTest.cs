using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VisualXsd;
using Xunit;

// The tests share one licence file, one current directory and one X display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualXsd.Tests
{
	/// <summary>
	/// Reaches the program's start-up class, answers the dialogs it opens, and removes the
	/// evaluation licence before and after each test. Application.CommonAppDataPath and
	/// CommonAppDataRegistry belong to the test runner here, never to the program.
	/// </summary>
	public abstract class UiTest : IDisposable
	{
		/// <summary>Mono's own xsd.exe, the real tool the window runs here.</summary>
		protected const string Xsd = "/usr/lib/mono/4.5/xsd.exe";
		static readonly Type Program = typeof(MainForm).Assembly.GetType("VisualXsd.VisualXsdProgram");
		readonly string startDir = Environment.CurrentDirectory;

		protected UiTest() { ClearLicense(); }

		public void Dispose()
		{
			Environment.CurrentDirectory = startDir;
			ClearLicense();
		}

		protected static string LicensePath { get { return Application.CommonAppDataPath + "\\VisualXsdLicenseFile.xml"; } }

		static void ClearLicense()
		{
			File.Delete(LicensePath);
			Application.CommonAppDataRegistry.DeleteValue("Buildno", false);
		}

		protected static FNFrmw.FNProductKey ProdK { get { return (FNFrmw.FNProductKey)Program.GetField("ProdK").GetValue(null); } }

		protected static object Call(string method, params object[] args)
		{
			return Program.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
		}

		/// <summary>
		/// Runs the action on this thread and hands each window that it opens, once shown, to
		/// answer; returns them in the order they opened.
		/// </summary>
		protected static List<Form> Answering(Action action, Action<Form> answer)
		{
			var seen = new List<Form>();
			var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			using(var timer = new Timer { Interval = 50 }) {
				timer.Tick += (s, e) => {
					foreach(Form f in Application.OpenForms.Cast<Form>().ToList()) {
						if(f.Visible && known.Add(f)) {
							seen.Add(f);
							answer(f);
						}
					}
				};
				timer.Start();
				action();
			}
			return seen;
		}

		/// <summary>The text of a message box (Mono draws it itself) or of a form.</summary>
		protected static string MessageOf(Form f)
		{
			FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return text != null ? (string)text.GetValue(f) : f.Text;
		}

		protected static ToolStripItem MenuItem(Form form, string name)
		{
			return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Name == name);
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>Runs the licence check as a start does, with OK on its dialog.</summary>
		protected static bool LicenseCheck(List<DlgEvaluationModus> modes, DialogResult result = DialogResult.OK)
		{
			bool ok = false;
			Answering(() => ok = (bool)Call("LicenseCheck"), f => {
				modes.Add(ModeOf(f));
				f.DialogResult = result;
			});
			return ok;
		}

		/// <summary>The mode whose text the evaluation dialog shows.</summary>
		static DlgEvaluationModus ModeOf(Form dlg)
		{
			string text = Find<Label>(dlg, "labText").Text;
			return Enum.GetValues(typeof(DlgEvaluationModus)).Cast<DlgEvaluationModus>().Single(m => {
				using(var probe = new DlgEvaluation()) {
					probe.SetModus(m);
					return Find<Label>(probe, "labText").Text == text;
				}
			});
		}

		/// <summary>The main window as the program sets it up after the licence check, shown.</summary>
		protected static MainForm OpenMainForm(string xsdPath)
		{
			LicenseCheck(new List<DlgEvaluationModus>());
			var form = new MainForm();
			form.SetRunParameters(xsdPath, Environment.CurrentDirectory);
			form.Show();
			Application.DoEvents();
			return form;
		}

		protected static string NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}
	}
}
