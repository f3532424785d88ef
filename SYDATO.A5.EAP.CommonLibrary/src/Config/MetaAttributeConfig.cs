using System.Xml.Serialization;

namespace SYDATO.A5.EAP.CommonLibrary.Config
{
    /// <summary>Client-side settings of one class attribute: display order, lookup text, read-only and visibility.</summary>
    public class MetaAttributeConfig
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int Index { get; set; }
        [XmlAttribute] public string LookUpString { get; set; }
        [XmlAttribute] public bool ReadOnly { get; set; }
        [XmlAttribute] public bool Visible { get; set; } = true;
    }
}
