/*
 * Declares a named property value linked to a class attribute, with a display name, a string form,
 * an identity flag and a separate real value.
 */
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoObjectProperty
    {
        string PropertyName { get; }
        string DisplayName { get; }
        object PropertyValue { get; set; }
        string PropertyValueToString { get; }
        bool IsIdentity { get; }
        IGalvazoClassAttribute RefClassAttribute { get; }
        object RealValue { get; }
    }
}
