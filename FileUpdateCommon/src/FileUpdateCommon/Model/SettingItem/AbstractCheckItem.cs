/*
 * Base of the configured check targets; XmlInclude lets the XML serializer write and read the file
 * and folder subclasses through this base type, which list items need.
 */
using System.Xml.Serialization;

namespace FileUpdateCommon.Model.SettingItem
{
    /// <summary>
    /// チェック対象のスーパークラスです
    /// </summary>
    [XmlInclude(typeof(FileCheckItem))]
    [XmlInclude(typeof(FolderCheckItem))]
    public abstract class AbstractCheckItem
    {
        public string FullPath { get; set; }

        /// <summary>
        /// 一覧で選択されているかどうか（保存しない）
        /// </summary>
        [XmlIgnore]
        public bool IsListBoxSelected { get; set; }
    }
}
