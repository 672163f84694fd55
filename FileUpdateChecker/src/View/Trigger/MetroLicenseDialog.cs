/*
 * Trigger that loads a list of LicenseModel from an XML file next to the program and shows it in
 * the license dialog until the view unloads.
 */
using FileUpdateChecker.Model.License;
using FileUpdateChecker.View.Dialog;
using FileUpdateChecker.ViewModel.Dialog;
using JalvazaMvvm2.Util.XmlSerializer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace FileUpdateChecker.View.Trigger
{
    /// <summary>
    /// プログラムと一緒に配布するライセンス情報（LicenseModelの一覧のXML）を表示します
    /// </summary>
    public class MetroLicenseDialog : AbstractMetroDialog
    {
        /// <summary>
        /// Relative to AppContext.BaseDirectory, not to the current directory.
        /// </summary>
        private readonly string licenseUrl;

        public MetroLicenseDialog(string licenseUrl)
        {
            this.licenseUrl = licenseUrl;
        }

        public override async Task<bool> ShowDialog(Window form)
        {
            // The file is read before the dialog appears, so a missing or unreadable file throws
            // and no dialog is shown.
            List<LicenseModel> licenses = XmlFileSerializer.Load<List<LicenseModel>>(Path.Combine(AppContext.BaseDirectory, this.licenseUrl));
            await ShowUntilClosed(form, new LicenseDialog(), new LicenseDialogViewModel { Licenses = licenses });
            return true;
        }
    }
}
