using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarveRen.Core.LicenseFile
{
    [Serializable]
    [GeneratedCode("xsd", "4.8.4161.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.example.org/TelvilinElectronicsLicenseFile")]
    [XmlRoot(Namespace = "http://www.example.org/TelvilinElectronicsLicenseFile", IsNullable = false)]
    public class TelvilinElectronicsLicenseFile
    {

        private Device deviceField;

        private Features featuresField;

        private Key keyField;

        private int versionField;

        public Device Device
        {
            get
            {
                return deviceField;
            }
            set
            {
                deviceField = value;
            }
        }

        public Features Features
        {
            get
            {
                return featuresField;
            }
            set
            {
                featuresField = value;
            }
        }

        public Key Key
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }

        [XmlAttribute]
        public int version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
            }
        }

        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation =
            "http://www.example.org/TelvilinElectronicsLicenseFile TelvilinElectronicsLicenseFile.xsd ";
    }
}
