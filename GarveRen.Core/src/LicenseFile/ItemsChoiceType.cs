using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace GarveRen.Core.LicenseFile
{
    [Serializable]
    [GeneratedCode("xsd", "4.8.4161.0")]
    [XmlType(Namespace = "http://www.example.org/TelvilinElectronicsLicenseFile", IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        CAN,

        FlexRay,

        Software,

        communication_controller,

        firmware_midget,

        software,
    }
}
