using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
    /// <summary>
    /// The program's files, its two lists, and the helpers that the forms share.
    /// </summary>
    static class AppUtils {
        /// <summary>
        /// The running exe.
        /// </summary>
        public static readonly string EXE_FILE = typeof(AppUtils).Assembly.Location;
        static readonly string EXE_DIR = Path.GetDirectoryName(EXE_FILE);
        public static readonly string LANG_DIR = Path.Combine(EXE_DIR, "lang");
        public static readonly string LICENSE_FILE = Path.Combine(EXE_DIR, "license.txt");
        public static readonly string HELP_FILE = Path.Combine(EXE_DIR, "manual.html");

        /// <summary>
        /// The user's data folder of the program.
        /// </summary>
        static readonly string DATA_DIR = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UChecklist");
        public static readonly string SINGLE_APP_FILE = Path.Combine(DATA_DIR, "single.app");
        static readonly string SETTINGS_FILE = Path.Combine(DATA_DIR, "settings.xml");
        static readonly string CUR_LIST_FILE = Path.Combine(DATA_DIR, "current.xml");
        static readonly string HST_LIST_FILE = Path.Combine(DATA_DIR, "history.xml");

        /// <summary>
        /// An unregistered copy may hold fewer items than this in the current list and history.
        /// </summary>
        public const int UNREG_ITEM_LIMIT = 50;

        /// <summary>
        /// The public half of the key that signs user names. Its private half is not kept here.
        /// </summary>
        const string LICENSE_KEY = "<RSAKeyValue><Modulus>jTwJ1jSO+3Ds4wy+cCjT1YHlZSk6HbjzyNeYyHTTtURcj2M6D+X+bJofrP519qXfc/mcHWrchIaoO18xc/K8JH0ImMX2UYCsxuw84yCWkOWQE22XooiFzXtQ5LLaAhKL4czuwrWrtjIvmRHycKzGC6EmmVmE+6ljUeKQLixUU2c=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static readonly ItemList CurList = new ItemList();
        public static readonly ItemList HstList = new ItemList();

        /// <summary>
        /// Load the settings and both lists from the data folder, or the default settings when
        /// there are none.
        /// </summary>
        public static void LoadConfig() {
            if ( File.Exists(SETTINGS_FILE) )
                Settings.Load(SETTINGS_FILE);
            else
                Settings.LoadDefault();
            if ( File.Exists(CUR_LIST_FILE) )
                CurList.Load(CUR_LIST_FILE);
            if ( File.Exists(HST_LIST_FILE) )
                HstList.Load(HST_LIST_FILE);
        }

        /// <summary>
        /// Save the settings and both lists to the data folder.
        /// </summary>
        public static void SaveConfig() {
            Directory.CreateDirectory(DATA_DIR);
            Settings.Save(SETTINGS_FILE);
            CurList.Save(CUR_LIST_FILE);
            HstList.Save(HST_LIST_FILE);
        }

        public static string FormatDeadline(DateTime time) {
            return time.ToShortDateString() + " " + time.ToShortTimeString();
        }

        public static string FormatTime(DateTime time) {
            return time.ToShortDateString() + " " + time.ToLongTimeString();
        }

        /// <summary>
        /// Format a deadline for the list: today, yesterday and tomorrow are named.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string FormatDeadlineA(DateTime time) {
            int days = (time.Date - DateTime.Today).Days;
            if ( days == 0 )
                return StringRes.S_TIME_TODAY + " " + time.ToShortTimeString();
            if ( days == -1 )
                return StringRes.S_TIME_YESTERDAY + " " + time.ToShortTimeString();
            if ( days == 1 )
                return StringRes.S_TIME_TOMORROW + " " + time.ToShortTimeString();
            return FormatDeadline(time);
        }

        public static void SetOpenSaveDialogExt(FileDialog dialog, string ext, string filter) {
            dialog.DefaultExt = ext;
            dialog.Filter = String.Format(filter, ext);
        }

        /// <summary>
        /// Check if the license code is a signature of the user name.
        /// </summary>
        /// <returns></returns>
        public static bool IsRegistered() {
            if ( String.IsNullOrEmpty(Settings.UserName) || String.IsNullOrEmpty(Settings.LicenseCode) )
                return false;
            try {
                using ( RSACryptoServiceProvider rsa = new RSACryptoServiceProvider() ) {
                    rsa.FromXmlString(LICENSE_KEY);
                    return rsa.VerifyData(Encoding.UTF8.GetBytes(Settings.UserName), new SHA1CryptoServiceProvider(),
                                          Convert.FromBase64String(Settings.LicenseCode));
                }
            }
            catch ( FormatException ) {
                return false;
            }
        }

        /// <summary>
        /// Check if one more item may be added. At the limit of an unregistered copy, the user is
        /// asked to register.
        /// </summary>
        /// <param name="form"></param>
        /// <returns>true if the item may be added.</returns>
        public static bool RegCheck(FormMain form) {
            if ( IsRegistered() || CurList.Count + HstList.Count < UNREG_ITEM_LIMIT )
                return true;
            if ( !MsgBox.Query(StringRes.S_QRY_UNREG, UNREG_ITEM_LIMIT) )
                return false;
            form.Register();
            return IsRegistered();
        }
    }
}
