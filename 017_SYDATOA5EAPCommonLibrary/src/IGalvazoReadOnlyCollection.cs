using System.Collections.Generic;
namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>
    /// Read-only keyed view; keys are passed as object, so the key type is set by each
    /// implementation, not by T.
    /// </summary>
    public interface IGalvazoReadOnlyCollection<T> : IEnumerable<T>
    { 
        int Count
        {
            get;
        }
        /// <summary>
        /// Pairs with ContainsKey, which can be checked first when a key may be absent.
        /// </summary>
        T GetItemByKey(object ItemKey);
        
        /// <summary>
        /// 判断是否包含指定KEY值的项
        /// </summary>
        /// <param name="ItemKey"></param>
        /// <returns></returns>
        bool ContainsKey(object ItemKey);
        
        /// <summary>
        /// 判断指定值是否存在
        /// </summary>
        /// <param name="Item">被判断的值</param>
        /// <returns></returns>
        bool ContainsValue(T Item);
    }
}
