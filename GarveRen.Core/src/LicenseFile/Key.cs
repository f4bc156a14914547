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
    public class Key
    {

        private string k0Field;

        private string k1Field;

        private string k2Field;

        private string k3Field;

        [XmlAttribute]
        public string K0
        {
            get
            {
                return k0Field;
            }
            set
            {
                k0Field = value;
            }
        }

        [XmlAttribute]
        public string K1
        {
            get
            {
                return k1Field;
            }
            set
            {
                k1Field = value;
            }
        }

        [XmlAttribute]
        public string K2
        {
            get
            {
                return k2Field;
            }
            set
            {
                k2Field = value;
            }
        }

        [XmlAttribute]
        public string K3
        {
            get
            {
                return k3Field;
            }
            set
            {
                k3Field = value;
            }
        }
    }
}
