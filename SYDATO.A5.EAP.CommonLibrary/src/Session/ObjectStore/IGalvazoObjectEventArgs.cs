namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Payload of GalvazoObjectEvent: the affected object and which event occurred.
	/// </summary>
	public interface IGalvazoObjectEventArgs
	{
		IGalvazoObjectBase CurGalvazoObject{ get; }

		EnumObjectEventTypes EventType{ get;}
	}
}
