/*
 * Tests the settings pre-check, the comparer that orders check results, and the XML round trip of
 * UpdateCheckSetting. The assembly attribute below makes every test in this assembly run one at a
 * time, because the tests share the database file and the current culture.
 */
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Check;
using FileUpdateCommon.Model.Check.Item;
using FileUpdateCommon.Model.SettingItem;
using JalvazaMvvm2.Util.XmlSerializer;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileUpdateCommon.Tests
{
    /// <summary>
    /// The check setting: the pre-check that the window runs when the check tab is selected, and its XML file
    /// </summary>
    public class SettingCheckTests
    {
        /// <summary>
        /// A new setting has no targets and no comparison flag. It yields exactly those two errors,
        /// both with the code RequiredItemError.
        /// </summary>
        [Fact]
        public void EmptySettingLacksTargetsAndProperties()
        {
            SettingCheckResult result = SettingCheckService.Check(new UpdateCheckSetting(), false);

            Assert.True(result.HasError);
            Assert.Equal(2, result.ErrorItems.Count);
            Assert.Contains(result.ErrorItems, item => item is Chk001_RequiredItem && item.ErrorCode == ICheckResult.Code.RequiredItemError && item.HasError);
            Assert.Contains(result.ErrorItems, item => item is Chk002_RequiredTarget && item.ErrorCode == ICheckResult.Code.RequiredItemError && item.HasError);
        }

        [Fact]
        public void GoodSettingPassesAndDuplicatePathFails()
        {
            // One flag and two targets with different paths are enough to pass.
            UpdateCheckSetting setting = new UpdateCheckSetting { SHA1Check = true };
            setting.CheckTargets.Add(new FileCheckItem { FullPath = "/data/a.txt" });
            setting.CheckTargets.Add(new FolderCheckItem { FullPath = "/data/sub" });
            Assert.False(SettingCheckService.Check(setting, false).HasError);

            // A folder with the same path as a file still counts as a duplicate, so paths are
            // compared whatever the item kind. It is the only error, and its message names the
            // path.
            setting.CheckTargets.Add(new FolderCheckItem { FullPath = "/data/a.txt" });
            AbstractSettingCheck error = Assert.Single(SettingCheckService.Check(setting, false).ErrorItems);
            Assert.Equal(ICheckResult.Code.Duplicate, error.ErrorCode);
            Assert.Equal(ICheckResult.Level.Error, error.ErrorLevel);
            Assert.Contains("/data/a.txt", error.ErrorMessage);
        }

        [Fact]
        public void CheckResultSortPutsErrorsFirst()
        {
            // A new check item leaves ErrorLevel unset, and the comparer puts the item set to
            // Error ahead of it.
            ICheckResult passed = new Chk001_RequiredItem();
            ICheckResult failed = new Chk002_RequiredTarget { ErrorLevel = ICheckResult.Level.Error };
            List<ICheckResult> results = new List<ICheckResult> { passed, failed };

            results.Sort(new CheckResultSort());

            Assert.Same(failed, results[0]);
        }

        [Fact]
        public void CheckSettingKeepsItsTargetsInTheXmlFile()
        {
            UpdateCheckSetting setting = new UpdateCheckSetting { OwnerCheck = true, IsResutOut = true, OutputFilePath = "/out/result.csv" };
            // IsListBoxSelected is set to true here but comes back false, so the list selection is
            // not kept in the file.
            setting.CheckTargets.Add(new FileCheckItem { FullPath = "/data/a.txt", IsListBoxSelected = true });
            setting.CheckTargets.Add(new FolderCheckItem { FullPath = "/data/sub" });
            string path = Path.GetTempFileName();

            XmlFileSerializer.Save(path, setting);
            UpdateCheckSetting loaded = XmlFileSerializer.Load<UpdateCheckSetting>(path);
            File.Delete(path);

            // Each target reads back as its own concrete item type, not only as the abstract base.
            Assert.IsType<FileCheckItem>(loaded.CheckTargets[0]);
            Assert.IsType<FolderCheckItem>(loaded.CheckTargets[1]);
            Assert.Equal("/data/sub", loaded.CheckTargets[1].FullPath);
            Assert.False(loaded.CheckTargets[0].IsListBoxSelected);
            Assert.True(loaded.OwnerCheck && loaded.IsResutOut == true);
            Assert.Equal("/out/result.csv", loaded.OutputFilePath);
        }
    }
}
