// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): a language file.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvazaMvvm2.Model
{
    /// <summary>
    /// One language file: its id, the name shown and its messages
    /// </summary>
    [XmlRoot("Language")]
    public class LanguageFileModel
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Message")]
        public List<MessageModel> Messages { get; set; } = new List<MessageModel>();

        public class MessageModel
        {
            [XmlAttribute]
            public string Id { get; set; }

            [XmlText]
            public string Text { get; set; }
        }
    }
}
