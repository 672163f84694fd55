namespace FileUpdateCommon.Model.SettingItem
{
    /// <summary>
    /// チェック対象のファイルです
    /// </summary>
    public class FileCheckItem : AbstractCheckItem
    {
    }
}
