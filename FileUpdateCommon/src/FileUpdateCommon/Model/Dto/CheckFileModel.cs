/*
 * Carries the check result for one file: its relative path, size, last-modified time, owner and
 * SHA1, plus flags marking which of these changed and whether the file is new, deleted or still
 * present. ModelStatus folds those flags into one status value. Under XmlSerializer only FilePath,
 * FileSize, FileModifyDate, Owner and SHA1 are written, because CheckDate and every flag carry
 * XmlIgnore and ModelStatus has no setter.
 */
using System;
using JalvazaMvvm2.Util.XmlSerializer;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace FileUpdateCommon.Model.Dto
{
    public class CheckFileModel
    {
        /// <summary>
        /// The values are spaced by ten, and ModelStatus returns one of them based on the flag
        /// properties.
        /// </summary>
        public enum Status
        {
            None = 0,
            Delete = 10,
            NewFile = 20,
            UpdateFile = 30
        }

        /// <summary>
        /// ファイルの状態を取得する
        /// </summary>
        public Status ModelStatus
        {
            // The checks run in order, so deletion wins over newness and newness wins over
            // changes: IsExists false with IsNewFile true gives Delete. A fresh instance has
            // IsExists false, so it reports Delete until IsExists is set. IsUpdateFile is not read
            // here; a file counts as updated only through the four per-attribute flags.
            get
            {
                if (IsDeleteFile || !IsExists)
                {
                    return Status.Delete;
                }

                if (IsNewFile)
                {
                    return Status.NewFile;
                }

                if (IsUpdateFileSize || IsUpdateFileModifyDate || IsUpdateOwner || IsUpdateSHA1)
                {
                    return Status.UpdateFile;
                }

                return Status.None;
            }
        }

        /// <summary>
        /// チェック年月日を取得または設定する
        /// </summary>
        [XmlIgnore]
        public DateTime CheckDate
        {
            // This is not serialized, so an object read back from XML has the default DateTime
            // until the caller sets it.
            get; set;
        }

        /// <summary>
        /// フルパスを取得または設定する
        /// </summary>
        /// <remarks>
        /// フルパスはProductBasePathを省いた相対パスで表す
        /// </remarks>
        public string FilePath
        {
            get; set;
        }

        /// <summary>
        /// ファイルサイズを取得または設定する
        /// </summary>
        public long? FileSize
        {
            get; set;
        }

        /// <summary>
        /// ファイルサイズ更新状態を取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsUpdateFileSize
        {
            get; set;
        }

        /// <summary>
        /// 最終更新日時を取得または設定する
        /// </summary>
        public DateTime? FileModifyDate
        {
            get; set;
        }

        /// <summary>
        /// 最終更新日時更新状態を取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsUpdateFileModifyDate
        {
            get; set;
        }

        /// <summary>
        /// オーナーを取得または設定する
        /// </summary>
        public string Owner
        {
            get; set;
        }

        /// <summary>
        /// オーナー更新状態を取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsUpdateOwner
        {
            get; set;
        }

        /// <summary>
        /// SHA1(メモリ内部チェックサム)を取得または設定する
        /// </summary>
        public string SHA1
        {
            get; set;
        }

        /// <summary>
        /// SHA1(メモリ内部チェックサム)更新状態を取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsUpdateSHA1
        {
            get; set;
        }

        /// <summary>
        /// 新規作成ファイルかどうかを取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsNewFile
        {
            get; set;
        }

        /// <summary>
        /// 更新ファイルかどうかを取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsUpdateFile
        {
            get; set;
        }

        /// <summary>
        /// 削除ファイルかどうかを取得または設定する
        /// </summary>
        [XmlIgnore]
        public bool IsDeleteFile
        {
            get; set;
        }

        /// <summary>
        /// 存在確認フラグ
        /// </summary>
        [XmlIgnore]
        public bool IsExists
        {
            get; set;
        }

    }
}
