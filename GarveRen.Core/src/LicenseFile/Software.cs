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
    public class Software
    {

        private int linuxField;

        private bool linuxFieldSpecified;

        private int windowsField;

        private bool windowsFieldSpecified;

        private int xenomaiField;

        private bool xenomaiFieldSpecified;

        [XmlAttribute]
        public int Linux
        {
            get
            {
                return linuxField;
            }
            set
            {
                linuxField = value;
            }
        }

        [XmlIgnore]
        public bool LinuxSpecified
        {
            get
            {
                return linuxFieldSpecified;
            }
            set
            {
                linuxFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int Windows
        {
            get
            {
                return windowsField;
            }
            set
            {
                windowsField = value;
            }
        }

        [XmlIgnore]
        public bool WindowsSpecified
        {
            get
            {
                return windowsFieldSpecified;
            }
            set
            {
                windowsFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int Xenomai
        {
            get
            {
                return xenomaiField;
            }
            set
            {
                xenomaiField = value;
            }
        }

        [XmlIgnore]
        public bool XenomaiSpecified
        {
            get
            {
                return xenomaiFieldSpecified;
            }
            set
            {
                xenomaiFieldSpecified = value;
            }
        }
    }
}
