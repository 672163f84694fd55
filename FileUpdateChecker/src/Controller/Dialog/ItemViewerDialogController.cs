/*
 * Fills the item viewer dialog with one checked file's current values and, when an earlier check
 * exists, the values stored for the same path in that check. LoadedCommand copies vm.CurrentItem
 * into the Current fields and change flags, then reads the run list from DataBaseAccessService and
 * looks the path up in its second run. CloseCommand only sets the view model's close flag.
 */
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model.AttributeModel;
using JalvazaMvvm2.Util;
using FileUpdateChecker.ViewModel.Dialog;
using FileUpdateCommon.Model.DataBase;
using FileUpdateCommon.Model.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace FileUpdateChecker.Controller.Dialog
{
    [Controller(typeof(ItemViewerDialogViewModel))]
    public class ItemViewerDialogController : AbstractController
    {
        /// <summary>
        /// Message keys; the two date keys take the check time formatted as yyyy/MM/dd HH:mm:ss.
        /// </summary>
        private const String CurrentCheckDate = "ItemViewerDialogCurrentCheckDate";
        private const String PrevCheckDate = "ItemViewerDialogPrevCheckDate";
        private const String CurrentNoData = "ItemViewerDialogCurrentNoData";
        private const String PrevNoData = "ItemViewerDialogPrevNoData";

        public async Task LoadedCommand(Object o)
        {
            ItemViewerDialogViewModel vm = this.ViewModel as ItemViewerDialogViewModel;

            // 基本的に現在のアイテムがあるはず…ないと見れないからだ
            CheckFileModel current = vm.CurrentItem;
            // A deleted item has no current values: only the no-data text is set, the Current
            // fields keep their prior values, and the title is still taken from its path.
            if (current.ModelStatus != CheckFileModel.Status.Delete)
            {
                vm.CurrentCheckDate = XmlMessageUtil.GetMessageAsAid(CurrentCheckDate, current.CheckDate.ToString("yyyy/MM/dd HH:mm:ss"));
                vm.CurrentFileSize = current.FileSize;
                vm.CurrentUpdateDate = current.FileModifyDate;
                vm.CurrentOwner = current.Owner;
                vm.CurrentSHA1 = current.SHA1;
                vm.IsUpdateFileSize = current.IsUpdateFileSize;
                vm.IsUpdateUpdateDate = current.IsUpdateFileModifyDate;
                vm.IsUpdateOwner = current.IsUpdateOwner;
                vm.IsUpdateSHA1 = current.IsUpdateSHA1;
            }
            else
            {
                vm.CurrentCheckDate = XmlMessageUtil.GetMessageAsAid(CurrentNoData);
            }

            vm.DialogTitle = Path.GetFileName(current.FilePath);

            List<CheckInfoModel> infos = await DataBaseAccessService.GetResultInfos();
            // The second run in the list is treated as the previous check, so two runs are needed;
            // with fewer, or with no row for this path, the previous side shows the no-data text.
            if (infos.Count >= 2)
            {
                // 前回の結果だ
                CheckFileModel prev = await DataBaseAccessService.GetResultFile(infos[1].CheckDate, current.FilePath);
                if (prev != null)
                {
                    vm.PreviousCheckDate = XmlMessageUtil.GetMessageAsAid(PrevCheckDate, prev.CheckDate.ToString("yyyy/MM/dd HH:mm:ss"));
                    vm.PreviousFileSize = prev.FileSize;
                    vm.PreviousUpdateDate = prev.FileModifyDate;
                    vm.PreviousOwner = prev.Owner;
                    vm.PreviousSHA1 = prev.SHA1;

                    // サイズの前回との差分だ
                    if (current.FileSize != null && prev.FileSize != null)
                    {
                        vm.DiffFileSize = current.FileSize.Value - prev.FileSize.Value;
                    }
                }
                else
                {
                    vm.PreviousCheckDate = XmlMessageUtil.GetMessageAsAid(PrevNoData);
                }
            }
            else
            {
                vm.PreviousCheckDate = XmlMessageUtil.GetMessageAsAid(PrevNoData);
            }
        }

        public void CloseCommand(Object o)
        {
            ItemViewerDialogViewModel vm = this.ViewModel as ItemViewerDialogViewModel;
            vm.IsDialogClosed = true;
        }
    }
}
