// Stand-in for CommUtils of the maker's utility library (AnyUtilsLib), which is not served.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AnyUtilsLib {
    /// <summary>
    /// Window bounds and column widths to and from int arrays, and the desktop's opener.
    /// </summary>
    public static class CommUtils {
        /// <summary>
        /// Places the form at x, y, width, height. null keeps the designer's bounds.
        /// </summary>
        public static void SetWindowBounds(Form form, int[] bounds) {
            if ( bounds == null || bounds.Length != 4 )
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(bounds[0], bounds[1], bounds[2], bounds[3]);
        }

        public static int[] GetWindowBounds(Form form) {
            Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            return new int[] { r.X, r.Y, r.Width, r.Height };
        }

        /// <summary>
        /// Sets the widths of the columns. null keeps the designer's widths.
        /// </summary>
        public static void SetListViewColumnWidths(ListView listView, int[] widths) {
            if ( widths == null )
                return;
            for ( int i = 0; i < widths.Length && i < listView.Columns.Count; i++ )
                listView.Columns[i].Width = widths[i];
        }

        public static int[] GetListViewColumnWidths(ListView listView) {
            int[] widths = new int[listView.Columns.Count];
            for ( int i = 0; i < widths.Length; i++ )
                widths[i] = listView.Columns[i].Width;
            return widths;
        }

        /// <summary>
        /// Opens a file with the desktop's program for it.
        /// </summary>
        public static void OpenFile(string path) {
            if ( !File.Exists(path) )
                throw new FileNotFoundException("File not found.", path);
            OpenWebPage(path);
        }

        /// <summary>
        /// Hands a URL or a path to the desktop's opener: the shell on Windows, xdg-open elsewhere,
        /// since Mono hands neither a document nor a URL to the desktop.
        /// </summary>
        public static void OpenWebPage(string url) {
            if ( Environment.OSVersion.Platform == PlatformID.Win32NT )
                Process.Start(url);
            else
                Process.Start("xdg-open", "\"" + url + "\"");
        }
    }
}
