// Stand-in for VerInfo of the maker's utility library (AnyUtilsLib), which is not served.
// Reads the version details from the assembly attributes of the given executable.
using System;
using System.IO;
using System.Reflection;

namespace AnyUtilsLib {
    /// <summary>
    /// The name, version, date and copyright of the program.
    /// </summary>
    public static class VerInfo {
        static string name, version, copyright;
        static DateTime date;

        public static void Initialize(string exeFile) {
            Assembly assembly = Assembly.LoadFrom(exeFile);
            name = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
            version = assembly.GetName().Version.ToString(3);
            date = File.GetLastWriteTime(exeFile);
        }

        public static string Name {
            get { return name; }
        }

        public static string Version {
            get { return version; }
        }

        public static string NameVersion {
            get { return name + " " + version; }
        }

        public static DateTime Date {
            get { return date; }
        }

        public static string Copyright {
            get { return copyright; }
        }
    }
}
