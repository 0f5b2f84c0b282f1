/*
 * Shows the program's caption and the running application's product version in a fixed dialog, and
 * passes a click on its link label to VisualXsdProgram.StartASPPage. The single OK button serves
 * as both AcceptButton and CancelButton, so Enter and Escape both close the dialog with OK.
 */
namespace VisualXsd {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class DlgAboutBox : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labName;
		private System.Windows.Forms.Label labVersion;
		private System.Windows.Forms.LinkLabel labLink;
		private System.Windows.Forms.Button btOK;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// The container is disposed only when one was created; the base class still releases
			// the controls added to Controls.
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
			this.labName = new System.Windows.Forms.Label();
			this.labVersion = new System.Windows.Forms.Label();
			this.labLink = new System.Windows.Forms.LinkLabel();
			this.btOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labName
			// 
			this.labName.AutoSize = true;
			this.labName.Location = new System.Drawing.Point(12, 12);
			this.labName.Name = "labName";
			this.labName.Size = new System.Drawing.Size(60, 13);
			this.labName.TabIndex = 0;
			// 
			// labVersion
			// 
			this.labVersion.AutoSize = true;
			this.labVersion.Location = new System.Drawing.Point(12, 36);
			this.labVersion.Name = "labVersion";
			this.labVersion.Size = new System.Drawing.Size(60, 13);
			this.labVersion.TabIndex = 1;
			// 
			// labLink
			// 
			this.labLink.AutoSize = true;
			this.labLink.Location = new System.Drawing.Point(12, 60);
			this.labLink.Name = "labLink";
			this.labLink.Size = new System.Drawing.Size(120, 13);
			this.labLink.TabIndex = 2;
			this.labLink.TabStop = true;
			this.labLink.Text = "www.asp-shareware.com";
			this.labLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labLink_LinkClicked);
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(197, 90);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			this.btOK.UseVisualStyleBackColor = true;
			// 
			// DlgAboutBox
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btOK;
			this.ClientSize = new System.Drawing.Size(284, 125);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.labLink);
			this.Controls.Add(this.labVersion);
			this.Controls.Add(this.labName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The title and labels are set after InitializeComponent, so they replace the designer's
		/// fixed "About" title.
		/// </summary>
		public DlgAboutBox() {
			InitializeComponent();
			this.Text = "About " + VisualXsdProgram.MsgBoxCaption;
			this.labName.Text = VisualXsdProgram.MsgBoxCaption;
			this.labVersion.Text = "Version " + Application.ProductVersion;
		}

		/// <summary>
		/// The link's own data in e is not used: every click starts the same page through the
		/// program class.
		/// </summary>
		private void labLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			VisualXsdProgram.StartASPPage();
		}
	}
}
