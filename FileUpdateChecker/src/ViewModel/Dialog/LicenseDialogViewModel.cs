/*
 * View model of the license dialog: the licenses MetroLicenseDialog loads, plus IsDialogClosed,
 * whose change hides the dialog through ShowUntilClosed.
 */
using FileUpdateChecker.Model.License;
using JalvazaMvvm2.Model;
using System;
using System.Collections.Generic;

namespace FileUpdateChecker.ViewModel.Dialog
{
    /// <summary>
    /// ライセンスダイアログのビューモデルです
    /// </summary>
    public class LicenseDialogViewModel : AbstractViewModel
    {
        public List<LicenseModel> Licenses { get => this.GetValue<List<LicenseModel>>(); set => this.SetValue(value); }

        public Boolean IsDialogClosed { get => this.GetValue<Boolean>(); set => this.SetValue(value); }
    }
}
