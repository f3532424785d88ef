/*
 * Wraps a native result iteration and pulls objects from it in batches. GetNextObjectBases fetches
 * up to the requested number of native objects and turns each into a library object through
 * SessionGlobal. It returns that batch, merges it into GottenObjectBases and adds its size to
 * GottenCount, so the collection and the count both cover everything fetched so far. Count asks
 * the native iteration again on each read.
 */
using System;
using System.Linq;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    class GalvazoQueryResult : IGalvazoQueryResult
    {
        Interop.EAPLib.ICxCslQueryResultIteration mRawQueryResultIteration = null;
        /// <summary>
        /// Stays -1 only while no native iteration was supplied.
        /// </summary>
        int mResultICount = -1;
        int mGottenCount = 0;
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> mGottenObjectBases = null;

        public GalvazoQueryResult(Interop.EAPLib.ICxCslQueryResultIteration QueryResultIteration)
        {
            mRawQueryResultIteration = QueryResultIteration;
        }

        #region IGalvazoQueryResult 成员

        public int Count
        {
            get
            {
                if (mRawQueryResultIteration != null)
                {
                    mResultICount = (int)mRawQueryResultIteration.how_many();
                }
                return mResultICount;
            }
        }

        public int GottenCount
        {
            get
            {
                return mGottenCount;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoObjectBase> GottenObjectBases
        {

            get
            {
                // Created on first read, then filled as batches are merged into it.
                if (mGottenObjectBases == null)
                {
                    mGottenObjectBases = new GalvazoReadOnlyCollection<IGalvazoObjectBase>();
                }

                return mGottenObjectBases;
            }
        }
        public IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetNextObjectBases(int GetCount)
        {
            try
            {
                GalvazoReadOnlyCollection<IGalvazoObjectBase> objectbases = new GalvazoReadOnlyCollection<IGalvazoObjectBase>();
                object varObjects = null;
                object varObjKeys = null;
                // GetCount is cast to uint, so it must not be negative; -1 would become
                // 4294967295.
                mRawQueryResultIteration.next_n_obj((uint)GetCount, out varObjects, out varObjKeys);

                if (varObjects != null)
                {
                    foreach (object item in (Array)varObjects)
                    {
                        Interop.EAPLib.ICxOtlIdentifierObject identifierObject = (Interop.EAPLib.ICxOtlIdentifierObject)item;
                        IGalvazoObjectBase objectbase = null;
                        // Null entries in the native array are skipped and not counted.
                        if (identifierObject != null)
                        {
                            objectbase = SessionGlobal.GetGalvazoObject(identifierObject);
                            // Each object is keyed by its ObjectKey within the returned batch.
                            objectbases.Add(objectbase.ObjectKey, objectbase);
                        }
                    }
                    ((GalvazoReadOnlyCollection<IGalvazoObjectBase>)GottenObjectBases).MergeInto(objectbases);
                    // Grows by the number of objects actually fetched, which is fewer than asked at the end.
                    mGottenCount += objectbases.Count;
                }

                return objectbases;
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }

        }
        public IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectBases()
        {
            // Asks for Count objects from the iteration's current position, so after earlier
            // batches it returns only what is left.
            return this.GetNextObjectBases(this.Count);
        }
        #endregion
    }
}
