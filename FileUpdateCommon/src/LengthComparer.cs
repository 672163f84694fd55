/*
 * Orders strings by length alone, shortest first in an ascending sort.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// 文字列の長さで比較するクラスです
/// </summary>
internal sealed class LengthComparer : IComparer<string>
{
    public LengthComparer()
    {
    }

    /// <summary>
    /// Strings of equal length compare as 0 whatever their content, so "ab" and "zz" are equal
    /// here.
    /// </summary>
    public int Compare([AllowNull] string x, [AllowNull] string y)
    {
        if (x.Length > y.Length)
        {
            return 1;
        }
        if (x.Length == y.Length)
        {
            return 0;
        }
        return -1;
    }
}
