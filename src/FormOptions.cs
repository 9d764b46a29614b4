/*
 * Lets the user edit the program's display and startup options in a modal dialog. Execute copies
 * the current Settings into the controls, shows the form with TopMost following
 * Settings.StayOnTop, and only on OK writes every control back to Settings and adds or removes the
 * program's Run value in the registry. The colour button keeps the chosen highlight colour in its
 * own BackColor until then, so Cancel discards it along with every other change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AnyUtilsLib;
using Microsoft.Win32;

namespace UChecklist {
	public class FormOptions : Form {
		#region Constants
		/// <summary>
		/// Path under HKEY_CURRENT_USER, so starting with Windows applies to the current user only.
		/// </summary>
		private const String RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
		#endregion

		#region Member definitions
		private System.Windows.Forms.Label labelHighlightTime;
		private System.Windows.Forms.NumericUpDown numericUpDownHighlightTime;
		private System.Windows.Forms.Label labelHighlightColor;
		private System.Windows.Forms.Button buttonHighlightColor;
		private System.Windows.Forms.Label labelDetailsTime;
		private System.Windows.Forms.NumericUpDown numericUpDownDetailsTime;
		private System.Windows.Forms.Label labelListOpacity;
		private System.Windows.Forms.NumericUpDown numericUpDownListOpacity;
		private System.Windows.Forms.CheckBox checkBoxMinimizeBalloon;
		private System.Windows.Forms.CheckBox checkBoxAutoRun;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ColorDialog colorDialog;
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelHighlightTime = new System.Windows.Forms.Label();
			this.numericUpDownHighlightTime = new System.Windows.Forms.NumericUpDown();
			this.labelHighlightColor = new System.Windows.Forms.Label();
			this.buttonHighlightColor = new System.Windows.Forms.Button();
			this.labelDetailsTime = new System.Windows.Forms.Label();
			this.numericUpDownDetailsTime = new System.Windows.Forms.NumericUpDown();
			this.labelListOpacity = new System.Windows.Forms.Label();
			this.numericUpDownListOpacity = new System.Windows.Forms.NumericUpDown();
			this.checkBoxMinimizeBalloon = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoRun = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlightTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetailsTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownListOpacity)).BeginInit();
			this.SuspendLayout();
			// 
			// labelHighlightTime
			// 
			this.labelHighlightTime.AutoSize = true;
			this.labelHighlightTime.Location = new System.Drawing.Point(9, 12);
			this.labelHighlightTime.Name = "labelHighlightTime";
			this.labelHighlightTime.Size = new System.Drawing.Size(200, 13);
			this.labelHighlightTime.TabIndex = 0;
			this.labelHighlightTime.Text = "Highlight items this many hours before their deadline:";
			// 
			// numericUpDownHighlightTime
			// 
			this.numericUpDownHighlightTime.Location = new System.Drawing.Point(280, 9);
			this.numericUpDownHighlightTime.Maximum = new decimal(new int[] {
            8760,
            0,
            0,
            0});
			this.numericUpDownHighlightTime.Name = "numericUpDownHighlightTime";
			this.numericUpDownHighlightTime.Size = new System.Drawing.Size(60, 21);
			this.numericUpDownHighlightTime.TabIndex = 1;
			// 
			// labelHighlightColor
			// 
			this.labelHighlightColor.AutoSize = true;
			this.labelHighlightColor.Location = new System.Drawing.Point(9, 40);
			this.labelHighlightColor.Name = "labelHighlightColor";
			this.labelHighlightColor.Size = new System.Drawing.Size(80, 13);
			this.labelHighlightColor.TabIndex = 2;
			this.labelHighlightColor.Text = "Highlight colour:";
			// 
			// buttonHighlightColor
			// 
			this.buttonHighlightColor.Location = new System.Drawing.Point(280, 35);
			this.buttonHighlightColor.Name = "buttonHighlightColor";
			this.buttonHighlightColor.Size = new System.Drawing.Size(60, 23);
			this.buttonHighlightColor.TabIndex = 3;
			this.buttonHighlightColor.Click += new System.EventHandler(this.buttonHighlightColor_Click);
			// 
			// labelDetailsTime
			// 
			this.labelDetailsTime.AutoSize = true;
			this.labelDetailsTime.Location = new System.Drawing.Point(9, 68);
			this.labelDetailsTime.Name = "labelDetailsTime";
			this.labelDetailsTime.Size = new System.Drawing.Size(200, 13);
			this.labelDetailsTime.TabIndex = 4;
			this.labelDetailsTime.Text = "Show item details for this many seconds (0 for none):";
			// 
			// numericUpDownDetailsTime
			// 
			this.numericUpDownDetailsTime.Location = new System.Drawing.Point(280, 65);
			this.numericUpDownDetailsTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.numericUpDownDetailsTime.Name = "numericUpDownDetailsTime";
			this.numericUpDownDetailsTime.Size = new System.Drawing.Size(60, 21);
			this.numericUpDownDetailsTime.TabIndex = 5;
			// 
			// labelListOpacity
			// 
			this.labelListOpacity.AutoSize = true;
			this.labelListOpacity.Location = new System.Drawing.Point(9, 96);
			this.labelListOpacity.Name = "labelListOpacity";
			this.labelListOpacity.Size = new System.Drawing.Size(100, 13);
			this.labelListOpacity.TabIndex = 6;
			this.labelListOpacity.Text = "Checklist opacity (%):";
			// 
			// numericUpDownListOpacity
			// 
			this.numericUpDownListOpacity.Location = new System.Drawing.Point(280, 93);
			this.numericUpDownListOpacity.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numericUpDownListOpacity.Name = "numericUpDownListOpacity";
			this.numericUpDownListOpacity.Size = new System.Drawing.Size(60, 21);
			this.numericUpDownListOpacity.TabIndex = 7;
			this.numericUpDownListOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// checkBoxMinimizeBalloon
			// 
			this.checkBoxMinimizeBalloon.AutoSize = true;
			this.checkBoxMinimizeBalloon.Location = new System.Drawing.Point(12, 122);
			this.checkBoxMinimizeBalloon.Name = "checkBoxMinimizeBalloon";
			this.checkBoxMinimizeBalloon.Size = new System.Drawing.Size(250, 17);
			this.checkBoxMinimizeBalloon.TabIndex = 8;
			this.checkBoxMinimizeBalloon.Text = "Show a balloon when the checklist goes to the tray";
			this.checkBoxMinimizeBalloon.UseVisualStyleBackColor = true;
			// 
			// checkBoxAutoRun
			// 
			this.checkBoxAutoRun.AutoSize = true;
			this.checkBoxAutoRun.Location = new System.Drawing.Point(12, 145);
			this.checkBoxAutoRun.Name = "checkBoxAutoRun";
			this.checkBoxAutoRun.Size = new System.Drawing.Size(150, 17);
			this.checkBoxAutoRun.TabIndex = 9;
			this.checkBoxAutoRun.Text = "Start with Windows";
			this.checkBoxAutoRun.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(184, 172);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(265, 172);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(350, 204);
			this.Controls.Add(this.labelHighlightTime);
			this.Controls.Add(this.numericUpDownHighlightTime);
			this.Controls.Add(this.labelHighlightColor);
			this.Controls.Add(this.buttonHighlightColor);
			this.Controls.Add(this.labelDetailsTime);
			this.Controls.Add(this.numericUpDownDetailsTime);
			this.Controls.Add(this.labelListOpacity);
			this.Controls.Add(this.numericUpDownListOpacity);
			this.Controls.Add(this.checkBoxMinimizeBalloon);
			this.Controls.Add(this.checkBoxAutoRun);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlightTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDetailsTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownListOpacity)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of FormOptions and initialises the layout.
		/// </summary>
		public FormOptions() {
			InitializeComponent();
		}
		#endregion

		#region Execute
		/// <summary>
		/// Shows the options as they are set, and stores them on OK.
		/// </summary>
		/// <returns>true if the options were stored.</returns>
		public Boolean Execute() {
			// NumericUpDown.Value throws outside Minimum and Maximum, so the stored hours must lie
			// in 0 to 8760, the seconds in 0 to 60, and the opacity in 20 to 100.
			this.TopMost = Settings.StayOnTop;
			numericUpDownHighlightTime.Value = (Decimal)Settings.HighlightTime.TotalHours;
			buttonHighlightColor.BackColor = Settings.HighlightColor;
			numericUpDownDetailsTime.Value = (Decimal)Settings.ShowDetailsTime.TotalSeconds;
			numericUpDownListOpacity.Value = Settings.ListOpacity;
			checkBoxMinimizeBalloon.Checked = Settings.ShowMinimizeBalloon;
			checkBoxAutoRun.Checked = Settings.AutoRun;
			// Cancel or closing the window returns here with Settings and the registry untouched.
			if (this.ShowDialog() != DialogResult.OK) return false;

			// The boxes hold whole units: 48 in the hours box becomes a TimeSpan of two days, and
			// 5 in the seconds box becomes five seconds.
			Settings.HighlightTime = TimeSpan.FromHours((Double)numericUpDownHighlightTime.Value);
			Settings.HighlightColor = buttonHighlightColor.BackColor;
			Settings.ShowDetailsTime = TimeSpan.FromSeconds((Double)numericUpDownDetailsTime.Value);
			Settings.ListOpacity = (Int32)numericUpDownListOpacity.Value;
			Settings.ShowMinimizeBalloon = checkBoxMinimizeBalloon.Checked;
			Settings.AutoRun = checkBoxAutoRun.Checked;
			// The program starts with Windows through its value under the Run key of the user.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY)) {
				// CreateSubKey opens the key, or creates it if missing, so key is usable here. The
				// path is quoted so one with spaces stays a single command, and DeleteValue with
				// false does nothing when no value exists.
				if (Settings.AutoRun)
					key.SetValue(VerInfo.Name, "\"" + AppUtils.EXE_FILE + "\"");
				else
					key.DeleteValue(VerInfo.Name, false);
			}
			return true;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Event handler method for the highlight colour button. Lets the user pick the colour,
		/// which the button shows.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the colour button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonHighlightColor_Click(object sender, EventArgs e) {
			// The dialog opens on the colour already shown, and Cancel leaves the button
			// unchanged.
			colorDialog.Color = buttonHighlightColor.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
				buttonHighlightColor.BackColor = colorDialog.Color;
		}
		#endregion
	}
}
