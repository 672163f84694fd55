// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): messages in the chosen language.
using JalvazaMvvm2.Model;
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace JalvazaMvvm2.Util
{
    /// <summary>
    /// Messages of the current language, read from Language/*.xml beside the program
    /// </summary>
    public static class XmlMessageUtil
    {
        private static readonly object lockObject = new object();
        private static Dictionary<string, LanguageFileModel> languages;
        private static Dictionary<string, string> messages;

        /// <summary>
        /// Raised when the current language changes
        /// </summary>
        public static event EventHandler LanguageChanged;

        public static Dictionary<string, LanguageFileModel> GetLanguages()
        {
            lock (lockObject)
            {
                if (languages == null)
                {
                    languages = new Dictionary<string, LanguageFileModel>();
                    foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Language"), "*.xml"))
                    {
                        LanguageFileModel language = XmlFileSerializer.Load<LanguageFileModel>(file);
                        languages[language.Id] = language;
                    }
                }
                return languages;
            }
        }

        /// <summary>
        /// Makes the language of that id current; no or an unknown id takes Japanese for ja-JP, else English
        /// </summary>
        public static void SetLanguage(string id)
        {
            Dictionary<string, LanguageFileModel> all = GetLanguages();
            if (id == null || !all.ContainsKey(id))
            {
                id = Thread.CurrentThread.CurrentCulture.Name.Equals("ja-JP") ? "Japanese" : "English";
            }
            messages = all[id].Messages.ToDictionary(message => message.Id, message => message.Text);
            LanguageChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// The current language's message for id formatted with args; an id with no message is itself the format
        /// </summary>
        public static string GetMessageAsAid(string id, params string[] args)
        {
            if (messages == null)
            {
                SetLanguage(null);
            }
            string format = messages.TryGetValue(id, out string message) ? message : id;
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
