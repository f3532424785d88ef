/*
 * Runs one SQL statement over a database connection borrowed from an existing session and exposes
 * the result as a cursor. The constructor stores the statement and immediately looks up a
 * connection. Callers then run Query, read fields of the current record and step with Next until
 * IsEof. When no connection was found, Count returns -1 and the field readers return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Interop.EAPLib;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    internal class SQLQuery : ISQLQuery
    {
        private ICxDalDatabase mDataBase = null;
        private ICxDalDatabase DataBase
        {
            get
            {
                return mDataBase;
            }
            set
            {
                mDataBase = value;
            }
        }

        public SQLQuery(string strSQL)
        {
            SQL = strSQL;
            Initialize();
        }

        private string mSQL;
        public string SQL
        {
            get
            {
                return mSQL;
            }
            private set
            {
                mSQL = value;
            }
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Takes the connection from a transaction created on the first session the manager lists
        /// and stops there. With no sessions the loop never runs and DataBase stays null. Any
        /// exception is passed to the current session's DoWhenDatabaseShutdown instead of
        /// propagating.
        /// </summary>
        private void Initialize()
        {
            try
            {
                CxPlmSessionMgr mgr = new CxPlmSessionMgrClass();
                object sessions = new object();
                sessions = mgr.all_sessions;
                foreach (object s in (sessions as object[]))
                {
                    ICxPlmSession x = s as ICxPlmSession;
                    CxCslTransaction tran = x.create_transaction() as CxCslTransaction;
                    DataBase = tran.database_connection;
                    break;
                }
            }
            catch (Exception Ex)
            {
                EAPLibEngine.Instance.CurSession.DoWhenDatabaseShutdown();
            }
        }


        public int Count
        {
            get
            {
                // -1 marks a missing connection, so it cannot be confused with a real record
                // count.
                if (DataBase == null) return -1;
                return DataBase.record_count;
            }
        }

        public object GetValue(string field)
        {
            if (DataBase != null )
            {
               return DataBase.get_field(field);
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Whenever GetValue yields null, whether from a missing connection or the field itself,
        /// the result is an empty string.
        /// </summary>
        public string GetValueAsString(string field)
        {
            object v = GetValue(field);
            if (v == null) return string.Empty;
            return v.ToString();
        }

        /// <summary>
        /// Reads the current record's fields in the order given, so result[i] belongs to fields[i].
        /// With no connection the whole result is null rather than an empty list.
        /// </summary>
        public List<object> GetValues(params string[] fields)
        {
            if (DataBase != null )
            {
                List<object> result = new List<object>();
                foreach (string field in fields)
                {
                    result.Add(DataBase.get_field(field));
                }
                return result;
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Moves only while not at end of file and counts each move. Query does not reset
        /// CurrentIndex, so it counts successful moves since construction. Next and IsEof read
        /// DataBase directly and need a connection.
        /// </summary>
        public bool Next()
        {
            if (!DataBase.is_eof())
            {
                DataBase.move_next();
                CurrentIndex = CurrentIndex + 1;
                return true;
            }           
            else return false;
        }

        public bool IsEof
        {
            get
            {

                return DataBase.is_eof();
            }
        }

        private int mCurrentIndex = 0;
        public int CurrentIndex
        {
            get
            {
                return mCurrentIndex;
            }
            private set
            {
                mCurrentIndex = value;
            }
        }
        /// <summary>
        /// 执行SQL语句获得结果集
        /// </summary>
        /// <returns>是否执行成功</returns>
        public bool Query()
        {
            // Both steps must run before any field read or Next. Any exception, including one
            // caused by a missing connection, is swallowed and reported as false.
            try
            {
                DataBase.initialize_sql(SQL);
                DataBase.execute_sql();
                return true;

            }
            catch
            {

                return false;
            }
        }

        public DataTable GetData()
        {
            return null;
        }
    }
}
