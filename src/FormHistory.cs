using System;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
	/// <summary>
	/// Window that lists the archived items, from which they are restored to the current checklist
	/// or deleted.
	/// </summary>
	public class FormHistory : Form {
		#region Member definitions
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button buttonRestore;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonClose;
		#endregion

		#region Windows Form stuff
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.buttonRestore = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(4, 4);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(345, 180);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Item text";
			this.columnHeader1.Width = 190;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Time archived";
			this.columnHeader2.Width = 134;
			// 
			// buttonRestore
			// 
			this.buttonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRestore.Location = new System.Drawing.Point(112, 190);
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.Size = new System.Drawing.Size(75, 23);
			this.buttonRestore.TabIndex = 1;
			this.buttonRestore.Text = "Restore";
			this.buttonRestore.UseVisualStyleBackColor = true;
			this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDelete.Location = new System.Drawing.Point(193, 190);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(75, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(274, 190);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// FormHistory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(353, 218);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonRestore);
			this.Controls.Add(this.listView);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(361, 244);
			this.Name = "FormHistory";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "History (archived)";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormHistory_FormClosing);
			this.ResumeLayout(false);
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates the window with the bounds and column widths it had last time.
		/// </summary>
		public FormHistory() {
			InitializeComponent();
			CommUtils.SetWindowBounds(this, Settings.WindowHistoryBounds);
			CommUtils.SetListViewColumnWidths(this.listView, Settings.ListViewHistoryColumnsWidths);
		}
		#endregion

		#region Execution
		/// <summary>
		/// Shows the history until the window is closed.
		/// </summary>
		public void Execute() {
			this.TopMost = Settings.StayOnTop;
			this.RefreshListView();
			this.ShowDialog();
		}
		#endregion

		#region ListView handling
		/// <summary>
		/// Sorts the history as the settings say and fills the listview with it. Each row keeps
		/// its item in Tag.
		/// </summary>
		private void RefreshListView() {
			AppUtils.HstList.Sort(Settings.HstSortBy, Settings.HstSortAsc);
			listView.BeginUpdate();
			listView.Items.Clear();
			foreach (Item item in AppUtils.HstList) {
				ListViewItem row = listView.Items.Add(item.Text);
				row.SubItems.Add(AppUtils.FormatTime(item.TimeArchived));
				row.Tag = item;
			}
			listView.EndUpdate();
			this.UpdateUIStates();
		}
		/// <summary>
		/// Restore and Delete need at least one selected item.
		/// </summary>
		private void UpdateUIStates() {
			buttonRestore.Enabled = listView.SelectedItems.Count > 0;
			buttonDelete.Enabled = listView.SelectedItems.Count > 0;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Event handler method for when the selection in the listview changes.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Not used.</param>
		private void listView_SelectedIndexChanged(object sender, EventArgs e) {
			this.UpdateUIStates();
		}
		/// <summary>
		/// Event handler method for column header events. Column 0 sorts by text and column 1 by
		/// time archived; clicking the column already sorted flips the order.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Contains index of the clicked colum.</param>
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e) {
			SortBy newSortBy = e.Column == 0 ? SortBy.Text : SortBy.TimeArchived;
			if (newSortBy == Settings.HstSortBy)
				Settings.HstSortAsc = !Settings.HstSortAsc;
			else
				Settings.HstSortBy = newSortBy;
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for the Restore button. The selected items are unarchived and
		/// moved to the front of the current checklist.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonRestore_Click(object sender, EventArgs e) {
			foreach (ListViewItem row in listView.SelectedItems) {
				Item item = (Item)row.Tag;
				item.IsArchived = false;
				AppUtils.HstList.Remove(item);
				AppUtils.CurList.AddFront(item);
			}
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for the Delete button. Asks for a confirmation, and if allowed the
		/// selected items are removed from the history.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonDelete_Click(object sender, EventArgs e) {
			if (!MsgBox.Query(StringRes.S_QRY_DELETE_HST, listView.SelectedItems.Count)) return;
			foreach (ListViewItem row in listView.SelectedItems)
				AppUtils.HstList.Remove((Item)row.Tag);
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for the closing of the window. Stores its bounds and column widths.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the form.</param>
		/// <param name="e">Not used.</param>
		private void FormHistory_FormClosing(object sender, FormClosingEventArgs e) {
			Settings.WindowHistoryBounds = CommUtils.GetWindowBounds(this);
			Settings.ListViewHistoryColumnsWidths = CommUtils.GetListViewColumnWidths(listView);
		}
		#endregion
	}
}
