using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	public interface IGalvazoObjectProperty
	{
		string PropertyName { get;}

		string DisplayName { get;}

		object PropertyValue{ get; set;}

		string PropertyValueToString { get; }

		/// <summary>
		/// Identity properties make up the dictionary passed to
		/// IGalvazoObjectStore.RetrieveObjectByPrimaryIdentity.
		/// </summary>
		bool IsIdentity{ get;}

		IGalvazoClassAttribute RefClassAttribute { get;}

        /// <summary>
        /// Exposed alongside PropertyValue and PropertyValueToString.
        /// </summary>
        object RealValue { get; }
	}
}
