/*
 * Keeps one checklist item as a plain XML-serializable record (ItemSerializable) behind a wrapper
 * (Item) whose setters refuse changes to archived items, skip writes that change nothing, and
 * stamp the modification time on every real change. A new item has no GUID until Initialize is
 * called once. CompareTo and SyncFrom treat GUID plus creation time as identity and the
 * modification time as the version, so a newer copy can overwrite an older one. Recurring-deadline
 * arithmetic drives highlighting, the automatic unchecking of recurring items, and the CSV, HTML
 * and plain-text output built here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;


namespace UChecklist {
    /// <summary>
    /// This class records the comparison result between 2 items.
    /// </summary>
    public enum ItemCompare {
        /// <summary>
        /// Not the same at all, even if the text and deadline are the same.
        /// </summary>
        Different = 0,
        /// <summary>
        /// The item is the same, but it is outdated.
        /// </summary>
        SameOutdated = 1,
        /// <summary>
        /// The item is the same, and is up-to-date.
        /// </summary>
        SameUpToDate = 2,
    };

    /// <summary>
    /// Thrown by Initialize when the item already has a GUID.
    /// </summary>
    class ExItemAlrInit : Exception {
        public ExItemAlrInit() : base("Item is already initialized.") {}
    }
    
    /// <summary>
    /// Thrown by every guarded setter except IsArchived while the item is archived.
    /// </summary>
    class ExItemArchived : Exception {
        public ExItemArchived() : base("Cannot directly modify archived item in this way.") {}
    }
    
    /// <summary>
    /// Thrown by SyncFrom whenever CompareTo does not report the other item as a newer copy of this
    /// one.
    /// </summary>
    class ExSyncConflict : Exception {
        public ExSyncConflict() : base("Cannot synchronize from a different item, or it is already up-to-date.") {}
    }

    /// <summary>
    /// Thrown by GetNextDeadline, GetPrevDeadline and IsARecurringDeadline when the deadline mode
    /// is None or Fixed.
    /// </summary>
    class ExMethodCallViolation : Exception {
        public ExMethodCallViolation() : base("This method can only be called with a recurring item.") {}
    }
    
    /// <summary>
    /// A serializable data structure that contains the detail of an item. This is 
    /// to separate between the data and the properties. This structure reserves the
    /// data, whereas the structure Item holds the properties.
    /// </summary>
    public class ItemSerializable {
        /// <summary>
        /// Raw storage with no checks; every rule about archiving and modification time lives in
        /// Item, so code that writes here directly skips those rules.
        /// </summary>
        string guid;
        [XmlElement("guid")]
        public string Guid {
            get { return guid; }
            set { guid = value; }
        }
        
        DateTime timeCreated;
        [XmlElement("timeCreated")]
        public DateTime TimeCreated {
            get { return timeCreated; }
            set { timeCreated = value; }
        }
        
        DateTime timeModified;
        [XmlElement("timeModified")]
        public DateTime TimeModified {
            get { return timeModified; }
            set { timeModified = value; }
        }
        
        DateTime timeChecked;
        [XmlElement("timeChecked")]
        public DateTime TimeChecked {
            get { return timeChecked; }
            set { timeChecked = value; }
        }
        
        DateTime timeArchived;
        [XmlElement("timeArchived")]
        public DateTime TimeArchived {
            get { return timeArchived; }
            set { timeArchived = value; }
        }
        
        DateTime deadline;
        [XmlElement("deadline")]
        public DateTime Deadline {
            get { return deadline; }
            set { deadline = value; }
        }
        
        bool isChecked;
        [XmlElement("isChecked")]
        public bool IsChecked {
            get { return isChecked; }
            set { isChecked = value; }
        }
        
        bool isArchived;
        [XmlElement("isArchived")]
        public bool IsArchived {
            get { return isArchived; }
            set { isArchived = value; }
        }

        DeadlineMode deadlineMode;
        [XmlElement("deadlineMode")]
        public DeadlineMode DeadlineMode {
            get { return deadlineMode; }
            set { deadlineMode = value; }
        }
        
        string text;
        [XmlElement("text")]
        public string Text {
            get { return text; }
            set {
                // Collapses CRLF to LF first and then expands every LF to CRLF, so mixed input
                // like "a\nb\r\nc" ends up as "a\r\nb\r\nc" without doubled CRs. A null value
                // throws because Replace is called on it.
                text = value.Replace("\r\n", "\n").Replace("\n", "\r\n") ;
            }
        }
        
        ItemPriority priority;
        [XmlElement("priority")]
        public ItemPriority Priority {
            get { return priority; }
            set { priority = value; }
        }
        
        string remark;
        [XmlElement("remark")]
        public string Remark {
            get { return remark; }
            set {
                remark = value.Replace("\r\n", "\n").Replace("\n", "\r\n") ;
            }
        }
        
        /// <summary>
        /// XmlElement on an array writes each tag as its own repeated &lt;tag&gt; element, with no
        /// wrapping element.
        /// </summary>
        string[] tags;
        [XmlElement("tag")]
        public string[] Tags {
            get { return tags; }
            set { tags = value; }
        }
    }

    /// <summary>
    /// An item of the checklist.
    /// </summary>
    public class Item {
        /// <summary>
        /// All state of an Item lives in this one record; the parameterless constructor creates it,
        /// and deserialization replaces it through this property.
        /// </summary>
        ItemSerializable itemSerializable;
        [XmlElement("serializable")]
        public ItemSerializable ItemSerializable {
            get { return itemSerializable; }
            set { itemSerializable = value; }
        }

        /// <summary>
        /// Utility function to convert priority to a string.
        /// </summary>
        /// <param name="priority"></param>
        /// <returns></returns>
        public static string PriorityToStr(ItemPriority priority) {
            // Returns the enum's underlying integer as text, not the member name, so the exports
            // show a number.
            return ( (int)priority ).ToString();
        }
        
        /// <summary>
        /// Utility function to convert a deadline mode to a string.
        /// </summary>
        /// <param name="deadlineMode"></param>
        /// <returns></returns>
        public static string DeadlineModeToStr(DeadlineMode deadlineMode) {
            // The default branch covers RecurYearly and also any value not listed above.
            switch ( deadlineMode ) {
            case DeadlineMode.None:
                return StringRes.S_DEADLINE_NONE;
            case DeadlineMode.Fixed:
                return StringRes.S_DEADLINE_FIXED;
            case DeadlineMode.RecurDaily:
                return StringRes.S_DEADLINE_DAILY;    
            case DeadlineMode.RecurWeekly:
                return StringRes.S_DEADLINE_WEEKLY;
            case DeadlineMode.RecurMonthly:
                return StringRes.S_DEADLINE_MONTHLY;
            default:
                return StringRes.S_DEADLINE_YEARLY;
            }
        }
        
        public string Guid {
            get { return itemSerializable.Guid; }
        }
        
        public DateTime TimeCreated {
            get { return itemSerializable.TimeCreated; }
        }
        
        public DateTime TimeModified {
            get { return itemSerializable.TimeModified; }
        }

        /// <summary>
        /// Returns MaxValue while unchecked, even though the stored check time is kept. This makes
        /// unchecked items sort after checked ones in ascending order.
        /// </summary>
        public DateTime TimeChecked {
            get {
                if ( itemSerializable.IsChecked )
                    return itemSerializable.TimeChecked;
                else
                    return DateTime.MaxValue;
            }
        }

        public DateTime TimeArchived {
            get {
                if ( itemSerializable.IsArchived )
                    return itemSerializable.TimeArchived;
                else
                    return DateTime.MaxValue;
            }
        }
        
        /// <summary>
        /// The getter reports MaxValue for mode None whatever date is stored. The setter compares
        /// against the raw stored date, and it checks the archived state first, so setting an
        /// unchanged value still throws on an archived item.
        /// </summary>
        [XmlIgnore]
        public DateTime Deadline {
            get {
                if ( this.DeadlineMode == DeadlineMode.None )
                    return DateTime.MaxValue;
                return itemSerializable.Deadline;
            }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.Deadline.Equals(value) )
                    return;
                itemSerializable.Deadline = value;
                UpdateTimeModified();
            }
        }

        /// <summary>
        /// Only checking stamps TimeChecked. Unchecking leaves the old time stored, and the
        /// TimeChecked getter hides it.
        /// </summary>
        [XmlIgnore]
        public bool IsChecked {
            get { return itemSerializable.IsChecked; }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.IsChecked == value )
                    return;
                itemSerializable.IsChecked = value;
                if ( value == true )
                    itemSerializable.TimeChecked = DateTime.Now;
                UpdateTimeModified();
            }
        }
        
        /// <summary>
        /// The only setter without the archived guard, so it is the way back out of the archived
        /// state. Unarchiving leaves the old TimeArchived stored.
        /// </summary>
        [XmlIgnore]
        public bool IsArchived {
            get { return itemSerializable.IsArchived; }
            set {
                if ( itemSerializable.IsArchived == value )
                    return;
                itemSerializable.IsArchived = value;
                if ( value == true )
                    itemSerializable.TimeArchived = DateTime.Now;
                UpdateTimeModified();
            }
        }
        
        [XmlIgnore]
        public DeadlineMode DeadlineMode {
            get { return itemSerializable.DeadlineMode; }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.DeadlineMode == value )
                    return;
                itemSerializable.DeadlineMode = value;
                UpdateTimeModified();
            }
        }

        [XmlIgnore]
        public string Text {
            get { return itemSerializable.Text; }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.Text == value )
                    return;
                itemSerializable.Text = value;
                UpdateTimeModified();
            }
        }
        
        [XmlIgnore]
        public string Remark {
            get { return itemSerializable.Remark; }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.Remark == value )
                    return;
                itemSerializable.Remark = value;
                UpdateTimeModified();
            }
        }
        
        [XmlIgnore]
        public ItemPriority Priority {
            get { return itemSerializable.Priority; }
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();
                if ( itemSerializable.Priority == value )
                    return;
                itemSerializable.Priority = value;
                UpdateTimeModified();
            }
        }
        
        [XmlIgnore]
        public string[] Tags {
            // Reading replaces a missing array with an empty one in storage without stamping the
            // modification time. Callers get a copy, so changing the returned array does not
            // change the item.
            get {
                if ( itemSerializable.Tags == null )
                    itemSerializable.Tags = new string[] {};
                List<string> tags = new List<string>(itemSerializable.Tags);
                // clone, because the collection can be modified
                return tags.ToArray();
            }
            // Null is stored as an empty array. The no-change test is ordinal and order-sensitive,
            // so {"a","b"} replacing {"b","a"} counts as a change.
            set {
                if ( itemSerializable.IsArchived )
                    throw new ExItemArchived();

                if ( itemSerializable.Tags == null )
                    itemSerializable.Tags = new string[] {};
                if ( value == null )
                    value = new string[] {};
                
                // avoid unnecessary update
                if ( itemSerializable.Tags.Length == value.Length ) {
                    bool allSame = true;
                    for ( int i=0; i<value.Length; i++ ) {
                        if ( itemSerializable.Tags[i] != value[i] ) {
                            allSame = false;
                            break;
                        }
                    }
                    if ( allSame )
                        return;
                }

                // store clone items only
                List<string> tags = new List<string>(value);
                itemSerializable.Tags = tags.ToArray();
                UpdateTimeModified();
            }
        }

        /// <summary>
        /// The GUID stays null from construction until Initialize; a deserialized item takes its
        /// GUID from the XML.
        /// </summary>
        public bool IsInitialized {
            get { return itemSerializable.Guid != null; }
        }
        
        /// <summary>
        /// Any mode other than None and Fixed (daily, weekly, monthly, yearly) counts as recurring.
        /// </summary>
        public bool IsRecurring {
            get {
                return this.DeadlineMode != DeadlineMode.None &&
                        this.DeadlineMode != DeadlineMode.Fixed;
            }
        }

        /// <summary>
        /// Check if the item is highlighted in HTML.
        /// </summary>
        /// <param name="highlightTime"></param>
        /// <returns></returns>
        public bool IsHighlighted(TimeSpan highlightTime) {
            // An active unchecked item is highlighted once now plus highlightTime reaches its next
            // deadline. For example, with a one-day window and a deadline tomorrow at 12:00, it
            // lights up from today at 12:00. Fixed deadlines already past stay highlighted. Mode
            // None yields MaxValue, so it is never reached.
            if ( !IsArchived && !IsChecked )
                // following compare to the deadline, the definition of near deadline eventually
                // becomes "the nearest deadline to now"
                return ( DateTime.Now.Add(highlightTime).CompareTo(this.GetNextDeadlineOrDeadline()) >= 0 );
            return false;
        }

        /// <summary>
        /// Refresh the check state of a recurring item.
        /// </summary>
        public void RefreshCheckState() {
            // Unchecks a recurring item whose check time is at or before the latest deadline
            // occurrence that has already passed. For example, daily at 09:00, checked yesterday
            // at 10:00, now today at 10:00: the previous deadline is today at 09:00, so the item
            // is unchecked. This goes through the IsChecked setter, so TimeModified is stamped.
            // Before the first deadline, GetPrevDeadline returns MinValue and nothing changes.
            if ( IsArchived || !IsRecurring || !IsChecked )
                return;
            if ( this.TimeChecked.CompareTo(this.GetPrevDeadline()) <= 0 )
                this.IsChecked = false;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Item() {
            // Leaves the GUID null; callers creating a brand-new item must call Initialize next.
            // XmlSerializer also uses this constructor before it assigns ItemSerializable.
            itemSerializable = new ItemSerializable();
        }

        /// <summary>
        /// Initialize an item.
        /// </summary>
        public void Initialize() {
            // Can be called only once per item, because afterwards IsInitialized is true.
            if ( IsInitialized )
                throw new ExItemAlrInit();

            // Sets the defaults: a fresh GUID, the creation time, priority P3 and deadline mode
            // None. The raw store is written directly, and the modification time is stamped last.
            itemSerializable.Guid = System.Guid.NewGuid().ToString();
            itemSerializable.TimeCreated = DateTime.Now;
            itemSerializable.Priority = ItemPriority.P3;
            itemSerializable.DeadlineMode = DeadlineMode.None;
            UpdateTimeModified();
        }

        /// <summary>
        /// Update the modified time.
        /// </summary>
        void UpdateTimeModified() {
            // Uses local time, as do the check and archive stamps; CompareTo converts to UTC
            // before comparing.
            itemSerializable.TimeModified = DateTime.Now;
        }

        /// <summary>
        /// Compare between 2 items. GUID is always the primary key.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public ItemCompare CompareTo(Item item) {
            // Identity is the GUID plus the exact creation time. The modification times are
            // compared in UTC so the Kind of each DateTime does not matter. Equal times count as
            // up to date, and SameOutdated means this item is older than the argument.
            if ( this.Guid != item.Guid )
                return ItemCompare.Different;
            if ( this.TimeCreated.CompareTo(item.TimeCreated) != 0 )
                return ItemCompare.Different;
            int compare = TimeModified.ToUniversalTime()
                          .CompareTo(item.TimeModified.ToUniversalTime());
            if ( compare >= 0 )
                return ItemCompare.SameUpToDate;
            else
                return ItemCompare.SameOutdated;
        }

        /// <summary>
        /// Synchronize from another item. Valid only if the item is an outdated version
        /// of this.
        /// </summary>
        /// <param name="item"></param>
        public void SyncFrom(Item item) {
            // Despite the summary, this only proceeds when this item is the older copy, and then
            // it takes the other item's values. Writing to the store directly bypasses the
            // archived guard and keeps the source's TimeModified instead of stamping now. The
            // values are read through the source's getters, so an unchecked or unarchived source
            // stores MaxValue as the check or archive time, and mode None stores a MaxValue
            // deadline.
            if ( this.CompareTo(item) == ItemCompare.SameOutdated ) {
                // guid and timeCreated must be the same
                // (they are guaranteed by CompareTo())
                
                // set members one by one, since directly assigning Serializable can ruin the private settings
                itemSerializable.DeadlineMode = item.DeadlineMode;
                itemSerializable.IsArchived = item.IsArchived;
                itemSerializable.IsChecked = item.IsChecked;
                itemSerializable.TimeArchived = item.TimeArchived;
                itemSerializable.TimeChecked = item.TimeChecked;
                // don't assign time created
                itemSerializable.Deadline = item.Deadline;
                itemSerializable.TimeModified = item.TimeModified;
                itemSerializable.Text = item.Text;
                itemSerializable.Priority = item.Priority;
                itemSerializable.Tags = item.Tags;
                itemSerializable.Remark = item.Remark;
                return;
            }
            
            throw new ExSyncConflict();
        }

        /// <summary>
        /// Check if a date is a recurring deadline date.
        /// </summary>
        /// <param name="deadline"></param>
        /// <returns></returns>
        bool IsARecurringDeadline(DateTime deadline) {
            // Only the calendar fields of the argument are compared with the stored deadline; the
            // time of day is ignored. In monthly and yearly mode, a deadline day past the end of a
            // short month matches that month's last day. For example, a stored 31 Jan matches 30
            // Apr, since 31 > 30 and April has 30 days, and a stored 29 Feb matches 28 Feb in
            // common years.
            DayOfWeek day = this.Deadline.DayOfWeek;
            int dayOfMonth = this.Deadline.Day;
            int month = this.Deadline.Month;
            // get number of days of the month of the input date
            int maxDayOfMonth = DateTime.DaysInMonth(deadline.Year, deadline.Month);
            // go through all cases
            switch ( this.DeadlineMode ) {
            case DeadlineMode.RecurDaily:
                return true;
                
            case DeadlineMode.RecurWeekly:
                return day == deadline.DayOfWeek;
                
            case DeadlineMode.RecurMonthly:
                return 
                    dayOfMonth == deadline.Day || 
                    (dayOfMonth > deadline.Day && deadline.Day == maxDayOfMonth);
                
            case DeadlineMode.RecurYearly:
                return 
                    month == deadline.Month &&
                    (dayOfMonth == deadline.Day ||
                     (dayOfMonth > deadline.Day && deadline.Day == maxDayOfMonth));
                
            default:
                throw new ExMethodCallViolation();
            }
        }

        /// <summary>
        /// Get the next deadline of a recurring item (throws for a non-recurring item.)
        /// </summary>
        /// <returns></returns>
        public DateTime GetNextDeadline() {
            // Before the first deadline, the stored deadline itself is returned. If today is an
            // occurrence and its time has not passed, today at the deadline time is returned.
            // Otherwise the loop scans forward one day at a time. For example, weekly on Monday
            // 09:00 with now Monday 10:00 gives n = 7, the next Monday at 09:00. The scan always
            // finds a match: within 7 days for weekly, and within about a year for yearly.
            if ( !this.IsRecurring )
                throw new ExMethodCallViolation();
            
            DateTime now = DateTime.Now;
            
            // if current date time is before the deadline, the deadline is what we need
            if ( now.CompareTo(this.Deadline) <= 0 )
                return this.Deadline;

            if ( this.IsARecurringDeadline(now) &&
                 now.TimeOfDay.CompareTo(this.Deadline.TimeOfDay) <= 0 )
                return now.Date.Add(this.Deadline.TimeOfDay);
            
            int n;
            for ( n = 1; !IsARecurringDeadline(now.AddDays(n)); n++ ) ;
            return now.AddDays(n).Date.Add(this.Deadline.TimeOfDay);
        }

        /// <summary>
        /// Get the next deadline of a recurring item. For non-recurring item, return its
        /// deadline.
        /// </summary>
        /// <returns></returns>
        public DateTime GetNextDeadlineOrDeadline() {
            // Non-recurring items return the Deadline getter, which is MaxValue for mode None.
            return this.IsRecurring ? this.GetNextDeadline() : this.Deadline;
        }

        /// <summary>
        /// Get the deadline before the "previous latest check point".
        /// </summary>
        /// <returns></returns>
        public DateTime GetPrevDeadline() {
            // Mirrors GetNextDeadline in reverse, with one asymmetry. Today counts only when its
            // deadline time has strictly passed, so exactly at the deadline time Next returns
            // today while Prev scans back to an earlier day. MinValue means no occurrence has
            // passed yet.
            if ( !this.IsRecurring )
                throw new ExMethodCallViolation();
            
            DateTime now = DateTime.Now;
            
            if ( now.CompareTo(this.Deadline) <= 0 )
                return DateTime.MinValue;

            if ( this.IsARecurringDeadline(now) &&
                 now.TimeOfDay.CompareTo(this.Deadline.TimeOfDay) > 0 )
                return now.Date.Add(this.Deadline.TimeOfDay);
            
            int n;
            for ( n = -1; !IsARecurringDeadline(now.AddDays(n)); n-- ) ;
            return now.AddDays(n).Date.Add(this.Deadline.TimeOfDay);
        }

        /// <summary>
        /// Check if this item has one tag in a list of tags.
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        public bool HasOneTagIn(string[] tags) {
            // True on the first own tag that TagList.Contains finds in the given list; an item
            // without tags never matches.
            foreach ( string tag in this.Tags ) {
                if ( TagList.Contains(tags, tag) )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Filter a CSV field.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static string PrintCSVField(string s) {
            // Commas become periods so a field cannot split into two columns, and line breaks
            // become spaces so each item stays on one row; no quoting is used. The argument must
            // not be null.
            return s.Trim().Replace(",", ".").Replace("\r\n", " ").Replace("\n", " ");
        }

        /// <summary>
        /// Output the head of the table in CSV format.
        /// </summary>
        /// <returns></returns>
        public static string ToCSVHead() {
            // The leading empty column holds ToCSVRow's "X" check mark, and the trailing comma
            // opens the column for its "A" archive mark. Both lines therefore have eight fields in
            // the same order.
            string output = "";
                
            output += "," + StringRes.S_FIELD_TEXT;
            output += "," + StringRes.S_FIELD_DEADLINE;
            output += "," + StringRes.S_FIELD_DEADLINE_MODE;
            output += "," + StringRes.S_FIELD_PRIORITY;
            output += "," + StringRes.S_FIELD_TAGS;
            output += "," + StringRes.S_FIELD_REMARK;
            output += ",";

            return output + "\r\n";
        }

        /// <summary>
        /// Output a row of the table in CSV format.
        /// </summary>
        /// <returns></returns>
        public string ToCSVRow() {
            string output = "";

            if ( this.IsChecked )
                output = "X";
        
            output += "," + PrintCSVField(this.Text);
            output += ",";
            // Archived items show the stored deadline; active items show the next occurrence, so a
            // recurring item's date moves forward over time. Mode None leaves the column empty.
            if ( this.DeadlineMode != DeadlineMode.None ) {
                if ( this.IsArchived )
                    output += PrintCSVField(AppUtils.FormatDeadline(this.Deadline));
                else
                    // just show the next deadline of recurring item
                    output += PrintCSVField(AppUtils.FormatDeadline(this.GetNextDeadlineOrDeadline()));
            }
            else
                output += "";
            output += "," + PrintCSVField(DeadlineModeToStr(this.DeadlineMode));
            output += "," + PrintCSVField(PriorityToStr(this.Priority));
            // The tags column is the string form that TagList builds from this item's tags.
            TagList tags = new TagList();
            tags.AddTags(this);
            output += "," + PrintCSVField(tags.ToString());
            output += "," + PrintCSVField(this.Remark);
            output += ",";
            if ( this.IsArchived )
                output += "A";
        
            return output + "\r\n";
        }

        /// <summary>
        /// Filter a HTML field.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static string PrintHTMLField(string s) {
            // "&" is escaped first so the entities added later are not escaped again. Pairs of
            // spaces become " &nbsp;" so browsers keep runs of spaces; four spaces become " &nbsp;
            // &nbsp;". An empty value yields four &nbsp; so the table cell does not collapse.
            s = s.Trim();

            if ( s == "" )
                return "&nbsp;&nbsp;&nbsp;&nbsp;";

            s = s.Replace("&", "&amp;");
            s = s.Replace("  ", " &nbsp;");
            s = s.Replace("<", "&lt;");
            s = s.Replace(">", "&gt;");
            s = s.Replace("\r\n", "<br />");
            s = s.Replace("\n", "<br />");
            
            return s;
        }
        
        /// <summary>
        /// Output the head of HTML table.
        /// </summary>
        /// <returns></returns>
        public static string ToHTMLTableHead() {
            // Six columns: state, text, deadline, priority, tags and remark. Unlike the CSV, there
            // is no deadline-mode column; ToHTMLTableRow adds the mode inside the deadline cell
            // for recurring items.
            string output = "\t\t\t<tr>\r\n";

            output += "\t\t\t\t<td>" + PrintHTMLField("") + "</td>\r\n" +
                      "\t\t\t\t<td><b>" + StringRes.S_FIELD_TEXT + "</b></td>\r\n" +
                      "\t\t\t\t<td><b>" + StringRes.S_FIELD_DEADLINE + "</b></td>\r\n" +
                      "\t\t\t\t<td><b>" + StringRes.S_FIELD_PRIORITY + "</b></td>\r\n" +
                      "\t\t\t\t<td><b>" + StringRes.S_FIELD_TAGS + "</b></td>\r\n" +
                      "\t\t\t\t<td><b>" + StringRes.S_FIELD_REMARK + "</b></td>\r\n";

            output += "\t\t\t</tr>\r\n";
            return output;
        }
        
        /// <summary>
        /// Output a row of HTML table.
        /// </summary>
        /// <param name="highlightTime"></param>
        /// <returns></returns>
        public string ToHTMLTableRow(TimeSpan highlightTime, Color highlightColor) {
            string output = "";

            string bgcolor;
            // Archived rows always get the fixed grey, ahead of any highlight.
            // ColorTranslator.ToHtml turns the highlight color into an HTML color name or #RRGGBB
            // value.
            if ( this.IsArchived )
                bgcolor = " bgcolor=\"#E6E6E6\"";
            else if ( this.IsHighlighted(highlightTime) )
                bgcolor = " bgcolor=\"" + ColorTranslator.ToHtml(highlightColor) + "\"";
            else
                bgcolor = "";
            
            output += "\t\t\t<tr" + bgcolor + ">\r\n";
            output += "\t\t\t\t<td align=\"center\">";
            string state = "";
            // An unchecked item passes an empty string, which PrintHTMLField turns into
            // non-breaking spaces.
            if ( this.IsChecked )
                state = "X";
            output += PrintHTMLField(state) + "</td>\r\n";
            output += "\t\t\t\t<td>" + PrintHTMLField(this.Text) + "</td>\r\n";
            output += "\t\t\t\t<td>";
            // Mode None shows "-", and only recurring items get the mode in brackets.
            if ( this.DeadlineMode != DeadlineMode.None ) {
                if ( this.IsArchived )
                    output += PrintHTMLField(AppUtils.FormatDeadline(this.Deadline));
                else
                    // just show the next deadline of recurring item
                    output += PrintHTMLField(AppUtils.FormatDeadline(this.GetNextDeadlineOrDeadline()));
                if ( this.IsRecurring )
                    // mark recurring mode
                    output += " (" + PrintHTMLField(DeadlineModeToStr(this.DeadlineMode)) + ")";
            }
            else
                output += "-";
            output += "</td>\r\n";
            output += "\t\t\t\t<td align=\"center\">" + PrintHTMLField(PriorityToStr(this.Priority)) + "</td>\r\n";
            TagList tags = new TagList();
            tags.AddTags(this);
            output += "\t\t\t\t<td>" + PrintHTMLField(tags.ToString()) + "</td>\r\n";
            output += "\t\t\t\t<td>" + PrintHTMLField(this.Remark) + "</td>\r\n";
            
            output += "\t\t\t</tr>\r\n";
            return output;
        }

        /// <summary>
        /// Convert the item to a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // The layout is the text, a blank line, then labelled fields. The deadline appears
            // only for a mode other than None, the check and archive times only when those flags
            // are set, tags only when there are any, and the remark only when it is not blank.
            string output = this.Text + "\r\n";
            if ( this.DeadlineMode != DeadlineMode.None ) {
                output += "\r\n" + StringRes.S_FIELD_DEADLINE + ": ";
                if ( this.IsArchived )
                    output += AppUtils.FormatDeadline(this.Deadline);
                else
                    // just show the next deadline of recurring item
                    output += AppUtils.FormatDeadline(this.GetNextDeadlineOrDeadline());
                if ( this.IsRecurring )
                    // mark recurring mode
                    output += " (" + DeadlineModeToStr(this.DeadlineMode) + ")";
            }
            output += "\r\n" + StringRes.S_FIELD_CREATED + ": " +
                      AppUtils.FormatTime(this.TimeCreated);
            output += "\r\n" + StringRes.S_FIELD_MODIFIED + ": " +
                      AppUtils.FormatTime(this.TimeModified);
            if ( this.IsChecked )
                output += "\r\n" + StringRes.S_FIELD_CHECKED + ": " +
                          AppUtils.FormatTime(this.TimeChecked);
            if ( this.IsArchived )
                output += "\r\n" + StringRes.S_FIELD_ARCHIVED + ": " + 
                          AppUtils.FormatTime(this.TimeArchived);                
            // An extra blank line separates the times from priority, tags and remark.
            output += "\r\n\r\n" + StringRes.S_FIELD_PRIORITY + ": " +
                      PriorityToStr(this.Priority);
            if ( this.Tags.Length > 0 ) {
                TagList tags = new TagList();
                tags.AddTags(this);
                output += "\r\n" + StringRes.S_FIELD_TAGS + ": " +
                          tags.ToString();
            }
            if ( this.Remark.Trim() != "" )
                output += "\r\n" + StringRes.S_FIELD_REMARK + ": " +
                          this.Remark;

            return output;
        }
    }
}
