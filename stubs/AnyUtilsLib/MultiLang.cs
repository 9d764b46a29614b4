// Stand-in for MultiLang of the maker's utility library (AnyUtilsLib), which is not served.
// A language file is DIR/CODE.lng with lines KEY=value; its LANGUAGE line names the language.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AnyUtilsLib {
    /// <summary>
    /// The texts of the language picked from a folder of language files, with macros replaced.
    /// </summary>
    public static class MultiLang {
        static readonly Dictionary<string, string> macros = new Dictionary<string, string>();
        static readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        static string langDir;
        static bool initialized;

        public static void AddMacro(string macro, string value) {
            macros[macro] = value;
        }

        public static bool Initialized {
            get { return initialized; }
        }

        /// <summary>
        /// Picks the language of the user interface when there is a file for it.
        /// </summary>
        /// <returns>The code of the language picked, or "" when none was loaded.</returns>
        public static string Initialize(string dir) {
            return Initialize(dir, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        }

        public static string Initialize(string dir, string code) {
            langDir = dir;
            initialized = false;
            texts.Clear();
            string file = Path.Combine(dir, code + ".lng");
            if ( code == null || code == "" || !File.Exists(file) )
                return "";
            foreach ( KeyValuePair<string, string> pair in ReadFile(file) )
                texts[pair.Key] = pair.Value;
            initialized = true;
            return code;
        }

        public static string GetResource(string key) {
            string text;
            if ( !texts.TryGetValue(key, out text) )
                return key;
            foreach ( KeyValuePair<string, string> macro in macros )
                text = text.Replace(macro.Key, macro.Value);
            return text;
        }

        /// <summary>
        /// The names of the languages in the folder, by their codes.
        /// </summary>
        internal static Dictionary<string, string> GetLanguages() {
            Dictionary<string, string> languages = new Dictionary<string, string>();
            if ( langDir == null || !Directory.Exists(langDir) )
                return languages;
            foreach ( string file in Directory.GetFiles(langDir, "*.lng") ) {
                string name;
                ReadFile(file).TryGetValue("LANGUAGE", out name);
                languages[Path.GetFileNameWithoutExtension(file)] = name;
            }
            return languages;
        }

        public static string GetLanguageCode(string language) {
            foreach ( KeyValuePair<string, string> pair in GetLanguages() )
                if ( pair.Value == language )
                    return pair.Key;
            return "";
        }

        static Dictionary<string, string> ReadFile(string file) {
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            foreach ( string line in File.ReadAllLines(file) ) {
                int i = line.IndexOf('=');
                if ( i > 0 )
                    pairs[line.Substring(0, i).Trim()] = line.Substring(i + 1);
            }
            return pairs;
        }
    }
}
