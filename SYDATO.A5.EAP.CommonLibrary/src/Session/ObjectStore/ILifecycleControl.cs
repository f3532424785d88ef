using System;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Public lifecycle actions. Only Release and Remove accept IGalvazoObjectBase, so they can take
	/// any object base; the other actions need an IGalvazoObject.
	/// </summary>
	public interface ILifecycleControl
	{
		IGalvazoSession CurSession{ get; }

		bool IsValid(short classID);

		bool IsValid(string className);

		bool IsValid(IGalvazoClassBase _class);

		void Copy(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode);

		/// <summary>
		/// The state is a short here but an int on IGalvazoMaster.LifecycleState.
		/// </summary>
		short GetLifecycleState(IGalvazoObject obj);

		/// <summary>
		/// sourceLink is the existing link being moved together with sourceObj.
		/// </summary>
		void Move(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink, EnumTransactionMode mode);

		void NewRelease(IGalvazoObject enterObj, EnumTransactionMode mode);

		void Obsolete(IGalvazoObject enterObj, EnumTransactionMode mode);

		void Reference(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode);

		void Release(IGalvazoObjectBase enterObj, EnumTransactionMode mode);

		void Remove(IGalvazoObjectBase enterObj, EnumTransactionMode mode);

		
	}
}
