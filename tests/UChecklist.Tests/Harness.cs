using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AnyUtilsLib;
using UChecklist;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UChecklist.Tests {
    /// <summary>
    /// Starts the program as Program.Main does, on a data folder of its own, and answers the
    /// dialogs and message boxes that the code under test opens.
    /// </summary>
    static class Harness {
        /// <summary>
        /// The user's data folder of the program: test.runsettings points ApplicationData at a
        /// folder of the tests'.
        /// </summary>
        public static readonly string DataHome = Path.GetDirectoryName(AppUtils.SINGLE_APP_FILE);

        static Harness() {
            Assert.StartsWith("/tmp/uchecklist-tests", DataHome);
            VerInfo.Initialize(AppUtils.EXE_FILE);
            MultiLang.AddMacro("{APP}", VerInfo.Name);
            MultiLang.AddMacro("{N}", "\n");
        }

        /// <summary>
        /// Loads the configuration from the data folder and builds and shows the main window, as Main
        /// does.
        /// </summary>
        public static FormMain Start() {
            AppUtils.CurList.Clear();
            AppUtils.HstList.Clear();
            AppUtils.LoadConfig();
            if (Settings.FirstRun)
                Settings.LanguageCode = MultiLang.Initialize(AppUtils.LANG_DIR);
            else
                MultiLang.Initialize(AppUtils.LANG_DIR, Settings.LanguageCode);
            MsgBox.Translate(StringRes.S_TITLE_ERR, StringRes.S_TITLE_QRY, StringRes.S_TITLE_INFO);
            FormMain form = new FormMain();
            // Application.Run shows the window; the one of an earlier test is closed first.
            if (last != null) last.Dispose();
            last = form;
            form.Show();
            Application.DoEvents();
            return form;
        }

        static FormMain last;

        /// <summary>
        /// Starts on an empty data folder.
        /// </summary>
        public static FormMain StartClean() {
            if (Directory.Exists(DataHome))
                Directory.Delete(DataHome, true);
            return Start();
        }

        public static Item NewItem(string text, DeadlineMode mode = DeadlineMode.None, DateTime deadline = default(DateTime)) {
            Item item = new Item();
            item.Initialize();
            item.Text = text;
            item.Remark = "";
            item.DeadlineMode = mode;
            item.Deadline = deadline;
            return item;
        }

        public static T Get<T>(object owner, string field) {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks a menu item of the form, as a user does.
        /// </summary>
        public static void Click(Form form, string menuItem) {
            Get<ToolStripItem>(form, menuItem).PerformClick();
        }

        /// <summary>
        /// Handles each of the next modal windows in turn, as they open: message boxes and dialogs.
        /// Returns the texts of the message boxes, filled in as they are answered.
        /// </summary>
        public static System.Collections.Generic.List<string> Answer(params Action<Form>[] handlers) {
            System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
            int next = 0;
            Form handled = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate {
                if (next >= handlers.Length) { timer.Stop(); return; }
                foreach (Form f in Application.OpenForms) {
                    if (f == handled || !f.Visible || !f.Modal) continue;
                    handled = f;
                    string text = MessageText(f);
                    if (text != null) texts.Add(text);
                    handlers[next++](f);
                    return;
                }
            };
            timer.Start();
            return texts;
        }

        /// <summary>
        /// The text of a message box, or null for another window.
        /// </summary>
        public static string MessageText(Form f) {
            FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? null : (string)field.GetValue(f);
        }

        /// <summary>
        /// Answers a message box, or closes a dialog, by clicking its button with this text.
        /// </summary>
        public static Action<Form> Press(string button) {
            return f => FindButton(f, button).PerformClick();
        }

        /// <summary>
        /// Answers a save or open file dialog with this file.
        /// </summary>
        public static Action<Form> ChooseFile(string path) {
            return f => {
                foreach (Control c in f.Controls) {
                    ComboBox box = c as ComboBox;
                    if (box != null && c.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown)
                        box.Text = path;
                }
                (FindButton(f, "Save") ?? FindButton(f, "Open")).PerformClick();
            };
        }

        public static Button FindButton(Control parent, string text) {
            foreach (Control c in parent.Controls) {
                Button b = c as Button;
                if (b != null && b.Text.Replace("&", "") == text) return b;
                Button inner = FindButton(c, text);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
