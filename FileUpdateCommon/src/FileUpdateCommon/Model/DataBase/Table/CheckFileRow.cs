using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FileUpdateCommon.Model.DataBase.Table
{
    /// <summary>
    /// One row per checked file per run; the composite key is set in
    /// DataBaseAccess.OnModelCreating.
    /// </summary>
    public class CheckFileRow
    {
        /// <summary>
        /// チェック年月日
        /// </summary>
        [Key]
        [Column(Order = 1)]
        public DateTime CheckDate
        {
            get; set;
        }

        /// <summary>
        /// フルパス
        /// </summary>
        /// <remarks>
        /// フルパスはProductBasePathを省いた相対パスで表す
        /// </remarks>
        [Key]
        [Column(Order = 2)]
        public string FilePath
        {
            get; set;
        }

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public long? FileSize
        {
            // Null when the file size was not checked in that run.
            get; set;
        }

        /// <summary>
        /// ファイルサイズ更新状態
        /// </summary>
        public bool IsUpdateFileSize
        {
            get; set;
        }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        public DateTime? FileModifyDate
        {
            get; set;
        }

        /// <summary>
        /// 最終更新日時更新状態
        /// </summary>
        public bool IsUpdateFileModifyDate
        {
            get; set;
        }

        /// <summary>
        /// オーナー
        /// </summary>
        public string Owner
        {
            // Null when the owner was not checked or the run was not on Windows.
            get; set;
        }

        /// <summary>
        /// オーナー更新状態
        /// </summary>
        public bool IsUpdateOwner
        {
            get; set;
        }

        /// <summary>
        /// SHA1(メモリ内部チェックサム)
        /// </summary>
        public string SHA1
        {
            // 40 uppercase hex characters, or null when not checked.
            get; set;
        }

        /// <summary>
        /// SHA1(メモリ内部チェックサム)更新状態
        /// </summary>
        public bool IsUpdateSHA1
        {
            get; set;
        }

        /// <summary>
        /// 新規作成ファイルかどうか
        /// </summary>
        public bool IsNewFile
        {
            get; set;
        }

        /// <summary>
        /// 更新ファイルかどうか
        /// </summary>
        public bool IsUpdateFile
        {
            get; set;
        }

        /// <summary>
        /// 削除ファイルかどうか
        /// </summary>
        public bool IsDeleteFile
        {
            // Deleted rows hold only date and path, with IsExists false.
            get; set;
        }

        /// <summary>
        /// 存在確認フラグ
        /// </summary>
        public bool IsExists
        {
            // Only rows with true are used as the previous state of the next run.
            get; set;
        }
    }
}
