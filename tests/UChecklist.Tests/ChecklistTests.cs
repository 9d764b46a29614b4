/*
 * Drives FormMain through its menu as a user would and checks the tag filter dialog, the history
 * window, output in four formats, full backup and restore, and restore from a file that is no
 * backup. Each test starts from an emptied data folder seeded by StartWithItems. Each modal window
 * is handled by a handler registered with Harness.Answer before the click that opens it. The
 * assertions that follow the click expect those windows to be closed, with the returned list
 * holding the message box texts in the order they were answered. Results are read from the static
 * AppUtils lists, from Settings and from the main list view.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace UChecklist.Tests {
    /// <summary>
    /// The tag filter, history, output, full backup and full restore, driven from FormMain's menu.
    /// </summary>
    public class ChecklistTests {
        /// <summary>
        /// Starts clean with "Café" tagged work, "b" tagged home, "c" without tags, and "old" in
        /// the history.
        /// </summary>
        static FormMain StartWithItems() {
            FormMain form = Harness.StartClean();
            Item a = Harness.NewItem("Café");
            a.Tags = new[] { "work" };
            Item b = Harness.NewItem("b");
            b.Tags = new[] { "home" };
            Item old = Harness.NewItem("old");
            // Items in the history are archived ones, so "old" is marked before it goes into
            // HstList.
            old.IsArchived = true;
            AppUtils.CurList.Add(a);
            AppUtils.CurList.Add(b);
            AppUtils.CurList.Add(Harness.NewItem("c"));
            AppUtils.HstList.Add(old);
            // Going through Recurring and back to Both leaves the view mode on Both, whatever it
            // was, so that no item is hidden by it.
            Harness.Click(form, "menuItemViewRecurring");
            Harness.Click(form, "menuItemViewBoth");
            return form;
        }

        /// <summary>
        /// Creates DataHome each time because StartClean deletes it. The name hides System.IO.File,
        /// which is why that class is written out in full below.
        /// </summary>
        static string File(string name) {
            Directory.CreateDirectory(Harness.DataHome);
            return Path.Combine(Harness.DataHome, name);
        }

        [Fact]
        public void TagFilterOkStoresTicksAndFiltersCancelKeeps() {
            FormMain form = StartWithItems();
            Harness.Answer(f => {
                CheckedListBox tags = Harness.Get<CheckedListBox>(f, "checkedListBoxTags");
                // The tags are listed once each, in the order the current items carry them: "work"
                // from Café, then "home" from b.
                Assert.Equal(new object[] { "work", "home" }, new System.Collections.ArrayList(tags.Items).ToArray());
                tags.SetItemChecked(0, true);
                Harness.Get<CheckBox>(f, "checkBoxIgnoreTagFilter").Checked = false;
                // With both boxes cleared, only items tagged "work" stay: b has another tag and c
                // has none, so one row, Café, is left.
                Harness.Get<CheckBox>(f, "checkBoxShowNoTag").Checked = false;
                Harness.Press("OK")(f);
            });
            Harness.Click(form, "menuItemTagFilter");
            Assert.Equal(new[] { "work" }, Settings.TagFilter);
            Assert.False(Settings.IgnoreTagFilter || Settings.ShowNoTag);
            ListView listView = Harness.Get<ListView>(form, "listView");
            Assert.Equal(1, listView.VirtualListSize);
            Assert.Equal("Café", listView.Items[0].Text);

            // The dialog reopens with the stored tick. The changes made here are dropped by
            // Cancel, so Settings and the list stay as they were.
            Harness.Answer(f => {
                CheckedListBox tags = Harness.Get<CheckedListBox>(f, "checkedListBoxTags");
                Assert.Equal(new object[] { "work" }, new System.Collections.ArrayList(tags.CheckedItems).ToArray());
                tags.SetItemChecked(1, true);
                Harness.Get<CheckBox>(f, "checkBoxIgnoreTagFilter").Checked = true;
                Harness.Press("Cancel")(f);
            });
            Harness.Click(form, "menuItemTagFilter");
            Assert.Equal(new[] { "work" }, Settings.TagFilter);
            Assert.False(Settings.IgnoreTagFilter);
            Assert.Equal(1, listView.VirtualListSize);
        }

        [Fact]
        public void HistoryRestoresToFrontAndDeletesAfterAsking() {
            FormMain form = StartWithItems();
            Item old = AppUtils.HstList[0];
            Item gone = Harness.NewItem("gone");
            gone.IsArchived = true;
            AppUtils.HstList.Add(gone);
            Settings.HstSortBy = SortBy.Text;
            Settings.HstSortAsc = true;
            // Sorted by text ascending, row 0 is "gone" and row 1 is "old". Delete is pressed
            // through BeginInvoke so that its query opens after this tick ends, and the next
            // handler answers it with Yes.
            var texts = Harness.Answer(f => {
                ListView list = Harness.Get<ListView>(f, "listView");
                Assert.Equal("gone", list.Items[0].Text);
                list.Items[1].Selected = true;
                Harness.Press("Restore")(f);
                list.Items[0].Selected = true;
                f.BeginInvoke((Action)(() => Harness.Press("Delete")(f)));
            }, Harness.Press("Yes"), Harness.Press("Close"));
            Harness.Click(form, "menuItemHistory");
            // A restored item goes to the front of the current list and is no longer archived.
            Assert.Same(old, AppUtils.CurList[0]);
            Assert.False(old.IsArchived);
            Assert.Equal(0, AppUtils.HstList.Count);
            Assert.Contains("delete the 1 selected items from history", texts[0]);
            // Three seeded items plus the restored one.
            Assert.Equal(4, Harness.Get<ListView>(form, "listView").VirtualListSize);
            // By the time it closed, the history window had stored its bounds and its two column
            // widths in Settings.
            Assert.Equal(4, Settings.WindowHistoryBounds.Length);
            Assert.Equal(2, Settings.ListViewHistoryColumnsWidths.Length);
        }

        [Fact]
        public void OutputWritesEachFormatToTheChosenFile() {
            FormMain form = StartWithItems();
            foreach (string ext in new[] { "HTML", "TXT", "CSV", "XML" }) {
                string file = File("out." + ext);
                var texts = Harness.Answer(f => {
                    Harness.Get<RadioButton>(f, "radioButton" + ext).Checked = true;
                    Harness.Press("OK")(f);
                }, Harness.ChooseFile(file), Harness.Press("OK"));
                Harness.Click(form, "menuItemOutput");
                // The count is the three current items; the archived one in the history is not
                // output.
                Assert.Equal("Successfully output 3 items.", texts[0]);
                string text = System.IO.File.ReadAllText(file);
                Assert.Contains("Café", text);
                // Each check also requires "Café" to survive the file's encoding. XML and HTML are
                // told apart by their markup, and TXT and CSV by the text of item b.
                Assert.Contains(ext == "XML" ? "<itemList" : ext == "HTML" ? "<table" : "b", text);
            }
            ItemList back = new ItemList();
            // The XML output has the form that ItemList.Load reads.
            back.Load(File("out.XML"));
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void BackupThenRestoreReplacesBothLists() {
            FormMain form = StartWithItems();
            string file = File("full.ucl");
            var texts = Harness.Answer(Harness.ChooseFile(file), Harness.Press("OK"));
            Harness.Click(form, "menuItemBackup");
            // Four items: the three current ones and the one in the history.
            Assert.Contains("backed up all 4 items", texts[0]);
            AppUtils.CurList.Clear();
            AppUtils.HstList.Clear();
            // Emptying both lists and adding "new" shows that a restore replaces the data rather
            // than merging into it.
            AppUtils.CurList.Add(Harness.NewItem("new"));

            // A query comes first, so the result message is texts[1].
            texts = Harness.Answer(Harness.Press("Yes"), Harness.ChooseFile(file), Harness.Press("OK"));
            Harness.Click(form, "menuItemRestore");
            Assert.Contains("restored 4 items", texts[1]);
            Assert.Equal(new[] { "Café", "b", "c" }, Array.ConvertAll(AppUtils.CurList.Items, i => i.Text));
            Assert.Equal("old", AppUtils.HstList[0].Text);
            Assert.True(AppUtils.HstList[0].IsArchived);
            Assert.Equal(new[] { "work" }, AppUtils.CurList[0].Tags);
            Assert.Equal(3, Harness.Get<ListView>(form, "listView").VirtualListSize);
        }

        [Fact]
        public void RestoreFromAFileThatIsNoBackupKeepsTheData() {
            FormMain form = StartWithItems();
            // Writes the configuration into the data folder, which gives a real XML file that is
            // not a backup.
            AppUtils.SaveConfig();
            System.IO.File.WriteAllText(File("plain.ucl"), "not a backup");
            foreach (string bad in new[] { File("plain.ucl"), File("settings.xml") }) {
                var texts = Harness.Answer(Harness.Press("Yes"), Harness.ChooseFile(bad), Harness.Press("OK"));
                Harness.Click(form, "menuItemRestore");
                Assert.Equal("Cannot restore from this file:\n" + bad + ".", texts[1]);
                Assert.Equal(3, AppUtils.CurList.Count);
                // After each failed restore both lists keep their seeded counts.
                Assert.Equal(1, AppUtils.HstList.Count);
            }
        }
    }
}
