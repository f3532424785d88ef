using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary
{
	/// <summary>
	/// 只读集合
	/// </summary>
	public interface IGalvazoReadOnlyCollection<T> : IEnumerable<T>
	{
		/// <summary>
		/// 获取集合中元素的个数
		/// </summary>
		int Count { get; }

		/// <summary>
		/// 根据键获取元素
		/// </summary>
		T GetItemByKey(object ItemKey);

		/// <summary>
		/// 判断是否包含指定的键
		/// </summary>
		bool ContainsKey(object ItemKey);

		/// <summary>
		/// 判断是否包含指定的元素
		/// </summary>
		bool ContainsValue(T Item);
	}
}
