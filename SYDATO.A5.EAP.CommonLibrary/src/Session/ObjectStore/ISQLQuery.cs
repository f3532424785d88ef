using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>Raw SQL on the PLM server's database: run it with Query, then read the rows with the getters and Next.</summary>
    public interface ISQLQuery
    {
        string SQL { get; }
        bool Query();
        int Count { get; }
        object GetValue(string field);
        string GetValueAsString(string field);
        List<object> GetValues(params string[] fields);
        bool Next();
        bool IsEof { get; }
    }

    /// <summary>Hands out raw SQL queries on the logged-on server (GalvazoSession.SQLQuery).</summary>
    public class SQLQueryProvider
    {
        internal SQLQueryProvider() { }

        public ISQLQuery NewQuery(string sql) { return new Implement.SQLQuery(sql); }
    }
}
