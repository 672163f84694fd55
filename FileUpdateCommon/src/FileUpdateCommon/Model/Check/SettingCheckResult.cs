/*
 * Gathers the checks that reported a problem in a concurrent bag that starts empty, and tells
 * whether any gathered check still flags an error.
 */
using FileUpdateCommon.Model.Check.Item;
using System.Collections.Concurrent;

namespace FileUpdateCommon.Model.Check
{
    public class SettingCheckResult
    { 
        /// <summary>
        /// 結果を空で作成する
        /// </summary>
        public SettingCheckResult()
        {
            this.ErrorItems = new ConcurrentBag<AbstractSettingCheck>();
        }

        /// <summary>
        /// エラーになったチェックがあるかどうか
        /// </summary>
        public bool HasError
        {
            get
            {
                // Returns true at the first held check whose own HasError is set; an empty bag, or
                // one whose checks all report no error, gives false.
                foreach (AbstractSettingCheck check in this.ErrorItems)
                {
                    if (check.HasError)
                        return true;
                }

                return false;
            }
        }

        public ConcurrentBag<AbstractSettingCheck> ErrorItems { get; set; }
    }
}
