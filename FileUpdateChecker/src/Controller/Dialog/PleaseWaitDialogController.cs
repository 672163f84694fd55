/*
 * Controller tied by attribute to the please-wait dialog's view model; it defines no commands of
 * its own, so only the base behavior applies.
 */
using JalvazaMvvm2.Controller;
using JalvazaMvvm2.Model.AttributeModel;
using JalvazaMvvm2.Util;
using FileUpdateChecker.ViewModel.Dialog;
using FileUpdateCommon.Model;
using FileUpdateCommon.Model.Check;
using FileUpdateCommon.Model.Check.Caller;
using FileUpdateCommon.Model.SettingItem;
using MahApps.Metro.Controls.Dialogs;

namespace FileUpdateChecker.Controller.Dialog
{
    [Controller(typeof(PleaseWaitDialogViewModel))]
    class PleaseWaitDialogController : AbstractController
    {
    }
}
