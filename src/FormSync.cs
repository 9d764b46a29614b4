using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
	public class FormSync : Form {
		#region Member definitions
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label labelNew;
		private System.Windows.Forms.Label labelUpdated;
		private System.Windows.Forms.Label labelExtra;
		private System.Windows.Forms.LinkLabel linkLabelDetails;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ListView listViewDetails;
		private System.Windows.Forms.ColumnHeader columnHeaderAction;
		private System.Windows.Forms.ColumnHeader columnHeaderItem;
		private System.ComponentModel.BackgroundWorker backgroundWorkerPrepare;
		private System.ComponentModel.BackgroundWorker backgroundWorkerSync;
		private ItemList syncList;
		private FormMain mainForm;
		private List<SyncDetail> details;
		private Int32 added, updated, deleted;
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
			this.labelStatus = new System.Windows.Forms.Label();
			this.labelNew = new System.Windows.Forms.Label();
			this.labelUpdated = new System.Windows.Forms.Label();
			this.labelExtra = new System.Windows.Forms.Label();
			this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.listViewDetails = new System.Windows.Forms.ListView();
			this.columnHeaderAction = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderItem = new System.Windows.Forms.ColumnHeader();
			this.backgroundWorkerPrepare = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorkerSync = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(12, 9);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(336, 26);
			this.labelStatus.TabIndex = 0;
			// 
			// labelNew
			// 
			this.labelNew.AutoSize = true;
			this.labelNew.Location = new System.Drawing.Point(12, 40);
			this.labelNew.Name = "labelNew";
			this.labelNew.Size = new System.Drawing.Size(0, 13);
			this.labelNew.TabIndex = 1;
			// 
			// labelUpdated
			// 
			this.labelUpdated.AutoSize = true;
			this.labelUpdated.Location = new System.Drawing.Point(12, 58);
			this.labelUpdated.Name = "labelUpdated";
			this.labelUpdated.Size = new System.Drawing.Size(0, 13);
			this.labelUpdated.TabIndex = 2;
			// 
			// labelExtra
			// 
			this.labelExtra.AutoSize = true;
			this.labelExtra.Location = new System.Drawing.Point(12, 76);
			this.labelExtra.Name = "labelExtra";
			this.labelExtra.Size = new System.Drawing.Size(0, 13);
			this.labelExtra.TabIndex = 3;
			// 
			// linkLabelDetails
			// 
			this.linkLabelDetails.AutoSize = true;
			this.linkLabelDetails.Enabled = false;
			this.linkLabelDetails.Location = new System.Drawing.Point(12, 105);
			this.linkLabelDetails.Name = "linkLabelDetails";
			this.linkLabelDetails.Size = new System.Drawing.Size(63, 13);
			this.linkLabelDetails.TabIndex = 4;
			this.linkLabelDetails.TabStop = true;
			this.linkLabelDetails.Text = "See Details";
			this.linkLabelDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(192, 100);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.TabIndex = 5;
			this.buttonNext.Text = "Start";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(273, 100);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// listViewDetails
			// 
			this.listViewDetails.CheckBoxes = true;
			this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAction,
            this.columnHeaderItem});
			this.listViewDetails.FullRowSelect = true;
			this.listViewDetails.Location = new System.Drawing.Point(12, 135);
			this.listViewDetails.Name = "listViewDetails";
			this.listViewDetails.Size = new System.Drawing.Size(336, 160);
			this.listViewDetails.TabIndex = 7;
			this.listViewDetails.UseCompatibleStateImageBehavior = false;
			this.listViewDetails.View = System.Windows.Forms.View.Details;
			this.listViewDetails.Visible = false;
			// 
			// columnHeaderAction
			// 
			this.columnHeaderAction.Text = "Action";
			this.columnHeaderAction.Width = 70;
			// 
			// columnHeaderItem
			// 
			this.columnHeaderItem.Text = "Item";
			this.columnHeaderItem.Width = 240;
			// 
			// backgroundWorkerPrepare
			// 
			this.backgroundWorkerPrepare.WorkerReportsProgress = true;
			this.backgroundWorkerPrepare.WorkerSupportsCancellation = true;
			this.backgroundWorkerPrepare.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPrepare_DoWork);
			this.backgroundWorkerPrepare.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorkerPrepare.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPrepare_RunWorkerCompleted);
			// 
			// backgroundWorkerSync
			// 
			this.backgroundWorkerSync.WorkerReportsProgress = true;
			this.backgroundWorkerSync.WorkerSupportsCancellation = true;
			this.backgroundWorkerSync.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSync_DoWork);
			this.backgroundWorkerSync.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorkerSync.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSync_RunWorkerCompleted);
			// 
			// FormSync
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(360, 135);
			this.Controls.Add(this.listViewDetails);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.linkLabelDetails);
			this.Controls.Add(this.labelExtra);
			this.Controls.Add(this.labelUpdated);
			this.Controls.Add(this.labelNew);
			this.Controls.Add(this.labelStatus);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSync";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Synchronize";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSync_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of FormSync in its initial state, waiting for Start.
		/// </summary>
		public FormSync() {
			InitializeComponent();
			this.TopMost = Settings.StayOnTop;
			labelStatus.Text = StringRes.S_SYNC_STATUS_INIT;
		}
		#endregion

		#region Execution
		/// <summary>
		/// Shows the dialog to synchronize the current checklist and history from a SynCopy.
		/// </summary>
		/// <param name="itemList">The items of the SynCopy.</param>
		/// <param name="form">The main form, for the registration check of added items.</param>
		/// <returns>true if any item was added, updated or deleted.</returns>
		public Boolean Execute(ItemList itemList, FormMain form) {
			syncList = itemList;
			mainForm = form;
			this.ShowDialog();
			return added + updated + deleted > 0;
		}
		/// <summary>
		/// Finds the item that is the same as the given one in a list.
		/// </summary>
		/// <returns>null if not found.</returns>
		private static Item FindSame(ItemList list, Item item) {
			Int32 index = list.FindSameItem(item);
			return index == -1 ? null : list[index];
		}
		#endregion

		#region Button handling
		/// <summary>
		/// Event handler method for the Start, Synchronize and Finish button, whose text says
		/// which step comes next.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonNext_Click(object sender, EventArgs e) {
			if (details == null) {
				buttonNext.Enabled = false;
				backgroundWorkerPrepare.RunWorkerAsync();
			}
			else if (listViewDetails.Enabled) {
				if (!MsgBox.Query(StringRes.S_QRY_SYNC)) return;
				for (Int32 i = 0; i < details.Count; i++)
					details[i].DoSync = listViewDetails.Items[i].Checked;
				buttonNext.Enabled = false;
				listViewDetails.Enabled = false;
				backgroundWorkerSync.RunWorkerAsync();
			}
			else this.Close();
		}
		/// <summary>
		/// Event handler method for the Cancel button. Stops a running task after confirmation,
		/// else closes the window.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the button.</param>
		/// <param name="e">Useless argument.</param>
		private void buttonCancel_Click(object sender, EventArgs e) {
			if (backgroundWorkerPrepare.IsBusy || backgroundWorkerSync.IsBusy) {
				if (!MsgBox.Query(StringRes.S_QRY_CANCEL_TASK)) return;
				backgroundWorkerPrepare.CancelAsync();
				backgroundWorkerSync.CancelAsync();
			}
			else this.Close();
		}
		/// <summary>
		/// Event handler method for clicking the "See Details" link. Shows the proposed changes.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the link label.</param>
		/// <param name="e">Useless argument.</param>
		private void linkLabelDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			linkLabelDetails.Enabled = false;
			listViewDetails.Visible = true;
			this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, listViewDetails.Bottom + 12);
		}
		/// <summary>
		/// Event handler method for the "about to close" event. The window stays open while a
		/// task runs.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the form.</param>
		/// <param name="e">Contains a flag telling us if we really close or not.</param>
		private void FormSync_FormClosing(object sender, FormClosingEventArgs e) {
			if (backgroundWorkerPrepare.IsBusy || backgroundWorkerSync.IsBusy) {
				MsgBox.Info(StringRes.S_INFO_BUSY);
				e.Cancel = true;
			}
		}
		#endregion

		#region Background tasks
		/// <summary>
		/// Finds the proposed changes: SynCopy items missing here are added, items older here are
		/// updated, and items here that the SynCopy lacks are deleted.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the worker.</param>
		/// <param name="e">Its Result is the list of SyncDetail.</param>
		private void backgroundWorkerPrepare_DoWork(object sender, DoWorkEventArgs e) {
			List<SyncDetail> result = new List<SyncDetail>();
			List<Item> localItems = new List<Item>(AppUtils.CurList.Items);
			localItems.AddRange(AppUtils.HstList.Items);
			Int32 total = syncList.Count + localItems.Count, done = 0;
			foreach (Item item in syncList) {
				if (backgroundWorkerPrepare.CancellationPending) {
					e.Cancel = true;
					return;
				}
				Item here = FindSame(AppUtils.CurList, item) ?? FindSame(AppUtils.HstList, item);
				if (here == null)
					result.Add(new SyncDetail(null, SyncAction.Add, item, true));
				else if (here.CompareTo(item) == ItemCompare.SameOutdated)
					result.Add(new SyncDetail(here, SyncAction.Update, item, true));
				backgroundWorkerPrepare.ReportProgress(++done * 100 / total, StringRes.S_SYNC_STATUS_PREPARE);
			}
			foreach (Item item in localItems) {
				if (backgroundWorkerPrepare.CancellationPending) {
					e.Cancel = true;
					return;
				}
				if (syncList.FindSameItem(item) == -1)
					result.Add(new SyncDetail(item, SyncAction.Delete, null, true));
				backgroundWorkerPrepare.ReportProgress(++done * 100 / total, StringRes.S_SYNC_STATUS_PREPARE);
			}
			e.Result = result;
		}
		/// <summary>
		/// Shows the counts and rows of the proposed changes, or the initial state again when
		/// cancelled.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the worker.</param>
		/// <param name="e">Its Result is the list of SyncDetail.</param>
		private void backgroundWorkerPrepare_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			buttonNext.Enabled = true;
			if (e.Cancelled) {
				labelStatus.Text = StringRes.S_SYNC_STATUS_INIT;
				return;
			}
			details = (List<SyncDetail>)e.Result;
			Int32[] counts = new Int32[3];
			// Without BeginUpdate Mono lays the list out again for every row added.
			listViewDetails.BeginUpdate();
			foreach (SyncDetail detail in details) {
				counts[(Int32)detail.SyncAction]++;
				Item item = detail.NewItem ?? detail.OriginalItem;
				ListViewItem row = listViewDetails.Items.Add(SyncDetail.SyncActionToStr(detail.SyncAction));
				row.SubItems.Add(item.Text);
				row.Checked = detail.DoSync;
			}
			listViewDetails.EndUpdate();
			labelNew.Text = StringRes.S_SYNC_NEW_FOUND + " " + counts[(Int32)SyncAction.Add];
			labelUpdated.Text = StringRes.S_SYNC_UPDATED_FOUND + " " + counts[(Int32)SyncAction.Update];
			labelExtra.Text = StringRes.S_SYNC_EXTRA_FOUND + " " + counts[(Int32)SyncAction.Delete];
			labelStatus.Text = StringRes.S_SYNC_STATUS_PREPARED;
			linkLabelDetails.Enabled = true;
			buttonNext.Text = "Synchronize";
		}
		/// <summary>
		/// Applies the ticked changes to the current checklist and history. Each added item first
		/// passes the registration check, which runs on the UI thread.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the worker.</param>
		/// <param name="e">Useless argument.</param>
		private void backgroundWorkerSync_DoWork(object sender, DoWorkEventArgs e) {
			for (Int32 i = 0; i < details.Count; i++) {
				if (backgroundWorkerSync.CancellationPending) {
					e.Cancel = true;
					return;
				}
				SyncDetail detail = details[i];
				if (detail.DoSync) {
					switch (detail.SyncAction) {
						case SyncAction.Add:
							if ((Boolean)this.Invoke(new Func<Boolean>(() => AppUtils.RegCheck(mainForm)))) {
								if (detail.NewItem.IsArchived) AppUtils.HstList.Add(detail.NewItem);
								else AppUtils.CurList.Add(detail.NewItem);
								added++;
							}
							break;
						case SyncAction.Update:
							Item item = detail.OriginalItem;
							Boolean wasArchived = item.IsArchived;
							item.SyncFrom(detail.NewItem);
							if (item.IsArchived != wasArchived) {
								(wasArchived ? AppUtils.HstList : AppUtils.CurList).Remove(item);
								(wasArchived ? AppUtils.CurList : AppUtils.HstList).Add(item);
							}
							updated++;
							break;
						case SyncAction.Delete:
							AppUtils.CurList.Remove(detail.OriginalItem);
							AppUtils.HstList.Remove(detail.OriginalItem);
							deleted++;
							break;
					}
				}
				backgroundWorkerSync.ReportProgress((i + 1) * 100 / details.Count, StringRes.S_SYNC_STATUS_DO);
			}
		}
		/// <summary>
		/// Shows the counts of the changes made.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the worker.</param>
		/// <param name="e">Useless argument.</param>
		private void backgroundWorkerSync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			labelNew.Text = StringRes.S_SYNC_NEW_ADDED + " " + added;
			labelUpdated.Text = StringRes.S_SYNC_UPDATED + " " + updated;
			labelExtra.Text = StringRes.S_SYNC_EXTRA_DELETED + " " + deleted;
			labelStatus.Text = StringRes.S_SYNC_STATUS_DONE;
			buttonNext.Text = "Finish";
			buttonNext.Enabled = true;
			buttonCancel.Enabled = false;
		}
		/// <summary>
		/// Event handler method for the progress of either task. Shows the percentage in the status.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the worker.</param>
		/// <param name="e">Its UserState is the status text, with the percentage as argument 0.</param>
		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			labelStatus.Text = String.Format((String)e.UserState, e.ProgressPercentage);
		}
		#endregion
	}
}
