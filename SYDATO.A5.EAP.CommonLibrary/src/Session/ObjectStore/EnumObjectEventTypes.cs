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
		LastestFile=60,
		// The names 019 uses; a link changed or several rows changed count as a structure change.
		UPDATE_BEFORE=UpdateBefore, UPDATE_AFTER=UpdateAfter, DELETE_BEFORE=DeleteBefore, DELETE_AFTER=DeleteAfter,
		INSERT_AFTER=InsertAfter, LINKINSERT_AFTER=AddLinkObject, LINKDELETE_AFTER=LinkDeleteAfter,
		LINKUPDATE_AFTER=StructureChanged, MULTIROWDELETE_AFTER=StructureChanged, MULTIROWUPDATE_AFTER=StructureChanged
	};
}
