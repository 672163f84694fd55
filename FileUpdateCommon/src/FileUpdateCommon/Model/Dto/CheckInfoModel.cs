using System.ComponentModel.DataAnnotations;

namespace FileUpdateCommon.Model.Dto
{
    /// <summary>
    /// List of variables that control the implementation of checks.
    /// </summary>
    public class CheckInfoModel
    {
        /// <summary>
        /// Date and time of the check.
        /// </summary>
        public System.DateTime CheckDate
        {
            // Same members as CheckInfoRow, but CheckDate carries no Key attribute here.
            get; set;
        }

        /// <summary>
        /// Result of the check.
        /// </summary>
        public bool CheckResult
        {
            get; set;
        }

        /// <summary>
        /// Whether the file size is checked.
        /// </summary>
        public bool CheckForFileSize
        {
            get; set;
        }

        /// <summary>
        /// Whether the last modified date is checked.
        /// </summary>
        public bool CheckForUpdateDate
        {
            get; set;
        }

        /// <summary>
        /// Whether the owner is checked.
        /// </summary>
        public bool CheckForOwner
        {
            get; set;
        }

        /// <summary>
        /// Whether the SHA1 is checked.
        /// </summary>
        public bool CheckForSHA1
        {
            get; set;
        }

        /// <summary>
        /// Unlike the other CheckFor members, this is a byte array rather than a bool switch.
        /// </summary>
        public byte[] CheckForFullPath
        {
            get; set;
        }
    }
}
