using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace FileUpdateCommon.Model
{
    /// <summary>
    /// FbNʃ\[g
    /// </summary>
    public class CheckResultSort : IComparer<ICheckResult>
    {
        /// <summary>
        /// R\Ԑ
        /// </summary>
        public CheckResultSort()
        {
        }

        /// <summary>
        /// \b
        /// </summary>
        /// <param name="x">FbNʂ</param>
        /// <param name="y">FbNʂ</param>
        public int Compare([AllowNull] ICheckResult x, [AllowNull] ICheckResult y)
        {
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
