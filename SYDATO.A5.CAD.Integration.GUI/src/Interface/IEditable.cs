#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	/// <summary>
	/// Interface that marks content to be editable.
	/// 可编辑内容的接口
	/// </summary>
	public interface IEditable
	{
		/// <summary>
		/// Gets if the current state supports the edit method.
		/// 获取当前状态是否支持编辑方法
		/// </summary>
		bool EnableEdit {
			// Read before calling Edit, so Edit runs only when the current state allows it.
			get; 
		}

		/// <summary>
		/// Allow edit
		/// 允许编辑
		/// </summary>
		bool Edit();
		
		/// <summary>
		/// Save changes
		/// 保存修改
		/// </summary>
		bool Save();
		
		/// <summary>
		/// Cancel changes
		/// 取消修改
		/// </summary>
		bool Cancel();
	}
}
