/*
 * Entity row for one stored log entry, keyed by the string Uid. The level and message id are held
 * as ushort numbers, and both parameter lists are held as raw byte arrays, next to the creation
 * time and a security code string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace FileUpdateCommon.Model.DataBase.Table
{
    public class LogRow
    {
        [Key]
        public string Uid
        {
            get; set;
        }

        public ushort LogLevel
        {
            get; set;
        }

        public ushort MessageId
        {
            get; set;
        }

        public byte[] DisplayParameter
        {
            get; set;
        }

        public byte[] NonDisplayParameter
        {
            get; set;
        }

        public DateTime CreateDate
        {
            get; set;
        }

        public string SecureCode
        {
            get; set;
        }
    }
}
