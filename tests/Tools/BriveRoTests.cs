/*
 * Tests CxUpdateDB.UpdateDB against a fresh database at version 1010 from SqlServerStandIn. It
 * answers 1 after upgrading to 1050, or when there is nothing left to do. It answers 0 when it
 * cannot connect, cannot log in, fails midway or finds no version row, and in those cases the data
 * stays as it was.
 */
using System.Data.SqlClient;
using BriveRo;
using Xunit;

namespace SYDATO.Tests.Tools
{
    public class CxUpdateDBTests
    {
        [Fact]
        public void UpdateDBUpgradesA1010DatabaseTo1050()
        {
            using (var server = new SqlServerStandIn())
            {
                Assert.Equal(1, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password));

                // RptSet holds the version, which reads 1050 after the upgrade.
                Assert.Equal("1050", server.Scalar("select attValue from RptSet"));
                // Counts come back as long through this server, hence 4L; an int literal would not
                // equal them.
                Assert.Equal(4L, server.Scalar("select count(*) from RptDesc"));
                Assert.Equal("1001", server.Scalar("select min(RptId) from RptDesc"));
                Assert.Equal("1004", server.Scalar("select max(RptId) from RptDesc"));
                Assert.Equal(5L, server.Scalar("select count(*) from RptJianHao"));
                // count(column) counts only non-null values, so 0 means the new columns exist but
                // stay empty. A missing column would throw instead.
                Assert.Equal(0L, server.Scalar("select count(JianHao) + count(AssPath) + count(HeapQnty) from CadBom"));
                Assert.Equal(0L, server.Scalar("select count(BorrowFlag) from ItemEnCode"));
                // Already at 1050: nothing to do, and still a success.
                Assert.Equal(1, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password));
            }
        }

        [Fact]
        public void UpdateDBAnswersZeroOnFailureAndLeavesTheDatabaseAsItWas()
        {
            // Nothing listens on port 1 of this machine.
            Assert.Equal(0, new CxUpdateDB().UpdateDB("localhost,1", "RptDB", "sa", ""));
            using (var server = new SqlServerStandIn())
            {
                // A wrong password reaches the server but fails the login, so the version stays
                // 1010.
                Assert.Equal(0, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password + "x"));
                Assert.Equal("1010", server.Scalar("select attValue from RptSet"));

                // A table the 1010-to-1020 step alters is missing: the step fails after its CadBom
                // statements, and the rollback takes back the DDL that ran before.
                server.Scalar("drop table RptTypeDesc");
                Assert.Equal(0, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password));
                Assert.Equal("1010", server.Scalar("select attValue from RptSet"));
                // Both selects must throw, because the CadBom column added before the failure and
                // the RptJianHao table are both gone after the rollback.
                Assert.Throws<SqlException>(() => server.Scalar("select JianHao from CadBom"));
                Assert.Throws<SqlException>(() => server.Scalar("select count(*) from RptJianHao"));

                // With the table back but no version row, nothing is changed.
                server.Scalar("create table RptTypeDesc(RptType INT)");
                server.Scalar("delete from RptSet");
                Assert.Equal(0, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password));
                // RptDesc stays empty, as the 1010 script left it, and CadBom still gains no
                // column.
                Assert.Equal(0L, server.Scalar("select count(*) from RptDesc"));
                Assert.Throws<SqlException>(() => server.Scalar("select JianHao from CadBom"));
            }
        }
    }
}
