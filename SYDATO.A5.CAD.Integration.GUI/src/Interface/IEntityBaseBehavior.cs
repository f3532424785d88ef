/*
 * Declares entity actions, each reporting success as a bool and paired with an Enable flag.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IEntityBaseBehavior
	{
		bool EnableViewDetail { get; }
		bool EnableEdit { get; }
		bool EnableDelete { get; }
        bool EnableRefreshEntity{ get; }
		
		bool ViewDetail();
		bool Edit();
		bool Delete();
        bool RefreshEntity();
	}
}
