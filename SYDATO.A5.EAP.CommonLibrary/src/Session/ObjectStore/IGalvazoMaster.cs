using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义对象的基础属性和方法。
    /// </summary>
    public interface IGalvazoMaster : IGalvazoObject
    {
        /// <summary>
        /// 当前对象相应的所有版本
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoRevision> Revisions { get; }

        /// <summary>
        /// 当前对象相应的所有迭代
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoIterator> Iterators { get; }

        /// <summary>
        /// Both current pointers can be set; they are separate from the full Revisions and
        /// Iterators lists.
        /// </summary>
        IGalvazoIterator CurrentIterator { get; set; }

        IGalvazoRevision CurrentRevision { get; set; }

        /// <summary>
        /// This property is an int, while ILifecycleControl.GetLifecycleState returns a short.
        /// </summary>
        int LifecycleState { get; }

        bool IsCheckOut { get; }

        /// <summary>
        /// 签出
        /// </summary>
        /// <param name="openFlag"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        bool CheckOut(bool openFlag, EnumTransactionMode mode);

        /// <summary>
        /// This overload names the check-out folder; the overload without a path leaves the
        /// location to the implementation.
        /// </summary>
        bool CheckOut(string CheckOutPath, bool openFlag, EnumTransactionMode mode);
        /// <summary>
        /// 取消签出
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        bool CancelCheckOut(EnumTransactionMode mode);

        /// <summary>
        /// Unlike the other check-out calls, this one takes no transaction mode.
        /// </summary>
        bool ContinueCheckout(bool openFlag);

        /// <summary>
        /// 签入
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        bool CheckIn(EnumTransactionMode mode);

        /// <summary>
        /// Check-out details keyed by name; the values are untyped objects.
        /// </summary>
        System.Collections.Generic.Dictionary<string, object> CheckOutInfo { get; }

        /// <summary>
        /// File name of the current iteration.
        /// </summary>
        string FileName { get; }

        /// <summary>The extension of the current file, without its dot (e.g. "exb").</summary>
        string FileType { get; }

        /// <summary>The name of the current file without its extension.</summary>
        string ShortName { get; }

        /// <summary>When the document was stored, as the server writes it.</summary>
        string CreationDateStr { get; }

        /// <summary>The links from this document (end A) to the objects below it.</summary>
        IGalvazoReadOnlyCollection<IGalvazoLinkObject> Children { get; }

        /// <summary>The documents this one links to (end B of its links).</summary>
        IEnumerable<IGalvazoMaster> AllLinkedMaster { get; }

        /// <summary>
        /// Whether the local file differs from the current iteration's file.
        /// </summary>
        bool IsFileChanged(string filePath);
    }
}
