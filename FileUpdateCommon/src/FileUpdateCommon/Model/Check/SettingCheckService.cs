using FileUpdateCommon.Model.Check.Item;
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace FileUpdateCommon.Model.Check
{
    /// <summary>
    /// ̐`Tu[XTrXR[hNX
    /// </summary>
    public static class SettingCheckService
    { 
        /// <summary>
        /// ̐`FbN
        /// </summary>
        /// <param name="setting">̐`</param>
        /// <param name="IsBatchMode">ob։ۖO:)</param>
        /// <returns>FbN</returns>
        public static SettingCheckResult Check(UpdateCheckSetting setting, bool IsBatchMode)
        {
            SettingCheckResult result = new SettingCheckResult();
            var asm = Assembly.GetAssembly(typeof(SettingCheckService));
            var types = asm.GetTypes();
            foreach (var type in types)
            {
                if (type.IsAbstract == true)
                    continue;

                if (!type.BaseType.Equals(typeof(AbstractSettingCheck)))
                    continue;

                var obj = (AbstractSettingCheck)Activator.CreateInstance(type);
                if (obj.Check(setting, IsBatchMode))
                    result.ErrorItems.Add(obj);
            }
            return result;
        }
    }
}
