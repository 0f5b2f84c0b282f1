/*
 * Holds the start-up notice about the evaluation licence: a text label plus OK and Cancel buttons
 * whose DialogResult values close the dialog. SetModus only swaps the label text, so the buttons
 * stay the same in every mode. The constructor puts up the Default text. A caller that wants
 * another text calls SetModus before showing the dialog, and reads OK or Cancel from the result.
 */
namespace VisualXsd {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Tells the user about the evaluation licence at start-up. It decides nothing: the licence
	/// check picks the mode and acts on OK or Cancel.
	/// </summary>
	public class DlgEvaluation : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labText;
		/// <summary>
		/// With AcceptButton pointing here, Enter closes the dialog with OK.
		/// </summary>
		private System.Windows.Forms.Button btOK;
		/// <summary>
		/// With CancelButton pointing here, Escape and the close box give Cancel, the same as this
		/// button.
		/// </summary>
		private System.Windows.Forms.Button btCancel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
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
			this.labText = new System.Windows.Forms.Label();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labText
			// 
			this.labText.Location = new System.Drawing.Point(12, 12);
			this.labText.Name = "labText";
			this.labText.Size = new System.Drawing.Size(400, 110);
			this.labText.TabIndex = 0;
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(256, 130);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.TabIndex = 1;
			this.btOK.Text = "OK";
			this.btOK.UseVisualStyleBackColor = true;
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(337, 130);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// DlgEvaluation
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(424, 165);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.labText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgEvaluation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "VisualXSD";
			this.ResumeLayout(false);

		}
		#endregion

		public DlgEvaluation() {
			InitializeComponent();
			// Without a call to SetModus the dialog speaks of a later start during the evaluation.
			SetModus(DlgEvaluationModus.Default);
		}

		/// <summary>
		/// MsgBoxCaption is read again on each call, so the text uses the caption's value at that
		/// moment.
		/// </summary>
		public void SetModus(DlgEvaluationModus modus) {
			switch(modus) {
			// The first-start text says the 31-day period begins now; the buttons still just close
			// the dialog, and the caller acts on the result.
			case DlgEvaluationModus.Firsttime:
				this.labText.Text = "Welcome to " + VisualXsdProgram.MsgBoxCaption + ".\r\n\r\nThis is the first start on this computer: a 31-day evaluation period begins now.\r\n\r\nPress OK to begin the evaluation, or Cancel to end the program.";
				break;
			case DlgEvaluationModus.ExpieredEvaluation:
				this.labText.Text = "The evaluation period of " + VisualXsdProgram.MsgBoxCaption + " has expired, or its licence file has been changed.\r\n\r\n" + VisualXsdProgram.MsgBoxCaption + " is not freeware: please buy a license to go on using it.";
				break;
			// Standard is the only mode whose text says nothing about evaluation or buying.
			case DlgEvaluationModus.Standard:
				this.labText.Text = VisualXsdProgram.MsgBoxCaption + " - a front end for xsd.exe.";
				break;
			// Default and any value without its own case land here with the later-start text; a
			// test that maps the label text back to a mode relies on each mode's text being
			// distinct.
			default:
				this.labText.Text = "This is an evaluation version of " + VisualXsdProgram.MsgBoxCaption + ", valid for 31 days from its first start.\r\n\r\n" + VisualXsdProgram.MsgBoxCaption + " is not freeware: please buy a license to go on using it after the evaluation.";
				break;
			}
		}
	}
}
