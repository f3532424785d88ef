/*
 * Declares clipboard actions, each paired with an Enable flag a caller can check before invoking
 * it.
 */
#region usings


#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Interface
{
	public interface IClipboardHandler
	{
		bool EnableCut       { get; }
		bool EnableCopy      { get; }
		bool EnableBorrow    { get; }
		bool EnablePaste     { get; }
		bool EnableSelectAll { get; }
		
		void Cut();
		void Copy();
		void Borrow();
		void Paste();
		void SelectAll();
	}
}
