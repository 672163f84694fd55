/*
 * Fails the setting when none of the four comparison flags (file size, update date, owner, SHA1)
 * is on; any single flag is enough to pass.
 */
using JalvazaMvvm2.Util;
using FileUpdateCommon.Model.SettingItem;

namespace FileUpdateCommon.Model.Check.Item
{
    /// <summary>
    /// ファイルサイズ、更新日時、所有者、SHA1のいずれか1つが選択されていることを確認するクラスです
    /// </summary>
    public class Chk002_RequiredTarget : AbstractSettingCheck
    {
        public Chk002_RequiredTarget()
        {
        }

        internal override bool Check(UpdateCheckSetting setting, bool onlyErrorMessaging)
        {
            bool hasError = false;
            // Uses the same RequiredItemError code as Chk001_RequiredItem, so only the message key
            // FUC001-0002 tells the two failures apart.
            if(!(setting.FileSizeCheck || setting.UpdateDateCheck || setting.OwnerCheck || setting.SHA1Check))
            {
                ErrorCode = ICheckResult.Code.RequiredItemError;
                ErrorMessage = XmlMessageUtil.GetMessageAsAid("FUC001-0002");
                ErrorLevel = ICheckResult.Level.Error;
                hasError = true;
            }
            return hasError;
        }
    }
}
