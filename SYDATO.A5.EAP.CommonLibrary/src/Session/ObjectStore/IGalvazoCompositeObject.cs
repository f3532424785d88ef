/*
 * Pairs one link with the related object at its far end, each given as class id, object id and
 * loaded object, plus role name and link direction.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义连接关系对象/线 
    /// 
    /// </summary>
    public interface IGalvazoCompositeObject
    {
        short LinkClassID { get; }

        int LinkObjectID { get; }

        IGalvazoLinkObject LinkObject { get; }

        short RelatedClassID { get; }

        int RelatedObjectID { get; }

        string RelatedRoleName { get; }

        IGalvazoObject RelatedOject { get; }

        EnumCompositeTypes CompositeType { get; }
    }
}
