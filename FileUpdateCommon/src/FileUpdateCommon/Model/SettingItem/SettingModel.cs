/*
 * Saved application setting: a language ID plus an update check setting that each new instance
 * creates empty.
 */
namespace FileUpdateCommon.Model.SettingItem
{
    /// <summary>
    /// 保存される設定です
    /// </summary>
    public class SettingModel
    {
        /// <summary>
        /// 言語ファイルのID
        /// </summary>
        public string Language { get; set; }

        public UpdateCheckSetting UpdateCheck { get; set; } = new UpdateCheckSetting();
    }
}
