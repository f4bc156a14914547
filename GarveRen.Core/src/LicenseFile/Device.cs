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
    public class Device
    {

        private string nameField;

        private string serialField;

        [XmlAttribute]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [XmlAttribute]
        public string serial
        {
            get
            {
                return serialField;
            }
            set
            {
                serialField = value;
            }
        }
    }
}
