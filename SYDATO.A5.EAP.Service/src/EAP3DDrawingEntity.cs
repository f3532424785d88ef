/*
 * Drawing entity for 3D files. It extends the base drawing entity with a fixed class id and two
 * stored values: a reference type within a parent and a list of child 3D entities. It only keeps
 * these values and never loads or checks them.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
namespace SYDATO.A5.EAP.Service
{
#line 2 "Entity\\Document\\Drawing\\EAP3DDrawingEntity.cs"
	internal class EAP3DDrawingEntity 
	: EAPDrawingEntity,IEAP3DDrawingEntity
	{
		private int mReferenceTypeInParent;
		/// <summary>
		/// Stays null until a caller assigns it. The getter returns the stored list itself.
		/// </summary>
		private List<IEAP3DDrawingEntity> mAllChildren3DFiles;

		public EAP3DDrawingEntity()
		{
		}
public override short ClassID{get
{
#line 43 "Entity\\Document\\Drawing\\EAP3DDrawingEntity.cs"
// Fixed class id, distinct from the base drawing's 1001.
return 1004;
#line 45
}}
#line 10
#line 28
        public virtual int ReferenceTypeInParent
        {
            get
            {
                return this.mReferenceTypeInParent;
            }
            set
            {
                this.mReferenceTypeInParent = value;
            }
        }
#line 10
#line 48
		public virtual List<IEAP3DDrawingEntity> AllChildren3DFiles
		{
			get
			{
				return mAllChildren3DFiles;
			}
			set
			{
				mAllChildren3DFiles = value;
			}
		}
	}

}
