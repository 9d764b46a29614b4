using System;
using System.Windows.Forms;

namespace UChecklist {
	public class FormRegister : Form {
		#region Member definitions
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelUserName;
		private System.Windows.Forms.TextBox textBoxUserName;
		private System.Windows.Forms.Label labelLicenseCode;
		private System.Windows.Forms.TextBox textBoxLicenseCode;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ToolTip toolTipError;
		#endregion

		#region IDisposable member
		/// <summary>
		/// Releases the resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(Boolean disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelUserName = new System.Windows.Forms.Label();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.labelLicenseCode = new System.Windows.Forms.Label();
			this.textBoxLicenseCode = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.toolTipError = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// labelUserName
			// 
			this.labelUserName.AutoSize = true;
			this.labelUserName.Location = new System.Drawing.Point(9, 12);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Size = new System.Drawing.Size(59, 13);
			this.labelUserName.TabIndex = 0;
			this.labelUserName.Text = "User name:";
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(90, 9);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(230, 21);
			this.textBoxUserName.TabIndex = 1;
			// 
			// labelLicenseCode
			// 
			this.labelLicenseCode.AutoSize = true;
			this.labelLicenseCode.Location = new System.Drawing.Point(9, 39);
			this.labelLicenseCode.Name = "labelLicenseCode";
			this.labelLicenseCode.Size = new System.Drawing.Size(71, 13);
			this.labelLicenseCode.TabIndex = 2;
			this.labelLicenseCode.Text = "License code:";
			// 
			// textBoxLicenseCode
			// 
			this.textBoxLicenseCode.Location = new System.Drawing.Point(90, 36);
			this.textBoxLicenseCode.Name = "textBoxLicenseCode";
			this.textBoxLicenseCode.Size = new System.Drawing.Size(230, 21);
			this.textBoxLicenseCode.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(164, 67);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(245, 67);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// toolTipError
			// 
			this.toolTipError.IsBalloon = true;
			this.toolTipError.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			// 
			// FormRegister
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(330, 99);
			this.Controls.Add(this.labelUserName);
			this.Controls.Add(this.textBoxUserName);
			this.Controls.Add(this.labelLicenseCode);
			this.Controls.Add(this.textBoxLicenseCode);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormRegister";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Register";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of FormRegister and initialises the layout.
		/// </summary>
		public FormRegister() {
			InitializeComponent();
		}
		#endregion

		#region Execute
		/// <summary>
		/// Shows the dialog with the stored user name.
		/// </summary>
		/// <returns>true if a license code was accepted and stored.</returns>
		public Boolean Execute() {
			this.TopMost = Settings.StayOnTop;
			textBoxUserName.Text = Settings.UserName;
			return this.ShowDialog() == DialogResult.OK;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Event handler method for the OK button. Stores the user name and license code if the
		/// code is valid; otherwise points at the wrong box with a balloon and keeps the dialog open.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the OK button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonOK_Click(object sender, EventArgs e) {
			if (textBoxUserName.Text.Trim() == "") {
				toolTipError.Show(StringRes.S_BERR_REG_NO_USER, textBoxUserName, 0, textBoxUserName.Height, 3000);
				return;
			}
			// The typed values are tried in Settings and the old ones are put back if refused.
			String oldUserName = Settings.UserName, oldLicenseCode = Settings.LicenseCode;
			Settings.UserName = textBoxUserName.Text.Trim();
			Settings.LicenseCode = textBoxLicenseCode.Text.Trim();
			if (!AppUtils.IsRegistered()) {
				Settings.UserName = oldUserName;
				Settings.LicenseCode = oldLicenseCode;
				toolTipError.Show(StringRes.S_BERR_REG_WRONG_CODE, textBoxLicenseCode, 0, textBoxLicenseCode.Height, 3000);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
