/*
 * Walks the check targets in order and stops at the first one whose FullPath was already seen,
 * reporting that path as a duplicate.
 */
using JalvazaMvvm2.Util;
using FileUpdateCommon.Model.SettingItem;
using System;
using System.Collections.Generic;

namespace FileUpdateCommon.Model.Check.Item
{
    /// <summary>
    /// ファイルパスが重複する設定が存在しないことを確認するクラスです
    /// </summary>
    public class Chk003_DuplicationItem : AbstractSettingCheck
    {
        public Chk003_DuplicationItem()
        {
        }

        internal override bool Check(UpdateCheckSetting setting, bool onlyErrorMessaging)
        {
            HashSet<String> distinctSet = new HashSet<String>();
            foreach (AbstractCheckItem item in setting.CheckTargets)
            {
                // The match is exact and case-sensitive, so "C:\a" and "c:\a" are not duplicates.
                // With targets A, B, A the third item fails and its path goes into the message.
                if(distinctSet.Contains(item.FullPath))
                {
                    ErrorCode = ICheckResult.Code.Duplicate;
                    ErrorMessage = XmlMessageUtil.GetMessageAsAid("FUC001-0003", item.FullPath);
                    ErrorLevel = ICheckResult.Level.Error;
                    return true;
                }
                distinctSet.Add(item.FullPath);
            }
            return false;
        }
    }
}
