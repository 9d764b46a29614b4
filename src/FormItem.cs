using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
	/// <summary>
	/// The dialog that edits a new item, one item, or several items at once.
	/// </summary>
	public class FormItem : Form {
		#region Member definitions
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.CheckBox checkBoxText;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Label labelDeadlineMode;
		private System.Windows.Forms.CheckBox checkBoxDeadlineMode;
		private System.Windows.Forms.ComboBox comboBoxDeadlineMode;
		private System.Windows.Forms.Label labelDeadline;
		private System.Windows.Forms.CheckBox checkBoxDeadline;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerTime;
		private System.Windows.Forms.Label labelPriority;
		private System.Windows.Forms.CheckBox checkBoxPriority;
		private System.Windows.Forms.ComboBox comboBoxPriority;
		private System.Windows.Forms.Label labelTags;
		private System.Windows.Forms.CheckBox checkBoxTags;
		private System.Windows.Forms.TextBox textBoxTags;
		private System.Windows.Forms.Label labelRemark;
		private System.Windows.Forms.CheckBox checkBoxRemark;
		private System.Windows.Forms.TextBox textBoxRemark;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private Item[] items;
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelText = new System.Windows.Forms.Label();
			this.checkBoxText = new System.Windows.Forms.CheckBox();
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.labelDeadlineMode = new System.Windows.Forms.Label();
			this.checkBoxDeadlineMode = new System.Windows.Forms.CheckBox();
			this.comboBoxDeadlineMode = new System.Windows.Forms.ComboBox();
			this.labelDeadline = new System.Windows.Forms.Label();
			this.checkBoxDeadline = new System.Windows.Forms.CheckBox();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
			this.labelPriority = new System.Windows.Forms.Label();
			this.checkBoxPriority = new System.Windows.Forms.CheckBox();
			this.comboBoxPriority = new System.Windows.Forms.ComboBox();
			this.labelTags = new System.Windows.Forms.Label();
			this.checkBoxTags = new System.Windows.Forms.CheckBox();
			this.textBoxTags = new System.Windows.Forms.TextBox();
			this.labelRemark = new System.Windows.Forms.Label();
			this.checkBoxRemark = new System.Windows.Forms.CheckBox();
			this.textBoxRemark = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelText
			// 
			this.labelText.AutoSize = true;
			this.labelText.Location = new System.Drawing.Point(8, 10);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(52, 13);
			this.labelText.TabIndex = 0;
			this.labelText.Text = "Item text";
			// 
			// checkBoxText
			// 
			this.checkBoxText.Location = new System.Drawing.Point(100, 6);
			this.checkBoxText.Name = "checkBoxText";
			this.checkBoxText.Size = new System.Drawing.Size(188, 20);
			this.checkBoxText.TabIndex = 1;
			this.checkBoxText.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBoxText
			// 
			this.textBoxText.AcceptsReturn = true;
			this.textBoxText.Location = new System.Drawing.Point(8, 28);
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxText.Size = new System.Drawing.Size(280, 48);
			this.textBoxText.TabIndex = 2;
			// 
			// labelDeadlineMode
			// 
			this.labelDeadlineMode.AutoSize = true;
			this.labelDeadlineMode.Location = new System.Drawing.Point(8, 86);
			this.labelDeadlineMode.Name = "labelDeadlineMode";
			this.labelDeadlineMode.Size = new System.Drawing.Size(78, 13);
			this.labelDeadlineMode.TabIndex = 3;
			this.labelDeadlineMode.Text = "Deadline mode";
			// 
			// checkBoxDeadlineMode
			// 
			this.checkBoxDeadlineMode.Location = new System.Drawing.Point(100, 82);
			this.checkBoxDeadlineMode.Name = "checkBoxDeadlineMode";
			this.checkBoxDeadlineMode.Size = new System.Drawing.Size(188, 20);
			this.checkBoxDeadlineMode.TabIndex = 4;
			this.checkBoxDeadlineMode.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// comboBoxDeadlineMode
			// 
			this.comboBoxDeadlineMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDeadlineMode.Location = new System.Drawing.Point(8, 104);
			this.comboBoxDeadlineMode.Name = "comboBoxDeadlineMode";
			this.comboBoxDeadlineMode.Size = new System.Drawing.Size(280, 21);
			this.comboBoxDeadlineMode.TabIndex = 5;
			this.comboBoxDeadlineMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxDeadlineMode_SelectedIndexChanged);
			// 
			// labelDeadline
			// 
			this.labelDeadline.AutoSize = true;
			this.labelDeadline.Location = new System.Drawing.Point(8, 136);
			this.labelDeadline.Name = "labelDeadline";
			this.labelDeadline.Size = new System.Drawing.Size(50, 13);
			this.labelDeadline.TabIndex = 6;
			this.labelDeadline.Text = "Deadline";
			// 
			// checkBoxDeadline
			// 
			this.checkBoxDeadline.Location = new System.Drawing.Point(100, 132);
			this.checkBoxDeadline.Name = "checkBoxDeadline";
			this.checkBoxDeadline.Size = new System.Drawing.Size(188, 20);
			this.checkBoxDeadline.TabIndex = 7;
			this.checkBoxDeadline.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerDate.Location = new System.Drawing.Point(8, 154);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(150, 21);
			this.dateTimePickerDate.TabIndex = 8;
			// 
			// dateTimePickerTime
			// 
			this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePickerTime.Location = new System.Drawing.Point(164, 154);
			this.dateTimePickerTime.Name = "dateTimePickerTime";
			this.dateTimePickerTime.ShowUpDown = true;
			this.dateTimePickerTime.Size = new System.Drawing.Size(124, 21);
			this.dateTimePickerTime.TabIndex = 9;
			// 
			// labelPriority
			// 
			this.labelPriority.AutoSize = true;
			this.labelPriority.Location = new System.Drawing.Point(8, 186);
			this.labelPriority.Name = "labelPriority";
			this.labelPriority.Size = new System.Drawing.Size(41, 13);
			this.labelPriority.TabIndex = 10;
			this.labelPriority.Text = "Priority";
			// 
			// checkBoxPriority
			// 
			this.checkBoxPriority.Location = new System.Drawing.Point(100, 182);
			this.checkBoxPriority.Name = "checkBoxPriority";
			this.checkBoxPriority.Size = new System.Drawing.Size(188, 20);
			this.checkBoxPriority.TabIndex = 11;
			this.checkBoxPriority.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// comboBoxPriority
			// 
			this.comboBoxPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPriority.Location = new System.Drawing.Point(8, 204);
			this.comboBoxPriority.Name = "comboBoxPriority";
			this.comboBoxPriority.Size = new System.Drawing.Size(280, 21);
			this.comboBoxPriority.TabIndex = 12;
			// 
			// labelTags
			// 
			this.labelTags.AutoSize = true;
			this.labelTags.Location = new System.Drawing.Point(8, 236);
			this.labelTags.Name = "labelTags";
			this.labelTags.Size = new System.Drawing.Size(30, 13);
			this.labelTags.TabIndex = 13;
			this.labelTags.Text = "Tags";
			// 
			// checkBoxTags
			// 
			this.checkBoxTags.Location = new System.Drawing.Point(100, 232);
			this.checkBoxTags.Name = "checkBoxTags";
			this.checkBoxTags.Size = new System.Drawing.Size(188, 20);
			this.checkBoxTags.TabIndex = 14;
			this.checkBoxTags.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBoxTags
			// 
			this.textBoxTags.Location = new System.Drawing.Point(8, 254);
			this.textBoxTags.Name = "textBoxTags";
			this.textBoxTags.Size = new System.Drawing.Size(280, 21);
			this.textBoxTags.TabIndex = 15;
			// 
			// labelRemark
			// 
			this.labelRemark.AutoSize = true;
			this.labelRemark.Location = new System.Drawing.Point(8, 286);
			this.labelRemark.Name = "labelRemark";
			this.labelRemark.Size = new System.Drawing.Size(44, 13);
			this.labelRemark.TabIndex = 16;
			this.labelRemark.Text = "Remark";
			// 
			// checkBoxRemark
			// 
			this.checkBoxRemark.Location = new System.Drawing.Point(100, 282);
			this.checkBoxRemark.Name = "checkBoxRemark";
			this.checkBoxRemark.Size = new System.Drawing.Size(188, 20);
			this.checkBoxRemark.TabIndex = 17;
			this.checkBoxRemark.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// textBoxRemark
			// 
			this.textBoxRemark.AcceptsReturn = true;
			this.textBoxRemark.Location = new System.Drawing.Point(8, 304);
			this.textBoxRemark.Multiline = true;
			this.textBoxRemark.Name = "textBoxRemark";
			this.textBoxRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxRemark.Size = new System.Drawing.Size(280, 48);
			this.textBoxRemark.TabIndex = 18;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(132, 362);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 19;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(213, 362);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 20;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormItem
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(296, 393);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.checkBoxText);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.labelDeadlineMode);
			this.Controls.Add(this.checkBoxDeadlineMode);
			this.Controls.Add(this.comboBoxDeadlineMode);
			this.Controls.Add(this.labelDeadline);
			this.Controls.Add(this.checkBoxDeadline);
			this.Controls.Add(this.dateTimePickerDate);
			this.Controls.Add(this.dateTimePickerTime);
			this.Controls.Add(this.labelPriority);
			this.Controls.Add(this.checkBoxPriority);
			this.Controls.Add(this.comboBoxPriority);
			this.Controls.Add(this.labelTags);
			this.Controls.Add(this.checkBoxTags);
			this.Controls.Add(this.textBoxTags);
			this.Controls.Add(this.labelRemark);
			this.Controls.Add(this.checkBoxRemark);
			this.Controls.Add(this.textBoxRemark);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormItem";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Item";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates the dialog, with the field names and the choices of the two lists.
		/// </summary>
		public FormItem() {
			InitializeComponent();

			labelText.Text = StringRes.S_FIELD_TEXT;
			labelDeadlineMode.Text = StringRes.S_FIELD_DEADLINE_MODE;
			labelDeadline.Text = StringRes.S_FIELD_DEADLINE;
			labelPriority.Text = StringRes.S_FIELD_PRIORITY;
			labelTags.Text = StringRes.S_FIELD_TAGS;
			labelRemark.Text = StringRes.S_FIELD_REMARK;
			// The list indices follow the enum values: DeadlineMode from 0, ItemPriority from 1.
			foreach (DeadlineMode mode in Enum.GetValues(typeof(DeadlineMode)))
				comboBoxDeadlineMode.Items.Add(Item.DeadlineModeToStr(mode));
			foreach (ItemPriority priority in Enum.GetValues(typeof(ItemPriority)))
				comboBoxPriority.Items.Add(Item.PriorityToStr(priority));
		}
		#endregion

		#region Execute
		/// <summary>
		/// Edits one item. A new item is initialized only when the dialog is closed with OK.
		/// </summary>
		/// <param name="item">The item to edit.</param>
		/// <returns>true if the dialog was closed with OK.</returns>
		public Boolean Execute(Item item) {
			return this.Execute(new Item[] { item });
		}
		/// <summary>
		/// Edits one item, or several at once. With several, the fields show the first item's
		/// values, and only the fields whose check box is checked are written to every item.
		/// </summary>
		/// <param name="items">The items to edit.</param>
		/// <returns>true if the dialog was closed with OK.</returns>
		public Boolean Execute(Item[] items) {
			this.items = items;
			Item item = items[0];
			// A new item has no values yet, and gets the defaults of Item.Initialize.
			textBoxText.Text = item.Text;
			comboBoxDeadlineMode.SelectedIndex = (Int32)item.DeadlineMode;
			// An item without a deadline offers the current minute.
			DateTime deadline = item.DeadlineMode == DeadlineMode.None ?
				DateTime.Now.Date.AddMinutes((Int32)DateTime.Now.TimeOfDay.TotalMinutes) : item.Deadline;
			dateTimePickerDate.Value = deadline.Date;
			dateTimePickerTime.Value = deadline;
			comboBoxPriority.SelectedIndex = (item.IsInitialized ? (Int32)item.Priority : (Int32)ItemPriority.P3) - 1;
			textBoxTags.Text = String.Join("; ", item.Tags);
			textBoxRemark.Text = item.Remark;

			// With one item every field is written, so the hidden check boxes are all checked.
			Boolean single = items.Length == 1;
			CheckBox[] checkBoxes = new CheckBox[] { checkBoxText, checkBoxDeadlineMode,
				checkBoxDeadline, checkBoxPriority, checkBoxTags, checkBoxRemark };
			Int32[] counts = new Int32[] {
				CountValues(delegate(Item i) { return i.Text; }),
				CountValues(delegate(Item i) { return i.DeadlineMode; }),
				CountValues(delegate(Item i) { return i.Deadline; }),
				CountValues(delegate(Item i) { return i.Priority; }),
				CountValues(delegate(Item i) { return String.Join("; ", i.Tags); }),
				CountValues(delegate(Item i) { return i.Remark; }) };
			for (Int32 n = 0; n < checkBoxes.Length; n++) {
				checkBoxes[n].Visible = !single;
				checkBoxes[n].Checked = single;
				checkBoxes[n].Text = counts[n] > 1 ? String.Format(StringRes.S_MULTIPLE_VALUES, counts[n]) : "";
			}
			this.UpdateUIStates();

			this.TopMost = Settings.StayOnTop;
			return this.ShowDialog() == DialogResult.OK;
		}
		/// <summary>
		/// Counts the distinct values of a field among the items.
		/// </summary>
		/// <param name="field">Reads the field of an item.</param>
		/// <returns>The number of distinct values.</returns>
		private Int32 CountValues(Converter<Item, Object> field) {
			List<Object> values = new List<Object>();
			foreach (Item item in items)
				if (!values.Contains(field(item))) values.Add(field(item));
			return values.Count;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Enables the fields whose check box is checked. The deadline is enabled unless the
		/// deadline mode is None.
		/// </summary>
		private void UpdateUIStates() {
			textBoxText.Enabled = checkBoxText.Checked;
			comboBoxDeadlineMode.Enabled = checkBoxDeadlineMode.Checked;
			dateTimePickerDate.Enabled = checkBoxDeadline.Checked &&
				comboBoxDeadlineMode.SelectedIndex != (Int32)DeadlineMode.None;
			dateTimePickerTime.Enabled = dateTimePickerDate.Enabled;
			comboBoxPriority.Enabled = checkBoxPriority.Checked;
			textBoxTags.Enabled = checkBoxTags.Checked;
			textBoxRemark.Enabled = checkBoxRemark.Checked;
		}
		/// <summary>
		/// Event handler method for the check boxes of the fields.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be a check box.</param>
		/// <param name="e">Useless argument.</param>
		private void checkBox_CheckedChanged(object sender, EventArgs e) {
			this.UpdateUIStates();
		}
		/// <summary>
		/// Event handler method for a change of the deadline mode.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the combo box.</param>
		/// <param name="e">Useless argument.</param>
		private void comboBoxDeadlineMode_SelectedIndexChanged(object sender, EventArgs e) {
			this.UpdateUIStates();
		}
		/// <summary>
		/// Event handler method for the OK button. With several items the user is asked first.
		/// Writes the checked fields to every item; a new item is initialized first. Values
		/// left as they were do not change the items' modification time.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonOK_Click(object sender, EventArgs e) {
			if (items.Length > 1 && !MsgBox.Query(StringRes.S_QRY_MASS_EDIT)) return;

			// The tags are split at ";", trimmed, and each kept once.
			List<String> tags = new List<String>();
			foreach (String tag in textBoxTags.Text.Split(';'))
				if (tag.Trim() != "" && !TagList.Contains(tags.ToArray(), tag.Trim()))
					tags.Add(tag.Trim());

			foreach (Item item in items) {
				if (!item.IsInitialized) item.Initialize();
				if (checkBoxText.Checked) item.Text = textBoxText.Text;
				if (checkBoxDeadlineMode.Checked)
					item.DeadlineMode = (DeadlineMode)comboBoxDeadlineMode.SelectedIndex;
				// The deadline is written only while its fields are enabled.
				if (dateTimePickerDate.Enabled)
					item.Deadline = dateTimePickerDate.Value.Date.Add(dateTimePickerTime.Value.TimeOfDay);
				if (checkBoxPriority.Checked)
					item.Priority = (ItemPriority)(comboBoxPriority.SelectedIndex + 1);
				if (checkBoxTags.Checked) item.Tags = tags.ToArray();
				if (checkBoxRemark.Checked) item.Remark = textBoxRemark.Text;
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
