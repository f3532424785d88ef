/*
 * Runs a query against the native EAP query engine and exposes its results. A GalvazoQuery owns a
 * native query object and a GalvazoQueryCondition, which is either parsed from SQL text at
 * construction or built through QueryCondition. Run copies the condition's native condition and
 * native result configuration onto the native query, executes it, rewinds the result iteration and
 * wraps it in a GalvazoQueryResult. QueryResult stays null until a Run succeeds.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    internal class GalvazoQuery : IGalvazoQuery
    {
        private Interop.EAPLib.ICxCslQuery mRawQuery = null;
        private GalvazoQueryCondition mQueryCondition = null;
        private IGalvazoQueryResult mQueryResult = null;
        /// <summary>
        /// Leaves the condition null; QueryCondition creates an empty one on first read, so callers
        /// can fill it in before calling Run.
        /// </summary>
        public GalvazoQuery()
        {
            mRawQuery = new Interop.EAPLib.CxCslQuery() as Interop.EAPLib.ICxCslQuery;
        }
        public GalvazoQuery(string queryString)
        {
            mRawQuery = new Interop.EAPLib.CxCslQuery() as Interop.EAPLib.ICxCslQuery;
            mQueryCondition = new GalvazoQueryCondition(queryString);
        }
        public GalvazoQuery(List<string> queryString)
        {
            mRawQuery = new Interop.EAPLib.CxCslQuery() as Interop.EAPLib.ICxCslQuery;
            mQueryCondition = new GalvazoQueryCondition(queryString);
        }
        #region IGalvazoQuery 成员

        public IGalvazoQueryCondition QueryCondition
        {
            get {
                if (mQueryCondition == null)
                {
                    mQueryCondition = new GalvazoQueryCondition();
                }

                return mQueryCondition;
            }
        }
        public bool Run()
        {
            try
            {
                // Returns false without touching the native query when no condition was ever
                // supplied or created.
                if (mQueryCondition == null || !mQueryCondition.IsAvailableCondition)
                {
                    return false;
                }
                mRawQuery.condition = mQueryCondition.RawQueryCondition;
                mRawQuery.configuration = mQueryCondition.RawQueryResultConfiguration;
                mRawQuery.do_query();
                Interop.EAPLib.ICxCslQueryResultIteration QueryResultIteration = mRawQuery.result_iteration;
                // Rewinds the iteration so that fetching through the result starts at the first
                // object.
                QueryResultIteration.reset();

                if (mQueryResult == null)
                {
                    mQueryResult = new GalvazoQueryResult(QueryResultIteration);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Logs the original exception, then throws the library's translated exception in
                // its place.
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public IGalvazoQueryResult QueryResult
        {
            get { return mQueryResult; }
        }
        #endregion
    }
}
