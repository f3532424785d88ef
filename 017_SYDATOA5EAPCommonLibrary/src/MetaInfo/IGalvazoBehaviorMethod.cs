/*
 * Gives a behavior method's name, external name and description as strings that callers can read
 * but not set.
 */
namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// SYDATO 实体类的行为方法
    /// </summary>
    public interface IGalvazoBehaviorMethod
    {
        string Name
        {
            get;
        }
        string ExternalName
        {
            get;
        }
        string Description
        {
            get;
        }
    }
}
