// Stand-in for JalvazaMvvm2 (the maker's MVVM framework, published nowhere): hashes.
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalvazaMvvm2.Util
{
    public static class CryptUtil
    {
        /// <summary>
        /// MD5 of the UTF-8 text, in hex
        /// </summary>
        public static string CalcMD5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
