/*
 * Tests SynCopy files: making one from the checklist and history, syncing a second data set from
 * it through the sync dialog, and rejecting a file that is not a SynCopy. TwoDataSets saves one
 * state, edits the items in memory, writes that edited state as the SynCopy, then restarts so the
 * window holds the saved state. Sync drives the dialog through queued answers. It waits on the
 * status label, records the counts, opens the details and unticks chosen rows, then confirms and
 * records the final counts. All tests share one SynCopy path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.BZip2;
using Xunit;

namespace UChecklist.Tests {
    public class SyncTests {
        /// <summary>
        /// The parent directory of DataHome with .syn appended; for example, /tmp/h/data gives
        /// /tmp/h.syn.
        /// </summary>
        static readonly string SynFile = Path.GetDirectoryName(Harness.DataHome) + ".syn";

        static void MakeSynCopy(FormMain form) {
            // Deleting first ensures that whatever file exists afterwards was written by this
            // copy.
            File.Delete(SynFile);
            Harness.Answer(Harness.ChooseFile(SynFile), Harness.Press("OK"));
            Harness.Click(form, "menuItemMakeSynCopy");
        }

        /// <summary>
        /// Saves a second data set (a, b, d, and c archived), then changes it into the first one
        /// (b changed, c restored, d gone, n new) and makes a SynCopy of that. Returns the main
        /// window on the second data set.
        /// </summary>
        static FormMain TwoDataSets() {
            FormMain form = Harness.StartClean();
            Item a = Harness.NewItem("a"), b = Harness.NewItem("b"), c = Harness.NewItem("c"), d = Harness.NewItem("d");
            AppUtils.CurList.Add(a);
            AppUtils.CurList.Add(b);
            AppUtils.CurList.Add(d);
            c.IsArchived = true;
            AppUtils.HstList.Add(c);
            AppUtils.SaveConfig();
            // The pause gives the later edit to b a modification time clearly after the saved one.
            Thread.Sleep(20);
            b.Text = "b2";
            c.IsArchived = false;
            AppUtils.CurList.Remove(d);
            AppUtils.CurList.Add(Harness.NewItem("n"));
            MakeSynCopy(form);
            // The SynCopy holds the edited in-memory state, while the new window loads the older
            // saved state.
            return Harness.Start();
        }

        static string Texts(ItemList list) {
            List<string> texts = new List<string>();
            foreach (Item item in list) texts.Add(item.Text);
            // Sorted so the assertions do not depend on list order.
            texts.Sort();
            return string.Join(",", texts);
        }

        static void WaitFor(Form f, string status) {
            // Pumps messages until the label shows the status or 20 seconds pass. A timeout
            // returns quietly and leaves the failure to the assertions that follow.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (Harness.Get<Label>(f, "labelStatus").Text != status && DateTime.Now < end) {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static string Counts(Form f) {
            return Harness.Get<Label>(f, "labelNew").Text + "|" + Harness.Get<Label>(f, "labelUpdated").Text
                + "|" + Harness.Get<Label>(f, "labelExtra").Text;
        }

        /// <summary>
        /// Syncs from the SynCopy: Start, See Details, untick the rows with these item texts,
        /// Synchronize (answered Yes), Finish. Returns the rows, and the counts found and done.
        /// </summary>
        static List<string> Sync(FormMain form, params string[] untick) {
            List<string> seen = new List<string>();
            Harness.Answer(Harness.ChooseFile(SynFile), f => {
                Harness.FindButton(f, "Start").PerformClick();
                WaitFor(f, StringRes.S_SYNC_STATUS_PREPARED);
                seen.Add(Counts(f));
                // The details link handler is private, so it is invoked through reflection with a
                // null sender and null arguments.
                f.GetType().GetMethod("linkLabelDetails_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { null, null });
                ListView rows = Harness.Get<ListView>(f, "listViewDetails");
                foreach (ListViewItem row in rows.Items) {
                    seen.Add(row.Text + " " + row.SubItems[1].Text);
                    // Rows are matched by the item text in the second column; the first column
                    // holds the action.
                    if (Array.IndexOf(untick, row.SubItems[1].Text) != -1) row.Checked = false;
                }
                // Mono's timer does not tick again inside its own tick, so the question opens after it.
                f.BeginInvoke(new Action(Harness.FindButton(f, "Synchronize").PerformClick));
            }, Harness.Press("Yes"), f => {
                WaitFor(f, StringRes.S_SYNC_STATUS_DONE);
                seen.Add(Counts(f));
                Harness.FindButton(f, "Finish").PerformClick();
            });
            Harness.Click(form, "menuItemSyncFromSynCopy");
            return seen;
        }

        [Fact]
        public void MakeSynCopyWritesBothListsCompressed() {
            FormMain form = Harness.StartClean();
            AppUtils.CurList.Add(Harness.NewItem("a"));
            Item c = Harness.NewItem("c");
            c.IsArchived = true;
            AppUtils.HstList.Add(c);
            File.Delete(SynFile);
            var texts = Harness.Answer(Harness.ChooseFile(SynFile), Harness.Press("OK"));
            Harness.Click(form, "menuItemMakeSynCopy");
            Assert.Contains("Successfully made a SynCopy", texts[0]);
            string xml = Path.GetTempFileName();
            // The SynCopy is BZip2-compressed XML that ItemList.Load reads once unpacked; it must
            // contain both the checklist item and the archived one.
            BZip2.Decompress(File.OpenRead(SynFile), File.Create(xml), true);
            ItemList copy = new ItemList();
            copy.Load(xml);
            File.Delete(xml);
            Assert.Equal("a,c", Texts(copy));
        }

        [Fact]
        public void SyncAddsUpdatesAndDeletes() {
            FormMain form = TwoDataSets();
            List<string> seen = Sync(form);
            // b2 and c exist in both sets with newer versions in the copy, so they count as
            // updated. n is new, and d exists only locally, so it is extra and gets deleted.
            Assert.Equal("New items found: 1|Updated items found: 2|Extra items found: 1", seen[0]);
            Assert.Equal(new[] { "Update b2", "Add n", "Update c", "Delete d" }, seen.GetRange(1, 4));
            Assert.Equal("New items added: 1|Items updated: 2|Extra items deleted: 1", seen[5]);
            // c was restored in the SynCopy, so it moves from the history to the checklist.
            Assert.Equal("a,b2,c,n", Texts(AppUtils.CurList));
            Assert.Equal(0, AppUtils.HstList.Count);
            Assert.Equal(4, Harness.Get<ListView>(form, "listView").VirtualListSize);
        }

        [Fact]
        public void UntickedRowsAreLeftAlone() {
            FormMain form = TwoDataSets();
            // With b2 and d unticked, b keeps its old text and d stays, while n is still added and
            // c still restored.
            List<string> seen = Sync(form, "b2", "d");
            Assert.Equal("New items added: 1|Items updated: 1|Extra items deleted: 0", seen[5]);
            Assert.Equal("a,b,c,d,n", Texts(AppUtils.CurList));
        }

        [Fact]
        public void SyncFromAFileThatIsNoSynCopyFails() {
            FormMain form = Harness.StartClean();
            AppUtils.CurList.Add(Harness.NewItem("a"));
            File.WriteAllText(SynFile, "not a SynCopy");
            var texts = Harness.Answer(Harness.ChooseFile(SynFile), Harness.Press("OK"));
            Harness.Click(form, "menuItemSyncFromSynCopy");
            // A plain text file fails to load and shows this error, and the current list keeps its
            // one item.
            Assert.Contains("Cannot load SynCopy from this file", texts[0]);
            Assert.Equal(1, AppUtils.CurList.Count);
        }
    }
}
