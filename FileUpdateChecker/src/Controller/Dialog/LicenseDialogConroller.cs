/*
 * License dialog controller: loading needs no work, and closing only sets the view model's close
 * flag.
 */
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model.AttributeModel;
using FileUpdateChecker.ViewModel.Dialog;
using System;

namespace FileUpdateChecker.Controller.Dialog
{
    [Controller(typeof(LicenseDialogViewModel))]
    public class LicenseDialogConroller : AbstractController
    {
        public void LoadedCommand(Object o)
        {
        }

        public void CloseCommand(Object o)
        {
            LicenseDialogViewModel vm = this.ViewModel as LicenseDialogViewModel;
            vm.IsDialogClosed = true;
        }
    }
}
