/*
 * Holds the user-facing messages, captions, dialog titles and file-dialog filters as static
 * read-only strings. The static constructor first assigns built-in English text to every field.
 * Then, when MultiLang has already been initialized, it replaces each one with the resource whose
 * key is the field's own name. That constructor runs only once, on first use of the class, so the
 * language in force at that moment fixes all strings for the rest of the process. Many strings are
 * composite format templates that callers fill in with positional arguments.
 */
using System;
using AnyUtilsLib;

namespace UChecklist {
  internal static class StringRes {
    /// <summary>
    /// The balloon-tip title embeds VerInfo.Name, so VerInfo must be initialized before this class
    /// is first touched, or the name part will not reflect the running program.
    /// </summary>
    public static readonly string S_TRAY_MINIMIZE_TITLE, S_TRAY_MINIMIZE_TEXT;
    /// <summary>
    /// Message-box captions; Main passes them to MsgBox.Translate in error, query, information
    /// order.
    /// </summary>
    public static readonly string S_TITLE_QRY, S_TITLE_INFO, S_TITLE_ERR;
    /// <summary>
    /// Informational templates; the output, backup and restore messages take an item count in {0},
    /// so S_INFO_OUTPUT formatted with 12 reads "Successfully output 12 items."
    /// </summary>
    public static readonly string S_INFO_NO_NEW_VERSION, S_INFO_NEW_VERSION, S_INFO_LANGUAGE_CHANGED;
    public static readonly string S_INFO_OUTPUT, S_INFO_BACKUP, S_INFO_RESTORE, S_INFO_SYNCOPY_SAVE;
    public static readonly string S_INFO_NEW_HIDDEN, S_INFO_MODIFY_HIDDEN, S_INFO_BUSY;
    /// <summary>
    /// The two delete prompts take the number of selected items in {0}; the other prompts are plain
    /// questions, except S_QRY_UNREG.
    /// </summary>
    public static readonly string S_QRY_DELETE_CUR, S_QRY_DELETE_HST, S_QRY_RESTORE, S_QRY_MASS_EDIT, S_QRY_SYNC,
      S_QRY_UNREG, S_QRY_CANCEL_TASK;
    public static readonly string S_ERR_UPDATE;
    /// <summary>
    /// File error templates take the file path in {0}, which lands on its own line after the fixed
    /// text.
    /// </summary>
    public static readonly string S_ERR_OUTPUT, S_ERR_BACKUP, S_ERR_RESTORE, S_ERR_SYNCOPY_SAVE,
      S_ERR_SYNCOPY_LOAD, S_ERR_UNEXPECTED;
    /// <summary>
    /// Short texts for registration input errors, worded as hints rather than full messages.
    /// </summary>
    public static readonly string S_BERR_REG_NO_USER, S_BERR_REG_WRONG_CODE;
    public static readonly string S_ABOUT_TEXT, S_ABOUT_VERSION, S_ABOUT_DATE, S_ABOUT_COPYRIGHT, S_ABOUT_WEBSITE,
      S_ABOUT_WARNING, S_ABOUT_BUTTON_OK;
    public static readonly string S_LANG_TEXT, S_LANG_BUTTON_OK, S_LANG_BUTTON_LANG, S_LANG_BUTTON_CREDITS,
      S_LANG_LINKLABEL_TRANSLATE;
    public static readonly string S_FILTER_XML, S_FILTER_HTM, S_FILTER_TXT, S_FILTER_CSV, S_FILTER_UCL, S_FILTER_SYN;
    public static readonly string S_SAVE_DIALOG_BACKUP, S_SAVE_DIALOG_SYNCOPY;
    public static readonly string S_OPEN_DIALOG_BACKUP, S_OPEN_DIALOG_SYNCOPY;
    /// <summary>
    /// Relative day names.
    /// </summary>
    public static readonly string S_TIME_TODAY, S_TIME_YESTERDAY, S_TIME_TOMORROW;
    /// <summary>
    /// Display names for the deadline modes: none, fixed, and four recurrence periods.
    /// </summary>
    public static readonly string S_DEADLINE_NONE, S_DEADLINE_FIXED, S_DEADLINE_DAILY,
      S_DEADLINE_WEEKLY, S_DEADLINE_MONTHLY, S_DEADLINE_YEARLY;
    /// <summary>
    /// Column or field captions, one per item property listed here.
    /// </summary>
    public static readonly string S_FIELD_TEXT, S_FIELD_DEADLINE, S_FIELD_DEADLINE_MODE, S_FIELD_CREATED,
      S_FIELD_MODIFIED, S_FIELD_CHECKED, S_FIELD_ARCHIVED, S_FIELD_PRIORITY, S_FIELD_TAGS, S_FIELD_REMARK;
    public static readonly string S_MULTIPLE_VALUES;
    /// <summary>
    /// Headings for the found and applied groups of synchronization results.
    /// </summary>
    public static readonly string S_SYNC_NEW_FOUND, S_SYNC_UPDATED_FOUND, S_SYNC_EXTRA_FOUND,
      S_SYNC_NEW_ADDED, S_SYNC_UPDATED, S_SYNC_EXTRA_DELETED;
    /// <summary>
    /// Status lines for the synchronization window; only PREPARE and DO carry a placeholder.
    /// </summary>
    public static readonly string S_SYNC_STATUS_PREPARE, S_SYNC_STATUS_DO, S_SYNC_STATUS_INIT,
      S_SYNC_STATUS_PREPARED, S_SYNC_STATUS_DONE;
    public static readonly string S_SYNC_ACTION_ADD, S_SYNC_ACTION_UPDATE, S_SYNC_ACTION_DELETE;

    public static readonly string S_UNREG;

    /// <summary>
    /// Runs once, on first access to any member of the class. It is the only place these static
    /// read-only fields may be assigned, which is why both the defaults and the localized values
    /// are set inside it rather than by a later call.
    /// </summary>
    static StringRes() {
      // English defaults come first so every field has text even when no language has been loaded.
      S_TRAY_MINIMIZE_TITLE = VerInfo.Name + " is here!";
      S_TRAY_MINIMIZE_TEXT = "Click this icon to restore your checklist.\n\n"
        + "If you do not want to see this message in the future, "
        + "click this balloon tip.";
      S_TITLE_QRY = "Question";
      S_TITLE_INFO = "Information";
      S_TITLE_ERR = "Error";
      S_INFO_NO_NEW_VERSION = "No new version is available at the moment.";
      // {0} is the version and {1:d} formats the date argument with the current culture's
      // short-date pattern.
      S_INFO_NEW_VERSION = "A new version {0} is available since {1:d}.\nWould you like to download it now?";
      // Matches how the class works: the fields are read only once, so switching language takes a
      // new process.
      S_INFO_LANGUAGE_CHANGED = "You must restart " + VerInfo.Name + " to change to the new language.";
      S_INFO_OUTPUT = "Successfully output {0} items.";
      S_INFO_BACKUP = "Successfully backed up all {0} items in the current checklist and history.";
      S_INFO_RESTORE = "Successfully restored {0} items, and replaced the current checklist and history.";
      S_INFO_SYNCOPY_SAVE = "Successfully made a SynCopy. "
        + "You can use it to synchronize another computer.";
      S_INFO_NEW_HIDDEN = "The newly added item is hidden from the view.\n\n"
        + "To show it, choose a different view mode in \"View > View mode\",\n"
        + "or change your tag filter in \"View > Filter items by tags\".";
      // {0} receives a count, which is placed before the rest of the sentence.
      S_INFO_MODIFY_HIDDEN = "{0} of the modified items is hidden from the view.\n\n"
        + "To show it, choose a different view mode in \"View > View mode\",\n"
        + "or change your tag filter in \"View > Filter items by tags\".";
      S_INFO_BUSY = "There is a task busy.\nPlease wait for it to finish, "
        + "or cancel it before closing this window.";
      S_QRY_DELETE_CUR = "Are you sure you want to delete the {0} selected items permanently?\n"
        + "You can archive the items instead if they are no longer current.";
      S_QRY_DELETE_HST = "Are you sure you want to delete the {0} selected items from history permanently?";
      S_QRY_RESTORE = "Are you sure you want to fully restore from a previously backed-up file?\n"
        + "The current checklist and history will be replaced by the restored list, "
        + "and all your items will be lost.";
      S_QRY_MASS_EDIT = "This is a mass edit action.\nChecked fields of all items will be updated.\n\n"
        + "Are you sure you want to continue?";
      S_QRY_SYNC = "This is an irreversible action.\n"
        + "Click the See Details link if you only want to synchronize selectively.\n\n"
        + "Are you sure you want to continue?";
      // {0} is the item limit that applies to an unregistered copy.
      S_QRY_UNREG = "This copy is unregistered.\nYou cannot have more than {0} items in the checklist and history.\n\n"
        + "Would you like to register now?";
      S_QRY_CANCEL_TASK = "Are you sure you want to cancel the task?";
      S_ERR_UPDATE = "Unable to retrieve update information from the server.\n"
        + "Please try again later.";
      S_ERR_OUTPUT = "Cannot output to this file:\n{0}.";
      S_ERR_BACKUP = "Cannot backup to this file:\n{0}.";
      S_ERR_RESTORE = "Cannot restore from this file:\n{0}.";
      S_ERR_SYNCOPY_SAVE = "Cannot save SynCopy to this file:\n{0}.";
      S_ERR_SYNCOPY_LOAD = "Cannot load SynCopy from this file:\n{0}.";
      // Takes two arguments: the error type in {0} and the message text in {1}.
      S_ERR_UNEXPECTED = "An unexpected error has occurred.\n\nError type: {0}\n"
        + "Error message: {1}";
      S_BERR_REG_NO_USER = "Enter a name here.";
      S_BERR_REG_WRONG_CODE = "Invalid license code.";
      S_ABOUT_TEXT = "About";
      S_ABOUT_VERSION = "Version:";
      S_ABOUT_DATE = "Date:";
      S_ABOUT_COPYRIGHT = "Copyright:";
      S_ABOUT_WEBSITE = "Website:";
      S_ABOUT_WARNING = "Warning: This computer program is protected by copyright law "
        + "and international treaties. Unauthorized reproduction or modification "
        + "of this program, or any portion of it, may result in severe civil and "
        + "criminal penalties, and will be prosecuted to the maximum extent possible "
        + "under the law.";
      S_ABOUT_BUTTON_OK = "OK";
      S_LANG_TEXT = "Languages";
      S_LANG_BUTTON_OK = "OK";
      S_LANG_BUTTON_LANG = "Languages";
      S_LANG_BUTTON_CREDITS = "Credits";
      S_LANG_LINKLABEL_TRANSLATE = "How can I help translate " + VerInfo.Name + "?";
      // Each filter keeps the description|pattern form that file dialogs expect. {0} appears twice
      // and takes the extension without a dot, so S_FILTER_XML formatted with "xml" gives "XML
      // files (*.xml)|*.xml".
      S_FILTER_XML = "XML files (*.{0})|*.{0}";
      S_FILTER_HTM = "HTML files (*.{0})|*.{0}";
      S_FILTER_TXT = "Text files (*.{0})|*.{0}";
      S_FILTER_CSV = "CSV files (*.{0})|*.{0}";
      S_FILTER_UCL = "Checklist files (*.{0})|*.{0}";
      S_FILTER_SYN = "SynCopy files (*.{0})|*.{0}";
      S_SAVE_DIALOG_BACKUP = "Backup as..";
      S_SAVE_DIALOG_SYNCOPY = "Save SynCopy as..";
      S_OPEN_DIALOG_BACKUP = "Restore from..";
      S_OPEN_DIALOG_SYNCOPY = "Synchronize from..";
      S_TIME_TODAY = "Today";
      S_TIME_YESTERDAY = "Yesterday";
      S_TIME_TOMORROW = "Tomorrow";
      S_DEADLINE_NONE = "None";
      S_DEADLINE_FIXED = "Fixed";
      S_DEADLINE_DAILY = "Recurring daily";
      S_DEADLINE_WEEKLY = "Recurring weekly";
      S_DEADLINE_MONTHLY = "Recurring monthly";
      S_DEADLINE_YEARLY = "Recurring yearly";
      S_FIELD_TEXT = "Item text";
      S_FIELD_DEADLINE = "Deadline";
      S_FIELD_DEADLINE_MODE = "Deadline mode";
      S_FIELD_CREATED = "Created";
      S_FIELD_MODIFIED = "Modified";
      S_FIELD_CHECKED = "Checked";
      S_FIELD_ARCHIVED = "Archived";
      S_FIELD_PRIORITY = "Priority";
      S_FIELD_TAGS = "Tags";
      S_FIELD_REMARK = "Remark";
      // Formatted with 3, this gives "<Multiple (3) values>".
      S_MULTIPLE_VALUES = "<Multiple ({0}) values>";
      S_SYNC_NEW_FOUND = "New items found:";
      S_SYNC_UPDATED_FOUND = "Updated items found:";
      S_SYNC_EXTRA_FOUND = "Extra items found:";
      S_SYNC_NEW_ADDED = "New items added:";
      S_SYNC_UPDATED = "Items updated:";
      S_SYNC_EXTRA_DELETED = "Extra items deleted:";
      // The percentage goes into {0}, so 40 gives "Preparing synchronization (40%) ...";
      // S_SYNC_STATUS_DO works the same way.
      S_SYNC_STATUS_PREPARE = "Preparing synchronization ({0}%) ...";
      S_SYNC_STATUS_DO = "Synchronizing ({0}%) ...";
      S_SYNC_STATUS_INIT = "Click the Start button to prepare for synchronization.";
      S_SYNC_STATUS_PREPARED = "Click the Synchronize button to do synchronization.";
      S_SYNC_STATUS_DONE = "Click the Finish button to close this window.";
      S_SYNC_ACTION_ADD = "Add";
      S_SYNC_ACTION_UPDATE = "Update";
      S_SYNC_ACTION_DELETE = "Delete";
      S_UNREG = "Unregistered";
      // Without an initialized MultiLang the English defaults stay. This happens when the class is
      // touched before MultiLang.Initialize runs in Main.
      if (!MultiLang.Initialized)
        return;
      // Each lookup key is the field's own name written as a literal. Adding a string needs a
      // declaration, an English default, a lookup line here with the matching key, and a resource
      // under that key for each language.
      S_TRAY_MINIMIZE_TITLE = MultiLang.GetResource("S_TRAY_MINIMIZE_TITLE");
      S_TRAY_MINIMIZE_TEXT = MultiLang.GetResource("S_TRAY_MINIMIZE_TEXT");
      S_TITLE_QRY = MultiLang.GetResource("S_TITLE_QRY");
      S_TITLE_INFO = MultiLang.GetResource("S_TITLE_INFO");
      S_TITLE_ERR = MultiLang.GetResource("S_TITLE_ERR");
      S_INFO_NO_NEW_VERSION = MultiLang.GetResource("S_INFO_NO_NEW_VERSION");
      S_INFO_NEW_VERSION = MultiLang.GetResource("S_INFO_NEW_VERSION");
      S_INFO_LANGUAGE_CHANGED = MultiLang.GetResource("S_INFO_LANGUAGE_CHANGED");
      S_INFO_OUTPUT = MultiLang.GetResource("S_INFO_OUTPUT");
      S_INFO_BACKUP = MultiLang.GetResource("S_INFO_BACKUP");
      S_INFO_RESTORE = MultiLang.GetResource("S_INFO_RESTORE");
      S_INFO_SYNCOPY_SAVE = MultiLang.GetResource("S_INFO_SYNCOPY_SAVE");
      S_INFO_NEW_HIDDEN = MultiLang.GetResource("S_INFO_NEW_HIDDEN");
      S_INFO_MODIFY_HIDDEN = MultiLang.GetResource("S_INFO_MODIFY_HIDDEN");
      S_INFO_BUSY = MultiLang.GetResource("S_INFO_BUSY");
      S_QRY_DELETE_CUR = MultiLang.GetResource("S_QRY_DELETE_CUR");
      S_QRY_DELETE_HST = MultiLang.GetResource("S_QRY_DELETE_HST");
      S_QRY_RESTORE = MultiLang.GetResource("S_QRY_RESTORE");
      S_QRY_MASS_EDIT = MultiLang.GetResource("S_QRY_MASS_EDIT");
      S_QRY_SYNC = MultiLang.GetResource("S_QRY_SYNC");
      S_QRY_UNREG = MultiLang.GetResource("S_QRY_UNREG");
      S_QRY_CANCEL_TASK = MultiLang.GetResource("S_QRY_CANCEL_TASK");
      S_ERR_UPDATE = MultiLang.GetResource("S_ERR_UPDATE");
      S_ERR_OUTPUT = MultiLang.GetResource("S_ERR_OUTPUT");
      S_ERR_BACKUP = MultiLang.GetResource("S_ERR_BACKUP");
      S_ERR_RESTORE = MultiLang.GetResource("S_ERR_RESTORE");
      S_ERR_SYNCOPY_SAVE = MultiLang.GetResource("S_ERR_SYNCOPY_SAVE");
      S_ERR_SYNCOPY_LOAD = MultiLang.GetResource("S_ERR_SYNCOPY_LOAD");
      S_ERR_UNEXPECTED = MultiLang.GetResource("S_ERR_UNEXPECTED");
      S_BERR_REG_NO_USER = MultiLang.GetResource("S_BERR_REG_NO_USER");
      S_BERR_REG_WRONG_CODE = MultiLang.GetResource("S_BERR_REG_WRONG_CODE");
      S_ABOUT_TEXT = MultiLang.GetResource("S_ABOUT_TEXT");
      S_ABOUT_VERSION = MultiLang.GetResource("S_ABOUT_VERSION");
      S_ABOUT_DATE = MultiLang.GetResource("S_ABOUT_DATE");
      S_ABOUT_COPYRIGHT = MultiLang.GetResource("S_ABOUT_COPYRIGHT");
      S_ABOUT_WEBSITE = MultiLang.GetResource("S_ABOUT_WEBSITE");
      S_ABOUT_WARNING = MultiLang.GetResource("S_ABOUT_WARNING");
      S_ABOUT_BUTTON_OK = MultiLang.GetResource("S_ABOUT_BUTTON_OK");
      S_LANG_TEXT = MultiLang.GetResource("S_LANG_TEXT");
      S_LANG_BUTTON_OK = MultiLang.GetResource("S_LANG_BUTTON_OK");
      S_LANG_BUTTON_LANG = MultiLang.GetResource("S_LANG_BUTTON_LANG");
      S_LANG_BUTTON_CREDITS = MultiLang.GetResource("S_LANG_BUTTON_CREDITS");
      S_LANG_LINKLABEL_TRANSLATE = MultiLang.GetResource("S_LANG_LINKLABEL_TRANSLATE");
      S_FILTER_XML = MultiLang.GetResource("S_FILTER_XML");
      S_FILTER_HTM = MultiLang.GetResource("S_FILTER_HTM");
      S_FILTER_TXT = MultiLang.GetResource("S_FILTER_TXT");
      S_FILTER_CSV = MultiLang.GetResource("S_FILTER_CSV");
      S_FILTER_UCL = MultiLang.GetResource("S_FILTER_UCL");
      S_FILTER_SYN = MultiLang.GetResource("S_FILTER_SYN");
      S_SAVE_DIALOG_BACKUP = MultiLang.GetResource("S_SAVE_DIALOG_BACKUP");
      S_SAVE_DIALOG_SYNCOPY = MultiLang.GetResource("S_SAVE_DIALOG_SYNCOPY");
      S_OPEN_DIALOG_BACKUP = MultiLang.GetResource("S_OPEN_DIALOG_BACKUP");
      S_OPEN_DIALOG_SYNCOPY = MultiLang.GetResource("S_OPEN_DIALOG_SYNCOPY");
      S_TIME_TODAY = MultiLang.GetResource("S_TIME_TODAY");
      S_TIME_YESTERDAY = MultiLang.GetResource("S_TIME_YESTERDAY");
      S_TIME_TOMORROW = MultiLang.GetResource("S_TIME_TOMORROW");
      S_DEADLINE_NONE = MultiLang.GetResource("S_DEADLINE_NONE");
      S_DEADLINE_FIXED = MultiLang.GetResource("S_DEADLINE_FIXED");
      S_DEADLINE_DAILY = MultiLang.GetResource("S_DEADLINE_DAILY");
      S_DEADLINE_WEEKLY = MultiLang.GetResource("S_DEADLINE_WEEKLY");
      S_DEADLINE_MONTHLY = MultiLang.GetResource("S_DEADLINE_MONTHLY");
      S_DEADLINE_YEARLY = MultiLang.GetResource("S_DEADLINE_YEARLY");
      S_FIELD_TEXT = MultiLang.GetResource("S_FIELD_TEXT");
      S_FIELD_DEADLINE = MultiLang.GetResource("S_FIELD_DEADLINE");
      S_FIELD_DEADLINE_MODE = MultiLang.GetResource("S_FIELD_DEADLINE_MODE");
      S_FIELD_CREATED = MultiLang.GetResource("S_FIELD_CREATED");
      S_FIELD_MODIFIED = MultiLang.GetResource("S_FIELD_MODIFIED");
      S_FIELD_CHECKED = MultiLang.GetResource("S_FIELD_CHECKED");
      S_FIELD_ARCHIVED = MultiLang.GetResource("S_FIELD_ARCHIVED");
      S_FIELD_PRIORITY = MultiLang.GetResource("S_FIELD_PRIORITY");
      S_FIELD_TAGS = MultiLang.GetResource("S_FIELD_TAGS");
      S_FIELD_REMARK = MultiLang.GetResource("S_FIELD_REMARK");
      S_MULTIPLE_VALUES = MultiLang.GetResource("S_MULTIPLE_VALUES");
      S_SYNC_NEW_FOUND = MultiLang.GetResource("S_SYNC_NEW_FOUND");
      S_SYNC_UPDATED_FOUND = MultiLang.GetResource("S_SYNC_UPDATED_FOUND");
      S_SYNC_EXTRA_FOUND = MultiLang.GetResource("S_SYNC_EXTRA_FOUND");
      S_SYNC_NEW_ADDED = MultiLang.GetResource("S_SYNC_NEW_ADDED");
      S_SYNC_UPDATED = MultiLang.GetResource("S_SYNC_UPDATED");
      S_SYNC_EXTRA_DELETED = MultiLang.GetResource("S_SYNC_EXTRA_DELETED");
      S_SYNC_STATUS_PREPARE = MultiLang.GetResource("S_SYNC_STATUS_PREPARE");
      S_SYNC_STATUS_DO = MultiLang.GetResource("S_SYNC_STATUS_DO");
      S_SYNC_STATUS_INIT = MultiLang.GetResource("S_SYNC_STATUS_INIT");
      S_SYNC_STATUS_PREPARED = MultiLang.GetResource("S_SYNC_STATUS_PREPARED");
      S_SYNC_STATUS_DONE = MultiLang.GetResource("S_SYNC_STATUS_DONE");
      S_SYNC_ACTION_ADD = MultiLang.GetResource("S_SYNC_ACTION_ADD");
      S_SYNC_ACTION_UPDATE = MultiLang.GetResource("S_SYNC_ACTION_UPDATE");
      S_SYNC_ACTION_DELETE = MultiLang.GetResource("S_SYNC_ACTION_DELETE");
      // This is the last lookup. A field left out of this list would keep its English default even
      // when a language is loaded.
      S_UNREG = MultiLang.GetResource("S_UNREG");
    }

  }
}
