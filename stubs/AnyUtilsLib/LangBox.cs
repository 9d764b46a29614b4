// Stand-in for LangBox of the maker's utility library (AnyUtilsLib), which is not served.
using System.Drawing;
using System.Windows.Forms;

namespace AnyUtilsLib {
    /// <summary>
    /// Lets the user pick one of the languages that MultiLang found.
    /// </summary>
    public class LangBox : Form {
        readonly Label labelText = new Label();
        readonly ListBox listLanguages = new ListBox();
        readonly LinkLabel linkTranslate = new LinkLabel();
        readonly Button buttonOK = new Button();

        public LangBox() {
            ClientSize = new Size(260, 240);
            StartPosition = FormStartPosition.CenterScreen;
            labelText.SetBounds(12, 12, 236, 20);
            listLanguages.SetBounds(12, 36, 236, 130);
            foreach ( string language in MultiLang.GetLanguages().Values )
                listLanguages.Items.Add(language);
            linkTranslate.SetBounds(12, 172, 236, 20);
            linkTranslate.LinkClicked += delegate { CommUtils.OpenWebPage(HelpTranslateURL); };
            buttonOK.SetBounds(90, 204, 80, 26);
            buttonOK.DialogResult = DialogResult.OK;
            AcceptButton = buttonOK;
            Controls.AddRange(new Control[] { labelText, listLanguages, linkTranslate, buttonOK });
            Translate("Languages", "OK", "Languages", "Credits", "Help translate");
        }

        /// <summary>
        /// Sets the texts. There are no credits here, so that text is not shown.
        /// </summary>
        public void Translate(string text, string ok, string languages, string credits, string translate) {
            Text = text;
            buttonOK.Text = ok;
            labelText.Text = languages;
            linkTranslate.Text = translate;
        }

        public string HelpTranslateURL;

        public string SelectedLanguage {
            get { return (string)listLanguages.SelectedItem; }
        }
    }
}
