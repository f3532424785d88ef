namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Handler type for IGalvazoObjectBase.OnObjectEvent; e carries the affected object and the event
	/// type.
	/// </summary>
	public delegate void GalvazoObjectEvent(object sender,IGalvazoObjectEventArgs e);
}
