#region usings

using System;

#endregion

namespace SYDATO.A5.CAD.Integration.GUI.Pad
{
	/// <summary>
	/// Holds the default location for a pad. This can be changed from the user
	/// interface.
	/// </summary>
	[Flags]
	public enum DefaultPadPositions : int
	{
		/// <summary>
		/// The pad has no user specified position.
		/// </summary>
		None   = 0,
		/// <summary>
		/// The pad wants to be on the right side.
		/// </summary>
		Right  = 1,
		/// <summary>
		/// The pad wants to be on the left side
		/// </summary>
		Left   = 2,
		/// <summary>
		/// The pad wants to be on the bottom.
		/// </summary>
		Bottom = 4,
		/// <summary>
		/// The pad wants to be on the top.
		/// </summary>
		Top    = 8,
		/// <summary>
		/// The pad wants to be invisible.
		/// </summary>
		Hidden = 16
	}
}
