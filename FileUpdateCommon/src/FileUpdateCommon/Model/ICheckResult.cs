/*
 * Describes one problem found in the settings before a check: its kind, its message and its level;
 * MainWindowViewModel keeps a list of these as UpdateCheckErrors.
 */
namespace FileUpdateCommon.Model
{
    /// <summary>
    /// 設定内容のチェック結果を表すインターフェースです
    /// </summary>
    public interface ICheckResult
    {
        /// <summary>
        /// エラーの種類
        /// </summary>
        enum Code
        {
            RequiredItemError,
            Duplicate
        }

        /// <summary>
        /// エラーの重さ（大きいほど重い）
        /// </summary>
        enum Level
        {
            None = 0,
            Error = 1
        }

        Code ErrorCode { get; set; }

        string ErrorMessage { get; set; }

        Level ErrorLevel { get; set; }
    }
}
