/*
 * Checks the main window after start: a list saved beforehand appears in the virtual list view
 * with an unregistered title, and deleting a selected item asks for confirmation first.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace UChecklist.Tests {
    public class StartTests {
        [Fact]
        public void MainWindowShowsLoadedListUnregistered() {
            Harness.StartClean();
            AppUtils.CurList.Add(Harness.NewItem("Buy milk"));
            AppUtils.SaveConfig();
            // A fresh main window is started after saving, so the row can only come from the
            // loaded file.
            FormMain form = Harness.Start();
            ListView listView = Harness.Get<ListView>(form, "listView");
            Assert.Equal(1, listView.VirtualListSize);
            Assert.Equal("Buy milk", listView.Items[0].Text);
            Assert.EndsWith(" - Unregistered", form.Text);
        }

        [Fact]
        public void DeleteAsksFirst() {
            FormMain form = Harness.StartClean();
            AppUtils.CurList.Add(Harness.NewItem("a"));
            Harness.Click(form, "menuItemViewRecurring");
            Harness.Click(form, "menuItemViewBoth");
            ListView listView = Harness.Get<ListView>(form, "listView");
            listView.SelectedIndices.Add(0);
            // Yes answers the confirmation, whose text must name how many items are selected.
            var texts = Harness.Answer(Harness.Press("Yes"));
            Harness.Click(form, "menuItemDelete");
            Assert.Equal(0, AppUtils.CurList.Count);
            Assert.Contains("delete the 1 selected", texts[0]);
        }
    }
}
