/*
 * Covers making, editing, archiving, checking, filtering, sorting and the timed refresh of items
 * through FormMain. Each test starts from a data folder saved with the items it needs, then
 * reloads it as a start does. The tests reach private fields and protected handlers of the form
 * and its list view through reflection. This lets them press keys and click rows without real
 * input events. Shown reads the rows of the virtual list view, and that is how order and filtering
 * are checked.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace UChecklist.Tests {
    public class ItemTests {
        /// <summary>
        /// Starts on a data folder that holds these items.
        /// </summary>
        static FormMain StartWith(params Item[] items) {
            // The items are saved and then loaded again by a second Start. For that reason the
            // tests read items back from AppUtils.CurList instead of using the objects they passed
            // in.
            Harness.StartClean();
            foreach (Item item in items) AppUtils.CurList.Add(item);
            AppUtils.SaveConfig();
            return Harness.Start();
        }

        static T Field<T>(Form f, string name) { return Harness.Get<T>(f, name); }

        /// <summary>
        /// Looks the method up by name alone, so it fits only methods with a single overload.
        /// </summary>
        static void Call(object o, string method, params object[] args) {
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// The list view is virtual: VirtualListSize is the row count, and each Items[i] asks the
        /// form for row i.
        /// </summary>
        static string[] Shown(FormMain form) {
            ListView listView = Field<ListView>(form, "listView");
            string[] texts = new string[listView.VirtualListSize];
            for (int i = 0; i < texts.Length; i++) texts[i] = listView.Items[i].Text;
            return texts;
        }

        static Item Prio(string text, ItemPriority p, string tag = null) {
            Item item = Harness.NewItem(text);
            item.Priority = p;
            if (tag != null) item.Tags = new[] { tag };
            return item;
        }

        [Fact]
        public void NewItemGoesToFrontOrIsReportedHidden() {
            FormMain form = StartWith(Harness.NewItem("old"));
            // The first New is cancelled and adds nothing.
            Harness.Answer(Harness.Press("Cancel"));
            Harness.Click(form, "menuItemNew");
            Assert.Equal(1, AppUtils.CurList.Count);

            Harness.Answer(f => {
                Field<TextBox>(f, "textBoxText").Text = "new";
                // Choosing Fixed enables the date picker. The deadline is then built from the date
                // of one picker and the time of the other: 2030-05-06 with 07:30.
                Field<ComboBox>(f, "comboBoxDeadlineMode").SelectedIndex = (int)DeadlineMode.Fixed;
                Assert.True(Field<DateTimePicker>(f, "dateTimePickerDate").Enabled);
                Field<DateTimePicker>(f, "dateTimePickerDate").Value = new DateTime(2030, 5, 6);
                Field<DateTimePicker>(f, "dateTimePickerTime").Value = new DateTime(2000, 1, 1, 7, 30, 0);
                Field<ComboBox>(f, "comboBoxPriority").SelectedIndex = 4;
                // "a;  b ; A;" is split on ';' and trimmed. The empty piece is dropped, and "A" is
                // dropped as a repeat of "a" in another case, which leaves a and b.
                Field<TextBox>(f, "textBoxTags").Text = "a;  b ; A;";
                Field<TextBox>(f, "textBoxRemark").Text = "r";
                Harness.Press("OK")(f);
            });
            Harness.Click(form, "menuItemNew");
            // The new item goes to the front of the list.
            Item item = AppUtils.CurList[0];
            Assert.True(item.IsInitialized);
            Assert.Equal(new[] { "new", "old" }, Shown(form));
            Assert.Equal(new DateTime(2030, 5, 6, 7, 30, 0), item.Deadline);
            Assert.Equal(ItemPriority.P5, item.Priority);
            Assert.Equal(new[] { "a", "b" }, item.Tags);
            Assert.Equal("r", item.Remark);

            // Under the Recurring view, an item made with the dialog's defaults is still added,
            // giving three, but it is not shown; an information box says so.
            Harness.Click(form, "menuItemViewRecurring");
            var texts = Harness.Answer(Harness.Press("OK"), Harness.Press("OK"));
            Harness.Click(form, "menuItemNew");
            Assert.Equal(3, AppUtils.CurList.Count);
            Assert.Equal(StringRes.S_INFO_NEW_HIDDEN, texts[0]);
        }

        [Fact]
        public void NewIsRefusedAtTheUnregisteredLimit() {
            FormMain form = Harness.StartClean();
            // Fills both lists in turn up to the limit, because the limit counts current and
            // archived items together.
            for (int i = 0; i < AppUtils.UNREG_ITEM_LIMIT; i++)
                (i % 2 == 0 ? AppUtils.CurList : AppUtils.HstList).Add(Harness.NewItem("x"));
            var texts = Harness.Answer(Harness.Press("No"));
            Harness.Click(form, "menuItemNew");
            Assert.Equal(AppUtils.UNREG_ITEM_LIMIT, AppUtils.CurList.Count + AppUtils.HstList.Count);
            Assert.Contains("more than " + AppUtils.UNREG_ITEM_LIMIT + " items", texts[0]);
            // Refused with No: no item is added and no edit dialog stays open.
            Assert.Single(Application.OpenForms);
        }

        [Fact]
        public void ModifyOneItemKeepsUntouchedValues() {
            Item item = Harness.NewItem("two\r\nlines", DeadlineMode.RecurWeekly, new DateTime(2020, 1, 6, 9, 15, 0));
            item.Remark = "one\r\ntwo";
            item.Tags = new[] { "x", "y" };
            FormMain form = StartWith(item);
            item = AppUtils.CurList[0];
            DateTime modified = item.TimeModified;
            Field<ListView>(form, "listView").SelectedIndices.Add(0);
            Harness.Answer(f => {
                // The tags are shown joined by "; ". The per-field check boxes are hidden when one
                // item is edited.
                Assert.Equal("x; y", Field<TextBox>(f, "textBoxTags").Text);
                Assert.False(Field<CheckBox>(f, "checkBoxText").Visible);
                Harness.Press("OK")(f);
            });
            Harness.Click(form, "menuItemModify");
            // Pressing OK with nothing changed leaves the modified time untouched.
            Assert.Equal(modified, item.TimeModified);

            Harness.Answer(f => {
                Field<TextBox>(f, "textBoxText").Text = "changed";
                Harness.Press("OK")(f);
            });
            // Return opens the edit dialog for the selected item. Only the text changes; the
            // weekly deadline stays.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("changed", item.Text);
            Assert.Equal(new DateTime(2020, 1, 6, 9, 15, 0), item.Deadline);
            Assert.Equal(new[] { "changed" }, Shown(form));
        }

        [Fact]
        public void MassEditCountsDifferencesAndWritesOnlyCheckedFields() {
            FormMain form = StartWith(Prio("a", ItemPriority.P5, "t"), Prio("a", ItemPriority.P1),
                Prio("b", ItemPriority.P2, "t"));
            Item[] items = AppUtils.CurList.Items;
            DateTime modified = items[0].TimeModified;
            // Ctrl+A selects all three rows for a mass edit.
            Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
            string[] boxes = null;
            bool textEnabled = true;
            var texts = Harness.Answer(f => {
                boxes = Array.ConvertAll(new[] { "Text", "Priority", "Tags", "Remark" },
                    n => Field<CheckBox>(f, "checkBox" + n).Text);
                textEnabled = Field<TextBox>(f, "textBoxText").Enabled;
                Field<TextBox>(f, "textBoxText").Text = "not written";
                Field<CheckBox>(f, "checkBoxPriority").Checked = true;
                Field<ComboBox>(f, "comboBoxPriority").SelectedIndex = 4;
                // The query opens from OK: pressed after this tick, so that the next tick answers it.
                f.BeginInvoke(new Action(() => Harness.Press("OK")(f)));
            }, Harness.Press("Yes"));
            Harness.Click(form, "menuItemModify");
            // Each box names the count of distinct values: texts a, a, b give 2; priorities P5,
            // P1, P2 give 3; tags t, none, t give 2. All remarks are equal, so that box is empty.
            Assert.Equal(new[] { "<Multiple (2) values>", "<Multiple (3) values>", "<Multiple (2) values>", "" }, boxes);
            // The text box is disabled, so "not written" is never applied. Only the ticked
            // Priority field is written, to P5 on all three.
            Assert.False(textEnabled);
            Assert.Equal(StringRes.S_QRY_MASS_EDIT, texts[0]);
            Assert.Equal(new[] { "a", "a", "b" }, Array.ConvertAll(items, i => i.Text));
            Assert.All(items, i => Assert.Equal(ItemPriority.P5, i.Priority));
            // items[0] was already P5, so it is not marked as modified.
            Assert.Equal(modified, items[0].TimeModified);
        }

        [Fact]
        public void ArchiveMovesToHistory() {
            FormMain form = StartWith(Harness.NewItem("a"), Harness.NewItem("b"));
            Item item = AppUtils.CurList[1];
            Field<ListView>(form, "listView").SelectedIndices.Add(1);
            Harness.Click(form, "menuItemArchive");
            Assert.Equal(new[] { "a" }, Shown(form));
            // The archived item goes to the front of the history.
            Assert.Same(item, AppUtils.HstList[0]);
            Assert.True(item.IsArchived);
        }

        [Fact]
        public void ClickOnCheckBoxTogglesAndElsewhereShowsDetails() {
            FormMain form = StartWith(Prio("low", ItemPriority.P1), Prio("high", ItemPriority.P3));
            ListView listView = Field<ListView>(form, "listView");
            // A hover sets the row under the mouse, and the click's x picks the target. At x 12
            // the click lands on the row's check box; at x 100 it lands elsewhere in the row.
            Action<int, int> click = (row, x) => {
                Call(listView, "OnItemMouseHover", new ListViewItemMouseHoverEventArgs(listView.Items[row]));
                Call(listView, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, 0, 0));
            };
            click(1, 12);
            Assert.True(AppUtils.CurList[1].IsChecked);
            // The percentage is not a plain count: one of two items checked reads 75% here, where
            // the checked item is P3 and the other P1.
            Assert.Equal("75%", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelPercent").Text);
            click(1, 12);
            Assert.False(AppUtils.CurList[1].IsChecked);
            Assert.Equal("0%", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelPercent").Text);

            click(0, 100);
            Assert.False(AppUtils.CurList[0].IsChecked);
            // tooltip_window is a private field of the ToolTip. Its text starts with the item's
            // text.
            Control balloon = Harness.Get<Control>(Field<ToolTip>(form, "toolTipDetails"), "tooltip_window");
            Assert.True(balloon.Visible);
            Assert.StartsWith("low", balloon.Text);

            // A hover seen before the list shrank reaches no row of the new list.
            Call(listView, "OnItemMouseHover", new ListViewItemMouseHoverEventArgs(listView.Items[1]));
            listView.SelectedIndices.Add(1);
            Harness.Click(form, "menuItemArchive");
            Call(listView, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 12, 0, 0));
            Assert.False(AppUtils.CurList[0].IsChecked);
        }

        [Fact]
        public void ViewModeFiltersTheList() {
            FormMain form = StartWith(Harness.NewItem("once", DeadlineMode.Fixed, DateTime.Now),
                Harness.NewItem("daily", DeadlineMode.RecurDaily, DateTime.Now));
            Harness.Click(form, "menuItemViewRecurring");
            Assert.Equal(new[] { "daily" }, Shown(form));
            Harness.Click(form, "menuItemViewNonRecurring");
            Assert.Equal(new[] { "once" }, Shown(form));
            Harness.Click(form, "menuItemViewBoth");
            Assert.Equal(2, Shown(form).Length);
        }

        [Fact]
        public void SortByMenuAndColumnHeader() {
            // Priorities are b P1, c P3, a P2, and tags are b z, c a, a m.
            FormMain form = StartWith(Prio("b", ItemPriority.P1, "z"), Prio("c", ItemPriority.P3, "a"),
                Prio("a", ItemPriority.P2, "m"));
            Harness.Click(form, "menuItemSortAsc");
            Harness.Click(form, "menuItemSortByPriority");
            Assert.Equal(new[] { "b", "a", "c" }, Shown(form));
            Harness.Click(form, "menuItemSortDesc");
            Assert.Equal(new[] { "c", "a", "b" }, Shown(form));
            // Sorting by tags keeps the descending order: z, m, a gives b, a, c.
            Harness.Click(form, "tagsToolStripMenuItem");
            Assert.Equal(new[] { "b", "a", "c" }, Shown(form));
            Assert.True(Field<ToolStripMenuItem>(form, "tagsToolStripMenuItem").Checked);
            ListView listView = Field<ListView>(form, "listView");
            // A click on the first column sorts by text and keeps the descending order (c, b, a).
            // A second click on the same column turns it ascending, and the menu follows.
            Call(listView, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "c", "b", "a" }, Shown(form));
            Call(listView, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "a", "b", "c" }, Shown(form));
            Assert.True(Field<ToolStripMenuItem>(form, "menuItemSortAsc").Checked);
        }

        [Fact]
        public void RefreshUnchecksRecurringItemOnceADeadlinePassed() {
            Item item = Harness.NewItem("daily", DeadlineMode.RecurDaily, DateTime.Now.AddDays(-3));
            item.IsChecked = true;
            // Checked two days ago, with a daily deadline from three days ago, so a deadline has
            // passed since the check. "fresh" gets no back-dated check time and stays checked.
            item.ItemSerializable.TimeChecked = DateTime.Now.AddDays(-2);
            Item fresh = Harness.NewItem("fresh", DeadlineMode.RecurDaily, DateTime.Now.AddDays(-3));
            fresh.IsChecked = true;
            FormMain form = StartWith(item, fresh);
            Timer timer = Field<Timer>(form, "timerRefresh");
            // A short interval lets the refresh run within the two seconds of message pumping
            // below.
            timer.Interval = 10;
            DateTime end = DateTime.Now.AddSeconds(2);
            while (AppUtils.CurList[0].IsChecked && DateTime.Now < end) Application.DoEvents();
            Assert.False(AppUtils.CurList[0].IsChecked);
            Assert.True(AppUtils.CurList[1].IsChecked);
            // One of two items of the same priority is still checked.
            Assert.Equal("50%", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelPercent").Text);
        }
    }
}
