/*
 * Holds the program's user settings in one XML-serializable object and exposes them through a
 * static facade. SettingsData is the flat record that is saved and loaded, storing times as whole
 * seconds and the highlight colour as an ARGB integer. The static Settings class holds a single
 * shared instance and converts those raw values to TimeSpan and Color on access. Load or
 * LoadDefault must run before any Settings property is used, because until then the shared
 * instance is null and every accessor throws. Save writes that instance back out.
 */
using System;
using System.Drawing;
using AnyUtilsLib;
using System.Xml.Serialization;

namespace UChecklist
{
    /// <summary>
    /// XmlSerializer maps each public property below by its XmlElement name, so those strings, not
    /// the property names, are the keys in the saved XML; changing one means values stored under
    /// the old name are no longer read into that property.
    /// </summary>
    [XmlRoot("userSettings")]
    public class SettingsData
    {
        // to be serialized
        private int[] windowBounds;
        /// <summary>
        /// With XmlElement on an array, each entry is written as its own repeated windowBound
        /// element with no wrapping element, and a null array writes no elements at all.
        /// </summary>
        [XmlElement("windowBound")]
        public int[] WindowBounds
        {
            get { return windowBounds; }
            set { windowBounds = value; }
        }
        
        private int[] windowHistoryBounds;
        [XmlElement("windowHistoryBound")]
        public int[] WindowHistoryBounds
        {
            get { return windowHistoryBounds; }
            set { windowHistoryBounds = value; }
        }


        private string languageCode;
        [XmlElement("languageCode")]
        public string LanguageCode
        {
            get { return languageCode; }
            set { languageCode = value; }
        }

        private int[] listViewColumnWidths;
        [XmlElement("listViewColumnWidth")]
        public int[] ListViewColumnWidths
        {
            get { return listViewColumnWidths; }
            set { listViewColumnWidths = value; }
        }

        
        private int[] listViewHistoryColumnWidths;
        [XmlElement("listViewHistoryColumnWidth")]
        public int[] ListViewHistoryColumnWidths
        {
            get { return listViewHistoryColumnWidths; }
            set { listViewHistoryColumnWidths = value; }
        }
        
        
        private bool firstRun;
        [XmlElement("firstRun")]
        public bool FirstRun
        {
            get { return firstRun; }
            set { firstRun = value; }
        }

        private bool showMinimizeBalloon;
        [XmlElement("showMinimizeBalloon")]
        public bool ShowMinimizeBalloon
        {
            get { return showMinimizeBalloon; }
            set { showMinimizeBalloon = value; }
        }

        private bool autoRun;
        [XmlElement("autoRun")]
        public bool AutoRun
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        /// <summary>
        /// Enums are serialized by member name, so renaming a ViewMode or SortBy member makes
        /// previously saved values fail to deserialize.
        /// </summary>
        private ViewMode viewMode;
        [XmlElement("viewMode")]
        public ViewMode ViewMode
        {
            get { return viewMode; }
            set { viewMode = value; }
        }

        private bool stayOnTop;
        [XmlElement("stayOnTop")]
        public bool StayOnTop
        {
            get { return stayOnTop; }
            set { stayOnTop = value; }
        }

        private SortBy curSortBy;
        [XmlElement("curSortBy")]
        public SortBy CurSortBy
        {
            get { return curSortBy; }
            set { curSortBy = value; }
        }

        private bool curSortAsc;
        [XmlElement("curSortAsc")]
        public bool CurSortAsc
        {
            get { return curSortAsc; }
            set { curSortAsc = value; }
        }

        private SortBy hstSortBy;
        [XmlElement("hstSortBy")]
        public SortBy HstSortBy
        {
            get { return hstSortBy; }
            set { hstSortBy = value; }
        }

        private bool hstSortAsc;
        [XmlElement("hstSortAsc")]
        public bool HstSortAsc
        {
            get { return hstSortAsc; }
            set { hstSortAsc = value; }
        }

        /// <summary>
        /// Holds whole seconds, which the Settings facade turns into a TimeSpan. Saved files
        /// contain the element name exactly as written here (highlightIime), so it must stay as is
        /// for their values to load.
        /// </summary>
        private int highlightTime;
        [XmlElement("highlightIime")]
        public int HighlightTime
        {
            get { return highlightTime; }
            set { highlightTime = value; }
        }

        /// <summary>
        /// A Color packed with ToArgb into a single int, so it serializes as a plain number.
        /// </summary>
        private int highlightColor;
        [XmlElement("highlightColor")]
        public int HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>
        /// Whole seconds, as with highlightTime, and the element name showDetailsIime likewise has
        /// to match what saved files contain.
        /// </summary>
        private int showDetailsTime;
        [XmlElement("showDetailsIime")]
        public int ShowDetailsTime
        {
            get { return showDetailsTime; }
            set { showDetailsTime = value; }
        }

        private int listOpacity;
        [XmlElement("listOpacity")]
        public int ListOpacity
        {
            get { return listOpacity; }
            set { listOpacity = value; }
        }

        private bool ignoreTagFilter;
        [XmlElement("ignoreTagFilter")]
        public bool IgnoreTagFilter
        {
            get { return ignoreTagFilter; }
            set { ignoreTagFilter = value; }
        }

        /// <summary>
        /// Can be null here, for example after direct assignment; the Settings.TagFilter getter
        /// shields readers from that.
        /// </summary>
        private string[] tagFilter;
        [XmlElement("tagFilter")]
        public string[] TagFilter
        {
            get { return tagFilter; }
            set { tagFilter = value; }
        }

        private bool showNoTag;
        [XmlElement("showNoTag")]
        public bool ShowNoTag
        {
            get { return showNoTag; }
            set { showNoTag = value; }
        }

        private string userName;
        [XmlElement("userName")]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string licenseCode;
        [XmlElement("licenseCode")]
        public string LicenseCode
        {
            get { return licenseCode; }
            set { licenseCode = value; }
        }
    }

    static class Settings
    {
        /// <summary>
        /// The single shared instance that every accessor reads and writes. It is null until Load
        /// or LoadDefault assigns it, and both replace it wholesale rather than editing it.
        /// </summary>
        private static SettingsData data;

        /// <summary>
        /// Array getters return the stored array itself, so changing its elements changes the
        /// settings, and what Save writes, without ever calling the setter.
        /// </summary>
        public static int[] WindowBounds
        {
            get { return Settings.data.WindowBounds; }
            set { Settings.data.WindowBounds = value; }
        }
        
        public static int[] WindowHistoryBounds
        {
            get { return Settings.data.WindowHistoryBounds; }
            set { Settings.data.WindowHistoryBounds = value; }
        }

        public static int[] ListViewColumnsWidths
        {
            get { return Settings.data.ListViewColumnWidths; }
            set { Settings.data.ListViewColumnWidths = value; }
        }

        public static int[] ListViewHistoryColumnsWidths
        {
            get { return Settings.data.ListViewHistoryColumnWidths; }
            set { Settings.data.ListViewHistoryColumnWidths = value; }
        }

        public static string LanguageCode
        {
            get { return Settings.data.LanguageCode; }
            set { Settings.data.LanguageCode = value; }
        }

        public static bool FirstRun
        {
            get { return Settings.data.FirstRun; }
            set { Settings.data.FirstRun = value; }
        }

        public static bool ShowMinimizeBalloon
        {
            get { return Settings.data.ShowMinimizeBalloon; }
            set { Settings.data.ShowMinimizeBalloon = value; }
        }

        public static bool AutoRun
        {
            get { return Settings.data.AutoRun; }
            set { Settings.data.AutoRun = value; }
        }

        public static ViewMode ViewMode
        {
            get { return Settings.data.ViewMode; }
            set { Settings.data.ViewMode = value; }
        }

        public static bool StayOnTop
        {
            get { return Settings.data.StayOnTop; }
            set { Settings.data.StayOnTop = value; }
        }

        public static SortBy CurSortBy
        {
            get { return Settings.data.CurSortBy; }
            set { Settings.data.CurSortBy = value; }
        }

        public static bool CurSortAsc
        {
            get { return Settings.data.CurSortAsc; }
            set { Settings.data.CurSortAsc = value; }
        }

        public static SortBy HstSortBy
        {
            get { return Settings.data.HstSortBy; }
            set { Settings.data.HstSortBy = value; }
        }

        public static bool HstSortAsc
        {
            get { return Settings.data.HstSortAsc; }
            set { Settings.data.HstSortAsc = value; }
        }

        /// <summary>
        /// The setter keeps only whole seconds because the cast drops the fraction: 90.7 seconds is
        /// stored as 90 and read back as 00:01:30. Spans longer than int.MaxValue seconds, roughly
        /// 68 years, do not fit the stored int.
        /// </summary>
        public static TimeSpan HighlightTime
        {
            get { return TimeSpan.FromSeconds(Settings.data.HighlightTime); }
            set { Settings.data.HighlightTime = (int)value.TotalSeconds; }
        }

        /// <summary>
        /// The value round-trips through ToArgb, so the getter returns an unnamed colour. After
        /// LoadDefault the ARGB equals Color.Yellow, yet == Color.Yellow is false because Color
        /// equality also compares the name, so compare ToArgb() values instead.
        /// </summary>
        public static Color HighlightColor
        {
            get { return Color.FromArgb(Settings.data.HighlightColor); }
            set { Settings.data.HighlightColor = value.ToArgb(); }
        }

        public static TimeSpan ShowDetailsTime
        {
            get { return TimeSpan.FromSeconds(Settings.data.ShowDetailsTime); }
            set { Settings.data.ShowDetailsTime = (int)value.TotalSeconds; }
        }

        public static int ListOpacity
        {
            get { return Settings.data.ListOpacity; }
            set { Settings.data.ListOpacity = value; }
        }

        public static bool IgnoreTagFilter
        {
            get { return Settings.data.IgnoreTagFilter; }
            set { Settings.data.IgnoreTagFilter = value; }
        }

        /// <summary>
        /// Readers never get null: a null filter comes back as a fresh empty array on each call. A
        /// non-null array is returned by reference, and the setter still stores null if given null.
        /// </summary>
        public static string[] TagFilter
        {
            get
            {
                if (Settings.data.TagFilter == null)
                    return new string[0];
                else
                    return Settings.data.TagFilter;
            }
            set { Settings.data.TagFilter = value; }
        }

        public static bool ShowNoTag
        {
            get { return Settings.data.ShowNoTag; }
            set { Settings.data.ShowNoTag = value; }
        }

        public static string UserName
        {
            get { return Settings.data.UserName; }
            set { Settings.data.UserName = value; }
        }

        public static string LicenseCode
        {
            get { return Settings.data.LicenseCode; }
            set { Settings.data.LicenseCode = value; }
        }


        /// <summary>
        /// Writes whatever the shared instance holds at that moment, including element edits made
        /// through arrays returned by the getters.
        /// </summary>
        public static void Save(string filename)
        {
            ObjectPersist.WriteConfig(typeof(SettingsData), Settings.data, filename);
        }

        /// <summary>
        /// Replaces the entire state with whatever ReadConfig returns; nothing is merged with the
        /// LoadDefault values, so if defaults are wanted when reading fails, LoadDefault has to be
        /// called separately.
        /// </summary>
        public static void Load(string filename)
        {
            Settings.data = (SettingsData)(ObjectPersist.ReadConfig(typeof(SettingsData), filename));
        }

        /// <summary>
        /// Builds a fresh instance. The window bounds and both column-width arrays are never set
        /// here and stay null, so code that restores layout after a default load must cope with
        /// null.
        /// </summary>
        public static void LoadDefault()
        {
            Settings.data = new SettingsData();

            Settings.data.LanguageCode = "";
            Settings.data.AutoRun = true;
            Settings.data.FirstRun = true;
            Settings.data.ShowMinimizeBalloon = true;
            Settings.data.ViewMode = ViewMode.Both;
            Settings.data.StayOnTop = true;
            Settings.data.CurSortBy = SortBy.NextDeadline;
            Settings.data.CurSortAsc = true;
            Settings.data.HstSortBy = SortBy.TimeCreated;
            Settings.data.HstSortAsc = false;
            // Read through Settings.HighlightTime, this becomes a TimeSpan of three days.
            Settings.data.HighlightTime = 259200; // 3*1*24*3600
            Settings.data.HighlightColor = Color.Yellow.ToArgb();
            // Read through Settings.ShowDetailsTime, this becomes a five-second TimeSpan.
            Settings.data.ShowDetailsTime = 5;
            Settings.data.ListOpacity = 100;
            Settings.data.IgnoreTagFilter = true;
            // An empty array rather than null, so the stored field starts out non-null.
            Settings.data.TagFilter = new string[0];
            Settings.data.ShowNoTag = true;
            Settings.data.UserName = "";
            Settings.data.LicenseCode = "";
        }
    }
}
