/*
 * Tests the item model and how it is stored: deadlines of recurring items, check state, comparing
 * and syncing items, sorting an ItemList, its four export formats, and saving and loading the
 * whole configuration through AppUtils. Most tests build items with Harness.NewItem. The
 * configuration and registration tests first call Harness.StartClean and then fill the static
 * CurList, HstList and Settings, which are shared process-wide. Copy makes a second object with
 * the same serialized fields. CompareTo treats such a copy as the same item, but treats a new item
 * with equal text as a different one.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace UChecklist.Tests {
    /// <summary>
    /// The rules of Item and ItemList, and the configuration they live in.
    /// </summary>
    public class ModelTests {
        /// <summary>
        /// Read once when the class loads, so every expected deadline below is computed from this
        /// one instant rather than from a fresh clock reading.
        /// </summary>
        static readonly DateTime Now = DateTime.Now;

        static Item Recurring(DeadlineMode mode, DateTime deadline) {
            return Harness.NewItem("r", mode, deadline);
        }

        /// <summary>
        /// Round trips the item through XmlSerializer. The result is a separate object, so edits to
        /// it leave the original alone, but it carries every serialized field and so keeps the
        /// original's identity.
        /// </summary>
        static Item Copy(Item item) {
            XmlSerializer xs = new XmlSerializer(typeof(Item));
            StringWriter w = new StringWriter();
            xs.Serialize(w, item);
            return (Item)xs.Deserialize(new StringReader(w.ToString()));
        }

        [Fact]
        public void SaveAndLoadRoundTripThroughAppUtils() {
            Harness.StartClean();
            Item archived = Harness.NewItem("old");
            archived.IsArchived = true;
            AppUtils.CurList.Add(Harness.NewItem("new, with tags"));
            AppUtils.CurList[0].Tags = new[] { "home", "work" };
            AppUtils.HstList.Add(archived);
            Settings.CurSortBy = SortBy.Priority;
            Settings.ViewMode = ViewMode.Recurring;
            Settings.WindowBounds = new[] { 10, 20, 400, 300 };
            // Saving, then clearing both lists and resetting Settings, means every value asserted
            // below can only have come back from the saved configuration.
            AppUtils.SaveConfig();
            AppUtils.CurList.Clear();
            AppUtils.HstList.Clear();
            Settings.LoadDefault();

            AppUtils.LoadConfig();
            Assert.Equal(new[] { "home", "work" }, AppUtils.CurList[0].Tags);
            // The reloaded history item is a new object, so it is matched through CompareTo, which
            // must find it the same item and not outdated.
            Assert.Equal(ItemCompare.SameUpToDate, AppUtils.HstList[0].CompareTo(archived));
            Assert.True(AppUtils.HstList[0].IsArchived);
            Assert.Equal(SortBy.Priority, Settings.CurSortBy);
            Assert.Equal(ViewMode.Recurring, Settings.ViewMode);
            Assert.Equal(new[] { 10, 20, 400, 300 }, Settings.WindowBounds);
        }

        [Fact]
        public void NextAndPreviousRecurringDeadlines() {
            DateTime nine = Now.Date.AddHours(9);
            Item daily = Recurring(DeadlineMode.RecurDaily, nine.AddDays(-10));
            // This is today's 09:00 if that has passed, otherwise yesterday's; for example, at
            // 08:00 the previous deadline is yesterday 09:00 and the next is today 09:00.
            DateTime prevDaily = Now > nine ? nine : nine.AddDays(-1);
            Assert.Equal(prevDaily, daily.GetPrevDeadline());
            Assert.Equal(prevDaily.AddDays(1), daily.GetNextDeadline());

            Item weekly = Recurring(DeadlineMode.RecurWeekly, nine.AddDays(-30));
            // A weekly series keeps the weekday of its start, and its previous and next deadlines
            // are exactly 7 days apart.
            Assert.Equal(weekly.Deadline.DayOfWeek, weekly.GetNextDeadline().DayOfWeek);
            Assert.Equal(7, (weekly.GetNextDeadline() - weekly.GetPrevDeadline()).Days);

            // A deadline in the future is its own next deadline, and there is no previous one.
            Item future = Recurring(DeadlineMode.RecurMonthly, Now.AddDays(3));
            Assert.Equal(future.Deadline, future.GetNextDeadline());
            Assert.Equal(DateTime.MinValue, future.GetPrevDeadline());

            // Recurring on the 31st falls on the last day of a shorter month.
            Item monthly = Recurring(DeadlineMode.RecurMonthly, new DateTime(2020, 1, 31, 9, 0, 0));
            // Both neighbours of the current time are checked, whichever month they land in; for
            // example, in April the deadline would be 30 April 09:00.
            foreach (DateTime d in new[] { monthly.GetNextDeadline(), monthly.GetPrevDeadline() }) {
                Assert.Equal(DateTime.DaysInMonth(d.Year, d.Month), d.Day);
                Assert.Equal(9, d.Hour);
            }
            // These bounds show that the two deadlines lie on either side of the current time,
            // each within about one month of it.
            Assert.InRange(monthly.GetNextDeadline(), Now, Now.AddDays(31));
            Assert.InRange(monthly.GetPrevDeadline(), Now.AddDays(-31), Now);

            // Recurring on 29 February falls on the 28th in other years.
            Item yearly = Recurring(DeadlineMode.RecurYearly, new DateTime(2020, 2, 29, 9, 0, 0));
            // The next occurrence falls this year if today is before 28 February, otherwise next
            // year. It lands on the 29th only if that year is a leap year, and at 09:00 in both
            // cases.
            int year = Now < new DateTime(Now.Year, 2, 28) ? Now.Year : Now.Year + 1;
            DateTime expected = new DateTime(year, 2, DateTime.IsLeapYear(year) ? 29 : 28, 9, 0, 0);
            Assert.Equal(expected, yearly.GetNextDeadline());

            // A fixed item has no series, so asking for its next deadline throws. An item made
            // with only text yields DateTime.MaxValue from GetNextDeadlineOrDeadline.
            Assert.Throws<ExMethodCallViolation>(() => Harness.NewItem("f", DeadlineMode.Fixed, Now).GetNextDeadline());
            Assert.Equal(DateTime.MaxValue, Harness.NewItem("n").GetNextDeadlineOrDeadline());
        }

        [Fact]
        public void RefreshCheckStateUnchecksOnceADeadlinePassedSinceTheCheck() {
            Item daily = Recurring(DeadlineMode.RecurDaily, Now.AddDays(-5));
            daily.IsChecked = true;
            daily.RefreshCheckState();
            Assert.True(daily.IsChecked);
            // Moving the check time to one minute before the last passed deadline means a deadline
            // has passed since the check, so RefreshCheckState clears the flag.
            daily.ItemSerializable.TimeChecked = daily.GetPrevDeadline().AddMinutes(-1);
            daily.RefreshCheckState();
            Assert.False(daily.IsChecked);

            // A fixed item checked a day before its deadline passed still stays checked, unlike
            // the recurring item above.
            Item fixedItem = Harness.NewItem("f", DeadlineMode.Fixed, Now.AddDays(-5));
            fixedItem.IsChecked = true;
            fixedItem.ItemSerializable.TimeChecked = Now.AddDays(-6);
            fixedItem.RefreshCheckState();
            Assert.True(fixedItem.IsChecked);
        }

        [Fact]
        public void CompareToAndSyncFrom() {
            Item item = Harness.NewItem("a");
            Item copy = Copy(item);
            // SyncFrom throws ExSyncConflict when the source is an up-to-date copy.
            Assert.Equal(ItemCompare.SameUpToDate, item.CompareTo(copy));
            Assert.Equal(ItemCompare.Different, item.CompareTo(Harness.NewItem("a")));
            Assert.Throws<ExSyncConflict>(() => item.SyncFrom(copy));

            // Only the later TimeModified makes the copy SameOutdated from item's side. SyncFrom
            // then takes over text, priority and the archive flag.
            copy.ItemSerializable.TimeModified = item.TimeModified.AddMinutes(1);
            copy.Text = "b";
            copy.Priority = ItemPriority.P5;
            copy.IsArchived = true;
            Assert.Equal(ItemCompare.SameOutdated, item.CompareTo(copy));
            item.SyncFrom(copy);
            Assert.Equal("b", item.Text);
            Assert.Equal(ItemPriority.P5, item.Priority);
            Assert.True(item.IsArchived);
            Assert.Equal(ItemCompare.SameUpToDate, item.CompareTo(copy));
            // Once the archive flag has come across, the item is archived and rejects text edits.
            Assert.Throws<ExItemArchived>(() => item.Text = "c");
        }

        [Fact]
        public void SortIsStableAndFollowsKeyAndOrder() {
            ItemList list = new ItemList();
            foreach (string text in new[] { "b", "A", "c" })
                list.Add(Harness.NewItem(text));
            list[0].Priority = ItemPriority.P1;
            list[2].Priority = ItemPriority.P1;
            // A sorts before b here, so the text order does not follow plain ordinal case order.
            list.Sort(SortBy.Text, true);
            Assert.Equal("A b c", list[0].Text + " " + list[1].Text + " " + list[2].Text);
            // A has the default priority and b and c are P1. With false, A stays first; with true,
            // b and c come first and keep their earlier order.
            list.Sort(SortBy.Priority, false);
            Assert.Equal("A b c", list[0].Text + " " + list[1].Text + " " + list[2].Text);
            list.Sort(SortBy.Priority, true);
            Assert.Equal("b c A", list[0].Text + " " + list[1].Text + " " + list[2].Text);
        }

        [Fact]
        public void FourOutputs() {
            ItemList list = new ItemList();
            Item a = Harness.NewItem("milk, eggs & <bread>", DeadlineMode.Fixed, Now.AddHours(1));
            a.Tags = new[] { "shop", "Shop", "home" };
            a.Remark = "line1\nline2";
            a.IsChecked = true;
            Item b = Harness.NewItem("due soon", DeadlineMode.Fixed, Now.AddHours(1));
            Item c = Harness.NewItem("old");
            c.IsArchived = true;
            list.Add(a);
            list.Add(b);
            list.Add(c);

            // Rows end in CRLF. The header has an empty first column, which holds X for checked
            // items, and an empty last column, which holds A for archived ones.
            string[] csv = list.OutputAsCSV().Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.Equal(",Item text,Deadline,Deadline mode,Priority,Tags,Remark,", csv[0]);
            // The comma in the item text becomes a full stop, so it cannot add a column; the
            // ampersand and angle brackets stay as they are.
            Assert.StartsWith("X,milk. eggs & <bread>,", csv[1]);
            // Tags differing only in case collapse to one, tags join with "; ", and the newline in
            // the remark becomes a space.
            Assert.EndsWith(",Fixed,3,shop; home,line1 line2,", csv[1]);
            // The archived item has no deadline, mode None and the default priority 3.
            Assert.Equal(",old,,None,3,,,A", csv[3]);

            string html = list.OutputAsHTML(TimeSpan.FromDays(1), System.Drawing.Color.FromArgb(255, 0, 0));
            Assert.Contains("milk, eggs &amp; &lt;bread&gt;", html);
            Assert.Contains("line1<br />line2", html);
            // Splitting on the red bgcolor and subtracting one counts the rows in red: a and b are
            // both due within the one-day window, yet only one of them is coloured.
            Assert.Equal(1, html.Split(new[] { "bgcolor=\"#FF0000\"" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("bgcolor=\"#E6E6E6\"", html);

            string txt = list.OutputAsTXT();
            // Three pieces mean two separators, so the separator stands only between items.
            Assert.Equal(3, txt.Split(new[] { "* * * * *" }, StringSplitOptions.None).Length);
            Assert.Contains("Tags: shop; home", txt);

            // The XML goes through a temp file because ItemList.Load takes a path; the first
            // item's text must come back unchanged.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, list.OutputAsXML());
            ItemList back = new ItemList();
            back.Load(file);
            File.Delete(file);
            Assert.Equal(3, back.Count);
            Assert.Equal(a.Text, back[0].Text);
        }

        [Fact]
        public void RegCheckAsksOnlyAtTheUnregisteredLimit() {
            FormMain form = Harness.StartClean();
            for (int i = 1; i < AppUtils.UNREG_ITEM_LIMIT; i++)
                AppUtils.CurList.Add(Harness.NewItem("i" + i));
            // With one item fewer than UNREG_ITEM_LIMIT, the check passes without asking. Adding
            // one history item brings the total to the limit, so history items count too.
            Assert.True(AppUtils.RegCheck(form));
            AppUtils.HstList.Add(Harness.NewItem("last"));
            // Answering No makes RegCheck return false, and the prompt's text must name the limit.
            var texts = Harness.Answer(Harness.Press("No"));
            Assert.False(AppUtils.RegCheck(form));
            Assert.Contains("more than " + AppUtils.UNREG_ITEM_LIMIT + " items", texts[0]);
        }
    }
}
