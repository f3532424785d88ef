using System;
using System.Xml.Serialization;

namespace SYDATO.A5.EAP.CommonLibrary.Info
{
    /// <summary>One named mapping of InfoConfig; InfoConfig picks its default by Name.</summary>
    [Serializable]
    public class InfoConfigItem
    {
        [XmlAttribute] public string Name { get; set; }
    }
}
