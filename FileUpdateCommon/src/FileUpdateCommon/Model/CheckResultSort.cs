/*
 * Orders check results by ErrorLevel from highest to lowest when passed to a sort.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace FileUpdateCommon.Model
{
    /// <summary>
    /// チェック結果をエラーレベルの高い順に並べるクラスです
    /// </summary>
    public class CheckResultSort : IComparer<ICheckResult>
    {
        /// <summary>
        /// 並べ替えクラスを作成する
        /// </summary>
        public CheckResultSort()
        {
        }

        /// <summary>
        /// エラーレベルを比較する
        /// </summary>
        /// <param name="x">比較するチェック結果</param>
        /// <param name="y">比較するチェック結果</param>
        public int Compare([AllowNull] ICheckResult x, [AllowNull] ICheckResult y)
        {
            // A lower x returns 1 so x goes after y: x at level 1 and y at level 3 gives 1,
            // putting y first. Equal levels give 0 and keep no set order.
            if (x.ErrorLevel < y.ErrorLevel)
            {
                return 1;
            }
            else if (x.ErrorLevel == y.ErrorLevel)
            {
                return 0;
            }

            return -1;
        }
    }
}
