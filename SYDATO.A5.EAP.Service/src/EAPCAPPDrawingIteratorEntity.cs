/*
 * Registers a derived drawing-iterator entity whose only change from its base is the fixed class
 * identifier returned by ClassID.
 */
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary;
using System.Resources;

namespace SYDATO.A5.EAP.Service
{
	/// <summary>
	/// EAPCAPPDrawingIteratorEntity 重新定义工艺图幅迭代数据结构
	/// </summary>
	public class EAPCAPPDrawingIteratorEntity : EAPDrawingIteratorEntity, IEAPCAPPDrawingIteratorEntity
    {
        /// <summary>
        /// 对象名称
        /// </summary>
        public override short ClassID
        {
            get { return 3229; }
        }
    }
}
