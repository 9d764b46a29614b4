// Stand-in for UpdateChecker of the maker's utility library (AnyUtilsLib), which is not served.
// The update file is XML: <update><version>1.2.3</version><date>2026-01-31</date></update>.
using System;
using System.Globalization;
using System.Net;
using System.Xml;

namespace AnyUtilsLib {
    /// <summary>
    /// A version of the product that the update file names.
    /// </summary>
    public class ProductInfo {
        string version;
        public string Version {
            get { return version; }
        }

        DateTime date;
        public DateTime Date {
            get { return date; }
        }

        public ProductInfo(string version, DateTime date) {
            this.version = version;
            this.date = date;
        }
    }

    public static class UpdateChecker {
        /// <summary>
        /// Downloads the update file.
        /// </summary>
        /// <returns>The newer version that it names, or null when it names none.</returns>
        /// <exception cref="WebException">The server can't be reached.</exception>
        public static ProductInfo Check(string version, string url) {
            XmlDocument doc = new XmlDocument();
            using ( WebClient client = new WebClient() ) {
                doc.LoadXml(client.DownloadString(url));
            }
            string newVersion = doc.SelectSingleNode("/update/version").InnerText.Trim();
            if ( new Version(newVersion).CompareTo(new Version(version)) <= 0 )
                return null;
            DateTime date = DateTime.Parse(doc.SelectSingleNode("/update/date").InnerText.Trim(),
                CultureInfo.InvariantCulture);
            return new ProductInfo(newVersion, date);
        }
    }
}
