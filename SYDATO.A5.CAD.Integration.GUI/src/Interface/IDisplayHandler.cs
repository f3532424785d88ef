/*
 * Declares five view-mode switches, from large icons to details, behind one enable flag.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IDisplayHandler
	{
		bool EnableDisplayPerformance { get; }

		void LargeIconDisplay();
		void SmallIconDisplay();
		void TileDisplay();
		void ListDisplay();
		void DetailsDisplay();
	}
}
