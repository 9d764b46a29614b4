/*
 * Drives the main window's menus and dialogs: Options, registration, the update check, the help
 * links, and closing from the tray or at session end. Each test starts from Harness.StartClean. It
 * queues handlers for the modal dialogs with Harness.Answer before clicking the menu item that
 * opens them. It then checks the form, the registry, the saved files or the message texts that
 * Answer collected. The default web proxy and PATH are process-wide, so the tests that change them
 * restore them in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AnyUtilsLib;
using Microsoft.Win32;
using Xunit;

namespace UChecklist.Tests {
    public class SettingsTests {
        /// <summary>
        /// The per-user Run key; unticking auto-run in Options must remove the UChecklist value
        /// from it.
        /// </summary>
        const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";

        [Fact]
        public void OptionsChangeWhatTheListShows() {
            FormMain form = Harness.StartClean();
            // The item is due in 100 hours, and the test expects it to take the highlight colour
            // once the highlight time is set to 120.
            AppUtils.CurList.Add(Harness.NewItem("Soon", DeadlineMode.Fixed, DateTime.Now.AddHours(100)));
            // A value is written first, so its absence at the end shows that the dialog removed
            // it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
                key.SetValue("UChecklist", "x");
            // The handler is registered before the menu click opens the modal dialog; it fills the
            // controls and then presses OK.
            Harness.Answer(f => {
                Harness.Get<NumericUpDown>(f, "numericUpDownHighlightTime").Value = 120;
                Harness.Get<Button>(f, "buttonHighlightColor").BackColor = Color.Lime;
                Harness.Get<NumericUpDown>(f, "numericUpDownListOpacity").Value = 60;
                Harness.Get<CheckBox>(f, "checkBoxAutoRun").Checked = false;
                Harness.Press("OK")(f);
            });
            Harness.Click(form, "menuItemOptions");
            ListView listView = Harness.Get<ListView>(form, "listView");
            Assert.Equal(Color.Lime.ToArgb(), listView.Items[0].BackColor.ToArgb());
            // Opacity 60 in the dialog becomes 0.6 on the form, compared to two decimal places.
            Assert.Equal(0.6, form.Opacity, 2);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY))
                Assert.Null(key.GetValue("UChecklist"));
        }

        [Fact]
        public void RefusedRegistrationLeavesCopyUnregistered() {
            FormMain form = Harness.StartClean();
            // After each OK press, this records whether DialogResult is still None, which means
            // the dialog refused the input and stayed open.
            bool[] stayedOpen = new bool[3];
            Harness.Answer(f => {
                Button ok = Harness.FindButton(f, "OK");
                // OK is pressed three times: with both fields empty, with a name and a code that
                // is not Base64, and with a Base64 code. All three presses must be refused.
                ok.PerformClick();
                stayedOpen[0] = f.DialogResult == DialogResult.None;
                Harness.Get<TextBox>(f, "textBoxUserName").Text = "Ann";
                Harness.Get<TextBox>(f, "textBoxLicenseCode").Text = "not a code";
                ok.PerformClick();
                stayedOpen[1] = f.DialogResult == DialogResult.None;
                Harness.Get<TextBox>(f, "textBoxLicenseCode").Text = Convert.ToBase64String(new byte[128]);
                ok.PerformClick();
                stayedOpen[2] = f.DialogResult == DialogResult.None;
                Harness.Press("Cancel")(f);
            });
            // Cancelling makes Register return false, leaves the stored name and code empty, and
            // keeps the title marked as unregistered.
            Assert.False(form.Register());
            Assert.Equal(new[] { true, true, true }, stayedOpen);
            Assert.Equal("", Settings.UserName);
            Assert.Equal("", Settings.LicenseCode);
            Assert.EndsWith(" - Unregistered", form.Text);
        }

        /// <summary>
        /// Help > Check for updates through the update stand-in, as the README starts it.
        /// </summary>
        [Fact]
        public void UpdateCheckAnswersFromServer() {
            FormMain form = Harness.StartClean();
            string file = Path.GetTempFileName();
            // Port 0 lets the system pick a free port. The server answers from the temp file's
            // contents and becomes the default HTTP proxy, so the update request reaches it.
            TcpListener server = UpdateServer.Program.Start(file, 0);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try {
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
                File.WriteAllText(file, "<update><version>1.0.0</version><date>2020-01-01</date></update>");
                // Version 1.0.0 gives the no-new-version message. 9.0.0 gives the new-version
                // message with the version and date read from the XML.
                var older = Harness.Answer(Harness.Press("OK"));
                Harness.Click(form, "menuItemUpdates");
                File.WriteAllText(file, "<update><version>9.0.0</version><date>2030-01-31</date></update>");
                var newer = Harness.Answer(Harness.Press("No"));
                Harness.Click(form, "menuItemUpdates");
                // With the server stopped, the third check cannot connect and shows the update
                // error.
                server.Stop();
                var none = Harness.Answer(Harness.Press("OK"));
                Harness.Click(form, "menuItemUpdates");
                Assert.Equal(StringRes.S_INFO_NO_NEW_VERSION, older[0]);
                Assert.Equal(string.Format(StringRes.S_INFO_NEW_VERSION, "9.0.0", new DateTime(2030, 1, 31)), newer[0]);
                Assert.Equal(StringRes.S_ERR_UPDATE, none[0]);
            }
            finally {
                // Stop is repeated here so the listener is released even when an assertion fails.
                server.Stop();
                WebRequest.DefaultWebProxy = proxy;
                File.Delete(file);
            }
        }

        /// <summary>
        /// Help > User manual and Visit website hand the file beside the exe and the URL to the
        /// desktop's opener: a recording xdg-open put first on PATH. An error box fails the test.
        /// </summary>
        [Fact]
        public void HelpOpensThroughDesktopOpener() {
            FormMain form = Harness.StartClean();
            string bin = Path.Combine(Harness.DataHome, "bin"), record = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            // The script appends its arguments to the record file, one line per call, so two lines
            // mean both menu items reached the opener.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> " + record + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting bin first on PATH makes this script take precedence over any other xdg-open;
            // the colon separator is the Unix PATH form.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try {
                string error = null;
                // This runs on the next message pump pass. If a modal error box is open by then,
                // it captures the text and closes the box, so the test fails rather than hangs.
                form.BeginInvoke(new Action(() => {
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal) { error = Harness.MessageText(f); f.Close(); return; }
                }));
                Harness.Click(form, "menuItemManual");
                Harness.Click(form, "menuItemWebsite");
                Application.DoEvents();
                Assert.Null(error);
                // The opener runs as a separate process, so this waits up to 200 × 50 ms = 10 s
                // for both lines to appear.
                for (int i = 0; i < 200 && (!File.Exists(record) || File.ReadAllLines(record).Length < 2); i++)
                    System.Threading.Thread.Sleep(50);
                string[] opened = File.ReadAllLines(record);
                Assert.Contains(AppUtils.HELP_FILE, opened);
                Assert.Contains("http://www.todo-tool.example/", opened);
            }
            finally {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void TrayCloseAndSessionEndSave() {
            FormMain form = Harness.StartClean();
            // Closing the main window only hides it; the form is not disposed.
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            AppUtils.CurList.Add(Harness.NewItem("Kept at session end"));
            Message m = Message.Create(form.Handle, (int)WinMsgs.WM_QUERYENDSESSION, IntPtr.Zero, IntPtr.Zero);
            object[] args = { m };
            // WndProc is not public, so it is called through reflection. The message goes in an
            // array so the Result it sets can be read back.
            typeof(FormMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            // Result 1 lets the session end, and the newly added item must already be saved in
            // current.xml.
            Assert.Equal((IntPtr)1, ((Message)args[0]).Result);
            Assert.Contains("Kept at session end", File.ReadAllText(Path.Combine(Harness.DataHome, "current.xml")));
            AppUtils.CurList.Add(Harness.NewItem("Kept at tray Close"));
            // Close from the tray menu disposes the form and saves the list as well.
            Harness.Click(form, "contextTrayMenuItemClose");
            Assert.True(form.IsDisposed);
            Assert.Contains("Kept at tray Close", File.ReadAllText(Path.Combine(Harness.DataHome, "current.xml")));
        }
    }
}
