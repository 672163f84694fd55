/*
 * Runs each concrete check class found in this assembly against one setting and gathers those
 * whose Check returns true into a new SettingCheckResult. Every call creates fresh check objects,
 * so no check state carries over between calls.
 */
using FileUpdateCommon.Model.Check.Item;
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace FileUpdateCommon.Model.Check
{
    /// <summary>
    /// 更新チェック設定の内容をチェックするサービスクラスです
    /// </summary>
    public static class SettingCheckService
    { 
        /// <summary>
        /// 設定内容をすべてのチェッククラスでチェックする
        /// </summary>
        /// <param name="setting">チェックする設定</param>
        /// <param name="IsBatchMode">バッチモードで実行するかどうか</param>
        /// <returns>チェック結果</returns>
        public static SettingCheckResult Check(UpdateCheckSetting setting, bool IsBatchMode)
        {
            SettingCheckResult result = new SettingCheckResult();
            var asm = Assembly.GetAssembly(typeof(SettingCheckService));
            var types = asm.GetTypes();
            foreach (var type in types)
            {
                // Abstract types are skipped before BaseType is read, which also covers static
                // classes and interfaces.
                if (type.IsAbstract == true)
                    continue;

                // Only types whose direct base is AbstractSettingCheck are used; a class deriving
                // from another subclass of it is skipped.
                if (!type.BaseType.Equals(typeof(AbstractSettingCheck)))
                    continue;

                // The type needs a public parameterless constructor, or CreateInstance throws and
                // the whole check stops.
                var obj = (AbstractSettingCheck)Activator.CreateInstance(type);
                // A true return counts as a found problem, and the object is kept so the result's
                // HasError can ask it again.
                if (obj.Check(setting, IsBatchMode))
                    result.ErrorItems.Add(obj);
            }
            return result;
        }
    }
}
