/*
 * Packs strings into one UTF-8 byte array joined by '\0' and splits such an array back into
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FileUpdateCommon.Util
{
    public static class StringUtil
    {
        /// <summary>
        /// 文字列を'\0'区切りで連結したUTF-8のバイト列にする
        /// </summary>
        public static byte[] ConvertCollectionToNullDelimiter(IEnumerable<string> values)
        {
            return Encoding.UTF8.GetBytes(string.Join('\0', values));
        }

        /// <summary>
        /// '\0'区切りのUTF-8のバイト列を文字列の配列に戻す
        /// </summary>
        public static string[] ConvertBytesToStringList(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return Array.Empty<string>();
            }
            // An empty list and a list of one empty string both pack to zero bytes, so both come
            // back as an empty array.
            return Encoding.UTF8.GetString(bytes).Split('\0');
        }
    }
}
