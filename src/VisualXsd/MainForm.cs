/*
 * Wraps a command-line schema tool in a Windows form. The user picks the tool's path and an input
 * file, ticks switches, and presses Execute to run the tool and see its output. Typing or browsing
 * an input file sets CurrentFileType from the file's extension. CheckFileType then enables only
 * the switches that fit that type, clears the others, and shows the value boxes of ticked
 * switches. Execute goes through ExecuteCmd, which asks ValidateInputAndBuildParameters for the
 * argument string, starts the tool with both output streams redirected and fills the result, error
 * and command tabs. SetRunParameters should be called before the form is shown, because the browse
 * dialogs start in WorkingDir.
 */
namespace VisualXsd {
	using System;
	using System.Drawing;
	using System.IO;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using System.Diagnostics;
	using System.Xml.Schema;
	using System.Threading;

	public class MainForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox tbInputFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btBrowseInput;
		private System.Windows.Forms.CheckBox cbOptionElement;
		private System.Windows.Forms.TextBox tbElementName;
		private System.Windows.Forms.CheckBox cbOptionOrder;
		private System.Windows.Forms.CheckBox cbOptionEnableDataBinding;
		private System.Windows.Forms.CheckBox cbOptionLanguage;
		private System.Windows.Forms.ComboBox clbLanguage;
		private System.Windows.Forms.CheckBox cbOptionNamespace;
		private System.Windows.Forms.TextBox tbNamespaceName;
		private System.Windows.Forms.CheckBox cbOptionOutput;
		private System.Windows.Forms.TextBox tbOutputDirName;
		private System.Windows.Forms.TextBox tbTypeName;
		private System.Windows.Forms.CheckBox cbOptionTypeName;
		private System.Windows.Forms.TextBox tbUriName;
		private System.Windows.Forms.CheckBox cbOptionUri;
		private System.Windows.Forms.Button btBrowseOutput;
		private System.Windows.Forms.CheckBox cbOptionFields;
		private System.Windows.Forms.Button btExec;
		private System.Windows.Forms.TextBox tbExecuteResult;
		private System.Windows.Forms.TextBox tbPgmPath;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbExecuteError;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TabControl tabOutput;
		private System.Windows.Forms.TabPage tabPageResult;
		private System.Windows.Forms.TabPage tabPageError;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem winXsdWebHomepageToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel LabLicense;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton rbOptionDataset;
		private System.Windows.Forms.RadioButton rbOptionClasses;
		/// <summary>
		/// Folder the output and input browse dialogs open in; it is set only by SetRunParameters
		/// and stays null until then.
		/// </summary>
		private string WorkingDir;
		/// <summary>
		/// Kind of input file as judged from the extension in tbInputFile; tbInputFile_TextChanged
		/// writes it and CheckFileType and ValidateInputAndBuildParameters read it.
		/// </summary>
		private WinXsdFileType CurrentFileType;
		private System.Windows.Forms.Button btBrowseXsd;
		private TabPage tabPageCmd;
		private TextBox tbXsdCmd;
		private ToolStripMenuItem helpToolStripMenuItem1;
		private ToolTip toolTip;
		private ToolStripMenuItem buyNowToolStripMenuItem;
		private ToolStripMenuItem fileToolStripMenuItem1;
		private ToolStripMenuItem exitToolStripMenuItem1;
		private ToolStripMenuItem helpToolStripMenuItem2;
		private ToolStripMenuItem aboutToolStripMenuItem1;
		private ToolStripMenuItem helpToolStripMenuItem3;
		private ToolStripMenuItem buyNowToolStripMenuItem1;
		private ToolStripMenuItem webHomePageToolStripMenuItem;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private StatusStrip StatStrip;
		private ToolStripStatusLabel toolStripStatusLabel2;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The components container owns the ToolTip, so disposing it here releases the tooltip
			// along with the form.
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tbInputFile = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btBrowseInput = new System.Windows.Forms.Button();
			this.cbOptionElement = new System.Windows.Forms.CheckBox();
			this.tbElementName = new System.Windows.Forms.TextBox();
			this.cbOptionOrder = new System.Windows.Forms.CheckBox();
			this.cbOptionEnableDataBinding = new System.Windows.Forms.CheckBox();
			this.cbOptionLanguage = new System.Windows.Forms.CheckBox();
			this.clbLanguage = new System.Windows.Forms.ComboBox();
			this.cbOptionNamespace = new System.Windows.Forms.CheckBox();
			this.tbNamespaceName = new System.Windows.Forms.TextBox();
			this.cbOptionOutput = new System.Windows.Forms.CheckBox();
			this.tbOutputDirName = new System.Windows.Forms.TextBox();
			this.tbTypeName = new System.Windows.Forms.TextBox();
			this.cbOptionTypeName = new System.Windows.Forms.CheckBox();
			this.tbUriName = new System.Windows.Forms.TextBox();
			this.cbOptionUri = new System.Windows.Forms.CheckBox();
			this.btBrowseOutput = new System.Windows.Forms.Button();
			this.cbOptionFields = new System.Windows.Forms.CheckBox();
			this.btExec = new System.Windows.Forms.Button();
			this.tbExecuteResult = new System.Windows.Forms.TextBox();
			this.tbPgmPath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbExecuteError = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbOptionDataset = new System.Windows.Forms.RadioButton();
			this.rbOptionClasses = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btBrowseXsd = new System.Windows.Forms.Button();
			this.tabOutput = new System.Windows.Forms.TabControl();
			this.tabPageResult = new System.Windows.Forms.TabPage();
			this.tabPageError = new System.Windows.Forms.TabPage();
			this.tabPageCmd = new System.Windows.Forms.TabPage();
			this.tbXsdCmd = new System.Windows.Forms.TextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.webHomePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buyNowToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.winXsdWebHomepageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.buyNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LabLicense = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabOutput.SuspendLayout();
			this.tabPageResult.SuspendLayout();
			this.tabPageError.SuspendLayout();
			this.tabPageCmd.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.StatStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbInputFile
			// 
			this.tbInputFile.Location = new System.Drawing.Point(85, 125);
			this.tbInputFile.Name = "tbInputFile";
			this.tbInputFile.Size = new System.Drawing.Size(587, 20);
			this.tbInputFile.TabIndex = 0;
			this.tbInputFile.TextChanged += new System.EventHandler(this.tbInputFile_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Filename:";
			// 
			// btBrowseInput
			// 
			this.btBrowseInput.Location = new System.Drawing.Point(678, 125);
			this.btBrowseInput.Name = "btBrowseInput";
			this.btBrowseInput.Size = new System.Drawing.Size(75, 23);
			this.btBrowseInput.TabIndex = 2;
			this.btBrowseInput.Text = "Browse";
			this.btBrowseInput.UseVisualStyleBackColor = true;
			this.btBrowseInput.Click += new System.EventHandler(this.btBrowseInput_Click);
			// 
			// cbOptionElement
			// 
			this.cbOptionElement.AutoSize = true;
			this.cbOptionElement.Location = new System.Drawing.Point(86, 258);
			this.cbOptionElement.Name = "cbOptionElement";
			this.cbOptionElement.Size = new System.Drawing.Size(244, 17);
			this.cbOptionElement.TabIndex = 5;
			this.cbOptionElement.Text = "/e /element - Element from schema to process";
			this.cbOptionElement.UseVisualStyleBackColor = true;
			this.cbOptionElement.CheckedChanged += new System.EventHandler(this.cbOptionElement_CheckedChanged);
			// 
			// tbElementName
			// 
			this.tbElementName.Location = new System.Drawing.Point(395, 255);
			this.tbElementName.Name = "tbElementName";
			this.tbElementName.Size = new System.Drawing.Size(277, 20);
			this.tbElementName.TabIndex = 6;
			// 
			// cbOptionOrder
			// 
			this.cbOptionOrder.AutoSize = true;
			this.cbOptionOrder.Location = new System.Drawing.Point(86, 320);
			this.cbOptionOrder.Name = "cbOptionOrder";
			this.cbOptionOrder.Size = new System.Drawing.Size(327, 17);
			this.cbOptionOrder.TabIndex = 7;
			this.cbOptionOrder.Text = "/order - Generate explicit order indetifiers on all particle members";
			this.cbOptionOrder.UseVisualStyleBackColor = true;
			// 
			// cbOptionEnableDataBinding
			// 
			this.cbOptionEnableDataBinding.AutoSize = true;
			this.cbOptionEnableDataBinding.Location = new System.Drawing.Point(86, 351);
			this.cbOptionEnableDataBinding.Name = "cbOptionEnableDataBinding";
			this.cbOptionEnableDataBinding.Size = new System.Drawing.Size(576, 17);
			this.cbOptionEnableDataBinding.TabIndex = 8;
			this.cbOptionEnableDataBinding.Text = "/edb /enableDataBinding - Implement InotifyPropertyChanged interface on all gener" +
    "ated types to enable data binding";
			this.cbOptionEnableDataBinding.UseVisualStyleBackColor = true;
			// 
			// cbOptionLanguage
			// 
			this.cbOptionLanguage.AutoSize = true;
			this.cbOptionLanguage.Location = new System.Drawing.Point(86, 382);
			this.cbOptionLanguage.Name = "cbOptionLanguage";
			this.cbOptionLanguage.Size = new System.Drawing.Size(304, 17);
			this.cbOptionLanguage.TabIndex = 9;
			this.cbOptionLanguage.Text = "/l /language - The language to use for the generated Code";
			this.cbOptionLanguage.UseVisualStyleBackColor = true;
			this.cbOptionLanguage.CheckedChanged += new System.EventHandler(this.cbOptionLanguage_CheckedChanged);
			// 
			// clbLanguage
			// 
			this.clbLanguage.FormattingEnabled = true;
			this.clbLanguage.Items.AddRange(new object[] {
            "CS",
            "VB",
            "JS",
            "VJS",
            "CPP"});
			this.clbLanguage.Location = new System.Drawing.Point(395, 378);
			this.clbLanguage.Name = "clbLanguage";
			this.clbLanguage.Size = new System.Drawing.Size(91, 21);
			this.clbLanguage.TabIndex = 10;
			// 
			// cbOptionNamespace
			// 
			this.cbOptionNamespace.AutoSize = true;
			this.cbOptionNamespace.Location = new System.Drawing.Point(86, 413);
			this.cbOptionNamespace.Name = "cbOptionNamespace";
			this.cbOptionNamespace.Size = new System.Drawing.Size(300, 17);
			this.cbOptionNamespace.TabIndex = 11;
			this.cbOptionNamespace.Text = "/n /namespace - The namespace for generated class files";
			this.cbOptionNamespace.UseVisualStyleBackColor = true;
			this.cbOptionNamespace.CheckedChanged += new System.EventHandler(this.cbOptionNamespace_CheckedChanged);
			// 
			// tbNamespaceName
			// 
			this.tbNamespaceName.Location = new System.Drawing.Point(395, 410);
			this.tbNamespaceName.Name = "tbNamespaceName";
			this.tbNamespaceName.Size = new System.Drawing.Size(277, 20);
			this.tbNamespaceName.TabIndex = 12;
			// 
			// cbOptionOutput
			// 
			this.cbOptionOutput.AutoSize = true;
			this.cbOptionOutput.Location = new System.Drawing.Point(86, 444);
			this.cbOptionOutput.Name = "cbOptionOutput";
			this.cbOptionOutput.Size = new System.Drawing.Size(227, 17);
			this.cbOptionOutput.TabIndex = 13;
			this.cbOptionOutput.Text = "/out - The output directory to create files in";
			this.cbOptionOutput.UseVisualStyleBackColor = true;
			this.cbOptionOutput.CheckedChanged += new System.EventHandler(this.cbOptionOutput_CheckedChanged);
			// 
			// tbOutputDirName
			// 
			this.tbOutputDirName.Location = new System.Drawing.Point(395, 441);
			this.tbOutputDirName.Name = "tbOutputDirName";
			this.tbOutputDirName.Size = new System.Drawing.Size(277, 20);
			this.tbOutputDirName.TabIndex = 14;
			// 
			// tbTypeName
			// 
			this.tbTypeName.Location = new System.Drawing.Point(395, 472);
			this.tbTypeName.Name = "tbTypeName";
			this.tbTypeName.Size = new System.Drawing.Size(277, 20);
			this.tbTypeName.TabIndex = 16;
			// 
			// cbOptionTypeName
			// 
			this.cbOptionTypeName.AutoSize = true;
			this.cbOptionTypeName.Location = new System.Drawing.Point(86, 475);
			this.cbOptionTypeName.Name = "cbOptionTypeName";
			this.cbOptionTypeName.Size = new System.Drawing.Size(265, 17);
			this.cbOptionTypeName.TabIndex = 15;
			this.cbOptionTypeName.Text = "/type - Type from assambly to generate schema for";
			this.cbOptionTypeName.UseVisualStyleBackColor = true;
			this.cbOptionTypeName.CheckedChanged += new System.EventHandler(this.cbOptionTypeName_CheckedChanged);
			// 
			// tbUriName
			// 
			this.tbUriName.Location = new System.Drawing.Point(395, 503);
			this.tbUriName.Name = "tbUriName";
			this.tbUriName.Size = new System.Drawing.Size(277, 20);
			this.tbUriName.TabIndex = 18;
			// 
			// cbOptionUri
			// 
			this.cbOptionUri.AutoSize = true;
			this.cbOptionUri.Location = new System.Drawing.Point(86, 506);
			this.cbOptionUri.Name = "cbOptionUri";
			this.cbOptionUri.Size = new System.Drawing.Size(236, 17);
			this.cbOptionUri.TabIndex = 17;
			this.cbOptionUri.Text = "/uri - Uri of elements from schema to process";
			this.cbOptionUri.UseVisualStyleBackColor = true;
			this.cbOptionUri.CheckedChanged += new System.EventHandler(this.cbOptionUri_CheckedChanged);
			// 
			// btBrowseOutput
			// 
			this.btBrowseOutput.Location = new System.Drawing.Point(678, 441);
			this.btBrowseOutput.Name = "btBrowseOutput";
			this.btBrowseOutput.Size = new System.Drawing.Size(75, 23);
			this.btBrowseOutput.TabIndex = 19;
			this.btBrowseOutput.Text = "Browse";
			this.btBrowseOutput.UseVisualStyleBackColor = true;
			this.btBrowseOutput.Click += new System.EventHandler(this.btBrowseOutput_Click);
			// 
			// cbOptionFields
			// 
			this.cbOptionFields.AutoSize = true;
			this.cbOptionFields.Location = new System.Drawing.Point(85, 289);
			this.cbOptionFields.Name = "cbOptionFields";
			this.cbOptionFields.Size = new System.Drawing.Size(238, 17);
			this.cbOptionFields.TabIndex = 20;
			this.cbOptionFields.Text = "/f /fields - Generate fields insted of properties";
			this.cbOptionFields.UseVisualStyleBackColor = true;
			// 
			// btExec
			// 
			this.btExec.Location = new System.Drawing.Point(706, 556);
			this.btExec.Name = "btExec";
			this.btExec.Size = new System.Drawing.Size(75, 23);
			this.btExec.TabIndex = 21;
			this.btExec.Text = "Execute";
			this.btExec.UseVisualStyleBackColor = true;
			this.btExec.Click += new System.EventHandler(this.btExec_Click);
			// 
			// tbExecuteResult
			// 
			this.tbExecuteResult.Location = new System.Drawing.Point(3, 3);
			this.tbExecuteResult.Multiline = true;
			this.tbExecuteResult.Name = "tbExecuteResult";
			this.tbExecuteResult.ReadOnly = true;
			this.tbExecuteResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbExecuteResult.Size = new System.Drawing.Size(753, 86);
			this.tbExecuteResult.TabIndex = 22;
			// 
			// tbPgmPath
			// 
			this.tbPgmPath.Location = new System.Drawing.Point(85, 59);
			this.tbPgmPath.Name = "tbPgmPath";
			this.tbPgmPath.Size = new System.Drawing.Size(587, 20);
			this.tbPgmPath.TabIndex = 23;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(47, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 13);
			this.label2.TabIndex = 24;
			this.label2.Text = "Path:";
			// 
			// tbExecuteError
			// 
			this.tbExecuteError.Location = new System.Drawing.Point(3, 3);
			this.tbExecuteError.Multiline = true;
			this.tbExecuteError.Name = "tbExecuteError";
			this.tbExecuteError.ReadOnly = true;
			this.tbExecuteError.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbExecuteError.Size = new System.Drawing.Size(753, 87);
			this.tbExecuteError.TabIndex = 25;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Location = new System.Drawing.Point(11, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(770, 378);
			this.groupBox1.TabIndex = 26;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Program options:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbOptionDataset);
			this.panel1.Controls.Add(this.rbOptionClasses);
			this.panel1.Location = new System.Drawing.Point(52, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(690, 57);
			this.panel1.TabIndex = 0;
			// 
			// rbOptionDataset
			// 
			this.rbOptionDataset.AutoSize = true;
			this.rbOptionDataset.Location = new System.Drawing.Point(22, 34);
			this.rbOptionDataset.Name = "rbOptionDataset";
			this.rbOptionDataset.Size = new System.Drawing.Size(307, 17);
			this.rbOptionDataset.TabIndex = 1;
			this.rbOptionDataset.TabStop = true;
			this.rbOptionDataset.Text = "/d /dataset - Generate sub-classed DataSet for this schema";
			this.rbOptionDataset.UseVisualStyleBackColor = true;
			// 
			// rbOptionClasses
			// 
			this.rbOptionClasses.AutoSize = true;
			this.rbOptionClasses.Location = new System.Drawing.Point(22, 13);
			this.rbOptionClasses.Name = "rbOptionClasses";
			this.rbOptionClasses.Size = new System.Drawing.Size(244, 17);
			this.rbOptionClasses.TabIndex = 0;
			this.rbOptionClasses.TabStop = true;
			this.rbOptionClasses.Text = "/c /classes - Generate classes for this schema";
			this.rbOptionClasses.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(11, 103);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(770, 55);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Input file (*.xsd, *.exe, *.dll, *.xml, *.xdr)";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btBrowseXsd);
			this.groupBox3.Location = new System.Drawing.Point(11, 40);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(770, 55);
			this.groupBox3.TabIndex = 28;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Path and filename for the xsd.exe program:";
			// 
			// btBrowseXsd
			// 
			this.btBrowseXsd.Location = new System.Drawing.Point(668, 16);
			this.btBrowseXsd.Name = "btBrowseXsd";
			this.btBrowseXsd.Size = new System.Drawing.Size(75, 23);
			this.btBrowseXsd.TabIndex = 3;
			this.btBrowseXsd.Text = "Browse";
			this.btBrowseXsd.UseVisualStyleBackColor = true;
			this.btBrowseXsd.Click += new System.EventHandler(this.btBrowseXsd_Click);
			// 
			// tabOutput
			// 
			this.tabOutput.Controls.Add(this.tabPageResult);
			this.tabOutput.Controls.Add(this.tabPageError);
			this.tabOutput.Controls.Add(this.tabPageCmd);
			this.tabOutput.Location = new System.Drawing.Point(12, 585);
			this.tabOutput.Name = "tabOutput";
			this.tabOutput.Padding = new System.Drawing.Point(30, 3);
			this.tabOutput.SelectedIndex = 0;
			this.tabOutput.ShowToolTips = true;
			this.tabOutput.Size = new System.Drawing.Size(769, 118);
			this.tabOutput.TabIndex = 29;
			// 
			// tabPageResult
			// 
			this.tabPageResult.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageResult.Controls.Add(this.tbExecuteResult);
			this.tabPageResult.Location = new System.Drawing.Point(4, 22);
			this.tabPageResult.Name = "tabPageResult";
			this.tabPageResult.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageResult.Size = new System.Drawing.Size(761, 92);
			this.tabPageResult.TabIndex = 0;
			this.tabPageResult.Text = "Xsd result";
			this.tabPageResult.ToolTipText = "show the output (result) from the Xsd.Exe program";
			// 
			// tabPageError
			// 
			this.tabPageError.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageError.Controls.Add(this.tbExecuteError);
			this.tabPageError.Location = new System.Drawing.Point(4, 22);
			this.tabPageError.Name = "tabPageError";
			this.tabPageError.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageError.Size = new System.Drawing.Size(761, 92);
			this.tabPageError.TabIndex = 1;
			this.tabPageError.Text = "Xsd errors";
			this.tabPageError.ToolTipText = "Show errors generated by the Xsd.exe program";
			// 
			// tabPageCmd
			// 
			this.tabPageCmd.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageCmd.Controls.Add(this.tbXsdCmd);
			this.tabPageCmd.Location = new System.Drawing.Point(4, 22);
			this.tabPageCmd.Name = "tabPageCmd";
			this.tabPageCmd.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCmd.Size = new System.Drawing.Size(761, 92);
			this.tabPageCmd.TabIndex = 2;
			this.tabPageCmd.Text = "Xsd cmd ";
			this.tabPageCmd.ToolTipText = "Show the xsd.exe cmd";
			// 
			// tbXsdCmd
			// 
			this.tbXsdCmd.Location = new System.Drawing.Point(3, 3);
			this.tbXsdCmd.Multiline = true;
			this.tbXsdCmd.Name = "tbXsdCmd";
			this.tbXsdCmd.ReadOnly = true;
			this.tbXsdCmd.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbXsdCmd.Size = new System.Drawing.Size(756, 86);
			this.tbXsdCmd.TabIndex = 23;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.helpToolStripMenuItem2});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(793, 24);
			this.menuStrip1.TabIndex = 30;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem1
			// 
			this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem1});
			this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
			this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem1.Text = "File";
			// 
			// exitToolStripMenuItem1
			// 
			this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
			this.exitToolStripMenuItem1.Size = new System.Drawing.Size(103, 22);
			this.exitToolStripMenuItem1.Text = "Exit";
			this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
			// 
			// helpToolStripMenuItem2
			// 
			this.helpToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem1,
            this.helpToolStripMenuItem3,
            this.webHomePageToolStripMenuItem,
            this.buyNowToolStripMenuItem1});
			this.helpToolStripMenuItem2.Name = "helpToolStripMenuItem2";
			this.helpToolStripMenuItem2.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem2.Text = "Help";
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(203, 22);
			this.aboutToolStripMenuItem1.Text = "About ...";
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
			// 
			// helpToolStripMenuItem3
			// 
			this.helpToolStripMenuItem3.Name = "helpToolStripMenuItem3";
			this.helpToolStripMenuItem3.Size = new System.Drawing.Size(203, 22);
			this.helpToolStripMenuItem3.Text = "Help ...";
			this.helpToolStripMenuItem3.Click += new System.EventHandler(this.helpToolStripMenuItem3_Click);
			// 
			// webHomePageToolStripMenuItem
			// 
			this.webHomePageToolStripMenuItem.Name = "webHomePageToolStripMenuItem";
			this.webHomePageToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.webHomePageToolStripMenuItem.Text = "VisualXSD Home Page ...";
			this.webHomePageToolStripMenuItem.Click += new System.EventHandler(this.webHomePageToolStripMenuItem_Click);
			// 
			// buyNowToolStripMenuItem1
			// 
			this.buyNowToolStripMenuItem1.Name = "buyNowToolStripMenuItem1";
			this.buyNowToolStripMenuItem1.Size = new System.Drawing.Size(203, 22);
			this.buyNowToolStripMenuItem1.Text = "Buy now ...";
			this.buyNowToolStripMenuItem1.Click += new System.EventHandler(this.buyNowToolStripMenuItem1_Click);
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// helpToolStripMenuItem1
			// 
			this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
			this.helpToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
			// 
			// winXsdWebHomepageToolStripMenuItem
			// 
			this.winXsdWebHomepageToolStripMenuItem.Name = "winXsdWebHomepageToolStripMenuItem";
			this.winXsdWebHomepageToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// buyNowToolStripMenuItem
			// 
			this.buyNowToolStripMenuItem.Name = "buyNowToolStripMenuItem";
			this.buyNowToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// LabLicense
			// 
			this.LabLicense.Name = "LabLicense";
			this.LabLicense.Size = new System.Drawing.Size(109, 17);
			this.LabLicense.Text = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// StatStrip
			// 
			this.StatStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2});
			this.StatStrip.Location = new System.Drawing.Point(0, 709);
			this.StatStrip.Name = "StatStrip";
			this.StatStrip.Size = new System.Drawing.Size(793, 22);
			this.StatStrip.TabIndex = 31;
			this.StatStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(92, 17);
			this.toolStripStatusLabel2.Text = "toolStripStatLabel";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(793, 731);
			this.Controls.Add(this.StatStrip);
			this.Controls.Add(this.tabOutput);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btExec);
			this.Controls.Add(this.cbOptionFields);
			this.Controls.Add(this.btBrowseOutput);
			this.Controls.Add(this.tbUriName);
			this.Controls.Add(this.cbOptionUri);
			this.Controls.Add(this.tbTypeName);
			this.Controls.Add(this.cbOptionTypeName);
			this.Controls.Add(this.tbOutputDirName);
			this.Controls.Add(this.cbOptionOutput);
			this.Controls.Add(this.tbNamespaceName);
			this.Controls.Add(this.cbOptionNamespace);
			this.Controls.Add(this.clbLanguage);
			this.Controls.Add(this.cbOptionLanguage);
			this.Controls.Add(this.cbOptionEnableDataBinding);
			this.Controls.Add(this.cbOptionOrder);
			this.Controls.Add(this.tbElementName);
			this.Controls.Add(this.cbOptionElement);
			this.Controls.Add(this.btBrowseInput);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbInputFile);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.tbPgmPath);
			this.Controls.Add(this.groupBox3);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "VisualXSD";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.tabOutput.ResumeLayout(false);
			this.tabPageResult.ResumeLayout(false);
			this.tabPageResult.PerformLayout();
			this.tabPageError.ResumeLayout(false);
			this.tabPageError.PerformLayout();
			this.tabPageCmd.ResumeLayout(false);
			this.tabPageCmd.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.StatStrip.ResumeLayout(false);
			this.StatStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public MainForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// No input file is known yet, so every switch starts disabled below; CheckFileType
			// enables them once a recognised extension is typed or browsed.
			CurrentFileType = WinXsdFileType.none;
			//
			this.clbLanguage.Visible = false;
			this.tbElementName.Visible = false;
			this.tbNamespaceName.Visible = false;
			this.tbOutputDirName.Visible = false;
			this.btBrowseOutput.Visible = false;
			this.tbTypeName.Visible = false;
			this.tbUriName.Visible = false;
			this.tabOutput.Visible = false;
			//
			this.rbOptionClasses.Enabled = false;
			this.rbOptionDataset.Enabled = false;
			this.cbOptionElement.Enabled = false;
			this.cbOptionLanguage.Enabled = false;
			this.cbOptionNamespace.Enabled = false;
			this.cbOptionUri.Enabled = false;
			this.cbOptionTypeName.Enabled = false;
			this.cbOptionEnableDataBinding.Enabled = false;
			this.cbOptionFields.Enabled = false;
			this.cbOptionOrder.Enabled = false;
			this.cbOptionOutput.Enabled = false;
		}

		private void Form1_Load(object sender, System.EventArgs e) {
			//
			// Check license
			if(!VisualXsdProgram.ProdK.IsEvalKey && VisualXsdProgram.ProdK.IsValidKey) {
				// StatStrip holds a single item, toolStripStatusLabel2, so Items[0] is that label
				// in every branch below.
				this.StatStrip.Items[0].Text = "License to: " + VisualXsdProgram.ProdK.CompanyName;
			} else {
				// Reached for an evaluation key or an invalid key; the title suffix is added in
				// both cases.
				this.Text += " - Evaluation version";
				// An invalid key is reported the same way as an expired one, in red, whatever its
				// date.
				if(VisualXsdProgram.ProdK.ValidUntilDateTime < DateTime.Now || !VisualXsdProgram.ProdK.IsValidKey) {
					this.StatStrip.Items[0].Text = "Evaluation version expiered " + VisualXsdProgram.ProdK.ValidUntilDateTime.ToShortDateString() + " - Visual Xsd is not freeware, please buy a valid license.";
					this.StatStrip.Items[0].ForeColor = Color.Red;
				} else {
					this.StatStrip.Items[0].Text = "Evaluation license to: " + VisualXsdProgram.ProdK.CompanyName;
					this.StatStrip.Items[0].Text += " - Evaluation version is valid until: " + VisualXsdProgram.ProdK.ValidUntilDateTime.ToShortDateString();
				}
			}
			//
			// ToolTip options
			this.toolTip.SetToolTip(this.rbOptionClasses, "Check this to generate source code classes to the specified schema.");
			this.toolTip.SetToolTip(this.rbOptionDataset, "Check this to generate class derived from System.Data.DataSet that corresponds to the specified schema.");
			this.toolTip.SetToolTip(this.cbOptionElement, "Check this to specify the element in the sceham to generate code for.");
			this.toolTip.SetToolTip(this.cbOptionLanguage, "Check this to specify the programming language to use.\r\nChoose from C# (default), VB, JS VJS.");
			this.toolTip.SetToolTip(this.cbOptionNamespace, "Check this to specify the runtime namespace for the generated types.\r\nThe default namespacer is Schemas.");
			this.toolTip.SetToolTip(this.cbOptionUri, "Check this to specify the URI for the elements in the schema to generate code for.");
			this.toolTip.SetToolTip(this.cbOptionTypeName, "Check this to specify the name for the type to create a schema for");
			this.toolTip.SetToolTip(this.cbOptionEnableDataBinding, "Check this to generate code that implements the\r\nSystm.ComponentModel.INotifyPropertyChanged interface on all generated types to enable data binding.");
			this.toolTip.SetToolTip(this.cbOptionFields, "Check this to generate fields insted of properties\r\nBy default, properties are generated.");
			this.toolTip.SetToolTip(this.cbOptionOrder, "Check this to generate explicit order identifiers on all members.");
			this.toolTip.SetToolTip(this.cbOptionOutput, "Check this to specifie the output directory to place the files in.");
			//
		}

		/// <summary>
		/// Stores the start folder for the browse dialogs and prefills the tool path; it does not
		/// run anything or change the enabled switches.
		/// </summary>
		public void SetRunParameters( string xsdpath, string wDir) {
			this.WorkingDir = wDir;
			this.tbPgmPath.Text = xsdpath;
		}

		private void cbOptionLanguage_CheckedChanged( object sender, System.EventArgs e) {
			// Each of these handlers ties a value box's visibility to its switch, and
			// CheckFileType also calls them directly to resync after it clears switches.
			this.clbLanguage.Visible = this.cbOptionLanguage.Checked;
		}

		private void cbOptionElement_CheckedChanged( object sender, System.EventArgs e) {
			this.tbElementName.Visible = this.cbOptionElement.Checked;
		}

		private void cbOptionNamespace_CheckedChanged( object sender, System.EventArgs e) {
			this.tbNamespaceName.Visible = this.cbOptionNamespace.Checked;
		}

		private void cbOptionOutput_CheckedChanged( object sender, System.EventArgs e) {
			this.tbOutputDirName.Visible = this.cbOptionOutput.Checked;
			this.btBrowseOutput.Visible = this.cbOptionOutput.Checked;
		}

		private void cbOptionTypeName_CheckedChanged( object sender, System.EventArgs e) {
			this.tbTypeName.Visible = this.cbOptionTypeName.Checked;
		}

		private void cbOptionUri_CheckedChanged( object sender, System.EventArgs e) {
			this.tbUriName.Visible = this.cbOptionUri.Checked;
		}

		private void btBrowseOutput_Click( object sender, System.EventArgs e) {
			FolderBrowserDialog folderDlg = new FolderBrowserDialog();
			folderDlg.Description = "Select output folder";
			folderDlg.SelectedPath = this.WorkingDir;
			DialogResult result = folderDlg.ShowDialog(this);
			// A cancelled dialog leaves the existing output folder text untouched.
			if(result == DialogResult.OK && folderDlg.SelectedPath != string.Empty) {
				this.tbOutputDirName.Text = folderDlg.SelectedPath;
			}
		}

		private void btBrowseInput_Click( object sender, System.EventArgs e) {
			OpenFileDialog dlgOpen = new OpenFileDialog();
			dlgOpen.Filter = "XML schema (*.xsd)|*.xsd|Assembly (*.dll)|*.dll|Executable (*.exe)|*.exe|XML file (*.xml)|*.xml|XDR schema (*.xdr)|*.xdr";
			//
			// If the input file box is not empty we try to set the InitialDirectory to 
			// the directory of the file already in the text box, otherwise
			// InitialDirectory is the working directory
			string InitDir;
			// GetDirectoryName can throw on a path with invalid characters; the catch turns that
			// into an empty string so the dialog falls back to WorkingDir.
			try {
				InitDir = Path.GetDirectoryName(this.tbInputFile.Text);
			} catch(Exception) {
				InitDir = "";
			}
			// A bare name such as "order.xsd" gives "" and a root such as "C:\" gives null; both
			// cases use WorkingDir instead.
			if(InitDir != null && InitDir.Length > 0) {
				dlgOpen.InitialDirectory = InitDir;
			} else {
				dlgOpen.InitialDirectory = this.WorkingDir;
			}
			DialogResult result = dlgOpen.ShowDialog(this);
			if(result == DialogResult.OK && dlgOpen.FileName != string.Empty) {
				this.tbInputFile.Text = dlgOpen.FileName;
			}
		}

		private void tbInputFile_TextChanged( object sender, System.EventArgs e) {
			// Reset first, so text with no usable extension always ends as none.
			CurrentFileType = WinXsdFileType.none;
			int point = tbInputFile.Text.LastIndexOf('.');
			// Requiring point > 0 means a name that starts with the dot, such as ".xsd", counts as
			// having no extension.
			if(point > 0) {
				// Everything after the last dot is compared in lower case. For example,
				// "C:\schemas\order.XSD" gives "xsd" and becomes xmlSchema, while "C:\v1.2\file"
				// gives "2\file" and becomes none.
				string fileExt = this.tbInputFile.Text.Substring(point + 1).ToLower();
				switch(fileExt) {
				case "xsd":
					CurrentFileType = WinXsdFileType.xmlSchema;
					break;
				case "exe":
					CurrentFileType = WinXsdFileType.assembly;
					break;
				case "dll":
					CurrentFileType = WinXsdFileType.assembly;
					break;
				case "xml":
					CurrentFileType = WinXsdFileType.xmlFile;
					break;
				case "xdr":
					CurrentFileType = WinXsdFileType.xdrSchema;
					break;
				default:
					CurrentFileType = WinXsdFileType.none;
					break;
				}
			}
			// Runs on every keystroke, so the switches follow the text as it is edited.
			CheckFileType();

		}

		/// <summary>
		/// Brings the switches into line with CurrentFileType: disable all, enable the set for the
		/// type, untick what stays disabled, then resync the value boxes.
		/// </summary>
		private void CheckFileType() {
			//
			this.rbOptionClasses.Enabled = false;
			this.rbOptionDataset.Enabled = false;
			this.cbOptionElement.Enabled = false;
			this.cbOptionLanguage.Enabled = false;
			this.cbOptionNamespace.Enabled = false;
			this.cbOptionUri.Enabled = false;
			this.cbOptionTypeName.Enabled = false;
			this.cbOptionEnableDataBinding.Enabled = false;
			this.cbOptionFields.Enabled = false;
			this.cbOptionOrder.Enabled = false;
			this.cbOptionOutput.Enabled = false;
			//
			switch(CurrentFileType) {
			case WinXsdFileType.xmlSchema:
				// Classes is ticked by default only when neither radio button is set, so a Dataset
				// choice survives switching between schema files.
				if(!this.rbOptionClasses.Checked && !this.rbOptionDataset.Checked) {
					this.rbOptionClasses.Checked = true;
				}
				this.rbOptionClasses.Enabled = true;
				this.rbOptionDataset.Enabled = true;
				this.cbOptionElement.Enabled = true;
				this.cbOptionLanguage.Enabled = true;
				this.cbOptionNamespace.Enabled = true;
				this.cbOptionUri.Enabled = true;
				this.cbOptionEnableDataBinding.Enabled = true;
				this.cbOptionFields.Enabled = true;
				this.cbOptionOrder.Enabled = true;
				this.cbOptionOutput.Enabled = true;
				break;
			// An assembly allows only the type name and output folder; the type switch is enabled
			// for no other file type.
			case WinXsdFileType.assembly:
				this.cbOptionTypeName.Enabled = true;
				this.cbOptionOutput.Enabled = true;
				break;
			case WinXsdFileType.xdrSchema:
				this.cbOptionOutput.Enabled = true;
				break;
			case WinXsdFileType.xmlFile:
				this.cbOptionOutput.Enabled = true;
				break;
			}
			//
			if(!this.rbOptionClasses.Enabled) { this.rbOptionClasses.Checked = false; }
			if(!this.rbOptionDataset.Enabled) { this.rbOptionDataset.Checked = false; }
			if(!this.cbOptionElement.Enabled) { this.cbOptionElement.Checked = false; }
			if(!this.cbOptionLanguage.Enabled) { this.cbOptionLanguage.Checked = false; }
			if(!this.cbOptionNamespace.Enabled) { this.cbOptionNamespace.Checked = false; }
			if(!this.cbOptionUri.Enabled) { this.cbOptionUri.Checked = false; }
			if(!this.cbOptionTypeName.Enabled) { this.cbOptionTypeName.Checked = false; }
			if(!this.cbOptionEnableDataBinding.Enabled) { this.cbOptionEnableDataBinding.Checked = false; }
			if(!this.cbOptionFields.Enabled) { this.cbOptionFields.Checked = false; }
			if(!this.cbOptionOrder.Enabled) { this.cbOptionOrder.Checked = false; }
			if(!this.cbOptionOutput.Enabled) { this.cbOptionOutput.Checked = false; }
			//
			cbOptionLanguage_CheckedChanged(null, null);
			cbOptionElement_CheckedChanged(null, null);
			cbOptionNamespace_CheckedChanged(null, null);
			cbOptionOutput_CheckedChanged(null, null);
			cbOptionTypeName_CheckedChanged(null, null);
			cbOptionUri_CheckedChanged(null, null);
		}

		/// <summary>
		/// Walks the control tree depth first and enables and shows every control and all of its
		/// children.
		/// </summary>
		private void MakeVisible(Control.ControlCollection ctrl) {
			for(int i = 0; i < ctrl.Count; i++) {
				ctrl[i].Enabled = true;
				ctrl[i].Visible = true;
				if(ctrl[i].Controls.Count > 0) {
					MakeVisible(ctrl[i].Controls);
				}
			}
		}

		/// <summary>
		/// Runs the tool from the process's current directory, not from the WorkingDir field.
		/// </summary>
		private void btExec_Click( object sender, System.EventArgs e) {
			// The tool runs from the process's current directory; btBrowseXsd_Click sets
			// RestoreDirectory so its dialog puts that directory back when it closes.
			this.tbExecuteResult.Visible = true;
			ExecuteCmd(tbPgmPath.Text, System.IO.Directory.GetCurrentDirectory(), "");
		}

		/// <summary>
		/// Builds the arguments itself and ignores the Arguments parameter; a null or empty
		/// argument string means validation failed and already showed a message, so nothing runs.
		/// </summary>
		private void ExecuteCmd( string ExeName, string WorkingDir, string Arguments) {
			string Params = ValidateInputAndBuildParameters();
			if(Params == null || Params.Length < 1) {
				return;
			}
			//
			tabOutput.Visible = true;
			Process myProcess = new Process();
			// The command tab shows the exact line, with the tool path left unquoted, before the
			// start is attempted.
			tbXsdCmd.Text = ExeName + " " + Params;
			tabOutput.SelectedIndex = 2;
			myProcess.StartInfo.FileName = ExeName;
			myProcess.StartInfo.WorkingDirectory = WorkingDir;
			myProcess.StartInfo.Arguments = Params;
			// UseShellExecute must be false for the stream redirection below to be allowed.
			myProcess.StartInfo.UseShellExecute = false;
			myProcess.StartInfo.RedirectStandardOutput = true;
			myProcess.StartInfo.RedirectStandardError = true;
			myProcess.StartInfo.CreateNoWindow = true;
			// A tool that does not start shows why on the errors tab.
			try {
				myProcess.Start();
			} catch(Win32Exception ex) {
				this.tbExecuteResult.Text = "";
				this.tbExecuteError.ForeColor = System.Drawing.Color.Red;
				this.tbExecuteError.Text = ex.Message;
				// Tab 1 is the errors tab; tab 0 is the result tab and tab 2 the command tab.
				tabOutput.SelectedIndex = 1;
				return;
			}
			// Both streams are read while the tool runs, so a full pipe cannot stall it.
			System.Threading.Tasks.Task<string> StdOutRead = myProcess.StandardOutput.ReadToEndAsync();
			System.Threading.Tasks.Task<string> StdErrRead = myProcess.StandardError.ReadToEndAsync();
			// Polls every 500 ms on the form's thread, so the form does not repaint until the tool
			// exits.
			while(!myProcess.HasExited) {
				Thread.Sleep(500);
			}
			// Result waits for each read task, which ends when the tool closes its stream.
			string StdOut = StdOutRead.Result;
			string StdErr = StdErrRead.Result;
			this.tbExecuteResult.Text = StdOut;
			// Any text on standard error switches the view to the errors tab, even if the tool
			// also wrote normal output.
			if(StdErr != null && StdErr.Length > 0) {
				this.tbExecuteError.ForeColor = System.Drawing.Color.Red;
				this.tbExecuteError.Text = StdErr;
				tabOutput.SelectedIndex = 1;
			} else {
				this.tbExecuteError.Text = "";
				tabOutput.SelectedIndex = 0;
			}
			myProcess.Close();
		}

		/// <summary>
		/// Prepares a value for placement inside double quotes. Embedded quotes are removed and
		/// trailing backslashes are doubled, so the closing quote is not read as escaped. For
		/// example, C:\out\ becomes C:\out\\, which gives "C:\out\\" on the command line, and a"b
		/// becomes ab.
		/// </summary>
		private static string EscapeArgument(string value) {
			string escaped = value.Replace("\"", "");
			int trailing = 0;
			// Counts backslashes from the end, stopping at the first other character or at the
			// start of the string; an empty value returns empty.
			while(trailing < escaped.Length && escaped[escaped.Length - 1 - trailing] == '\\') {
				trailing++;
			}
			return escaped + new string('\\', trailing);
		}

		/// <summary>
		/// Returns the full argument string, or null after showing a message box on the first
		/// problem found. For example, a schema file with Classes, Fields and namespace My Ns
		/// ticked gives "C:\s\order.xsd" /c /f "/n:My Ns".
		/// </summary>
		private string ValidateInputAndBuildParameters() {
			StringBuilder Parameters = new StringBuilder();
			//
			if(this.tbPgmPath.Text.Length < 3) {
				MessageBox.Show(this, "Missing programpath to xsd.exe", VisualXsdProgram.MsgBoxCaption);
				return null;
			}
			//
			if(this.tbInputFile.Text.Length < 1) {
				MessageBox.Show(this, "Missing input filename", VisualXsdProgram.MsgBoxCaption);
				return null;
			}
			//
			if(CurrentFileType == WinXsdFileType.xmlSchema) {
				if(!this.rbOptionDataset.Checked && !this.rbOptionClasses.Checked) {
					MessageBox.Show(this, "When processesing xsd files you need to specifye /classes or /dataset", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
			}
			//
			// Build up the paramter list for the cmd line
			//
			Parameters.Append('"');
			Parameters.Append(EscapeArgument(this.tbInputFile.Text));
			Parameters.Append('"');
			//
			if(this.rbOptionClasses.Checked) {
				Parameters.Append(" /c");
			}
			//
			if(this.rbOptionDataset.Checked) {
				Parameters.Append(" /d");
			}
			//
			if(this.cbOptionElement.Checked) {
				// The element value follows /e: with no surrounding quotes, unlike the switches
				// further down.
				Parameters.Append(" /e:");
				//
				if(this.tbElementName.Text.Length < 1) {
					MessageBox.Show(this, "Element option is checked, but no element name is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				Parameters.Append(EscapeArgument(this.tbElementName.Text));
			}
			//
			if(this.cbOptionFields.Checked) {
				Parameters.Append(" /f");
			}
			//
			if(this.cbOptionOrder.Checked) {
				Parameters.Append(" /order");
			}
			//
			if(this.cbOptionEnableDataBinding.Checked) {
				Parameters.Append(" /edb");
			}
			//
			if(this.cbOptionLanguage.Checked) {
				if(this.clbLanguage.Text.Length < 1) {
					MessageBox.Show(this, "Language option is checked, but no language name is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				// The quote wraps the switch name too, so the whole "/l:value" token is one
				// argument.
				Parameters.Append(" \"/l:");
				Parameters.Append(EscapeArgument(this.clbLanguage.Text));
				Parameters.Append('"');
			}
			//
			if(this.cbOptionNamespace.Checked) {
				if(this.tbNamespaceName.Text.Length < 1) {
					MessageBox.Show(this, "Namespace option is checked, but no namespace name is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				Parameters.Append(" \"/n:");
				Parameters.Append(EscapeArgument(this.tbNamespaceName.Text));
				Parameters.Append('"');
			}
			//
			if(this.cbOptionOutput.Checked) {
				if(this.tbOutputDirName.Text.Length < 1) {
					MessageBox.Show(this, "Output directory option is checked, but no namespace name is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				Parameters.Append(" \"/o:");
				Parameters.Append(EscapeArgument(this.tbOutputDirName.Text));
				Parameters.Append('"');
			}
			//
			if(this.cbOptionTypeName.Checked) {
				if(this.tbTypeName.Text.Length < 1) {
					MessageBox.Show(this, "Type option is checked, but no type name is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				Parameters.Append(" \"/t:");
				Parameters.Append(EscapeArgument(this.tbTypeName.Text));
				Parameters.Append('"');
			}
			//
			if(this.cbOptionUri.Checked) {
				// The prefix is appended before the empty check; on failure the builder is
				// discarded, so it never reaches the command line.
				Parameters.Append(" \"/u:");
				if(this.tbUriName.Text.Length < 1) {
					MessageBox.Show(this, "Uri option is checked, but no uri element(s) is spesified", VisualXsdProgram.MsgBoxCaption);
					return null;
				}
				Parameters.Append(EscapeArgument(this.tbUriName.Text));
				Parameters.Append('"');
			}
			//
			return Parameters.ToString();
		}

		private void btBrowseXsd_Click( object sender, System.EventArgs e) {
			OpenFileDialog dlgOpen = new OpenFileDialog();
			dlgOpen.Filter = "Xsd Executable (xsd.exe)|xsd.exe";
			//
			// If the program path box is not empty we try to set the InitialDirectory to 
			// the directory of the file already in the text box
			string InitDir;
			try {
				InitDir = Path.GetDirectoryName(this.tbPgmPath.Text);
			} catch(Exception) {
				InitDir = "";
			}
			// With no usable path in the box, the dialog keeps its own default start folder;
			// WorkingDir is not used here.
			if(InitDir != null && InitDir.Length > 0) {
				dlgOpen.InitialDirectory = InitDir;
			}
			// RestoreDirectory puts the process current directory back after the dialog closes,
			// and btExec_Click reads that directory as the tool's working directory.
			dlgOpen.RestoreDirectory = true;
			DialogResult result = dlgOpen.ShowDialog(this);
			if(result == DialogResult.OK && dlgOpen.FileName != string.Empty) {
				this.tbPgmPath.Text = dlgOpen.FileName;
			}
		}

		private void aboutToolStripMenuItem1_Click(object sender, EventArgs e) {
			// The using block disposes the dialog once it closes.
			using(DlgAboutBox dlg = new DlgAboutBox()) {
				dlg.ShowDialog(this);
			}
		}

		private void exitToolStripMenuItem1_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void helpToolStripMenuItem3_Click(object sender, EventArgs e) {
			// The help menu items below only forward to static helpers on VisualXsdProgram.
			VisualXsdProgram.StartDoumentationPage();
		}

		private void buyNowToolStripMenuItem1_Click(object sender, EventArgs e) {
			VisualXsdProgram.StartGarvaTraVisualXsdPageBuyPage();
		}

		private void webHomePageToolStripMenuItem_Click(object sender, EventArgs e) {
			VisualXsdProgram.StartGarvaTraVisualXsdPage();
		}

	}
}
