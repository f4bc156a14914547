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
    public class CAN
    {

        private int countField;

        private bool countFieldSpecified;

        [XmlAttribute]
        public int count
        {
            get
            {
                return countField;
            }
            set
            {
                countField = value;
            }
        }

        [XmlIgnore]
        public bool countSpecified
        {
            get
            {
                return countFieldSpecified;
            }
            set
            {
                countFieldSpecified = value;
            }
        }
    }
}
