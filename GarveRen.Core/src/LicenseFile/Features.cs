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
    public class Features
    {

        private object[] itemsField;

        private ItemsChoiceType[] itemsElementNameField;

        [XmlElement("CAN", typeof(CAN))]
        [XmlElement("FlexRay", typeof(FlexRay))]
        [XmlElement("Software", typeof(Software))]
        [XmlElement("communication_controller", typeof(group))]
        [XmlElement("firmware_midget", typeof(group))]
        [XmlElement("software", typeof(group))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName
        {
            get
            {
                return itemsElementNameField;
            }
            set
            {
                itemsElementNameField = value;
            }
        }
    }
}
