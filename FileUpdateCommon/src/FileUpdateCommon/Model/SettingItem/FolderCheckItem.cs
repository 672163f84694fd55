namespace FileUpdateCommon.Model.SettingItem
{
    /// <summary>
    /// チェック対象のフォルダです（配下のすべてのファイルが対象）
    /// </summary>
    public class FolderCheckItem : AbstractCheckItem
    {
    }
}
