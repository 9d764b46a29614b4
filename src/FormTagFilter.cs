using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UChecklist {
	/// <summary>
	/// Dialog that sets the tag filter of the main list: the tags to show, and whether the filter
	/// is ignored and items without tags are shown.
	/// </summary>
	public class FormTagFilter : Form {
		#region Member definitions
		private System.Windows.Forms.Label labelTags;
		private System.Windows.Forms.CheckedListBox checkedListBoxTags;
		private System.Windows.Forms.CheckBox checkBoxShowNoTag;
		private System.Windows.Forms.CheckBox checkBoxIgnoreTagFilter;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelTags = new System.Windows.Forms.Label();
			this.checkedListBoxTags = new System.Windows.Forms.CheckedListBox();
			this.checkBoxShowNoTag = new System.Windows.Forms.CheckBox();
			this.checkBoxIgnoreTagFilter = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTags
			// 
			this.labelTags.AutoSize = true;
			this.labelTags.Location = new System.Drawing.Point(8, 8);
			this.labelTags.Name = "labelTags";
			this.labelTags.Size = new System.Drawing.Size(154, 13);
			this.labelTags.TabIndex = 0;
			this.labelTags.Text = "Show items with one of these tags:";
			// 
			// checkedListBoxTags
			// 
			this.checkedListBoxTags.CheckOnClick = true;
			this.checkedListBoxTags.Location = new System.Drawing.Point(8, 26);
			this.checkedListBoxTags.Name = "checkedListBoxTags";
			this.checkedListBoxTags.Size = new System.Drawing.Size(228, 132);
			this.checkedListBoxTags.TabIndex = 1;
			// 
			// checkBoxShowNoTag
			// 
			this.checkBoxShowNoTag.AutoSize = true;
			this.checkBoxShowNoTag.Location = new System.Drawing.Point(8, 166);
			this.checkBoxShowNoTag.Name = "checkBoxShowNoTag";
			this.checkBoxShowNoTag.Size = new System.Drawing.Size(148, 17);
			this.checkBoxShowNoTag.TabIndex = 2;
			this.checkBoxShowNoTag.Text = "Show items without tags";
			this.checkBoxShowNoTag.UseVisualStyleBackColor = true;
			// 
			// checkBoxIgnoreTagFilter
			// 
			this.checkBoxIgnoreTagFilter.AutoSize = true;
			this.checkBoxIgnoreTagFilter.Location = new System.Drawing.Point(8, 189);
			this.checkBoxIgnoreTagFilter.Name = "checkBoxIgnoreTagFilter";
			this.checkBoxIgnoreTagFilter.Size = new System.Drawing.Size(205, 17);
			this.checkBoxIgnoreTagFilter.TabIndex = 3;
			this.checkBoxIgnoreTagFilter.Text = "Show all items (ignore the tag filter)";
			this.checkBoxIgnoreTagFilter.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(80, 216);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(161, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormTagFilter
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(244, 247);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxIgnoreTagFilter);
			this.Controls.Add(this.checkBoxShowNoTag);
			this.Controls.Add(this.checkedListBoxTags);
			this.Controls.Add(this.labelTags);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTagFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter items by tags";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public FormTagFilter() {
			InitializeComponent();
		}
		#endregion

		#region Execution
		/// <summary>
		/// Lists the tags of the current checklist's items, ticking those in the filter, and stores
		/// the choices in Settings when OK is clicked.
		/// </summary>
		/// <returns>true if the filter was set; false on Cancel.</returns>
		public Boolean Execute() {
			TagList tagList = new TagList();
			foreach (Item item in AppUtils.CurList)
				tagList.AddTags(item);
			foreach (String tag in tagList.Tags)
				checkedListBoxTags.Items.Add(tag, TagList.Contains(Settings.TagFilter, tag));
			checkBoxIgnoreTagFilter.Checked = Settings.IgnoreTagFilter;
			checkBoxShowNoTag.Checked = Settings.ShowNoTag;
			this.TopMost = Settings.StayOnTop;
			if (this.ShowDialog() != DialogResult.OK) return false;

			List<String> tagFilter = new List<String>();
			foreach (String tag in checkedListBoxTags.CheckedItems)
				tagFilter.Add(tag);
			Settings.TagFilter = tagFilter.ToArray();
			Settings.IgnoreTagFilter = checkBoxIgnoreTagFilter.Checked;
			Settings.ShowNoTag = checkBoxShowNoTag.Checked;
			return true;
		}
		#endregion
	}
}
