using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AnyUtilsLib;
using ICSharpCode.SharpZipLib.BZip2;

namespace UChecklist {
	public class FormMain : Form {
		#region Constants
		private const String WEB_BROWSER_INIT_HTML = "initial";
		#endregion

		#region Member definitions
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripProgressBar progressBarDone;
		private System.Windows.Forms.ImageList imageListState;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem menuItemItem;
		private System.Windows.Forms.ToolStripMenuItem menuItemNew;
		private System.Windows.Forms.ToolStripMenuItem menuItemModify;
		private System.Windows.Forms.ToolStripMenuItem menuItemDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItemArchive;
		private System.Windows.Forms.ToolStripMenuItem menuItemView;
		private System.Windows.Forms.ToolStripMenuItem menuItemChecklist;
		private System.Windows.Forms.ToolStripMenuItem menuItemSync;
		private System.Windows.Forms.ToolStripMenuItem menuItemSettings;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewMode;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuItemSort;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortAsc;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortDesc;
		private System.Windows.Forms.ToolStripMenuItem menuItemHistory;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem menuItemOutput;
		private System.Windows.Forms.ToolStripMenuItem menuItemBackup;
		private System.Windows.Forms.ToolStripMenuItem menuItemRestore;
		private System.Windows.Forms.ToolStripMenuItem menuItemPage;
		private System.Windows.Forms.ToolStripMenuItem menuItemPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem menuItemSyncFromSynCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem menuItemMakeSynCopy;
		private System.Windows.Forms.ToolStripMenuItem menuItemStayOnTop;
		private System.Windows.Forms.ToolStripMenuItem menuItemLanguage;
		private System.Windows.Forms.ToolStripMenuItem menuItemOptions;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByText;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByNextDeadline;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByPriority;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByTimeCreated;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByTimeModified;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByTimeChecked;
		private System.Windows.Forms.ToolStripDropDownButton menuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem menuItemManual;
		private System.Windows.Forms.ToolStripMenuItem menuItemWebsite;
		private System.Windows.Forms.ToolStripMenuItem menuItemSupport;
		private System.Windows.Forms.ToolStripMenuItem menuItemUpdates;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem menuItemRegister;
		private System.Windows.Forms.ToolStripMenuItem menuItemLicense;
		private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
		private System.Windows.Forms.ToolStripMenuItem menuItemTagFilter;
		private System.Windows.Forms.ToolStripMenuItem tagsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewBoth;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewRecurring;
		private System.Windows.Forms.ToolStripMenuItem menuItemViewNonRecurring;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem menuItemMassTagEditor;
		private System.Windows.Forms.ToolStripMenuItem menuItemSortByRemark;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.WebBrowser webBrowser;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelPercent;
		private System.Windows.Forms.ImageList imageListColumn;
		private System.Windows.Forms.Button buttonAnchor;
		private System.Windows.Forms.ToolTip toolTipDetails;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripTray;
		private System.Windows.Forms.ToolStripMenuItem contextTrayMenuItemRestore;
		private System.Windows.Forms.ToolStripMenuItem contextTrayMenuItemClose;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripListView;
		private System.Windows.Forms.ToolStripMenuItem contextListViewMenuItemModify;
		private System.Windows.Forms.ToolStripMenuItem contextListViewMenuItemDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem contextListViewMenuItemArchive;
		private System.Windows.Forms.Timer timerRefresh;
		private ItemList showList;
		private ListViewItem hoverItem;
		private Boolean allowClose;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextListViewMenuItemModify = new System.Windows.Forms.ToolStripMenuItem();
			this.contextListViewMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.contextListViewMenuItemArchive = new System.Windows.Forms.ToolStripMenuItem();
			this.imageListColumn = new System.Windows.Forms.ImageList(this.components);
			this.imageListState = new System.Windows.Forms.ImageList(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBarDone = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabelPercent = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuItemHelp = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuItemManual = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSupport = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemRegister = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLicense = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.menuItemItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemNew = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemModify = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemArchive = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewMode = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewBoth = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewRecurring = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemViewNonRecurring = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTagFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemSort = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByText = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByNextDeadline = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByPriority = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByTimeCreated = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByTimeModified = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByTimeChecked = new System.Windows.Forms.ToolStripMenuItem();
			this.tagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortByRemark = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortAsc = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSortDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemChecklist = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBackup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSync = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSyncFromSynCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemMakeSynCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemStayOnTop = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemMassTagEditor = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.buttonAnchor = new System.Windows.Forms.Button();
			this.toolTipDetails = new System.Windows.Forms.ToolTip(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextTrayMenuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
			this.contextTrayMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStripListView.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.contextMenuStripTray.SuspendLayout();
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
			this.listView.ContextMenuStrip = this.contextMenuStripListView;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(4, 29);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(345, 160);
			this.listView.SmallImageList = this.imageListColumn;
			this.listView.StateImageList = this.imageListState;
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.VirtualMode = true;
			this.listView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseClick);
			this.listView.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.listView_VirtualItemsSelectionRangeChanged);
			this.listView.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.listView_ItemMouseHover);
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
			this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Item text";
			this.columnHeader1.Width = 205;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Deadline";
			this.columnHeader2.Width = 119;
			// 
			// contextMenuStripListView
			// 
			this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextListViewMenuItemModify,
            this.contextListViewMenuItemDelete,
            this.toolStripMenuItem8,
            this.contextListViewMenuItemArchive});
			this.contextMenuStripListView.Name = "contextMenuStripListView";
			this.contextMenuStripListView.ShowImageMargin = false;
			this.contextMenuStripListView.Size = new System.Drawing.Size(121, 76);
			// 
			// contextListViewMenuItemModify
			// 
			this.contextListViewMenuItemModify.Name = "contextListViewMenuItemModify";
			this.contextListViewMenuItemModify.ShortcutKeyDisplayString = "Enter";
			this.contextListViewMenuItemModify.Size = new System.Drawing.Size(120, 22);
			this.contextListViewMenuItemModify.Text = "Modify";
			this.contextListViewMenuItemModify.Click += new System.EventHandler(this.MenuModify_Click);
			// 
			// contextListViewMenuItemDelete
			// 
			this.contextListViewMenuItemDelete.Name = "contextListViewMenuItemDelete";
			this.contextListViewMenuItemDelete.ShortcutKeyDisplayString = "Del";
			this.contextListViewMenuItemDelete.Size = new System.Drawing.Size(120, 22);
			this.contextListViewMenuItemDelete.Text = "Delete";
			this.contextListViewMenuItemDelete.Click += new System.EventHandler(this.MenuDelete_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(117, 6);
			// 
			// contextListViewMenuItemArchive
			// 
			this.contextListViewMenuItemArchive.Name = "contextListViewMenuItemArchive";
			this.contextListViewMenuItemArchive.ShortcutKeyDisplayString = "Alt+A";
			this.contextListViewMenuItemArchive.Size = new System.Drawing.Size(120, 22);
			this.contextListViewMenuItemArchive.Text = "Archive";
			this.contextListViewMenuItemArchive.Click += new System.EventHandler(this.MenuArchive_Click);
			// 
			// imageListColumn
			// 
			this.imageListColumn.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListColumn.ImageStream")));
			this.imageListColumn.TransparentColor = System.Drawing.Color.Fuchsia;
			this.imageListColumn.Images.SetKeyName(0, "down.bmp");
			this.imageListColumn.Images.SetKeyName(1, "up.bmp");
			// 
			// imageListState
			// 
			this.imageListState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListState.ImageStream")));
			this.imageListState.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListState.Images.SetKeyName(0, "");
			this.imageListState.Images.SetKeyName(1, "");
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.progressBarDone,
            this.toolStripStatusLabelPercent,
            this.menuItemHelp});
			this.statusStrip.Location = new System.Drawing.Point(0, 193);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(353, 22);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(49, 17);
			this.toolStripStatusLabel1.Text = "Progress";
			// 
			// progressBarDone
			// 
			this.progressBarDone.Name = "progressBarDone";
			this.progressBarDone.Size = new System.Drawing.Size(170, 16);
			this.progressBarDone.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// toolStripStatusLabelPercent
			// 
			this.toolStripStatusLabelPercent.Name = "toolStripStatusLabelPercent";
			this.toolStripStatusLabelPercent.Size = new System.Drawing.Size(24, 17);
			this.toolStripStatusLabelPercent.Text = "0%";
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemManual,
            this.menuItemWebsite,
            this.menuItemSupport,
            this.menuItemUpdates,
            this.toolStripMenuItem7,
            this.menuItemRegister,
            this.menuItemLicense,
            this.menuItemAbout});
			this.menuItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("menuItemHelp.Image")));
			this.menuItemHelp.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemHelp.Name = "menuItemHelp";
			this.menuItemHelp.Size = new System.Drawing.Size(57, 20);
			this.menuItemHelp.Text = "Help";
			// 
			// menuItemManual
			// 
			this.menuItemManual.Image = ((System.Drawing.Image)(resources.GetObject("menuItemManual.Image")));
			this.menuItemManual.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemManual.Name = "menuItemManual";
			this.menuItemManual.Size = new System.Drawing.Size(165, 22);
			this.menuItemManual.Text = "User manual";
			this.menuItemManual.Click += new System.EventHandler(this.menuItemManual_Click);
			// 
			// menuItemWebsite
			// 
			this.menuItemWebsite.Image = ((System.Drawing.Image)(resources.GetObject("menuItemWebsite.Image")));
			this.menuItemWebsite.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemWebsite.Name = "menuItemWebsite";
			this.menuItemWebsite.Size = new System.Drawing.Size(165, 22);
			this.menuItemWebsite.Text = "Visit website";
			this.menuItemWebsite.Click += new System.EventHandler(this.menuItemWebsite_Click);
			// 
			// menuItemSupport
			// 
			this.menuItemSupport.Image = ((System.Drawing.Image)(resources.GetObject("menuItemSupport.Image")));
			this.menuItemSupport.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemSupport.Name = "menuItemSupport";
			this.menuItemSupport.Size = new System.Drawing.Size(165, 22);
			this.menuItemSupport.Text = "Technical support";
			this.menuItemSupport.Click += new System.EventHandler(this.menuItemSupport_Click);
			// 
			// menuItemUpdates
			// 
			this.menuItemUpdates.Image = ((System.Drawing.Image)(resources.GetObject("menuItemUpdates.Image")));
			this.menuItemUpdates.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemUpdates.Name = "menuItemUpdates";
			this.menuItemUpdates.Size = new System.Drawing.Size(165, 22);
			this.menuItemUpdates.Text = "Check for updates";
			this.menuItemUpdates.Click += new System.EventHandler(this.menuItemUpdates_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(162, 6);
			// 
			// menuItemRegister
			// 
			this.menuItemRegister.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRegister.Image")));
			this.menuItemRegister.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemRegister.Name = "menuItemRegister";
			this.menuItemRegister.Size = new System.Drawing.Size(165, 22);
			this.menuItemRegister.Text = "Register";
			this.menuItemRegister.Click += new System.EventHandler(this.menuItemRegister_Click);
			// 
			// menuItemLicense
			// 
			this.menuItemLicense.Image = ((System.Drawing.Image)(resources.GetObject("menuItemLicense.Image")));
			this.menuItemLicense.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemLicense.Name = "menuItemLicense";
			this.menuItemLicense.Size = new System.Drawing.Size(165, 22);
			this.menuItemLicense.Text = "License Agreement";
			this.menuItemLicense.Click += new System.EventHandler(this.menuItemLicense_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAbout.Image")));
			this.menuItemAbout.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemAbout.Name = "menuItemAbout";
			this.menuItemAbout.Size = new System.Drawing.Size(165, 22);
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemItem,
            this.menuItemView,
            this.menuItemChecklist,
            this.menuItemSync,
            this.menuItemSettings});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(353, 24);
			this.menuStrip.TabIndex = 4;
			this.menuStrip.Text = "menuStrip1";
			// 
			// menuItemItem
			// 
			this.menuItemItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNew,
            this.menuItemModify,
            this.menuItemDelete,
            this.toolStripMenuItem1,
            this.menuItemArchive});
			this.menuItemItem.Image = ((System.Drawing.Image)(resources.GetObject("menuItemItem.Image")));
			this.menuItemItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemItem.Name = "menuItemItem";
			this.menuItemItem.Size = new System.Drawing.Size(57, 20);
			this.menuItemItem.Text = "Item";
			// 
			// menuItemNew
			// 
			this.menuItemNew.Image = ((System.Drawing.Image)(resources.GetObject("menuItemNew.Image")));
			this.menuItemNew.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemNew.Name = "menuItemNew";
			this.menuItemNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Alt)));
			this.menuItemNew.Size = new System.Drawing.Size(145, 22);
			this.menuItemNew.Text = "New";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemModify
			// 
			this.menuItemModify.Image = ((System.Drawing.Image)(resources.GetObject("menuItemModify.Image")));
			this.menuItemModify.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemModify.Name = "menuItemModify";
			this.menuItemModify.ShortcutKeyDisplayString = "Enter";
			this.menuItemModify.Size = new System.Drawing.Size(145, 22);
			this.menuItemModify.Text = "Modify";
			this.menuItemModify.Click += new System.EventHandler(this.MenuModify_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuItemDelete.Image")));
			this.menuItemDelete.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemDelete.Name = "menuItemDelete";
			this.menuItemDelete.ShortcutKeyDisplayString = "Del";
			this.menuItemDelete.Size = new System.Drawing.Size(145, 22);
			this.menuItemDelete.Text = "Delete";
			this.menuItemDelete.Click += new System.EventHandler(this.MenuDelete_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(142, 6);
			// 
			// menuItemArchive
			// 
			this.menuItemArchive.Image = ((System.Drawing.Image)(resources.GetObject("menuItemArchive.Image")));
			this.menuItemArchive.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemArchive.Name = "menuItemArchive";
			this.menuItemArchive.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
			this.menuItemArchive.Size = new System.Drawing.Size(145, 22);
			this.menuItemArchive.Text = "Archive";
			this.menuItemArchive.Click += new System.EventHandler(this.MenuArchive_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemViewMode,
            this.menuItemTagFilter,
            this.toolStripMenuItem2,
            this.menuItemSort,
            this.menuItemSortAsc,
            this.menuItemSortDesc});
			this.menuItemView.Image = ((System.Drawing.Image)(resources.GetObject("menuItemView.Image")));
			this.menuItemView.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemView.Name = "menuItemView";
			this.menuItemView.Size = new System.Drawing.Size(57, 20);
			this.menuItemView.Text = "View";
			// 
			// menuItemViewMode
			// 
			this.menuItemViewMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemViewBoth,
            this.menuItemViewRecurring,
            this.menuItemViewNonRecurring});
			this.menuItemViewMode.Image = ((System.Drawing.Image)(resources.GetObject("menuItemViewMode.Image")));
			this.menuItemViewMode.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemViewMode.Name = "menuItemViewMode";
			this.menuItemViewMode.Size = new System.Drawing.Size(199, 22);
			this.menuItemViewMode.Text = "View mode";
			// 
			// menuItemViewBoth
			// 
			this.menuItemViewBoth.Name = "menuItemViewBoth";
			this.menuItemViewBoth.Size = new System.Drawing.Size(168, 22);
			this.menuItemViewBoth.Text = "Both";
			this.menuItemViewBoth.Click += new System.EventHandler(this.ViewModeChange_Click);
			// 
			// menuItemViewRecurring
			// 
			this.menuItemViewRecurring.Name = "menuItemViewRecurring";
			this.menuItemViewRecurring.Size = new System.Drawing.Size(168, 22);
			this.menuItemViewRecurring.Text = "Recurring items";
			this.menuItemViewRecurring.Click += new System.EventHandler(this.ViewModeChange_Click);
			// 
			// menuItemViewNonRecurring
			// 
			this.menuItemViewNonRecurring.Name = "menuItemViewNonRecurring";
			this.menuItemViewNonRecurring.Size = new System.Drawing.Size(168, 22);
			this.menuItemViewNonRecurring.Text = "Non-recurring items";
			this.menuItemViewNonRecurring.Click += new System.EventHandler(this.ViewModeChange_Click);
			// 
			// menuItemTagFilter
			// 
			this.menuItemTagFilter.Image = ((System.Drawing.Image)(resources.GetObject("menuItemTagFilter.Image")));
			this.menuItemTagFilter.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemTagFilter.Name = "menuItemTagFilter";
			this.menuItemTagFilter.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt)));
			this.menuItemTagFilter.Size = new System.Drawing.Size(199, 22);
			this.menuItemTagFilter.Text = "Filter items by tags";
			this.menuItemTagFilter.Click += new System.EventHandler(this.menuItemTagFilter_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(196, 6);
			// 
			// menuItemSort
			// 
			this.menuItemSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSortByText,
            this.menuItemSortByNextDeadline,
            this.menuItemSortByPriority,
            this.menuItemSortByTimeCreated,
            this.menuItemSortByTimeModified,
            this.menuItemSortByTimeChecked,
            this.tagsToolStripMenuItem,
            this.menuItemSortByRemark});
			this.menuItemSort.Image = ((System.Drawing.Image)(resources.GetObject("menuItemSort.Image")));
			this.menuItemSort.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemSort.Name = "menuItemSort";
			this.menuItemSort.Size = new System.Drawing.Size(199, 22);
			this.menuItemSort.Text = "Sort by";
			// 
			// menuItemSortByText
			// 
			this.menuItemSortByText.Name = "menuItemSortByText";
			this.menuItemSortByText.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByText.Text = "Item text";
			this.menuItemSortByText.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByNextDeadline
			// 
			this.menuItemSortByNextDeadline.Name = "menuItemSortByNextDeadline";
			this.menuItemSortByNextDeadline.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByNextDeadline.Text = "Deadline";
			this.menuItemSortByNextDeadline.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByPriority
			// 
			this.menuItemSortByPriority.Name = "menuItemSortByPriority";
			this.menuItemSortByPriority.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByPriority.Text = "Priority";
			this.menuItemSortByPriority.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByTimeCreated
			// 
			this.menuItemSortByTimeCreated.Name = "menuItemSortByTimeCreated";
			this.menuItemSortByTimeCreated.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByTimeCreated.Text = "Time created";
			this.menuItemSortByTimeCreated.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByTimeModified
			// 
			this.menuItemSortByTimeModified.Name = "menuItemSortByTimeModified";
			this.menuItemSortByTimeModified.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByTimeModified.Text = "Time modified";
			this.menuItemSortByTimeModified.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByTimeChecked
			// 
			this.menuItemSortByTimeChecked.Name = "menuItemSortByTimeChecked";
			this.menuItemSortByTimeChecked.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByTimeChecked.Text = "Time checked";
			this.menuItemSortByTimeChecked.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// tagsToolStripMenuItem
			// 
			this.tagsToolStripMenuItem.Name = "tagsToolStripMenuItem";
			this.tagsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.tagsToolStripMenuItem.Text = "Tags";
			this.tagsToolStripMenuItem.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortByRemark
			// 
			this.menuItemSortByRemark.Name = "menuItemSortByRemark";
			this.menuItemSortByRemark.Size = new System.Drawing.Size(139, 22);
			this.menuItemSortByRemark.Text = "Remark";
			this.menuItemSortByRemark.Click += new System.EventHandler(this.ChangeSortBy_Click);
			// 
			// menuItemSortAsc
			// 
			this.menuItemSortAsc.Name = "menuItemSortAsc";
			this.menuItemSortAsc.Size = new System.Drawing.Size(199, 22);
			this.menuItemSortAsc.Text = "In ascending order";
			this.menuItemSortAsc.Click += new System.EventHandler(this.ChangeSortOrder_Click);
			// 
			// menuItemSortDesc
			// 
			this.menuItemSortDesc.Name = "menuItemSortDesc";
			this.menuItemSortDesc.Size = new System.Drawing.Size(199, 22);
			this.menuItemSortDesc.Text = "In descending order";
			this.menuItemSortDesc.Click += new System.EventHandler(this.ChangeSortOrder_Click);
			// 
			// menuItemChecklist
			// 
			this.menuItemChecklist.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPage,
            this.menuItemPrint,
            this.toolStripMenuItem4,
            this.menuItemHistory,
            this.toolStripMenuItem3,
            this.menuItemOutput,
            this.menuItemBackup,
            this.menuItemRestore});
			this.menuItemChecklist.Image = ((System.Drawing.Image)(resources.GetObject("menuItemChecklist.Image")));
			this.menuItemChecklist.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemChecklist.Name = "menuItemChecklist";
			this.menuItemChecklist.Size = new System.Drawing.Size(77, 20);
			this.menuItemChecklist.Text = "Checklist";
			// 
			// menuItemPage
			// 
			this.menuItemPage.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPage.Image")));
			this.menuItemPage.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemPage.Name = "menuItemPage";
			this.menuItemPage.Size = new System.Drawing.Size(195, 22);
			this.menuItemPage.Text = "Page setup";
			this.menuItemPage.Click += new System.EventHandler(this.menuItemPage_Click);
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPrint.Image")));
			this.menuItemPrint.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemPrint.Name = "menuItemPrint";
			this.menuItemPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Alt)));
			this.menuItemPrint.Size = new System.Drawing.Size(195, 22);
			this.menuItemPrint.Text = "Print";
			this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(192, 6);
			// 
			// menuItemHistory
			// 
			this.menuItemHistory.Image = ((System.Drawing.Image)(resources.GetObject("menuItemHistory.Image")));
			this.menuItemHistory.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemHistory.Name = "menuItemHistory";
			this.menuItemHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Alt)));
			this.menuItemHistory.Size = new System.Drawing.Size(195, 22);
			this.menuItemHistory.Text = "History (archived)";
			this.menuItemHistory.Click += new System.EventHandler(this.menuItemHistory_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(192, 6);
			// 
			// menuItemOutput
			// 
			this.menuItemOutput.Image = ((System.Drawing.Image)(resources.GetObject("menuItemOutput.Image")));
			this.menuItemOutput.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemOutput.Name = "menuItemOutput";
			this.menuItemOutput.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt)));
			this.menuItemOutput.Size = new System.Drawing.Size(195, 22);
			this.menuItemOutput.Text = "Output as";
			this.menuItemOutput.Click += new System.EventHandler(this.menuItemOutput_Click);
			// 
			// menuItemBackup
			// 
			this.menuItemBackup.Image = ((System.Drawing.Image)(resources.GetObject("menuItemBackup.Image")));
			this.menuItemBackup.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemBackup.Name = "menuItemBackup";
			this.menuItemBackup.Size = new System.Drawing.Size(195, 22);
			this.menuItemBackup.Text = "Full backup";
			this.menuItemBackup.Click += new System.EventHandler(this.menuItemBackup_Click);
			// 
			// menuItemRestore
			// 
			this.menuItemRestore.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRestore.Image")));
			this.menuItemRestore.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemRestore.Name = "menuItemRestore";
			this.menuItemRestore.Size = new System.Drawing.Size(195, 22);
			this.menuItemRestore.Text = "Full restore";
			this.menuItemRestore.Click += new System.EventHandler(this.menuItemRestore_Click);
			// 
			// menuItemSync
			// 
			this.menuItemSync.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSyncFromSynCopy,
            this.toolStripMenuItem5,
            this.menuItemMakeSynCopy});
			this.menuItemSync.Image = ((System.Drawing.Image)(resources.GetObject("menuItemSync.Image")));
			this.menuItemSync.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemSync.Name = "menuItemSync";
			this.menuItemSync.Size = new System.Drawing.Size(58, 20);
			this.menuItemSync.Text = "Sync";
			// 
			// menuItemSyncFromSynCopy
			// 
			this.menuItemSyncFromSynCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuItemSyncFromSynCopy.Image")));
			this.menuItemSyncFromSynCopy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemSyncFromSynCopy.Name = "menuItemSyncFromSynCopy";
			this.menuItemSyncFromSynCopy.Size = new System.Drawing.Size(193, 22);
			this.menuItemSyncFromSynCopy.Text = "From pre-made SynCopy";
			this.menuItemSyncFromSynCopy.Click += new System.EventHandler(this.menuItemSyncFromSynCopy_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(190, 6);
			// 
			// menuItemMakeSynCopy
			// 
			this.menuItemMakeSynCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuItemMakeSynCopy.Image")));
			this.menuItemMakeSynCopy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemMakeSynCopy.Name = "menuItemMakeSynCopy";
			this.menuItemMakeSynCopy.Size = new System.Drawing.Size(193, 22);
			this.menuItemMakeSynCopy.Text = "Make SynCopy";
			this.menuItemMakeSynCopy.Click += new System.EventHandler(this.menuItemMakeSynCopy_Click);
			// 
			// menuItemSettings
			// 
			this.menuItemSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStayOnTop,
            this.menuItemLanguage,
            this.menuItemOptions,
            this.toolStripMenuItem6,
            this.menuItemMassTagEditor});
			this.menuItemSettings.Image = ((System.Drawing.Image)(resources.GetObject("menuItemSettings.Image")));
			this.menuItemSettings.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemSettings.Name = "menuItemSettings";
			this.menuItemSettings.Size = new System.Drawing.Size(74, 20);
			this.menuItemSettings.Text = "Settings";
			// 
			// menuItemStayOnTop
			// 
			this.menuItemStayOnTop.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemStayOnTop.Name = "menuItemStayOnTop";
			this.menuItemStayOnTop.Size = new System.Drawing.Size(182, 22);
			this.menuItemStayOnTop.Text = "Stay on top";
			this.menuItemStayOnTop.Click += new System.EventHandler(this.menuItemStayOnTop_Click);
			// 
			// menuItemLanguage
			// 
			this.menuItemLanguage.Image = ((System.Drawing.Image)(resources.GetObject("menuItemLanguage.Image")));
			this.menuItemLanguage.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemLanguage.Name = "menuItemLanguage";
			this.menuItemLanguage.Size = new System.Drawing.Size(182, 22);
			this.menuItemLanguage.Text = "Choose language";
			this.menuItemLanguage.Visible = false;
			this.menuItemLanguage.Click += new System.EventHandler(this.menuItemLanguage_Click);
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.Image = ((System.Drawing.Image)(resources.GetObject("menuItemOptions.Image")));
			this.menuItemOptions.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemOptions.Name = "menuItemOptions";
			this.menuItemOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
			this.menuItemOptions.Size = new System.Drawing.Size(182, 22);
			this.menuItemOptions.Text = "Options";
			this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(179, 6);
			this.toolStripMenuItem6.Visible = false;
			// 
			// menuItemMassTagEditor
			// 
			this.menuItemMassTagEditor.Image = ((System.Drawing.Image)(resources.GetObject("menuItemMassTagEditor.Image")));
			this.menuItemMassTagEditor.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.menuItemMassTagEditor.Name = "menuItemMassTagEditor";
			this.menuItemMassTagEditor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Alt)));
			this.menuItemMassTagEditor.Size = new System.Drawing.Size(182, 22);
			this.menuItemMassTagEditor.Text = "Mass tag editor";
			this.menuItemMassTagEditor.Visible = false;
			// 
			// webBrowser
			// 
			this.webBrowser.Location = new System.Drawing.Point(128, 67);
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Size = new System.Drawing.Size(160, 71);
			this.webBrowser.TabIndex = 5;
			this.webBrowser.Visible = false;
			this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
			// 
			// buttonAnchor
			// 
			this.buttonAnchor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAnchor.Location = new System.Drawing.Point(348, 50);
			this.buttonAnchor.Name = "buttonAnchor";
			this.buttonAnchor.Size = new System.Drawing.Size(1, 1);
			this.buttonAnchor.TabIndex = 6;
			this.buttonAnchor.UseVisualStyleBackColor = true;
			// 
			// toolTipDetails
			// 
			this.toolTipDetails.IsBalloon = true;
			this.toolTipDetails.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTipDetails.ToolTipTitle = "Item details";
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.contextMenuStripTray;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
			this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
			// 
			// contextMenuStripTray
			// 
			this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextTrayMenuItemRestore,
            this.contextTrayMenuItemClose});
			this.contextMenuStripTray.Name = "contextMenuStripTray";
			this.contextMenuStripTray.Size = new System.Drawing.Size(173, 48);
			// 
			// contextTrayMenuItemRestore
			// 
			this.contextTrayMenuItemRestore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.contextTrayMenuItemRestore.Image = ((System.Drawing.Image)(resources.GetObject("contextTrayMenuItemRestore.Image")));
			this.contextTrayMenuItemRestore.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.contextTrayMenuItemRestore.Name = "contextTrayMenuItemRestore";
			this.contextTrayMenuItemRestore.Size = new System.Drawing.Size(172, 22);
			this.contextTrayMenuItemRestore.Text = "Restore checklist";
			this.contextTrayMenuItemRestore.Click += new System.EventHandler(this.contextTrayMenuItemRestore_Click);
			// 
			// contextTrayMenuItemClose
			// 
			this.contextTrayMenuItemClose.Image = ((System.Drawing.Image)(resources.GetObject("contextTrayMenuItemClose.Image")));
			this.contextTrayMenuItemClose.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.contextTrayMenuItemClose.Name = "contextTrayMenuItemClose";
			this.contextTrayMenuItemClose.Size = new System.Drawing.Size(172, 22);
			this.contextTrayMenuItemClose.Text = "Close";
			this.contextTrayMenuItemClose.Click += new System.EventHandler(this.contextTrayMenuItemClose_Click);
			// 
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 300000;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(353, 215);
			this.Controls.Add(this.buttonAnchor);
			this.Controls.Add(this.webBrowser);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip);
			this.Controls.Add(this.listView);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(361, 241);
			this.Name = "FormMain";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
			this.contextMenuStripListView.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.contextMenuStripTray.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region ListView handling
		/// <summary>
		/// Refresh the listview with the items in showList.
		/// </summary>
		private void RefreshListView() {
			// The selection is captured before showList is rebuilt because SelItems maps listview
			// indices onto showList, and after the rebuild the same indices would point at other
			// items. It is given back by item identity at the end, so an item that no longer
			// passes the filters simply drops out of the selection.
			Item[] selItems = SelItems;
			showList.Clear();
			// A hover seen before the rebuild may point past the end or at another item now.
			hoverItem = null;
			Boolean fitsViewMode, passesTagFilter;

			foreach (Item item in AppUtils.CurList) {
				// An item is shown only if it fits the view mode and passes the tag filter. The
				// filter passes when it is ignored, when the item shares a tag with it, or when
				// the item has no tags and ShowNoTag is set.
				fitsViewMode = (Settings.ViewMode == ViewMode.Both || (Settings.ViewMode == ViewMode.NonRecurring && !item.IsRecurring) ||
					(Settings.ViewMode == ViewMode.Recurring && item.IsRecurring));
				passesTagFilter = Settings.IgnoreTagFilter || item.HasOneTagIn(Settings.TagFilter) ||
					(Settings.ShowNoTag && item.Tags.Length == 0);
				if (fitsViewMode && passesTagFilter) //only add it when it fits the viewmode and filter
					showList.Add(item);
			}
			try {
				// VirtualListSize must equal showList.Count before Refresh, so that
				// RetrieveVirtualItem is never asked for an index beyond showList.
				listView.VirtualListSize = showList.Count;
			}
			catch (Exception) { }

			listView.Refresh();

			int totalSum = 0, checkSum = 0;

			foreach (Item item in showList) {
				totalSum += (Int32)item.Priority;
				if (item.IsChecked) checkSum += (Int32)item.Priority;
			}

			// The progress is weighted by priority. For example, priorities 1, 2 and 3 with only
			// the 3 checked give 3 * 100 / 6 = 50%. An empty list or a zero total shows 0% instead
			// of dividing by zero.
			progressBarDone.Value = totalSum == 0 ? 0 : (Int32)(checkSum * 100.0 / totalSum);
			toolStripStatusLabelPercent.Text = progressBarDone.Value + "%";
			SelItems = selItems;
		}
		/// <summary>
		/// A list containing all selected items of the listview.
		/// Note that item 0 of the listview corresponds to item 0 of showList.
		/// </summary>
		private Item[] SelItems {
			get {
				List<Item> selItems = new List<Item>();
				foreach (int index in listView.SelectedIndices)
					selItems.Add(showList[index]);
				return selItems.ToArray();
			}
			set {
				//alleen aanpassen als het verandert!
				Item[] selItems = this.SelItems;
				// null is treated as an empty selection.
				if (value == null) value = new Item[0];

				// Arrays are compared by reference and in order, so the same items in a different
				// order count as a change.
				Boolean unchanged = true;
				if (selItems.Length != value.Length) unchanged = false;
				else {
					for (Int32 i = 0; i < selItems.Length; i++)
						if (selItems[i] != value[i]) {
							unchanged = false;
							break;
						}
				}
				if (unchanged) return;
				//aanpassen als het niet hetzelfde is!
				listView.SelectedIndices.Clear();

				Int32 index;
				foreach (Item item in value) {
					// Items that are no longer in showList are skipped.
					index = showList.IndexOf(item);
					if (index != -1)
						listView.SelectedIndices.Add(index);
				}
				// The menu enable states follow the new selection.
				this.UpdateUIStates();
			}
		}
		#endregion

		#region Updaters
		/// <summary>
		/// Updates all UI elements relate to the current sort method, including
		/// the main menu, item menu, and the column headers. Also calls the list's
		/// sort method.
		/// </summary>
		private void UpdateSortUI() {
			menuItemSortByNextDeadline.Checked = false;
			menuItemSortByPriority.Checked = false;
			menuItemSortByText.Checked = false;
			menuItemSortByTimeChecked.Checked = false;
			menuItemSortByTimeCreated.Checked = false;
			menuItemSortByTimeModified.Checked = false;
			menuItemSortByRemark.Checked = false;
			tagsToolStripMenuItem.Checked = false;

			// Only Text (column 0) and NextDeadline (column 1) have a column. Other sort keys
			// leave -1, and no header gets an arrow.
			Int32 columnSorted = -1;
			switch (Settings.CurSortBy) {
				case SortBy.NextDeadline:
					menuItemSortByNextDeadline.Checked = true;
					columnSorted = 1;
					break;
				case SortBy.Priority:
					menuItemSortByPriority.Checked = true;
					break;
				case SortBy.Text:
					menuItemSortByText.Checked = true;
					columnSorted = 0;
					break;
				case SortBy.TimeChecked:
					menuItemSortByTimeChecked.Checked = true;
					break;
				case SortBy.TimeCreated:
					menuItemSortByTimeCreated.Checked = true;
					break;
				case SortBy.TimeModified:
					menuItemSortByTimeModified.Checked = true;
					break;
				case SortBy.Remark:
					menuItemSortByRemark.Checked = true;
					break;
				case SortBy.Tags:
					tagsToolStripMenuItem.Checked = true;
					break;
			}
			menuItemSortAsc.Checked = false;
			menuItemSortDesc.Checked = false;
			if (Settings.CurSortAsc)
				menuItemSortAsc.Checked = true;
			else
				menuItemSortDesc.Checked = true;
			foreach (ColumnHeader col in listView.Columns) {
				col.ImageIndex = -1;
			}
			if (columnSorted != -1) {
				// Image 1 (up.bmp) marks ascending and image 0 (down.bmp) marks descending.
				if (Settings.CurSortAsc)
					listView.Columns[columnSorted].ImageIndex = 1;
				else
					listView.Columns[columnSorted].ImageIndex = 0;
			}
			// This sorts CurList, not showList. Callers must run RefreshListView afterwards so
			// showList is rebuilt in the new order.
			AppUtils.CurList.Sort(Settings.CurSortBy, Settings.CurSortAsc);
		}
		/// <summary>
		/// Updates texts in the main window and the system tray icon, taking into account
		/// whether or not the app is registered.
		/// </summary>
		private void UpdateFormText() {
			this.Text = VerInfo.Name;
			// Unregistered copies get a suffix in both the window title and the tray text.
			if(!AppUtils.IsRegistered()) this.Text += " - " + StringRes.S_UNREG;
			notifyIcon.Text = VerInfo.NameVersion;
			if(!AppUtils.IsRegistered()) notifyIcon.Text += " - " + StringRes.S_UNREG;
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new instance of FormMain and initialises all elements, including
		/// the layout and the internal lists.
		/// </summary>
		public FormMain() {
			///layout
			InitializeComponent();

			this.UpdateFormText();

			///show list init
			showList = new ItemList();

			///view-mode
			switch (Settings.ViewMode) {
				case ViewMode.Both:
					menuItemViewBoth.Checked = true;
					break;
				case ViewMode.Recurring:
					menuItemViewRecurring.Checked = true;
					break;
				case ViewMode.NonRecurring:
					menuItemViewNonRecurring.Checked = true;
					break;
			}
			// The list is sorted before the first fill, so the view opens in the saved order.
			this.UpdateSortUI();

			this.UpdateUIStates();

			///misc init
			menuItemStayOnTop.Checked = Settings.StayOnTop;
			this.TopMost = Settings.StayOnTop;
			// ListOpacity is a percentage; for example, 80 becomes an Opacity of 0.8.
			this.Opacity = Settings.ListOpacity / 100.0;

			this.RefreshListView();

			///for printing, we need a webbrowser control
			webBrowser.DocumentText = WEB_BROWSER_INIT_HTML;

			CommUtils.SetWindowBounds(this, Settings.WindowBounds);
			CommUtils.SetListViewColumnWidths(this.listView, Settings.ListViewColumnsWidths);
		}
		#endregion

		#region Menu handling
		/// <summary>
		/// Event handler method for a virtual item request from the listview. This happens
		/// when the listview needs to fetch the item at a certain index, either because
		/// of scrolling or the requested refresh.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview object.</param>
		/// <param name="e">Indicates the requested index.</param>
		private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
			// e.ItemIndex indexes showList directly, which holds because VirtualListSize is kept
			// equal to its count.
			Item item = showList[e.ItemIndex];
			e.Item = new ListViewItem();
			e.Item.Text = item.Text;
			// A recurring item shows its next deadline marked with " *". A non-recurring item
			// without a fixed deadline shows "-".
			if (item.IsRecurring)
				e.Item.SubItems.Add(AppUtils.FormatDeadlineA(item.GetNextDeadline()) + " *");
			else if (item.DeadlineMode == DeadlineMode.Fixed)
				e.Item.SubItems.Add(AppUtils.FormatDeadlineA(item.Deadline));
			else e.Item.SubItems.Add("-");
			if (item.IsHighlighted(Settings.HighlightTime))
				e.Item.BackColor = Settings.HighlightColor;
			// State image 1 means checked and 0 unchecked, following the order of imageListState.
			if (item.IsChecked)
				e.Item.StateImageIndex = 1;
			else
				e.Item.StateImageIndex = 0;
		}
		/// <summary>
		/// Event handler method for an "item->new" click event, either generated via
		/// the main menu or the keyboard. Opens the item dialog and passes it an empty
		/// item, to that the dialog may modify this item and if chosen to do so it is
		/// added to the front of the list. If not, the item is discarded.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemNew_Click(object sender, EventArgs e) {
			// Nothing is created when the registration check fails.
			if(!AppUtils.RegCheck(this)) return;
			Item item = new Item();
			FormItem formItem = new FormItem();
			if (formItem.Execute(item)) {
				// AddFront puts the item first in CurList, and showList keeps CurList's order. If
				// showList grew by exactly one, the new item passed the filters and sits at index
				// 0; otherwise a filter hides it. The list is not re-sorted, so the item stays at
				// the front until the next sort.
				Int32 countBefore = showList.Count;
				AppUtils.CurList.AddFront(item);
				this.RefreshListView();
				if(countBefore == showList.Count - 1)
					listView.EnsureVisible(0);
				else
					MsgBox.Info(StringRes.S_INFO_NEW_HIDDEN);
			}
		}
		/// <summary>
		/// Event handler method for an "item->edit" click event, either generated via
		/// the main menu or the keyboard. Creates an item dialog and passes it a list
		/// of all selected items. If the dialog returns true, then the items in the
		/// list may have been modified and, if required, removed from the list.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void MenuModify_Click(object sender, EventArgs e) {
			FormItem formItem = new FormItem();
			// The selected items are edited in place. The refresh may then drop some that no
			// longer pass the filters, and the difference in count is reported.
			if (formItem.Execute(this.SelItems)) {
				Int32 countBefore = showList.Count;
				this.RefreshListView();
				if (countBefore > showList.Count)
					MsgBox.Info(StringRes.S_INFO_MODIFY_HIDDEN, countBefore - showList.Count);
			}
		}
		/// <summary>
		/// Event handler method for an "item->delete" click event, either generated via
		/// the main menu or the keyboard. Asks for a query, and if allowed the selected
		/// items are removed. Refreshes the listview after completion.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void MenuDelete_Click(object sender, EventArgs e) {
			// The confirmation shows how many items will be deleted.
			if (!MsgBox.Query(StringRes.S_QRY_DELETE_CUR, listView.SelectedIndices.Count)) return;
			foreach (Item item in this.SelItems)
				AppUtils.CurList.Remove(item);
			this.RefreshListView();
			// The selection is cleared after the refresh so that nothing stays selected once the
			// items have gone.
			listView.SelectedIndices.Clear();
		}
		/// <summary>
		/// Event handler method for an "item->archive" click event, either generated via
		/// the main menu or the keyboard. Archiving a item means essentially removing it
		/// from the list and adding it to the history list. Refreshes the listview after.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void MenuArchive_Click(object sender, EventArgs e) {
			foreach (Item item in this.SelItems) {
				// IsArchived is set before the move because backup and SynCopy write both lists
				// into one file. Restore relies on this flag alone to split the items into HstList
				// and CurList again.
				item.IsArchived = true;
				AppUtils.CurList.Remove(item);
				AppUtils.HstList.AddFront(item);
			}
			this.RefreshListView();
			listView.SelectedIndices.Clear();
		}
		/// <summary>
		/// Event handler method for a "view->viewmode" change event, either generated via
		/// the main menu or the keyboard. Changes the mode to either "recurring only",
		/// "non-recurring only", or both. Calls the list's refresh method
		/// if the viewmode is changed.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void ViewModeChange_Click(object sender, EventArgs e) {
			ToolStripMenuItem source = (ToolStripMenuItem)sender;
			// Clicking the mode already active does nothing, which avoids a needless refresh.
			if (source.Checked == true) return;

			if (source == menuItemViewBoth)
				Settings.ViewMode = ViewMode.Both;
			else if (source == menuItemViewRecurring)
				Settings.ViewMode = ViewMode.Recurring;
			else
				Settings.ViewMode = ViewMode.NonRecurring;
			menuItemViewBoth.Checked = false;
			menuItemViewRecurring.Checked = false;
			menuItemViewNonRecurring.Checked = false;
			source.Checked = true;
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for a "view filtered" click event, either generated via
		/// the main menu or the keyboard. Invokes a tag filter dialog to indicate which
		/// specific items should be visible at any given time. Calls the list's refresh
		/// method whenever the dialog completes.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemTagFilter_Click(object sender, EventArgs e) {
			if (new FormTagFilter().Execute())
				this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for a "view->sortby ..." change event, either generated via
		/// the main menu or the keyboard. Changes the sorting method and calls the UI updater
		/// to update the menu check handles, to sort the list, and to refresh the listview.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void ChangeSortBy_Click(object sender, EventArgs e) {
			ToolStripMenuItem source = (ToolStripMenuItem)sender;
			// Clicking the current sort key does nothing.
			if (source.Checked == true) return;

			if (source == menuItemSortByNextDeadline)
				Settings.CurSortBy = SortBy.NextDeadline;
			else if (source == menuItemSortByPriority)
				Settings.CurSortBy = SortBy.Priority;
			else if (source == menuItemSortByText)
				Settings.CurSortBy = SortBy.Text;
			else if (source == menuItemSortByTimeChecked)
				Settings.CurSortBy = SortBy.TimeChecked;
			else if (source == menuItemSortByTimeCreated)
				Settings.CurSortBy = SortBy.TimeCreated;
			else if (source == menuItemSortByTimeModified)
				Settings.CurSortBy = SortBy.TimeModified;
			else if (source == tagsToolStripMenuItem)
				Settings.CurSortBy = SortBy.Tags;
			else
				Settings.CurSortBy = SortBy.Remark;

			this.UpdateSortUI();
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for a "view->sorthow ..." change event, either generated via
		/// the main menu or the keyboard. Changes the sorting method and calls the UI updater
		/// to update the menu check handles, to sort the list, and to refresh the listview.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void ChangeSortOrder_Click(object sender, EventArgs e) {
			ToolStripMenuItem source = (ToolStripMenuItem)sender;
			if (source.Checked == true) return;

			// The order is ascending exactly when the ascending item was the one clicked.
			Settings.CurSortAsc = (source == menuItemSortAsc);

			this.UpdateSortUI();
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for the "settings->stayontop" click or key event. Inverts the
		/// "window stays on top" status and updates the Topmost flag of the main form.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemStayOnTop_Click(object sender, EventArgs e) {
			// The check mark is toggled by hand, since the item does not check itself on click.
			menuItemStayOnTop.Checked = !menuItemStayOnTop.Checked;

			Settings.StayOnTop = menuItemStayOnTop.Checked;
			this.TopMost = Settings.StayOnTop;
		}
		/// <summary>
		/// Event handler method for the "settings->options" click or key event. Calls the
		/// appropriate dialog (after which the listview is refreshed) and updates the
		/// opacity of the form.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemOptions_Click(object sender, EventArgs e) {
			if (new FormOptions().Execute()) {
				this.Opacity = Settings.ListOpacity / 100.0;
				this.RefreshListView();
			}
		}
		/// <summary>
		/// Event handler method for a "checklist->history" click event, either generated via
		/// the main menu or the keyboard. Starts an archive view of the history list instead
		/// of the current list, after which the listview is refreshed.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemHistory_Click(object sender, EventArgs e) {
			new FormHistory().Execute();
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for a "checklist->output" click event, either generated via
		/// the main menu or the keyboard. Starts the dialog which writes an output file, be
		/// it HTML/text, with the contents of the current checklist.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemOutput_Click(object sender, EventArgs e) {
			new FormOutput().Execute();
		}
		/// <summary>
		/// Event handler method for a "checklist->print" click event, either generated via
		/// the main menu or the keyboard. Outputs all the items to a web browser and then
		/// starts the browser print routine which invokes a dialog.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemPrint_Click(object sender, EventArgs e) {
			// Printing is a two-step affair: setting DocumentText loads the HTML, and the print
			// dialog is opened from webBrowser_DocumentCompleted once loading finishes. Only
			// showList is output, so the printout holds just the items that pass the view mode and
			// tag filter, in their current order.
			webBrowser.DocumentText =
				showList.OutputAsHTML(Settings.HighlightTime, Settings.HighlightColor);
		}
		/// <summary>
		/// Event handler method for a "checklist->pagesetup" click event, either generated via
		/// the main menu or the keyboard. Starts the web browser page setup method, which
		/// invokes a dialog which in turn updates the web browser's document setting.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemPage_Click(object sender, EventArgs e) {
			webBrowser.ShowPageSetupDialog();
		}
		/// <summary>
		/// Event handler method for when the web browser has completed composing its document.
		/// If the initial (empty) document changes into something else, then the document can
		/// be printed and the print routine is started.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the web browser.</param>
		/// <param name="e">Useless argument.</param>
		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
			// The constructor loads WEB_BROWSER_INIT_HTML, and that load must not open a print
			// dialog. Any other document was set by menuItemPrint_Click.
			if (webBrowser.DocumentText != WEB_BROWSER_INIT_HTML)
				webBrowser.ShowPrintDialog();
		}
		/// <summary>
		/// Event handler method for a "checklist->backup" click event, either generated via
		/// the main menu or the keyboard. Asks for a file to write to, after which all the
		/// items are written to this file and the user is told whether this succeeded.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemBackup_Click(object sender, EventArgs e) {
			saveFileDialog.FileName = "";
			saveFileDialog.Title = StringRes.S_SAVE_DIALOG_BACKUP;
			AppUtils.SetOpenSaveDialogExt(saveFileDialog, "ucl",
				StringRes.S_FILTER_UCL);
			if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

			// The backup holds current items followed by archived ones. The IsArchived flag tells
			// them apart on restore.
			ItemList itemList = new ItemList();
			itemList.AddRange(AppUtils.CurList);
			itemList.AddRange(AppUtils.HstList);

			try {
				itemList.Save(saveFileDialog.FileName);
				MsgBox.Info(StringRes.S_INFO_BACKUP, itemList.Count);
			}
			catch (Exception) {
				MsgBox.Error(StringRes.S_ERR_BACKUP, saveFileDialog.FileName);
			}
		}
		/// <summary>
		/// Event handler method for a "checklist->restore" click event, either generated via
		/// the main menu or the keyboard. Asks for confirmation and if allowed asks for a
		/// file to read from, after which the entire configuration is overwritten with the
		/// contents of this file whether this can be done successfully or not.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemRestore_Click(object sender, EventArgs e) {
			if(!MsgBox.Query(StringRes.S_QRY_RESTORE)) return;
			openFileDialog.FileName = "";
			openFileDialog.Title = StringRes.S_OPEN_DIALOG_BACKUP;
			AppUtils.SetOpenSaveDialogExt(openFileDialog, "ucl",
				StringRes.S_FILTER_UCL);
			if (openFileDialog.ShowDialog() != DialogResult.OK) return;

			ItemList itemList = new ItemList();
			try {
				// The file is loaded before either list is cleared, so a file that fails to load
				// leaves the current data untouched. RegCheck is asked for every item, and once it
				// fails the remaining items are not added.
				itemList.Load(openFileDialog.FileName);
				AppUtils.CurList.Clear();
				AppUtils.HstList.Clear();
				foreach (Item item in itemList) {
					if(!AppUtils.RegCheck(this)) break;
					if (item.IsArchived) AppUtils.HstList.Add(item);
					else AppUtils.CurList.Add(item);
				}
				this.RefreshListView();
				// The count reported is what was actually added, which can be fewer than the file
				// held when RegCheck stops the loop.
				MsgBox.Info(StringRes.S_INFO_RESTORE, AppUtils.HstList.Count +
					AppUtils.CurList.Count);
			}
			catch (Exception) {
				MsgBox.Error(StringRes.S_ERR_RESTORE, openFileDialog.FileName);
			}
		}
		/// <summary>
		/// Event handler method for a "sync->makesyncopy" click event, either generated via
		/// the main menu or the keyboard. Essentially does the same as "checklist->backup"
		/// but this one compresses the file (and so speed is decreased).
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemMakeSynCopy_Click(object sender, EventArgs e) {
			saveFileDialog.FileName = "";
			saveFileDialog.Title = StringRes.S_SAVE_DIALOG_SYNCOPY;
			AppUtils.SetOpenSaveDialogExt(saveFileDialog, "syn",
				StringRes.S_FILTER_SYN);
			if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

			ItemList itemList = new ItemList();
			itemList.AddRange(AppUtils.CurList);
			itemList.AddRange(AppUtils.HstList);

			String tempFileName = null;
			try {
				// Save writes to a path, so the list goes to a temporary file first and is then
				// BZip2-compressed into the chosen file. The finally block deletes the temporary
				// file on every path.
				tempFileName = Path.GetTempFileName();
				itemList.Save(tempFileName);
				using (Stream tempFile = File.OpenRead(tempFileName)) {
					try {
						Stream saveFile = File.Create(saveFileDialog.FileName);
						BZip2.Compress(tempFile, saveFile, true, 2048);
						MsgBox.Info(StringRes.S_INFO_SYNCOPY_SAVE);
					}
					catch (Exception) {
						MsgBox.Error(StringRes.S_ERR_SYNCOPY_SAVE, saveFileDialog.FileName);
					}
				}
			}
			catch (Exception ex) {
				MsgBox.Error(StringRes.S_ERR_UNEXPECTED, ex.GetType(), ex.Message);
			}
			finally {
				if (tempFileName != null) File.Delete(tempFileName);
			}
		}
		/// <summary>
		/// Event handler method for a "sync->syncfromsyncopy" click event, either generated via
		/// the main menu or the keyboard. Loads the file and starts the synchronization tool
		/// to parse user preference think thingies.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemSyncFromSynCopy_Click(object sender, EventArgs e) {
			openFileDialog.FileName = "";
			openFileDialog.Title = StringRes.S_OPEN_DIALOG_SYNCOPY;
			AppUtils.SetOpenSaveDialogExt(openFileDialog, "syn",
				StringRes.S_FILTER_SYN);
			if (openFileDialog.ShowDialog() != DialogResult.OK) return;

			ItemList itemList = new ItemList();
			String tempFileName = null;
			try {
				tempFileName = Path.GetTempFileName();
				// The SynCopy is decompressed into a temporary file so that ItemList.Load can read
				// it by name.
				using (Stream tempFile = File.Create(tempFileName)) {
					try {
						Stream loadFile = File.OpenRead(openFileDialog.FileName);
						BZip2.Decompress(loadFile, tempFile, true);
						itemList.Load(tempFileName);
						// The refresh timer is stopped while the sync dialog works on the lists.
						// Otherwise a tick would recompute check states, redraw, and save the
						// configuration underneath it. It is restarted in the finally block on
						// every path.
						this.StopRefresh();
						if (new FormSync().Execute(itemList, this))
							this.RefreshListView();
					}
					catch (Exception) {
						MsgBox.Error(StringRes.S_ERR_SYNCOPY_LOAD, openFileDialog.FileName);
					}
					finally {
						this.StartRefresh();
					}
				}
			}
			catch (Exception ex) {
				MsgBox.Error(StringRes.S_ERR_UNEXPECTED, ex.GetType(), ex.Message);
			}
			finally {
				if (tempFileName != null) File.Delete(tempFileName);
			}
		}
		/// <summary>
		/// Event handler method for mouse hover events. Saves the clicked item in a member variable.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">The clicked item.</param>
		private void listView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e) {
			hoverItem = e.Item;
		}
		/// <summary>
		/// Event handler method for mouse click events. Either it toggles the "isChecked" status (if
		/// the click was on the checkbox) or the item details are shown in a popup balloon.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Contains position of the click.</param>
		private void listView_MouseClick(object sender, MouseEventArgs e) {
			if (hoverItem == null) return;
			// hoverItem's index is a showList index. A click only acts after a hover, and
			// hoverItem is cleared at the end, so each click needs a fresh hover.
			Item item = showList[hoverItem.Index];
			/// 6 = 16 - (22 - 16) to the right of the check box, thus -(22-16)
			if (e.X > 6 && e.X < 20) {
				item.IsChecked = !item.IsChecked;
				RefreshListView();
			}
			else {
				// Details are shown only when ShowDetailsTime is positive, and that time is also
				// the balloon's display duration.
				if (Settings.ShowDetailsTime.TotalSeconds.CompareTo(0) > 0) {
					// The balloon is anchored to buttonAnchor, a 1x1 button pinned to the
					// top-right corner, so it always appears at the same spot.
					toolTipDetails.Show("", this.buttonAnchor, 0);
					toolTipDetails.Show(item.ToString(), this.buttonAnchor,
						(int)Settings.ShowDetailsTime.TotalMilliseconds);
				}
			}
			hoverItem = null;
		}
		/// <summary>
		/// Event handler method for column header events. Starts the listview sorting method.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Contains index of the clicked colum.</param>
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e) {
			// Column 0 sorts by text and any other column by deadline. Clicking the column already
			// sorted flips the order instead.
			SortBy newSortBy = e.Column == 0 ? SortBy.Text : SortBy.NextDeadline;
			if (newSortBy == Settings.CurSortBy)
				Settings.CurSortAsc = !Settings.CurSortAsc;
			else
				Settings.CurSortBy = newSortBy;
			this.UpdateSortUI();
			this.RefreshListView();
		}
		/// <summary>
		/// Event handler method for the "help->register" click or key event. Calls
		/// the registration dialog and starts the registration procedure (either
		/// or not aborted by the user).
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the menu item.</param>
		/// <param name="e">Useless argument.</param>
		private void menuItemRegister_Click(object sender, EventArgs e) {
			this.Register();
		}
		/// <summary>
		/// Invokes a registration attempt and updates the form texts afterwards.
		/// </summary>
		public Boolean Register() {
			// The texts are updated whatever the dialog returns.
			Boolean r = new FormRegister().Execute();
			this.UpdateFormText();
			return r;
		}
		#endregion

		#region Close handling
		/// <summary>
		/// Restores the main UI from the tray icon, including bring to front.
		/// </summary>
		private void RestoreForm() {
			// Show is called only when the form is hidden. It is always brought to the front and
			// activated.
			if (!this.Visible) base.Show();
			this.BringToFront();
			this.Activate();
		}
		/// <summary>
		/// Event handler method for the "about to close" event of the main form.
		/// If not truly closing, the form is hidden and the event is cancelled.
		/// Shows the user there is a system tray icon present.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the main form.</param>
		/// <param name="e">Contains a flag telling us if we really close or not.</param>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
			// While allowClose is false, every close is turned into hiding to the tray. Only the
			// tray menu's Close sets the flag.
			if (allowClose == false) {
				this.Hide();
				e.Cancel = true;
				if (Settings.ShowMinimizeBalloon) {
					notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
					notifyIcon.BalloonTipTitle = StringRes.S_TRAY_MINIMIZE_TITLE;
					notifyIcon.BalloonTipText = StringRes.S_TRAY_MINIMIZE_TEXT;
					// The balloon is asked to stay up for 3000 ms.
					notifyIcon.ShowBalloonTip(3000);
				}
			}
		}
		/// <summary>
		/// Event handler method for left-clicking the tray icon.
		/// Restores the form to its last-seen state or simply makes it visible.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the system tray icon.</param>
		/// <param name="e">Contains the mouse button that was clicked.</param>
		private void notifyIcon_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) this.RestoreForm();
		}
		/// <summary>
		/// Event handler method for closing via the context menu in the system tray.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the main form.</param>
		/// <param name="e">Useless argument.</param>
		private void contextTrayMenuItemClose_Click(object sender, EventArgs e) {
			// The flag must be set before Close(), or FormMain_FormClosing cancels the close
			// again. The configuration is saved first.
			allowClose = true;
			this.PrepareForClose();
			// The icon leaves the tray now, while the window system is still there to remove it.
			notifyIcon.Visible = false;

			this.Close();
		}
		/// <summary>
		/// Event handler method for restoring via the context menu in the system tray.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the main form.</param>
		/// <param name="e">Useless argument.</param>
		private void contextTrayMenuItemRestore_Click(object sender, EventArgs e) {
			this.RestoreForm();
		}
		/// <summary>
		/// Event handler for the user clicking the balloontip shown for "hide to tray" event.
		/// Changes the show balloon bool to false.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the system tray icon.</param>
		/// <param name="e">Useless argument.</param>
		private void notifyIcon_BalloonTipClicked(object sender, EventArgs e) {
			// The title is compared so that only clicking the minimise balloon turns further
			// minimise balloons off.
			if (notifyIcon.BalloonTipTitle == StringRes.S_TRAY_MINIMIZE_TITLE)
				Settings.ShowMinimizeBalloon = false;
		}
		#endregion

		#region Other event handlers
		/// <summary>
		/// Updates UI states according to the currently selected items in the listview.
		/// </summary>
		private void UpdateUIStates() {
			// Modify, Delete and Archive in both menus need at least one selected item.
			Int32 selCount = listView.SelectedIndices.Count;
			menuItemModify.Enabled = selCount > 0;
			menuItemDelete.Enabled = selCount > 0;
			menuItemArchive.Enabled = selCount > 0;
			contextListViewMenuItemModify.Enabled = selCount > 0;
			contextListViewMenuItemDelete.Enabled = selCount > 0;
			contextListViewMenuItemArchive.Enabled = selCount > 0;
		}
		/// <summary>
		/// Event handler method for when the selection in the listview changes.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Not used.</param>
		private void listView_SelectedIndexChanged(object sender, EventArgs e) {
			this.UpdateUIStates();
		}
		/// <summary>
		/// Event handler method for when the selection in the listview changes.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the listview.</param>
		/// <param name="e">Not used.</param>
		private void listView_VirtualItemsSelectionRangeChanged(object sender,
			ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			this.UpdateUIStates();
		}
		/// <summary>
		/// Event handler method for received window messages. Does some things that can be
		/// only be done from the window proc.
		/// </summary>
		/// <param name="m">The window message to process.</param>
		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);
			// This message brings the form back from the tray.
			if (m.Msg == SingleApp.WM_CALLBACK) {
				this.RestoreForm();
			}
			else if (m.Msg == (Int32)WinMsgs.WM_QUERYENDSESSION) {
				this.PrepareForClose();
				m.Result = (IntPtr)1;
			}
		}
		/// <summary>
		/// Does general tasks to wrap things up, updates appdata and saves it.
		/// </summary>
		private void PrepareForClose() {
			Settings.WindowBounds = CommUtils.GetWindowBounds(this);
			Settings.ListViewColumnsWidths = CommUtils.GetListViewColumnWidths(listView);
			Settings.FirstRun = false;

			AppUtils.SaveConfig();
		}
		/// <summary>
		/// Event handler method for the form's key down event. Currently takes care of CTRL+A,
		/// DEL, and ENTER events.
		/// </summary>
		/// <param name="sender">The object who sends the event. Should be the main form.</param>
		/// <param name="e">Key(s) pressed.</param>
		private void FormMain_KeyDown(object sender, KeyEventArgs e) {
			// Ctrl+A adds each index not yet selected, one at a time.
			if (e.KeyCode == Keys.A && e.Control) {
				for (Int32 i = 0; i < listView.VirtualListSize; i++)
					if (!listView.SelectedIndices.Contains(i))
						listView.SelectedIndices.Add(i);
			}
			else if (e.KeyCode == Keys.Return) {
				// Enter and Delete go through PerformClick, so the disabled state set by
				// UpdateUIStates also blocks the keys when nothing is selected.
				menuItemModify.PerformClick();
			}
			else if (e.KeyCode == Keys.Delete) {
				menuItemDelete.PerformClick();
			}
		}

		/// <summary>
		/// This runs every 300000 ms (5 minutes). It re-evaluates automatic check states, redraws,
		/// and saves the configuration through PrepareForClose, so a crash loses at most this
		/// interval.
		/// </summary>
		private void timerRefresh_Tick(object sender, EventArgs e) {
			//refresh auto-check activity
			AppUtils.CurList.RefreshCheckStates();
			this.RefreshListView();
			//update app data
			this.PrepareForClose();
		}
		#endregion

		#region Timer handling
		/// <summary>
		/// These guards make starting and stopping safe to repeat.
		/// </summary>
		private void StartRefresh() { if (!timerRefresh.Enabled) timerRefresh.Start(); }
		private void StopRefresh() { if (timerRefresh.Enabled) timerRefresh.Stop(); }
		#endregion

		#region Context menu more stuff
		private void menuItemLanguage_Click(object sender, EventArgs e) {
			LangBox f = new LangBox();
			// Dialogs follow StayOnTop so they are not hidden behind a topmost main window.
			f.TopMost = Settings.StayOnTop;
			f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			f.Translate(StringRes.S_LANG_TEXT, StringRes.S_LANG_BUTTON_OK,
				StringRes.S_LANG_BUTTON_LANG, StringRes.S_LANG_BUTTON_CREDITS,
				StringRes.S_LANG_LINKLABEL_TRANSLATE);
			f.HelpTranslateURL = "http://www.todo-tool.example/translate.php";
			if (f.ShowDialog() == DialogResult.OK) {
				// The new language is only stored in Settings here.
				Settings.LanguageCode = MultiLang.GetLanguageCode(f.SelectedLanguage);
				MsgBox.Info(StringRes.S_INFO_LANGUAGE_CHANGED);
			}
		}
		private void menuItemAbout_Click(object sender, EventArgs e) {
			AboutBox f = new AboutBox();
			f.TopMost = Settings.StayOnTop;
			f.Translate(StringRes.S_ABOUT_TEXT, StringRes.S_ABOUT_VERSION,
				StringRes.S_ABOUT_DATE, StringRes.S_ABOUT_COPYRIGHT,
				StringRes.S_ABOUT_WEBSITE, StringRes.S_ABOUT_WARNING,
				StringRes.S_ABOUT_BUTTON_OK);
			f.DonationVisible = false;
			f.Version = VerInfo.Version;
			f.Date = VerInfo.Date;
			f.Copyright = VerInfo.Copyright;
			f.WebsiteText = "http://www.todo-tool.example/";
			f.WebsiteURL = "http://www.todo-tool.example/";
			f.Logo = Properties.Resources.BMP_LOGO;
			f.ShowDialog();
		}
		private void menuItemLicense_Click(object sender, EventArgs e) {
			try {
				CommUtils.OpenFile(AppUtils.LICENSE_FILE);
			}
			catch (Exception ex) {
				MsgBox.Error(StringRes.S_ERR_UNEXPECTED, ex.GetType(), ex.Message);
			}
		}
		private void menuItemManual_Click(object sender, EventArgs e) {
			try {
				CommUtils.OpenFile(AppUtils.HELP_FILE);
			}
			catch (Exception ex) {
				MsgBox.Error(StringRes.S_ERR_UNEXPECTED, ex.GetType(), ex.Message);
			}
		}
		private void menuItemWebsite_Click(object sender, EventArgs e) {
			CommUtils.OpenWebPage("http://www.todo-tool.example/");
		}
		private void menuItemSupport_Click(object sender, EventArgs e) {
			CommUtils.OpenWebPage("http://www.todo-tool.example/support.php");
		}
		private void menuItemUpdates_Click(object sender, EventArgs e) {
			// The finally block restores the default cursor whether the check succeeds or fails.
			Cursor = Cursors.WaitCursor;
			try {
				ProductInfo info = UpdateChecker.Check(VerInfo.Version, "http://www.todo-tool.example/update.xml");

				if (info == null)
					MsgBox.Info(StringRes.S_INFO_NO_NEW_VERSION);
				else
					if (MsgBox.Query(StringRes.S_INFO_NEW_VERSION, info.Version, info.Date))
						CommUtils.OpenWebPage("http://www.todo-tool.example/");
			}
			catch (WebException) {
				MsgBox.Error(StringRes.S_ERR_UPDATE);
			}
			catch (Exception ex) {
				MsgBox.Error(StringRes.S_ERR_UNEXPECTED, ex.GetType(), ex.Message);
			}
			finally {
				Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}
