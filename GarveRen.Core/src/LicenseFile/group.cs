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
    public class group
    {

        private feature[] featureField;

        [XmlElement("feature")]
        public feature[] feature
        {
            get
            {
                return featureField;
            }
            set
            {
                featureField = value;
            }
        }
    }
}
