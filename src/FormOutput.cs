/*
 * Writes the current checklist to a file chosen by the user in the format chosen by the user.
 * Execute first shows this form for the format, then sets the save dialog's extension and filter
 * to match, then builds the whole output string from AppUtils.CurList and writes it in one call.
 * The radio buttons are read twice, in the same order, so each format gets a matching extension
 * and content. Either dialog being cancelled, or a failed write, returns false.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
	/// <summary>
	/// Dialog that writes the current checklist to a file as HTML, text, CSV or XML.
	/// </summary>
	public class FormOutput : Form {
		#region Member definitions
		private System.Windows.Forms.GroupBox groupBoxFormat;
		private System.Windows.Forms.RadioButton radioButtonHTML;
		private System.Windows.Forms.RadioButton radioButtonTXT;
		private System.Windows.Forms.RadioButton radioButtonCSV;
		private System.Windows.Forms.RadioButton radioButtonXML;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBoxFormat = new System.Windows.Forms.GroupBox();
			this.radioButtonHTML = new System.Windows.Forms.RadioButton();
			this.radioButtonTXT = new System.Windows.Forms.RadioButton();
			this.radioButtonCSV = new System.Windows.Forms.RadioButton();
			this.radioButtonXML = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupBoxFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxFormat
			// 
			this.groupBoxFormat.Controls.Add(this.radioButtonHTML);
			this.groupBoxFormat.Controls.Add(this.radioButtonTXT);
			this.groupBoxFormat.Controls.Add(this.radioButtonCSV);
			this.groupBoxFormat.Controls.Add(this.radioButtonXML);
			this.groupBoxFormat.Location = new System.Drawing.Point(8, 8);
			this.groupBoxFormat.Name = "groupBoxFormat";
			this.groupBoxFormat.Size = new System.Drawing.Size(184, 114);
			this.groupBoxFormat.TabIndex = 0;
			this.groupBoxFormat.TabStop = false;
			this.groupBoxFormat.Text = "Output the checklist as";
			// 
			// radioButtonHTML
			// 
			this.radioButtonHTML.AutoSize = true;
			this.radioButtonHTML.Checked = true;
			this.radioButtonHTML.Location = new System.Drawing.Point(12, 20);
			this.radioButtonHTML.Name = "radioButtonHTML";
			this.radioButtonHTML.Size = new System.Drawing.Size(52, 17);
			this.radioButtonHTML.TabIndex = 0;
			this.radioButtonHTML.TabStop = true;
			this.radioButtonHTML.Text = "HTML";
			this.radioButtonHTML.UseVisualStyleBackColor = true;
			// 
			// radioButtonTXT
			// 
			this.radioButtonTXT.AutoSize = true;
			this.radioButtonTXT.Location = new System.Drawing.Point(12, 42);
			this.radioButtonTXT.Name = "radioButtonTXT";
			this.radioButtonTXT.Size = new System.Drawing.Size(46, 17);
			this.radioButtonTXT.TabIndex = 1;
			this.radioButtonTXT.Text = "Text";
			this.radioButtonTXT.UseVisualStyleBackColor = true;
			// 
			// radioButtonCSV
			// 
			this.radioButtonCSV.AutoSize = true;
			this.radioButtonCSV.Location = new System.Drawing.Point(12, 64);
			this.radioButtonCSV.Name = "radioButtonCSV";
			this.radioButtonCSV.Size = new System.Drawing.Size(45, 17);
			this.radioButtonCSV.TabIndex = 2;
			this.radioButtonCSV.Text = "CSV";
			this.radioButtonCSV.UseVisualStyleBackColor = true;
			// 
			// radioButtonXML
			// 
			this.radioButtonXML.AutoSize = true;
			this.radioButtonXML.Location = new System.Drawing.Point(12, 86);
			this.radioButtonXML.Name = "radioButtonXML";
			this.radioButtonXML.Size = new System.Drawing.Size(46, 17);
			this.radioButtonXML.TabIndex = 3;
			this.radioButtonXML.Text = "XML";
			this.radioButtonXML.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(36, 130);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(117, 130);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormOutput
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(200, 161);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxFormat);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOutput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Output as";
			this.groupBoxFormat.ResumeLayout(false);
			this.groupBoxFormat.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public FormOutput() {
			InitializeComponent();
		}
		#endregion

		#region Execution
		/// <summary>
		/// Asks for a format and then a file, and writes the current checklist to that file in
		/// UTF-8. The user is told how many items were written, or that the file can't be written.
		/// </summary>
		/// <returns>true if the file was written.</returns>
		public Boolean Execute() {
			this.TopMost = Settings.StayOnTop;
			if (this.ShowDialog() != DialogResult.OK) return false;

			// Clears any name left from an earlier use so the save dialog proposes none.
			saveFileDialog.FileName = "";
			// XML is taken when none of the other three buttons is checked.
			if (radioButtonHTML.Checked)
				AppUtils.SetOpenSaveDialogExt(saveFileDialog, "htm", StringRes.S_FILTER_HTM);
			else if (radioButtonTXT.Checked)
				AppUtils.SetOpenSaveDialogExt(saveFileDialog, "txt", StringRes.S_FILTER_TXT);
			else if (radioButtonCSV.Checked)
				AppUtils.SetOpenSaveDialogExt(saveFileDialog, "csv", StringRes.S_FILTER_CSV);
			else
				AppUtils.SetOpenSaveDialogExt(saveFileDialog, "xml", StringRes.S_FILTER_XML);
			if (saveFileDialog.ShowDialog() != DialogResult.OK) return false;

			String output;
			// Only the HTML form uses the highlight settings, to mark items whose deadline is
			// near.
			if (radioButtonHTML.Checked)
				output = AppUtils.CurList.OutputAsHTML(Settings.HighlightTime, Settings.HighlightColor);
			else if (radioButtonTXT.Checked)
				output = AppUtils.CurList.OutputAsTXT();
			else if (radioButtonCSV.Checked)
				output = AppUtils.CurList.OutputAsCSV();
			else
				output = AppUtils.CurList.OutputAsXML();
			try {
				// An existing file is replaced, and Encoding.UTF8 starts the file with a byte
				// order mark.
				File.WriteAllText(saveFileDialog.FileName, output, Encoding.UTF8);
			}
			catch (Exception) {
				// Any exception from the write, such as a bad path or denied access, ends here
				// with the file name shown.
				MsgBox.Error(StringRes.S_ERR_OUTPUT, saveFileDialog.FileName);
				return false;
			}
			// Reports the item count of the current list, that is every item written.
			MsgBox.Info(StringRes.S_INFO_OUTPUT, AppUtils.CurList.Count);
			return true;
		}
		#endregion
	}
}
