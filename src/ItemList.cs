using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace UChecklist {

    /// <summary>
    /// A serializable list of Item.
    /// </summary>
    [XmlRoot("itemList")]
    public class ItemList {
        /// <summary>
        /// Never null. The Items setter clears it rather than replacing it.
        /// </summary>
        List<Item> list;                    // list of items
        
        int version;                        // data version
        [XmlAttribute("version")]
        public int Version {
            get { return version; }
            set { version = value; }
        }

        // xml element to array and vice versa
        // http://msdn.microsoft.com/en-us/library/4x330t3c.aspx
        [XmlElement("item")]
        public Item[] Items {
            get {
                // Returns a copy, so changes to the returned array do not affect the list.
                Item[] items = new Item [list.Count];
                list.CopyTo(items);
                return items;
            }
            // XmlSerializer assigns the whole array through this setter when loading. With no item
            // elements the value may be null, which leaves the list empty.
            set {
                this.list.Clear();
                if (value == null)
                    return;
                this.list.AddRange(value);
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ItemList() {
            // Version starts at 0 and changes only through the setter or deserialization.
            list = new List<Item>();
            version = 0;
        }

        public List<Item>.Enumerator GetEnumerator() {
            return this.list.GetEnumerator();
        }
        
        public int Count {
            get { return list.Count; }
        }

        public Item this[int index] {
            get { return list[index]; }
        }
        
        /// <summary>
        /// Add a new item at the back.
        /// </summary>
        /// <param name="item"></param>
        public void Add(Item item) {
            list.Add(item);
        }
        
        /// <summary>
        /// Add a new item at the front.
        /// </summary>
        /// <param name="item"></param>
        public void AddFront(Item item) {
            list.Insert(0, item);            
        }

        /// <summary>
        /// Clone another list and append all.
        /// </summary>
        /// <param name="itemList"></param>
        public void AddRange(ItemList itemList) {
            // The same Item instances are added, not copies, so both lists share them afterwards.
            foreach ( Item item in itemList ) {
                list.Add(item);
            }
        }

        /// <summary>
        /// Remove an item at a particular location.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index) {
            list.RemoveAt(index);
        }
        
        public void Clear() {
            list.Clear();
        }

        /// <summary>
        /// Save the list to file.
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename) {
            AnyUtilsLib.ObjectPersist.WriteConfig(typeof(ItemList), this, filename);
        }
        
        /// <summary>
        /// Load the list from file.
        /// </summary>
        /// <param name="filename"></param>
        public void Load(string filename) {
            // The loaded contents replace the current items. The Version value of the loaded file
            // is not copied across.
            ItemList itemList = (ItemList)AnyUtilsLib.ObjectPersist.ReadConfig(typeof(ItemList), filename);
            list.Clear();
            list.AddRange(itemList.list);
        }

        /// <summary>
        /// Find the first item that is "the same" (not equal) as the given item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>-1 if not found.</returns>
        public int FindSameItem(Item item) {
            for ( int i=0; i<Count; i++ ) {
                // Matches by identity only, so it returns a copy whether it is older or newer.
                // Callers use the CompareTo result to tell which.
                if ( this[i].CompareTo(item) != ItemCompare.Different )
                    return i;
            }
 
            return -1;
        }

        /// <summary>
        /// Mimick List.IndexOf
        /// </summary>
        /// <param name="item"></param>
        /// <returns>-1 if not found.</returns>
        public int IndexOf(Item item) {
            return list.IndexOf(item);
        }
        
        /// <summary>
        /// Mimick List.Remove
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public void Remove(Item item) {
            list.Remove(item);
        }

        /// <summary>
        /// Refresh check state of all recurring item of the list.
        /// </summary>
        public void RefreshCheckStates() {
            // Iterates through GetEnumerator. RefreshCheckState only changes item fields and never
            // the list, so the enumeration stays valid.
            foreach ( Item item in this ) {
                item.RefreshCheckState();
            }
        }
        
        /// <summary>
        /// Compare between 2 items.
        /// </summary>
        /// <param name="i1"></param>
        /// <param name="i2"></param>
        /// <param name="sortBy"></param>
        /// <param name="ascending"></param>
        /// <returns></returns>
        int Compare(Item i1, Item i2, SortBy sortBy, bool ascending) {
            int compare;
            
            switch ( sortBy ) {
            case SortBy.Deadline:
                compare = i1.Deadline.CompareTo(i2.Deadline);
                break;
            case SortBy.DeadlineMode:
                // The enum values are subtracted, so the order follows their declared numbers.
                compare = (int)i1.DeadlineMode - (int)i2.DeadlineMode;
                break;
            case SortBy.NextDeadline:
                compare = i1.GetNextDeadlineOrDeadline().CompareTo(i2.GetNextDeadlineOrDeadline());
                break;
            case SortBy.Priority:
                compare = (int)i1.Priority - (int)i2.Priority;
                break;
            case SortBy.Tags:
                // Sorts by the joined tag text, compared case-insensitively by lowering both
                // sides.
                TagList tags1 = new TagList();
                tags1.AddTags(i1);
                string str1 = tags1.ToString().ToLower();
                TagList tags2 = new TagList();
                tags2.AddTags(i2);
                string str2 = tags2.ToString().ToLower();
                compare = str1.CompareTo(str2);
                break;
            case SortBy.Text:
                compare = i1.Text.ToLower().CompareTo(i2.Text.ToLower());
                break;
            case SortBy.TimeArchived:
                compare = i1.TimeArchived.CompareTo(i2.TimeArchived);
                break;
            case SortBy.TimeChecked:
                compare = i1.TimeChecked.CompareTo(i2.TimeChecked);
                break;
            case SortBy.TimeCreated:
                compare = i1.TimeCreated.CompareTo(i2.TimeCreated);
                break;
            case SortBy.TimeModified:
                compare = i1.TimeModified.CompareTo(i2.TimeModified);
                break;
            default:
                // Any sort key not listed above sorts by remark, case-insensitively.
                compare = i1.Remark.ToLower().CompareTo(i2.Remark.ToLower());
                break;
            }
            
            // Descending order negates the result. Ties stay 0, so equal items keep their relative
            // order.
            if ( ascending )
                return compare;
            else
                return -compare;
        }

        /// <summary>
        /// Sort the item list.
        /// </summary>
        /// <param name="sortBy"></param>
        /// <param name="ascending"></param>
        public void Sort(SortBy sortBy, bool ascending) {
            // bubble sort, because it is simple and efficient for small numbers and almost sorted cases
            for ( int i=0; i<list.Count; i++ ) {
                // A full pass without any swaps means the list is sorted, so already sorted input
                // takes one pass.
                bool finishedEarly = true;
                // Each pass moves the largest remaining item to the end, so the last i positions
                // are already in place.
                for ( int j=0; j<list.Count-1-i; j++ ) {
                    // Swaps only when the result is strictly greater than 0, which keeps the sort
                    // stable: equal items keep their current order.
                    if ( Compare(list[j], list[j+1], sortBy, ascending) > 0 ) {
                        Item temp = list[j];
                        list[j] = list[j+1];
                        list[j+1] = temp;
                        finishedEarly = false;
                    }
                }
                if ( finishedEarly )
                    break;
            }
        }

        /// <summary>
        /// Output the list in HTML and return the output as a string.
        /// </summary>
        /// <param name="highlightTime"></param>
        /// <returns></returns>
        public string OutputAsHTML(TimeSpan highlightTime, System.Drawing.Color highlightColor) {
            string output = "";
            
            output += "<html>\r\n" +
                      "\t<head>\r\n" +
                      "\t\t<title>" + AnyUtilsLib.VerInfo.Name + " - HTML</title>\r\n";
            output += "\t\t<meta name=\"Generator\" content=\"" + AnyUtilsLib.VerInfo.NameVersion + "\">\r\n";
            output += "\t\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n";
            output += "\t</head>\r\n" +
                      "\t<body>\r\n";
            
            output += "\t\t<table border=\"1\" cellpadding=\"4\" cellspacing=\"0\" bordercolor=\"#111111\" ";
            output += "style=\"border-collapse: collapse\">\r\n";
            
            // The head row has no deadline mode column, unlike CSV. Rows append the mode inside
            // the deadline cell instead.
            output += Item.ToHTMLTableHead();
            
            // Rows keep the current list order, so sorting has to happen before export.
            foreach ( Item item in list ) {
                output += item.ToHTMLTableRow(highlightTime, highlightColor);
            }
            
            output += "\t\t</table>\r\n";
            output += "\t</body>\r\n" +
                      "</html>";
            
            return output;
        }

        /// <summary>
        /// Output the list in XML and return the output as a string.
        /// </summary>
        /// <returns></returns>
        public string OutputAsXML() {
            // create a temporary file to hold the result
            string tempFilename = System.IO.Path.GetTempFileName();            
            // The finally block deletes the temporary file even when Save or reading throws.
            try {
                // save the list to file
                this.Save(tempFilename);
                // open file for reading
                System.IO.StreamReader sr = System.IO.File.OpenText(tempFilename);
                // read the entire file
                string output = sr.ReadToEnd();
                // The reader is closed before the finally block runs, so the file is not held open
                // when Delete is called.
                sr.Close();
                return output;
            }
            finally {
                // always delete the temporary file
                System.IO.File.Delete(tempFilename);
            }
        }

        /// <summary>
        /// Output the list in CSV and return the output as a string.
        /// </summary>
        /// <returns></returns>
        public string OutputAsCSV() {
            string output = Item.ToCSVHead();
            foreach ( Item item in list ) {
                output += item.ToCSVRow();
            }

            return output;
        }

        /// <summary>
        /// Output the list in TXT and return the output as a string.
        /// </summary>
        /// <returns></returns>
        public string OutputAsTXT() {
            // Separates items only. An empty list gives an empty string.
            string divider = "\r\n\r\n* * * * *\r\n\r\n";
            
            string output = "";
            for ( int i=0; i<this.Count; i++ ) {
                output += this[i].ToString();
                // avoid appending the divider in the end
                if ( i < this.Count - 1 )
                    output += divider;
            }
            
            return output;
        }
    }
}
