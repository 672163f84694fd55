// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): the XML file helper.
using System.IO;

namespace JalvazaMvvm2.Util.XmlSerializer
{
    /// <summary>
    /// Reads and writes an object as an XML file
    /// </summary>
    public static class XmlFileSerializer
    {
        public static T Load<T>(string path)
        {
            using FileStream stream = File.OpenRead(path);
            return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static void Save<T>(string path, T data)
        {
            using FileStream stream = File.Create(path);
            new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(stream, data);
        }
    }
}
