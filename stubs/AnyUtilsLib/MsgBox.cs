// Stand-in for MsgBox of the maker's utility library (AnyUtilsLib), which is not served.
using System.Windows.Forms;

namespace AnyUtilsLib {
    /// <summary>
    /// Message boxes whose text is a format with its arguments.
    /// </summary>
    public static class MsgBox {
        static string errTitle = "Error", qryTitle = "Question", infoTitle = "Information";

        public static void Translate(string errTitle, string qryTitle, string infoTitle) {
            MsgBox.errTitle = errTitle;
            MsgBox.qryTitle = qryTitle;
            MsgBox.infoTitle = infoTitle;
        }

        public static void Info(string format, params object[] args) {
            MessageBox.Show(string.Format(format, args), infoTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Error(string format, params object[] args) {
            MessageBox.Show(string.Format(format, args), errTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Asks a yes or no question.
        /// </summary>
        /// <returns>true on yes.</returns>
        public static bool Query(string format, params object[] args) {
            return MessageBox.Show(string.Format(format, args), qryTitle, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
