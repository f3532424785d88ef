/*
 * Declares check-out, check-in and open operations with Enable flags, plus mapping and insertion
 * actions; each returns bool.
 */
#region usings

using SYDATO.A5.CAD.Integration.GUI.ViewContent;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IFileLifecycleHandler
	{
		bool EnableCheckOut { get; }
		bool EnableCheckIn { get; }
		bool EnableCancelCheckOut { get; }
		bool EnableOpen { get; }

        bool Checkout();
        /// <summary>
        /// Overload of the parameterless Checkout above, taking a local file name.
        /// </summary>
        bool CheckOut(string localfileName);
        bool CheckIn();
        bool CancelCheckout();
        bool Open();
        bool InsetToCurrentAsm();
        bool UpdateMappingFiles();
        bool CanCheckOut();
        bool CanCheckIn();
	}
}
