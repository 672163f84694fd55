/*
 * Holds the options of one update check: the files and folders to watch, which comparisons to run,
 * and whether and where results are written.
 */
using FileUpdateCommon.Model.SettingItem;
using System.Collections.Generic;

namespace FileUpdateCommon.Model
{
    /// <summary>
    /// 更新チェックの設定です
    /// </summary>
    public class UpdateCheckSetting
    {
        /// <summary>
        /// チェック対象のファイルとフォルダ
        /// </summary>
        public List<AbstractCheckItem> CheckTargets { get; set; } = new List<AbstractCheckItem>();

        /// <summary>
        /// The settings pre-check accepts a setting whose only flag set among these four is
        /// SHA1Check.
        /// </summary>
        public bool FileSizeCheck { get; set; }

        public bool UpdateDateCheck { get; set; }

        public bool OwnerCheck { get; set; }

        public bool SHA1Check { get; set; }

        /// <summary>
        /// 結果ファイルを出力するかどうか
        /// </summary>
        public bool? IsResutOut { get; set; }

        /// <summary>
        /// 結果ファイルのパス（.csv または .xml）
        /// </summary>
        public string OutputFilePath { get; set; }
    }
}
