namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	public enum EnumObjectEventTypes
	{
		UpdateBefore=0,
		UpdateAfter=1,
		DeleteBefore=2,
		DeleteAfter=3,
		/// <summary>
		/// The values are spaced out, not consecutive; code that stores or compares the numbers
		/// relies on them as written.
		/// </summary>
		CheckOutBefore=10,
		CheckOutAfter=15,
		CheckInBefore=20,
		CheckInAfter=25,
		CancelCheckOutBefore=30,
		CancelCheckOutAfter=35,
		/// <summary>
		/// Raised on the role A object after a link to it was stored.
		/// </summary>
		AddLinkObject=40,
		InsertAfter=45,
		/// <summary>
		/// Raised by the client: a link of the object was deleted, the object's structure below it
		/// changed, or the latest files of it were fetched.
		/// </summary>
		LinkDeleteAfter=50,
		StructureChanged=55,
		LastestFile=60
	};
}
