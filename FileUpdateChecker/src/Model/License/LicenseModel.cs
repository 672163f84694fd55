using JalvazaMvvm2.Model.AttributeModel;
using System.Xml.Serialization;

namespace FileUpdateChecker.Model.License
{
    public class LicenseModel
    {
        public string SoftwareName { get; set; }

        public string LicenseType { get; set; }

        public string CopyRight { get; set; }

        public string LicenseText { get; set; }
    }

}
