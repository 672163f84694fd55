using FileUpdateCommon.Model.Check.Item;
using System.Collections.Concurrent;

namespace FileUpdateCommon.Model.Check
{
    public class SettingCheckResult
    { 
        /// <summary>
        /// R
        /// </summary>
        public SettingCheckResult()
        {
            this.ErrorItems = new ConcurrentBag<AbstractSettingCheck>();
        }

        /// <summary>
        /// `
        /// </summary>
        public bool HasError
        {
            get
            {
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
