/*
 * Starts the checklist program as a single instance. A second launch notifies the running one and
 * exits. Otherwise it loads version info, settings and the language, then runs the main form.
 */
using System;
using System.Windows.Forms;
using AnyUtilsLib;

namespace UChecklist {
  static class Program {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main() {
      SingleApp sap = new SingleApp("ObvoZa.UChecklist.Mutex.Name", AppUtils.SINGLE_APP_FILE);
      if (!sap.IsFirstInstance) {
        sap.InformFirstInstance();
        return;
      }
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      VerInfo.Initialize(AppUtils.EXE_FILE);
      MultiLang.AddMacro("{APP}", VerInfo.Name);
      MultiLang.AddMacro("{N}", "\n");
      AppUtils.LoadConfig();
      if (Settings.FirstRun)
        Settings.LanguageCode = MultiLang.Initialize(AppUtils.LANG_DIR);
      else
        MultiLang.Initialize(AppUtils.LANG_DIR, Settings.LanguageCode);
      // StringRes is first read here, after MultiLang is set up, so its static constructor picks
      // up the chosen language.
      MsgBox.Translate(StringRes.S_TITLE_ERR, StringRes.S_TITLE_QRY, StringRes.S_TITLE_INFO);
      FormMain form = new FormMain();
      sap.StoreCallbackHandle(form.Handle);
      Application.Run(form);
      GC.KeepAlive(sap);
    }

  }
}
