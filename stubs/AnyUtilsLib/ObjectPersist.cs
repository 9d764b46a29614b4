// Stand-in for ObjectPersist of the maker's utility library (AnyUtilsLib), which is not served.
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace AnyUtilsLib {
    /// <summary>
    /// Writes and reads an object as an XML file, in the form its Xml attributes give.
    /// </summary>
    public static class ObjectPersist {
        public static void WriteConfig(Type type, object obj, string file) {
            using ( StreamWriter writer = new StreamWriter(file, false, Encoding.UTF8) ) {
                new XmlSerializer(type).Serialize(writer, obj);
            }
        }

        public static object ReadConfig(Type type, string file) {
            using ( StreamReader reader = new StreamReader(file) ) {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
