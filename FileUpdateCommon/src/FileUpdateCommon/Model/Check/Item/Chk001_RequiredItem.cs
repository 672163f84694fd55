/*
 * Fails the setting with a required-item error when it has no check targets; otherwise it leaves
 * the result fields untouched and returns false.
 */
using JalvazaMvvm2.Util;
using FileUpdateCommon.Model.SettingItem;

namespace FileUpdateCommon.Model.Check.Item
{
    /// <summary>
    /// 1つ以上のチェック対象が設定されていることを確認するクラスです
    /// </summary>
    public class Chk001_RequiredItem : AbstractSettingCheck
    {
        public Chk001_RequiredItem()
        {
        }

        internal override bool Check(UpdateCheckSetting setting, bool onlyErrorMessaging)
        {
            bool hasError = false;
            // Only the count matters, so a list holding any item passes.
            if (setting.CheckTargets.Count == 0)
            {
                ErrorCode = ICheckResult.Code.RequiredItemError;
                ErrorMessage = XmlMessageUtil.GetMessageAsAid("FUC001-0001");
                ErrorLevel = ICheckResult.Level.Error;
                hasError = true;
            }
            return hasError;
        }
    }
}
