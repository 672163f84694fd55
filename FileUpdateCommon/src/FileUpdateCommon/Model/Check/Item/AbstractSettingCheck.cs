/*
 * Base for setting checks. Each subclass implements Check against an UpdateCheckSetting and, on
 * failure, fills the code, message and level properties that this class exposes as an
 * ICheckResult, so the check object itself serves as the result.
 */
using FileUpdateCommon.Model.SettingItem;
using System;
using JalvazaMvvm2.Util;
namespace FileUpdateCommon.Model.Check.Item
{
    /// <summary>
    /// 設定図送ファイルの設定内容をチェックするクラスのスーパークラスです
    /// </summary>
    public abstract class AbstractSettingCheck : ICheckResult
    {
        private UpdateCheckSetting setting;
        private ICheckResult.Code errorCode;
        private string errorMessage;
        private ICheckResult.Level errorLevel;

        protected AbstractSettingCheck()
        {
        }

        /// <summary>
        /// True only for the Error level; any other level reads as no error.
        /// </summary>
        public Boolean HasError
        {
            get
            {
                if(ErrorLevel == ICheckResult.Level.Error)
                {
                    return true;
                }
                return false;
            }
        }
        protected UpdateCheckSetting Setting { get => setting; set => setting = value; }
        public ICheckResult.Code ErrorCode { get => errorCode; set => errorCode = value; }
        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
        public ICheckResult.Level ErrorLevel { get => errorLevel; set => errorLevel = value; }
        /// <summary>
        /// The shown subclasses return true on failure and set the result fields only then, so an
        /// instance reused after a failure keeps the earlier fields.
        /// </summary>
        internal abstract bool Check(UpdateCheckSetting setting, bool onlyErrorMessaging);

    }
}
