/*
 * Upgrades the schema and metadata rows of a SQL Server database from stored version 1010 or 1020
 * to 1050. The stored version is the attValue of the RptSet row whose attName is '工艺汇总表版本'.
 * UpdateDB opens a connection into the shared Cn field, calls UpdateDatabase, and closes the
 * connection in a finally block, reducing every outcome to 1 or 0. UpdateDatabase reads the stored
 * version, opens one transaction, binds the shared cmd field to it, runs the step methods in
 * version order, writes '1050' back and commits. The step methods run fixed DDL and INSERT
 * statements through that same cmd and catch their own exceptions, returning -1 instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace BriveRo
{
    /// <summary>
    /// State lives in the two fields, so ConnectToDb must run before UpdateDatabase, and
    /// UpdateDatabase must set cmd before either step method runs. Because Cn and cmd are shared
    /// instance fields, one instance carries out one upgrade at a time; a second call on the same
    /// instance replaces both fields.
    /// </summary>
    public class CxUpdateDB
    {
        /// <summary>
        /// Created by ConnectToDb, read by UpdateDatabase for its version query and its
        /// transaction, and closed and disposed by DisConnect. After a failed open it stays
        /// non-null but closed.
        /// </summary>
        private SqlConnection Cn;

        /// <summary>
        /// Replaced by UpdateDatabase with a command on Cn, first for the version query and then
        /// for each upgrade branch. The two step methods take no parameters and run every statement
        /// through this field, so its Transaction must already point at the open transaction when
        /// they are called.
        /// </summary>
        private SqlCommand cmd;

        /// <summary>
        /// Does no setup; nothing is connected until ConnectToDb runs.
        /// </summary>
        public CxUpdateDB()
        {
        }

      //更新数据库
        public int UpdateDB(string strServer, 
            string strDB, 
            string strUser, 
            string strPwd)
        {
            // All four connection values go through StringFromIS.GetString before any other use,
            // so ConnectToDb receives the converted values, not the raw arguments.
            strServer = StringFromIS.GetString(strServer);
            strDB = StringFromIS.GetString(strDB);
            strUser = StringFromIS.GetString(strUser);
            strPwd = StringFromIS.GetString(strPwd);
            // The finally block runs DisConnect on every exit path, including the early return 0
            // after a failed connection and the return from the catch, so the connection never
            // outlives this call.
            try
            {
                //连接数据库
                int ret = ConnectToDb(strServer, strDB, strUser, strPwd);
                // ConnectToDb returns 0 when Open failed; UpdateDatabase is then skipped entirely
                // and nothing in the database is touched.
                if (ret == 0)
                {
                    return 0;
                }
                
                //数据库升级
                long err = UpdateDatabase();
                 // UpdateDatabase returns 0 when the upgrade committed or no change was needed, 1
                 // when the version row is missing, and -1 on any error. Only 0 maps to success
                 // here: err 0 gives 1, while err 1 or err -1 both give 0, so a caller cannot tell
                 // a missing version row from a failed upgrade.
                 if (err == 0)
                 {
                    return 1;
                 }
                 else
                 {
                    return 0;
                 }
            }
            catch
            {
                // Any exception that reaches this level, such as one thrown by the Trim in
                // ConnectToDb on a null server name, also becomes 0; the exception itself is not
                // kept.
                return 0;
            }
            finally
            {
                //断开连接
                DisConnect();
            }
        }

        //连接数据库
        //连接成功返回值为：1
        //连接失败返回值为：0
        public int ConnectToDb(string ConectServer, string ConectDatabase, string ConectUser, string ConectPwd)
        {
            // Only an empty or whitespace-only server name is replaced by localhost; a non-empty
            // value is used untrimmed as the data source. Trim needs a non-null string.
            if (ConectServer.Trim() == "")
            {
                ConectServer = "localhost";
            }

            // A new SqlConnection is assigned to Cn on each call, replacing whatever Cn held
            // before.
            Cn = new SqlConnection();
            // The builder assembles the connection string from separate properties, so values
            // containing characters such as ';' or '=' are quoted by the builder instead of being
            // spliced into the string by hand.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = ConectServer;
            // The ?? fallbacks keep a null database, user or password from being assigned to the
            // builder; a null value becomes an empty string.
            builder.InitialCatalog = ConectDatabase ?? "";
            builder.UserID = ConectUser ?? "";
            builder.Password = ConectPwd ?? "";
            // With PersistSecurityInfo false, SqlClient drops the password from the
            // ConnectionString it reports once the connection is open.
            builder.PersistSecurityInfo = false;
            Cn.ConnectionString = builder.ConnectionString;

            int i;
            // Open throws on an unreachable server, an unknown database or rejected credentials;
            // every such exception is caught and turned into 0, and the caller sees no message.
            try
            {
                Cn.Open();
                i = 1;
            }
            catch
            {
                // Close may be called on a connection that never opened, so this path leaves Cn
                // non-null but closed; DisConnect later skips it because its State is not Open.
                Cn.Close();
                i = 0;
            }
            // 1 means Cn is open and ready for UpdateDatabase; 0 means it is not.
            return i;
        }
        
        // 断开数据库连接
        public void DisConnect()
        {
            // The state check makes DisConnect a no-op when ConnectToDb was never called or its
            // Open failed, so it is harmless to call from UpdateDB's finally block in every case.
            if ((Cn != null) && (Cn.State == ConnectionState.Open))
            {
                Cn.Close();
                // Dispose follows Close, so the SqlConnection in Cn cannot be reopened; a later
                // upgrade must go through ConnectToDb again, which creates a new one.
                Cn.Dispose(); 
            }
        }

        //更改工艺汇总数据库
        public long UpdateDatabase()
        {
            // Only a null Cn is checked; after a failed ConnectToDb Cn is non-null, but UpdateDB
            // never reaches this method in that case.
            if (Cn == null)
            {
                return 0;
            }

            // UserVersion's starting value is overwritten by the query result before it is
            // compared; NowVersion is the target every successful branch writes back as '1050'.
            int UserVersion = 1010;
            int NowVersion = 1050;

            //工艺汇总数据库升级
            int isExists = 0;
            long err = 0;
            
            try
            {
                //得到用户数据库的版本
                cmd = Cn.CreateCommand();
                // The attName literal must match the RptSet row exactly; a database with no
                // matching row is treated as not upgradeable and left untouched.
                cmd.CommandText = "select attValue from RptSet  where attName = '工艺汇总表版本'";

                SqlDataAdapter MyDa = new SqlDataAdapter();
                DataSet MyDs = new DataSet();
                MyDa.SelectCommand = cmd;

                // Fill runs on a connection that is already open, so the adapter leaves it open
                // for the transaction that follows.
                MyDa.Fill(MyDs, "RptSet");
                foreach (DataRow MyRow in MyDs.Tables["RptSet"].Rows)
                {
                    // Only the first row is read, thanks to the break. int.Parse accepts
                    // surrounding whitespace, so ' 1020 ' gives 1020, but text that is not an
                    // integer throws FormatException, which the catch below turns into -1.
                    UserVersion = int.Parse(MyRow["attValue"].ToString());
                    isExists = 1;
                    break;
                }

                // The dataset and adapter are released here, but cmd stays assigned until a branch
                // below replaces it with a command bound to the transaction.
                MyDs.Clear();
                MyDa.Dispose();

                //数据库不存在
                if (isExists == 0)
                {
                    // An empty result returns 1 before any transaction starts, so no DDL runs;
                    // UpdateDB then reports failure as 0.
                    return 1;
                }

                //如果数据库的版本和升级后的版本一样，
                if (NowVersion <= UserVersion)
                {
                    // With NowVersion at 1050, a stored '1050' or any larger value returns 0 at
                    // once, so running the upgrade again after it has committed changes nothing
                    // and UpdateDB reports success.
                    return 0;
                }          
            }
            catch
            {
                // Failures of the version query itself, such as a missing RptSet table or a
                // non-numeric attValue, give -1 without touching the schema.
                return -1;
            }
            
            isExists = 0;
            // Only 1010 and 1020 have a branch. A stored value below 1050 that matches neither,
            // for example 1030, skips both, makes no change, and reaches the final return 0, which
            // UpdateDB reports as success.
            try
            {
                //用户数据库的旧版本为1.1.0.0
                if (UserVersion == 1010)
                {
                    //开始数据库的修改(需要提交事务)
                    SqlTransaction trans = Cn.BeginTransaction();

                    // Everything from here to Commit runs inside one SQL Server transaction, and
                    // CREATE TABLE, ALTER TABLE and the inserts are all undone by Rollback. A 1010
                    // database therefore ends either fully at 1050 or exactly as it was.
                    try
                    {
                        // The command is created after BeginTransaction and given that
                        // transaction. SqlClient refuses to run a command on a connection with a
                        // pending local transaction unless the command's Transaction is set, and
                        // both step methods reuse this exact cmd.
                        cmd = Cn.CreateCommand();
                        cmd.Transaction = trans;
                        // The steps run in version order, 1010 to 1020 and then 1020 to 1050, on
                        // the same command and transaction, so a 1010 database receives every
                        // change a 1020 database receives plus the earlier ones.
                        err = UpdateDatabaseFrom1010To1020();
                        if (err != 0)
                        {
                            // A step reports failure by returning -1 instead of throwing, so the
                            // rollback has to happen here; the step's nonzero code is passed
                            // straight back to UpdateDB, which turns it into 0.
                            trans.Rollback();
                            return err;
                        }

                        // Runs only after the first step returned 0, so it sees the tables and
                        // columns that step created, which are not yet committed but visible
                        // inside this transaction.
                        err = UpdateDatabaseFrom1020To1050();
                        if(err != 0)
                        {
                            trans.Rollback();
                            return err;
                        }

                        //将工艺汇总数据库的版本更新为1.5.0.0
                        cmd.CommandText = "Update RptSet Set attValue='1050' "
                                        + " where attName = '工艺汇总表版本'";
                        // The version row is updated inside the same transaction, so '1050'
                        // becomes visible only together with the schema changes; if this update
                        // throws, the catch below rolls everything back.
                        cmd.ExecuteNonQuery();

                        // Commit is the single point where the upgrade becomes permanent; until
                        // here a crash or a lost connection leaves the database at its old
                        // version.
                        trans.Commit();
                    }
                    catch
                    {
                        // Reached when the version update or Commit throws, since the step methods
                        // catch their own exceptions. If Rollback itself throws, the outer catch
                        // still returns -1.
                        trans.Rollback();
                        return -1;
                    }
                }

                //用户数据库的旧版本为1.2.0.0
                else if (UserVersion == 1020)
                {
                    // Same pattern as the 1010 branch, but only the 1020-to-1050 step runs,
                    // because a 1020 database already holds the tables and columns the first step
                    // would create.
                    SqlTransaction trans = Cn.BeginTransaction();

                    try
                    {
                        cmd = Cn.CreateCommand();
                        cmd.Transaction = trans;
                        // The step shares this branch's cmd and transaction, so its -1 is rolled
                        // back here just as in the 1010 branch.
                        err = UpdateDatabaseFrom1020To1050();
                        if (err != 0)
                        {
                            trans.Rollback();
                            return err;
                        }

                        //将工艺汇总数据库的版本更新为1.5.0.0
                        cmd.CommandText = "Update RptSet Set attValue='1050' "
                                        + " where attName = '工艺汇总表版本'";
                        // Writes the same '1050' value as the 1010 branch, so both paths leave an
                        // identical version row.
                        cmd.ExecuteNonQuery();

                        trans.Commit();
                    }
                    catch
                    {
                        // Catches failures of the version update or Commit on this branch, as in
                        // the 1010 branch.
                        trans.Rollback();
                        return -1;
                    }
                }
            }
            catch
            {
                // Catches what the inner blocks let through, mainly a failing BeginTransaction or
                // a Rollback that throws.
                return -1;
            }

            // Reached after a committed upgrade, or when the stored version is below 1050 but
            // matches neither branch.
            return 0;
        }

        //从工艺汇总数据库的1.1.0.0版本升级到1.2.0.0版本
        private long UpdateDatabaseFrom1010To1020()
        {
            // Every statement goes through the shared cmd, which UpdateDatabase has bound to the
            // open transaction, and each ExecuteNonQuery is its own batch, so a later statement
            // can name a column an earlier ALTER TABLE added. The first exception stops the
            // sequence and returns -1, leaving rollback to the caller. Nothing checks for existing
            // objects, so running this against a database that already holds these columns fails
            // at the first duplicate.
            try
            {
                //***************************CadBom表

                //将原来的主键同时删除
                cmd.CommandText = "ALTER TABLE[CadBom] DROP CONSTRAINT PK_CadBom";
                // The primary key is dropped by the name PK_CadBom; if the key carries another
                // name or is absent, this statement throws and the whole step returns -1. This
                // method creates no new key on CadBom.
                cmd.ExecuteNonQuery();

                //增加“JianHao”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  JianHao   NVARCHAR(16) DEFAULT('')";
                // A column added with DEFAULT but neither NOT NULL nor WITH VALUES leaves existing
                // CadBom rows NULL; only rows inserted later get the default ''. The same holds
                // for every nullable ADD in this method.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag) "
                         + " VALUES('CadBom','JianHao','件号','件号',0,'系统属性',51,0,100)";
                // Each new CadBom attribute is registered twice, once in FldMap with its display
                // names and order number, and once in FldTab with a Length of 16 that matches the
                // NVARCHAR(16) column just added.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('CadBom','JianHao',0,16)";

                cmd.ExecuteNonQuery();

                //增加“ParentJianHao”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  ParentJianHao   NVARCHAR(16) DEFAULT('')";
                // ParentJianHao follows the same three-statement pattern as JianHao: add the
                // column, then its FldMap row, then its FldTab row.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag) "
                                + " VALUES('CadBom','ParentJianHao','所属装配件号','所属装配件号',0,'系统属性',52,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('CadBom','ParentJianHao',0,16)";
                cmd.ExecuteNonQuery();

                //增加“ParentNh”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  ParentNh    NVARCHAR(16) DEFAULT('')";
                // ParentNh repeats the same pattern with FldMap OrderNo 53.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('CadBom','ParentNh','所属装配序号','所属装配序号',0,'系统属性',53,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                              + " VALUES('CadBom','ParentNh',0,16)";
                cmd.ExecuteNonQuery();

                //增加“LayerQnty”
                cmd.CommandText = "ALTER TABLE CadBom ADD  LayerQnty   NVARCHAR(16) DEFAULT('')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('CadBom','LayerQnty','展开数量','展开数量',0,'系统属性',52,0,100)";
                // LayerQnty also gets FldMap OrderNo 52, the value ParentJianHao already has, so
                // OrderNo is not unique among the CadBom system attributes.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                              + " VALUES('CadBom','LayerQnty',0,16)";
                cmd.ExecuteNonQuery();

                //增加"SPath"
                cmd.CommandText = "ALTER TABLE CadBom ADD  SPath   NVARCHAR(1000)   DEFAULT('#')";
                // SPath gets a wider column and a '#' default but no FldMap or FldTab row in this
                // method, unlike the four columns above.
                cmd.ExecuteNonQuery();

                //***************************ItemDetl表
                //增加“IsSumSkip”
                cmd.CommandText = "ALTER TABLE ItemDetl ADD  IsSumSkip  INT   DEFAULT(0)";
                // IsSumSkip is an INT with default 0, so only ItemDetl rows inserted after this
                // step get 0; existing rows hold NULL.
                cmd.ExecuteNonQuery();

                //***************************RptDesc表

                //增加“ExpandSize”
                cmd.CommandText = "ALTER TABLE RptDesc ADD  ExpandSize  INT   DEFAULT(10000)";
                // ExpandSize defaults to 10000 for RptDesc rows inserted later, including the four
                // RptDesc rows this method adds, none of which names ExpandSize.
                cmd.ExecuteNonQuery();

                //***************************RptFld表

                //增加"SplitLen"
                cmd.CommandText = "ALTER TABLE RptFld ADD  SplitLen   NVARCHAR(10)   DEFAULT('')";
                // The RptFld columns added here, FieldName and DelFlag in particular, must exist
                // before the RptFld inserts further down that name them; moving those inserts
                // above these ALTERs makes the step fail.
                cmd.ExecuteNonQuery();

                //增加“FieldName”
                cmd.CommandText = "ALTER TABLE RptFld ADD  FieldName   NVARCHAR(50)   DEFAULT('')";
                cmd.ExecuteNonQuery();

                //增加“DisplayName”
                cmd.CommandText = "ALTER TABLE RptFld ADD  DisplayName   NVARCHAR(50)   DEFAULT('')";
                cmd.ExecuteNonQuery();

                //增加“DelFlag”
                cmd.CommandText = "ALTER TABLE RptFld ADD  DelFlag   INT   DEFAULT(1)";
                // RptFld rows inserted later without a DelFlag value, namely FldId '1001', '1004',
                // '1005', '4001', '4004' and '4005', take this default of 1, while the other
                // inserted rows pass 100 explicitly.
                cmd.ExecuteNonQuery();

                //增加“InputField”
                cmd.CommandText = "ALTER TABLE RptFld ADD  InputField   INT   DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //***************************FldMap表

                //增加“DispWidth”
                cmd.CommandText = "ALTER TABLE FldMap ADD  DispWidth   INT   DEFAULT(80)";
                // Every FldMap insert in this method leaves DispWidth out. Rows inserted after
                // this point get 80, but the JianHao, ParentJianHao, ParentNh and LayerQnty rows
                // were inserted before the column existed, so they hold NULL.
                cmd.ExecuteNonQuery();

                //************************************RptTypeDesc表

                //增加“DispTypeName”
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  DispTypeName   INT   DEFAULT(0)";
                // The four RptTypeDesc columns added from here are INTs with default 0 and have no
                // FldMap rows.
                cmd.ExecuteNonQuery();

                //增加“BeforeInsEmptyRows”
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  BeforeInsEmptyRows   INT   DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //增加“AfterInsEmptyRows”
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  AfterInsEmptyRows   INT   DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //增加“AutoPage”
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  AutoPage   INT   DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //***************************DevCost表    

                //SortID
                cmd.CommandText = "ALTER TABLE DevCost ADD  SortID   NVARCHAR(256)   DEFAULT('#')";
                // DevCost gains two NVARCHAR columns with a '#' default; the FldMap and FldTab
                // rows for DevCost's other columns are inserted near the end of this method.
                cmd.ExecuteNonQuery();

                //DevID
                cmd.CommandText = "ALTER TABLE DevCost ADD  DevID   NVARCHAR(16)   DEFAULT('#')";
                cmd.ExecuteNonQuery();

                //***************************FldMap表    

                //ItemType
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('ItemDetl','ItemType','零件类型','零件类型',1,'系统属性',53,0,100)";
                // ItemType is registered in FldMap and FldTab with Type 1 and Length 0; this
                // method alters no ItemDetl column for it.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                              + " VALUES('ItemDetl','ItemType',1,0)";
                cmd.ExecuteNonQuery();

                //***************************FldTab表    

                //件号
                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('ItemDetl','Nh',1,0)";
                // Nh gets a FldTab row only, with Type 1 and Length 0, and no FldMap row.
                cmd.ExecuteNonQuery();

                //**************************RptJianHao

                cmd.CommandText = "CREATE TABLE RptJianHao(Id  INT IDENTITY (1, 1) PRIMARY KEY, Layer INT   NOT NULL ,Sign NVARCHAR(50)   NOT NULL )";
                // Id is an IDENTITY primary key, so the seed inserts below leave it to the server;
                // on this new table the five rows receive Ids 1 to 5 in insert order.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO RptJianHao(Layer,Sign)  VALUES(0,'*')";
                // Seeds one row per Layer value, 0 through 4, each with its own Sign string; Layer
                // carries no unique constraint, so the table does not stop a second row for the
                // same layer.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO RptJianHao(Layer,Sign)  VALUES(1,'')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO RptJianHao(Layer,Sign)  VALUES(2,'  -')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO RptJianHao(Layer,Sign)  VALUES(3,'    /')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO RptJianHao(Layer,Sign)  VALUES(4,'      !')";
                cmd.ExecuteNonQuery();

                //显示类型名称
                cmd.CommandText = "INSERT INTO RptType(RptType,RptTypeName,PreviewTable,DisplayOrder)"
                                + " VALUES(19,'层层展开','层层展开',19)";
                // Registers RptType 19; the RptDesc rows '1001' and '1004' below use this type,
                // while '1002' and '1003' use RptType 1.
                cmd.ExecuteNonQuery();

                //***************************MatSort
                cmd.CommandText = "CREATE TABLE MatSort(Id  INT IDENTITY (1, 1) ,SortID  NVARCHAR(256)    PRIMARY KEY  ,SortName  NVARCHAR(50)   NOT NULL ,SortSign  NVARCHAR(10) DEFAULT(''),RoughExpress1  NVARCHAR(1000)  DEFAULT(''),RoughExpress2  NVARCHAR(1000)  DEFAULT(''),RoughExpress3  NVARCHAR(1000)  DEFAULT(''),RationExpress1  NVARCHAR(1000)  DEFAULT(''),RationExpress2  NVARCHAR(1000)  DEFAULT(''),RationExpress3  NVARCHAR(1000)  DEFAULT(''),AreaExpress1  NVARCHAR(1000)  DEFAULT(''),AreaExpress2  NVARCHAR(1000)  DEFAULT(''),AreaExpress3  NVARCHAR(1000)  DEFAULT(''),MatPExpress  NVARCHAR(1000)  DEFAULT(''),SpecExpress  NVARCHAR(256)  DEFAULT(''),RoughSize  NVARCHAR(256)  DEFAULT(''),RoughIndex  INT DEFAULT(1)  ,RationIndex  INT DEFAULT(1), AreaIndex  INT DEFAULT(1), OrderNo INT DEFAULT(0) )";
                // In MatSort the primary key is SortID, not the identity column Id, so two
                // categories with the same SortID are rejected while Id only numbers rows. The
                // three index columns default to 1 and the expression columns to empty text.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE MatSortEnCode(SortID  NVARCHAR(256)   NOT NULL ,IDValue  INT  NOT NULL  )";
                // MatSortEnCode has no key, so the same SortID and IDValue pair can be stored more
                // than once.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO MatSort(SortID,SortName,RationExpress1,MatPExpress)  VALUES('MAT','','毛重*Coef','净重/工艺定额')";
                // Seeds the single root category with SortID 'MAT'; SortName is given explicitly
                // because it is NOT NULL. The Material FldMap rows further down use 'MAT' as their
                // DescName.
                cmd.ExecuteNonQuery();

                //***************************MatPartInfo表

                cmd.CommandText = "CREATE TABLE [MatPartInfo](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,RptNo NVARCHAR(16)   NOT NULL   ,PaperId NVARCHAR(50)  NOT NULL  ,TypeId NVARCHAR(16)  NOT NULL  ,RowNo INT   NOT NULL  ,SRowNo INT  DEFAULT(0)  ,SerialNo NVARCHAR(8)   NOT NULL,件号 NVARCHAR(16) ,零件图号 NVARCHAR(50)   DEFAULT(''),零件名称 NVARCHAR(50)   DEFAULT(''),每台数量 FLOAT  ,单件净重 FLOAT )";
                // The Chinese column names of MatPartInfo are the same strings the FldName values
                // of RptFld rows 1001 to 1005 use with TabName 'MatPartInfo', so a rename on one
                // side must be repeated on the other.
                cmd.ExecuteNonQuery();

                //增加类型
                cmd.CommandText = "INSERT INTO  RptDesc(RptId,RptName,RptType,DescTab,DetlTab,SerialType,ISpaceRow,DisplayOrder)"
                         + " VALUES('1001','材料定额零件信息',19,'MatPartInfo','MatPartInfo',0,0,10000)";
                // RptId '1001' ties this RptDesc row to the RptFld rows and the RptFrom row below
                // that carry the same RptId; DescTab and DetlTab both name MatPartInfo.
                cmd.ExecuteNonQuery();

                //件号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                       + " VALUES('1001','1001','MatPartInfo','件号','COALESCE(CadBom.JianHao,'''')','系统属性.件号',1,0,1,0,16,1,80,1,0,'')";
                // Inside the C# string each '''' is read by SQL as an escaped quote pair, so the
                // stored Expression text is COALESCE(CadBom.JianHao,'') and its null fallback is
                // an empty literal. UserExpression holds the display path for the same value.
                cmd.ExecuteNonQuery();

                //零件图号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag)"
                        + " VALUES('1002','1001','MatPartInfo','零件图号','COALESCE(ItemDetl.Code,'''')','明细表.代号',1,0,1,0,50,1,80,2,0,'',100)";
                // Unlike 1001, this row passes DelFlag 100 explicitly; both columns were added
                // earlier in this method.
                cmd.ExecuteNonQuery();

                //零件名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag)"
                + " VALUES('1003','1001','MatPartInfo','零件名称','COALESCE(ItemDetl.Name,'''')','明细表.名称',1,0,1,0,50,1,80,3,0,'',100)";
                cmd.ExecuteNonQuery();

                //每台数量
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                          + " VALUES('1004','1001','MatPartInfo','每台数量','COALESCE(CadBom.TolQnty,0)','系统属性.本明细表内总数量',1,0,1,2,0,1,80,4,0,'')";
                // Numeric fields use Type 2 with Length 0 and a COALESCE fallback of 0, while text
                // fields use Type 0 with a Length equal to the column width, 16 or 50.
                cmd.ExecuteNonQuery();

                //单件净重
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                + " VALUES('1005','1001','MatPartInfo','单件净重','COALESCE(ItemDetl.Weight,0)','明细表.单件',1,0,1,2,0,1,80,5,0,'')";
                cmd.ExecuteNonQuery();

                //关联表设置
                cmd.CommandText = "INSERT INTO RptFrom(RptId,ItemId,TabName,TFlag,Flag)"
                                + " VALUES('1001','1002','ItemDetl',1,0)";
                // The ItemId '1002' is the same value as the FldId of the 零件图号 row inserted above
                // for this report.
                cmd.ExecuteNonQuery();

                //***************************MatDetl表

                cmd.CommandText = "CREATE TABLE [MatDetl](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,PartID NVARCHAR(50)   NOT NULL ,SortID  NVARCHAR(256)  DEFAULT(''),MatID  NVARCHAR(16) DEFAULT(''),材料编码 NVARCHAR(16) DEFAULT(''),分类编码 NVARCHAR(256) DEFAULT(''),分类名称 NVARCHAR(50) DEFAULT(''),分类符号 NVARCHAR(10) DEFAULT(''),材料名称 NVARCHAR(50) DEFAULT(''),材料牌号 NVARCHAR(50) DEFAULT(''),材料规格 NVARCHAR(50) DEFAULT(''),坯料尺寸 NVARCHAR(256) DEFAULT(''),材料规格1 NVARCHAR(50) DEFAULT(''),材料规格2 NVARCHAR(50) DEFAULT(''),材料规格3 NVARCHAR(50) DEFAULT(''),材料规格4 NVARCHAR(50) DEFAULT(''),材料规格5 NVARCHAR(50) DEFAULT(''),材料规格6 NVARCHAR(50) DEFAULT(''),下料尺寸1 NVARCHAR(50) DEFAULT(''),下料尺寸2 NVARCHAR(50) DEFAULT(''),下料尺寸3 NVARCHAR(50) DEFAULT(''),料可制件数 FLOAT  DEFAULT(1),面积 FLOAT  DEFAULT(0),净重 FLOAT  DEFAULT(0),毛重 FLOAT  DEFAULT(0),工艺定额 FLOAT  DEFAULT(0),材料利用率 FLOAT  DEFAULT(0),类型 NVARCHAR(50)  DEFAULT('主料'),RationType NVARCHAR(50)  DEFAULT('主料'),Flag1 INT  DEFAULT(1),OrderNo INT DEFAULT(0))";
                // 类型 and RationType both default to '主料' and Flag1 to 1, so MatDetl rows inserted
                // without them carry those values.
                cmd.ExecuteNonQuery();

                //主料类型
                cmd.CommandText = "INSERT INTO  RptDesc(RptId,RptName,RptType,DescTab,DetlTab,SerialType,ISpaceRow,DisplayOrder)"
                + " VALUES('1002','材料定额主料信息',1,'MatDetl','MatDetl',0,0,10000)";
                // RptDesc rows '1002' and '1003' both use MatDetl as DescTab and DetlTab with
                // RptType 1, and each gets its own set of 24 RptFld rows: FldIds 2xxx for '1002'
                // and 3xxx for '1003'.
                cmd.ExecuteNonQuery();

                //材料编码
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2001','1002','MatDetl','材料编码','','',0,0,0,0,50,1,80,1,0,'',100,'MatID')";
                // In these rows FldName names a MatDetl column while FieldName holds a second
                // name. Several FieldName values, such as MatID, MatName, MatCode, Spec1 to Spec6
                // and Size1 to Size3, match Material columns, and SortID, SortName, SortSign and
                // RoughSize match MatSort columns.
                cmd.ExecuteNonQuery();

                //分类编码
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                        + " VALUES('2002','1002','MatDetl','分类编码','','',0,0,0,0,50,1,80,2,0,'',100,'SortID')";
                cmd.ExecuteNonQuery();

                //分类名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2003','1002','MatDetl','分类名称','','',0,0,0,0,50,1,80,3,0,'',100,'SortName')";
                cmd.ExecuteNonQuery();

                //分类符号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                 + " VALUES('2004','1002','MatDetl','分类符号','','',0,0,0,0,50,1,80,4,0,'',100,'SortSign')";
                cmd.ExecuteNonQuery();

                //材料名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                + " VALUES('2005','1002','MatDetl','材料名称','','',0,0,1,0,50,1,80,5,0,'',100,'MatName')";
                cmd.ExecuteNonQuery();

                //材料牌号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                      + " VALUES('2006','1002','MatDetl','材料牌号','','',0,0,1,0,50,1,80,6,0,'',100,'MatCode')";
                cmd.ExecuteNonQuery();

                //材料规格
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                        + " VALUES('2007','1002','MatDetl','材料规格','','',0,0,0,0,50,1,80,7,0,'',100,'MatSpec')";
                cmd.ExecuteNonQuery();

                //坯料尺寸
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                          + " VALUES('2008','1002','MatDetl','坯料尺寸','','',0,0,1,0,50,1,80,8,0,'',100,'RoughSize')";
                cmd.ExecuteNonQuery();

                //材料规格1
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                          + " VALUES('2016','1002','MatDetl','材料规格1','','',0,0,0,0,50,1,80,9,0,'',100,'Spec1')";
                // FldId and DisplayOrder are independent: 2016 sits at DisplayOrder 9, right after
                // 2008 at 8, and no row uses FldId 2009. DisplayOrder runs 1 to 24 without gaps.
                cmd.ExecuteNonQuery();

                //材料规格2
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                                 +" VALUES('2017','1002','MatDetl','材料规格2','','',0,0,0,0,50,1,80,10,0,'',100,'Spec2')";
                cmd.ExecuteNonQuery();

                //材料规格3
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                  + " VALUES('2018','1002','MatDetl','材料规格3','','',0,0,0,0,50,1,80,11,0,'',100,'Spec3')";
                cmd.ExecuteNonQuery();

                //材料规格4
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('2019','1002','MatDetl','材料规格4','','',0,0,0,0,50,1,80,12,0,'',100,'Spec4')";
                cmd.ExecuteNonQuery();

                //材料规格5
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('2020','1002','MatDetl','材料规格5','','',0,0,0,0,50,1,80,13,0,'',100,'Spec5')";
                cmd.ExecuteNonQuery();

                //材料规格6
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2021','1002','MatDetl','材料规格6','','',0,0,0,0,50,1,80,14,0,'',100,'Spec6')";
                cmd.ExecuteNonQuery();

                //下料尺寸1
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('2022','1002','MatDetl','下料尺寸1','','',0,0,0,0,50,1,80,15,0,'',100,'Size1')";
                cmd.ExecuteNonQuery();

                //下料尺寸2
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2023','1002','MatDetl','下料尺寸2','','',0,0,0,0,50,1,80,16,0,'',100,'Size2')";
                cmd.ExecuteNonQuery();

                //下料尺寸3
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2024','1002','MatDetl','下料尺寸3','','',0,0,0,0,50,1,80,17,0,'',100,'Size3')";
                cmd.ExecuteNonQuery();

                //料可制件数
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('2010','1002','MatDetl','料可制件数','','',0,0,0,2,0,1,80,18,0,'',100,'MatNum')";
                // 料可制件数 switches to Type 2 with Length 0, matching its FLOAT column in MatDetl,
                // like the following numeric fields.
                cmd.ExecuteNonQuery();

                //面积
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2025','1002','MatDetl','面积','','',0,0,0,2,0,1,80,19,0,'',100,'Area')";
                cmd.ExecuteNonQuery();

                //净重
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2011','1002','MatDetl','净重','','',0,0,0,2,0,1,80,20,0,'',100,'NetWeight')";
                cmd.ExecuteNonQuery();

                //毛重
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2012','1002','MatDetl','毛重','','',0,0,1,2,0,1,80,21,0,'',100,'RoughWeight')";
                cmd.ExecuteNonQuery();

                //工艺定额
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2013','1002','MatDetl','工艺定额','','',0,0,1,2,0,1,80,22,0,'',100,'Ration')";
                cmd.ExecuteNonQuery();

                //材料利用率
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2014','1002','MatDetl','材料利用率','','',0,0,1,2,0,1,80,23,0,'',100,'MatP')";
                cmd.ExecuteNonQuery();

                //类型
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('2015','1002','MatDetl','类型','','',0,0,0,0,50,1,80,24,0,'',100,'Type')";
                cmd.ExecuteNonQuery();

                //辅料类型
                cmd.CommandText = "INSERT INTO  RptDesc(RptId,RptName,RptType,DescTab,DetlTab,SerialType,ISpaceRow,DisplayOrder)"
                       + " VALUES('1003','材料定额辅料信息',1,'MatDetl','MatDetl',0,0,10000)";
                // The 1003 rows repeat the 1002 rows field by field, with the same FldName,
                // FieldName, DisplayOrder, OutCol and Type values and only the FldId prefix and
                // RptId changed, so a change to one set usually needs the same change to the
                // other.
                cmd.ExecuteNonQuery();

                //材料编码
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                  + " VALUES('3001','1003','MatDetl','材料编码','','',0,0,0,0,50,1,80,1,0,'',100,'MatID')";
                // FldId '3001' pairs with '2001'; each 3xxx id is the matching 2xxx id plus 1000.
                cmd.ExecuteNonQuery();

                //分类编码
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
              + " VALUES('3002','1003','MatDetl','分类编码','','',0,0,0,0,50,1,80,2,0,'',100,'SortID')";
                cmd.ExecuteNonQuery();

                //分类名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                        + " VALUES('3003','1003','MatDetl','分类名称','','',0,0,0,0,50,1,80,3,0,'',100,'SortName')";
                cmd.ExecuteNonQuery();

                //分类符号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
               + " VALUES('3004','1003','MatDetl','分类符号','','',0,0,0,0,50,1,80,4,0,'',100,'SortSign')";
                cmd.ExecuteNonQuery();

                //材料名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                      + " VALUES('3005','1003','MatDetl','材料名称','','',0,0,1,0,50,1,80,5,0,'',100,'MatName')";
                cmd.ExecuteNonQuery();

                //材料牌号
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                 + " VALUES('3006','1003','MatDetl','材料牌号','','',0,0,1,0,50,1,80,6,0,'',100,'MatCode')";
                cmd.ExecuteNonQuery();

                //材料规格
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                        + " VALUES('3007','1003','MatDetl','材料规格','','',0,0,0,0,50,1,80,7,0,'',100,'MatSpec')";
                cmd.ExecuteNonQuery();

                //坯料尺寸
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                          + " VALUES('3008','1003','MatDetl','坯料尺寸','','',0,0,1,0,50,1,80,8,0,'',100,'RoughSize')";
                cmd.ExecuteNonQuery();

                //材料规格1
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                          + " VALUES('3016','1003','MatDetl','材料规格1','','',0,0,0,0,50,1,80,9,0,'',100,'Spec1')";
                cmd.ExecuteNonQuery();

                //材料规格2
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                                 + " VALUES('3017','1003','MatDetl','材料规格2','','',0,0,0,0,50,1,80,10,0,'',100,'Spec2')";
                cmd.ExecuteNonQuery();

                //材料规格3
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                  + " VALUES('3018','1003','MatDetl','材料规格3','','',0,0,0,0,50,1,80,11,0,'',100,'Spec3')";
                cmd.ExecuteNonQuery();

                //材料规格4
                cmd.CommandText ="INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('3019','1003','MatDetl','材料规格4','','',0,0,0,0,50,1,80,12,0,'',100,'Spec4')";
                cmd.ExecuteNonQuery();

                //材料规格5
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('3020','1003','MatDetl','材料规格5','','',0,0,0,0,50,1,80,13,0,'',100,'Spec5')";
                cmd.ExecuteNonQuery();

                //材料规格6
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3021','1003','MatDetl','材料规格6','','',0,0,0,0,50,1,80,14,0,'',100,'Spec6')";
                cmd.ExecuteNonQuery();

                //下料尺寸1
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('3022','1003','MatDetl','下料尺寸1','','',0,0,0,0,50,1,80,15,0,'',100,'Size1')";
                cmd.ExecuteNonQuery();

                //下料尺寸2
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3023','1003','MatDetl','下料尺寸2','','',0,0,0,0,50,1,80,16,0,'',100,'Size2')";
                cmd.ExecuteNonQuery();

                //下料尺寸3
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3024','1003','MatDetl','下料尺寸3','','',0,0,0,0,50,1,80,17,0,'',100,'Size3')";
                cmd.ExecuteNonQuery();

                //料可制件数
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                   + " VALUES('3010','1003','MatDetl','料可制件数','','',0,0,0,2,0,1,80,18,0,'',100,'MatNum')";
                cmd.ExecuteNonQuery();

                //面积
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3025','1003','MatDetl','面积','','',0,0,0,2,0,1,80,19,0,'',100,'Area')";
                cmd.ExecuteNonQuery();

                //净重
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3011','1003','MatDetl','净重','','',0,0,0,2,0,1,80,20,0,'',100,'NetWeight')";
                cmd.ExecuteNonQuery();

                //毛重
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3012','1003','MatDetl','毛重','','',0,0,1,2,0,1,80,21,0,'',100,'RoughWeight')";
                cmd.ExecuteNonQuery();

                //工艺定额
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3013','1003','MatDetl','工艺定额','','',0,0,1,2,0,1,80,22,0,'',100,'Ration')";
                cmd.ExecuteNonQuery();

                //材料利用率
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3014','1003','MatDetl','材料利用率','','',0,0,1,2,0,1,80,23,0,'',100,'MatP')";
                cmd.ExecuteNonQuery();

                //类型
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag,FieldName)"
                    + " VALUES('3015','1003','MatDetl','类型','','',0,0,0,0,50,1,80,24,0,'',100,'Type')";
                cmd.ExecuteNonQuery();

                //***************************MaterialEnCode表

                //创建表
                cmd.CommandText = "CREATE TABLE MaterialEnCode(IDValue  NVARCHAR(16)   NOT NULL )";
                // MaterialEnCode is a single NOT NULL column with no key.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO MaterialEnCode(IDValue)  VALUES('1000000000000000')";
                // Seeds exactly one row; its 16 characters fill the NVARCHAR(16) width that
                // Material.MatID also uses.
                cmd.ExecuteNonQuery();

                //***************************Material表

                //创建表
                cmd.CommandText = "CREATE TABLE Material(SortID  NVARCHAR(256)   NOT NULL ,MatID  NVARCHAR(16)    PRIMARY KEY ,MatName  NVARCHAR(50)  DEFAULT(''),MatCode  NVARCHAR(50)  DEFAULT(''),Spec1  NVARCHAR(50)  DEFAULT(''),Spec2  NVARCHAR(50)  DEFAULT(''),Spec3  NVARCHAR(50)  DEFAULT(''),Spec4  NVARCHAR(50)  DEFAULT(''),Spec5  NVARCHAR(50)  DEFAULT(''),Spec6  NVARCHAR(50)  DEFAULT(''),Size1  NVARCHAR(50)  DEFAULT(''),Size2  NVARCHAR(50)  DEFAULT(''),Size3  NVARCHAR(50)  DEFAULT(''),Density  FLOAT  DEFAULT(0.00785),Weight  FLOAT  DEFAULT(1),Coef  FLOAT  DEFAULT(1),Price  FLOAT  DEFAULT(1),UIData INT DEFAULT(0),OrderNo INT DEFAULT(0) )";
                // MatID is the primary key, so a duplicate material id is rejected, while SortID
                // is NOT NULL but has no foreign key to MatSort. Density, Weight, Coef and Price
                // are FLOAT with the defaults written in the statement.
                cmd.ExecuteNonQuery();

                //材料名称
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('Material','MatName','材料名称','材料名称',0,'MAT',1,0,100)";
                // Material's FldMap rows all use DescName 'MAT'. OrderNo runs 1 to 8 for MatName
                // through Spec6, 20001 to 20003 for Size1 to Size3, and 9 to 12 for the FLOAT
                // columns.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('Material','MatName',0,50)";
                cmd.ExecuteNonQuery();

                //材料牌号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                         + " VALUES('Material','MatCode','材料牌号','材料牌号',0,'MAT',2,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                 + " VALUES('Material','MatCode',0,50)";
                cmd.ExecuteNonQuery();

                //品种
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                  + " VALUES('Material','Spec1','材料规格1','材料规格1',0,'MAT',3,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec1',0,50)";
                cmd.ExecuteNonQuery();

                //外径
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Spec2','材料规格2','材料规格2',0,'MAT',4,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec2',0,50)";
                cmd.ExecuteNonQuery();

                //外宽
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Spec3','材料规格3','材料规格3',0,'MAT',5,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec3',0,50)";
                cmd.ExecuteNonQuery();

                //外厚
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Spec4','材料规格4','材料规格4',0,'MAT',6,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec4',0,50)";
                cmd.ExecuteNonQuery();

                //长度
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Spec5','材料规格5','材料规格5',0,'MAT',7,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec5',0,50)";
                cmd.ExecuteNonQuery();

                //备用
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Spec6','材料规格6','材料规格6',0,'MAT',8,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Spec6',0,50)";
                cmd.ExecuteNonQuery();

                // 公式的属性
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                         + " VALUES('Material','Size1','下料尺寸1','下料尺寸1',0,'MAT',20001,0,100)";
                // The Size columns get OrderNo 20001 to 20003, far above the others, so any sort
                // by OrderNo places them after Density, Weight, Coef and Price, which use 9 to 12.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Size1',0,50)";
                cmd.ExecuteNonQuery();

                //备用
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                         + " VALUES('Material','Size2','下料尺寸2','下料尺寸2',0,'MAT',20002,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Size2',0,50)";
                cmd.ExecuteNonQuery();

                //备用
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('Material','Size3','下料尺寸3','下料尺寸3',0,'MAT',20003,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Material','Size3',0,50)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('Material','Density','材料密度','材料密度',2,'MAT',9,0,100)";
                // Density and the three FLOAT columns after it are registered with Type 2 and, in
                // FldTab, Length 0, following the numeric convention used for RptFld above.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('Material','Density',2,0)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                    + " VALUES('Material','Weight','理论重量','理论重量',2,'MAT',10,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('Material','Weight',2,0)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                    + " VALUES('Material','Coef','系数','系数',2,'MAT',11,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                           + " VALUES('Material','Coef',2,0)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                    + " VALUES('Material','Price','材料价格','材料价格',2,'MAT',12,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('Material','Price',2,0)";
                cmd.ExecuteNonQuery();

                //***************************FldSplit表

                //创建表
                cmd.CommandText = "CREATE TABLE FldSplit(SortID  NVARCHAR(256)  DEFAULT('#') ,FldID  NVARCHAR(16)   NOT NULL ,Sep  NVARCHAR(16)  DEFAULT('x'),SepIndex  INT DEFAULT(0),WithHead  INT DEFAULT(0),WithTail  INT DEFAULT(0),MoveHead  INT DEFAULT(0),MoveTail  INT DEFAULT(0), SplitLen  INT DEFAULT(0), OrderNo INT  IDENTITY (1, 1) )";
                // In FldSplit, OrderNo is the IDENTITY column, so inserts must not supply it, and
                // the table has no primary key; Sep defaults to 'x' and every numeric option to 0.
                cmd.ExecuteNonQuery();

                //***************************OperPartInfo表
                cmd.CommandText = "CREATE TABLE [OperPartInfo](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,RptNo NVARCHAR(16)   NOT NULL   ,PaperId NVARCHAR(50)  NOT NULL  ,TypeId NVARCHAR(16)  NOT NULL  ,RowNo INT   NOT NULL  ,SRowNo INT  DEFAULT(0)  ,SerialNo NVARCHAR(8)   NOT NULL,件号 NVARCHAR(16) ,零件图号 NVARCHAR(50)   DEFAULT(''),零件名称 NVARCHAR(50)   DEFAULT(''),材料 NVARCHAR(100)  ,数量 NVARCHAR(50))";
                // OperPartInfo shares its leading columns with MatPartInfo, up to 零件名称, and then
                // stores 材料 and 数量 as text rather than numbers.
                cmd.ExecuteNonQuery();

                //增加类型
                cmd.CommandText = "INSERT INTO  RptDesc(RptId,RptName,RptType,DescTab,DetlTab,SerialType,ISpaceRow,DisplayOrder)"
                          + " VALUES('1004','工序编制零件信息',19,'OperPartInfo','OperPartInfo',0,0,10000)";
                // RptDesc '1004' uses RptType 19, the type registered earlier, like '1001'.
                cmd.ExecuteNonQuery();

                //件号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                          + " VALUES('4001','1004','OperPartInfo','件号','COALESCE(CadBom.JianHao,'''')','系统属性.件号',1,0,1,0,16,1,80,1,0,'')";
                // Same escaped-quote expression as FldId '1001'; the stored text ends in an
                // empty-string fallback.
                cmd.ExecuteNonQuery();

                //零件图号
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag)"
                          + " VALUES('4002','1004','OperPartInfo','零件图号','COALESCE(ItemDetl.Code,'''')','明细表.代号',1,0,1,0,50,1,80,2,0,'',100)";
                cmd.ExecuteNonQuery();

                //零件名称
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName,DelFlag)"
                    + " VALUES('4003','1004','OperPartInfo','零件名称','COALESCE(ItemDetl.Name,'''')','明细表.名称',1,0,1,0,50,1,80,3,0,'',100)";
                cmd.ExecuteNonQuery();

                //材料
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                    + " VALUES('4004','1004','OperPartInfo','材料','COALESCE(ItemDetl.Material,'''')','明细表.材料',1,0,1,0,100,1,80,4,0,'')";
                cmd.ExecuteNonQuery();

                //数量
                cmd.CommandText = "INSERT INTO RptFld(FldId,RptId,TabName,FldName,Expression,UserExpression,QType,PType,OutCol,Type,Length,TFlag,DispWidth,DisplayOrder,GroupFld,DispName)"
                              + " VALUES('4005','1004','OperPartInfo','数量','COALESCE(CadBom.LayerQnty,'''')','系统属性.展开数量',1,0,1,0,50,1,80,5,0,'')";
                // The expression refers to CadBom.LayerQnty, the column added earlier in this
                // method, and LayerQnty is NVARCHAR, so the fallback here is an empty string
                // rather than 0; the expression is stored as text, not run.
                cmd.ExecuteNonQuery();

                //关联表设置
                cmd.CommandText = "INSERT INTO RptFrom(RptId,ItemId,TabName,TFlag,Flag)"
                                + " VALUES('1004','4002','ItemDetl',1,0)";
                // ItemId '4002' equals the FldId of this report's 零件图号 row, the same pairing as
                // '1002' for report '1001'.
                cmd.ExecuteNonQuery();

                //***************************ProcessPlan表

                //创建表
                cmd.CommandText = "CREATE TABLE [ProcessPlan](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,PartID NVARCHAR(50)   NOT NULL ,PlanID NVARCHAR(16)  DEFAULT('#'),Material NVARCHAR(100) DEFAULT(''),PlanType INT DEFAULT(0),OrderNo INT DEFAULT(0))";
                // In ProcessPlan, PlanID defaults to '#' and only the Material column is
                // registered in FldMap and FldTab.
                cmd.ExecuteNonQuery();

                //增加材料列
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + "VALUES('ProcessPlan','Material','材料','材料',0,'ProcessPlan',1,0,100)";
                // This statement and the next join their two string parts with no space before
                // VALUES; SQL Server parses the closing parenthesis followed by VALUES without
                // one.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                                + "VALUES('ProcessPlan','Material',0,100)";
                cmd.ExecuteNonQuery();

                //***************************Operation表
                cmd.CommandText = "CREATE TABLE [Operation](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,PartID NVARCHAR(50)   NOT NULL ,PlanID NVARCHAR(16)   DEFAULT('#'),OperID NVARCHAR(16)   DEFAULT('#'),SerialNo INT,OperName NVARCHAR(50) DEFAULT(''),OperContent NVARCHAR(1000) DEFAULT(''),Shop NVARCHAR(50) DEFAULT(''),WorkType NVARCHAR(50) DEFAULT(''),Equip NVARCHAR(50) DEFAULT(''),OneTime FLOAT DEFAULT(0),PreTime FLOAT DEFAULT(0),DispOneTime NVARCHAR(50) DEFAULT(''),DispPreTime NVARCHAR(50) DEFAULT(''),PlanType INT DEFAULT(0),OrderNo INT DEFAULT(0))";
                // In Operation, PlanID and OperID default to '#', and the time values are kept
                // twice: OneTime and PreTime as FLOAT, DispOneTime and DispPreTime as text.
                cmd.ExecuteNonQuery();

                //工序号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('Operation','SerialNo','工序号','工序号',0,'Operation',1,0,100)";
                // Operation's FldMap OrderNo values do not follow insertion order: SerialNo 1,
                // Shop 2, WorkType 3, OperName 4, OperContent 5, Equip 6, OneTime 7, PreTime 8.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                          + " VALUES('Operation','SerialNo',0,50)";
                cmd.ExecuteNonQuery();

                //工序名称
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('Operation','OperName','工序名称','工序名称',0,'Operation',4,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                                + " VALUES('Operation','OperName',0,50)";
                cmd.ExecuteNonQuery();

                //工序内容
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('Operation','OperContent','工序内容','工序内容',0,'Operation',5,0,100)";
                // OperContent's FldTab Length of 1000 matches its NVARCHAR(1000) column.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('Operation','OperContent',0,1000)";
                cmd.ExecuteNonQuery();

                //部门
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('Operation','Shop','部门','部门',0,'Operation',2,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                               + " VALUES('Operation','Shop',0,50)";
                cmd.ExecuteNonQuery();

                //工种
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                       + " VALUES('Operation','WorkType','工种','工种',0,'Operation',3,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                       + " VALUES('Operation','WorkType',0,50)";
                cmd.ExecuteNonQuery();

                //设备
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('Operation','Equip','设备','设备',0,'Operation',6,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                           + " VALUES('Operation','Equip',0,50)";
                cmd.ExecuteNonQuery();

                //单件工时
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('Operation','OneTime','单件工时','单件工时',2,'Operation',7,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                          + " VALUES('Operation','OneTime',2,0)";
                cmd.ExecuteNonQuery();

                //准终工时
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('Operation','PreTime','准终工时','准终工时',2,'Operation',8,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('Operation','PreTime',2,0)";
                cmd.ExecuteNonQuery();

                //***************************GxCost表
                //工序名称
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('GxCost','GxName','工序名称','工序名称',0,'工序成本',1,0,100)";
                // GxCost receives FldMap and FldTab rows only; this method creates and alters
                // nothing in GxCost itself.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('GxCost','GxName',0,50)";
                cmd.ExecuteNonQuery();

                //工序编号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                      + " VALUES('GxCost','GxNo','工序编号','工序编号',0,'工序成本',2,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                            + " VALUES('GxCost','GxNo',0,50)";
                cmd.ExecuteNonQuery();

                //工序成本
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('GxCost','Cost','工序成本','工序成本',2,'工序成本',3,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('GxCost','Cost',2,0)";
                cmd.ExecuteNonQuery();

                //备注
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('GxCost','ExMemo','备注','备注',0,'工序成本',4,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                              + " VALUES('GxCost','ExMemo',0,50)";
                cmd.ExecuteNonQuery();

                //***************************DevCost表
                //设备名称
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                + " VALUES('DevCost','DevName','设备名称','设备名称',0,'设备成本',1,0,100)";
                // DevCost's metadata rows cover DevName, DevCode, DevNo, Cost and ExMemo with
                // OrderNo 1 to 5; the SortID and DevID columns added earlier get none.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                            + " VALUES('DevCost','DevName',0,50)";

                cmd.ExecuteNonQuery();

                //设备型号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                            + " VALUES('DevCost','DevCode','设备型号','设备型号',0,'设备成本',2,0,100)";

                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('DevCost','DevCode',0,50)";

                cmd.ExecuteNonQuery();

                //设备编号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                      + " VALUES('DevCost','DevNo','设备编号','设备编号',0,'设备成本',3,0,100)";

                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                              + " VALUES('DevCost','DevNo',0,50)";

                cmd.ExecuteNonQuery();

                //设备成本
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('DevCost','Cost','设备成本','设备成本',2,'设备成本',4,0,100)";

                // Cost is the only numeric DevCost field here, with Type 2, Length 0 and OrderNo
                // 4.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('DevCost','Cost',2,0)";

                cmd.ExecuteNonQuery();

                //备注
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('DevCost','ExMemo','备注','备注',0,'设备成本',5,0,100)";

                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                               + " VALUES('DevCost','ExMemo',0,50)";

                cmd.ExecuteNonQuery();

                //***************************PartPrice表
                //名称
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                                + " VALUES('PartPrice','Name','名称','名称',0,'零件价格',1,0,100)";
                // PartPrice likewise gets only FldMap and FldTab rows, with OrderNo 1 to 6 and
                // Cost as the only numeric field.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                           + " VALUES('PartPrice','Name',0,50)";
                cmd.ExecuteNonQuery();

                //代号
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('PartPrice','Code','代号','代号',0,'零件价格',2,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                       + " VALUES('PartPrice','Code',0,50)";
                cmd.ExecuteNonQuery();

                //规格
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                       + " VALUES('PartPrice','Spec','规格','规格',0,'零件价格',3,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                              + " VALUES('PartPrice','Spec',0,50)";
                cmd.ExecuteNonQuery();

                //材料
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                       + " VALUES('PartPrice','Material','材料','材料',0,'零件价格',4,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                         + " VALUES('PartPrice','Material',0,50)";

                cmd.ExecuteNonQuery();

                //价格
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('PartPrice','Cost','价格','价格',2,'零件价格',5,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('PartPrice','Cost',2,0)";

                cmd.ExecuteNonQuery();

                //备注
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('PartPrice','ExMemo','备注','备注',0,'零件价格',6,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                               + " VALUES('PartPrice','ExMemo',0,50)";
                cmd.ExecuteNonQuery();

                //***************************Department表    
                //创建表
                cmd.CommandText = "CREATE TABLE [Department](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,DeptName NVARCHAR(50)   NOT NULL ,DeptNo NVARCHAR(50) DEFAULT(''),OrderNo INT DEFAULT(0))";
                // Department has an identity key, a NOT NULL DeptName, and DeptNo and OrderNo with
                // defaults; DeptName and DeptNo are registered below.
                cmd.ExecuteNonQuery();

                //增加列
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                         + " VALUES('Department','DeptName','名称','名称',0,'Department',1,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                                + " VALUES('Department','DeptName',0,50)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                         + " VALUES('Department','DeptNo','编号','编号',0,'Department',2,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                            + " VALUES('Department','DeptNo',0,50)";

                cmd.ExecuteNonQuery();

                //***************************WorkType表  
                cmd.CommandText = "CREATE TABLE [WorkType](Id  INT IDENTITY (1, 1) PRIMARY KEY  ,Name NVARCHAR(50)   NOT NULL, OrderNo INT DEFAULT(0))";
                // WorkType holds one NOT NULL Name per row under an identity key; Name is the only
                // registered field.
                cmd.ExecuteNonQuery();

                //增加列
                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                        + " VALUES('WorkType','Name','名称','名称',0,'WorkType',1,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                            + " VALUES('WorkType','Name',0,50)";
                cmd.ExecuteNonQuery();

                // Unlike the nullable ADDs above, a NOT NULL column with a default fills every
                // existing ItemEnCode row with 0, and WITH VALUES states this explicitly.
                cmd.CommandText = "alter table ItemEnCode add BorrowFlag smallint not null default 0 WITH VALUES";
                cmd.ExecuteNonQuery();

                // DelFlag on ItemEnCode is a smallint set to 0 on all rows, separate from the INT
                // DelFlag columns in RptFld and FldMap.
                cmd.CommandText = "alter table ItemEnCode add DelFlag smallint not null default 0 WITH VALUES";
                cmd.ExecuteNonQuery();

                // 0 is returned only after every statement above ran without an exception; the
                // commit is left to UpdateDatabase.
                return 0;
            }
            catch
            {
                // Any failing statement ends the step here with -1. Nothing is undone in this
                // method; the statements that already ran stay pending in the transaction until
                // UpdateDatabase rolls back.
                return -1;
            }
        }

        /// <summary>
        /// Uses the same contract as the first step: it runs through the shared cmd inside the
        /// caller's transaction, returns 0 when every statement succeeds or -1 on the first
        /// exception, and leaves rollback and commit to UpdateDatabase. A 1010 database reaches it
        /// right after the first step; a 1020 database reaches it alone.
        /// </summary>
        private long UpdateDatabaseFrom1020To1050()
        {
            try
            {
                //***************************CadBom表

                //增加“AssSerialNO”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  AssSerialNO   NVARCHAR(255) DEFAULT('')";
                // The three Ass columns are NVARCHAR(255), and their FldTab rows record Length 255
                // to match.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag) "
                            + " VALUES('CadBom','AssSerialNO','装配序号','装配序号',0,'系统属性',52,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                  + " VALUES('CadBom','AssSerialNO',0,255)";
                cmd.ExecuteNonQuery();

                //增加“AssPath”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  AssPath   NVARCHAR(255) DEFAULT('')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag) "
                            + " VALUES('CadBom','AssPath','装配顺序','装配顺序',0,'系统属性',53,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length) "
                                + " VALUES('CadBom','AssPath',0,255)";
                cmd.ExecuteNonQuery();

                //增加“AssLocation”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  AssLocation   NVARCHAR(255) DEFAULT('')";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                              + " VALUES('CadBom','AssLocation','装配位置','装配位置',0,'系统属性',53,0,100)";
                // AssLocation shares FldMap OrderNo 53 with AssPath above, just as the first step
                // reused 52 and 53.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                             + " VALUES('CadBom','AssLocation',0,255)";
                cmd.ExecuteNonQuery();

                //增加“HeapQnty”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  HeapQnty  FLOAT DEFAULT(0)";
                // HeapQnty and ParentHeapQnty are FLOAT with default 0; their FldTab rows use Type
                // 2 with Length 0.
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                          + " VALUES('CadBom','HeapQnty','累乘数量','累乘数量',0,'系统属性',54,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                          + " VALUES('CadBom','HeapQnty',2,0)";
                cmd.ExecuteNonQuery();

                //增加“ParentHeapQnty”系统属性
                cmd.CommandText = "ALTER TABLE CadBom ADD  ParentHeapQnty  FLOAT DEFAULT(0)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldMap(TabName,FldName,MapName,RefName,Type,DescName,OrderNo,AliasFlag,DelFlag)"
                           + " VALUES('CadBom','ParentHeapQnty','父累乘数量','父累乘数量',0,'系统属性',54,0,100)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO FldTab(TabName,FldName,Type,Length)"
                            + " VALUES('CadBom','ParentHeapQnty',2,0)";
                cmd.ExecuteNonQuery();

                //***************************ItemDetl表
                //零件的代号
                cmd.CommandText = "ALTER TABLE ItemDetl ALTER  COLUMN  Code   NVARCHAR(500)";
                // ALTER COLUMN sets the width of ItemDetl's Code, Name and Material to
                // NVARCHAR(500); the statement fails if an index or constraint on the column
                // blocks the change, which ends the step with -1.
                cmd.ExecuteNonQuery();

                //名称
                cmd.CommandText = "ALTER TABLE ItemDetl ALTER  COLUMN  Name   NVARCHAR(500)";
                cmd.ExecuteNonQuery();

                //材料
                cmd.CommandText = "ALTER TABLE ItemDetl ALTER  COLUMN  Material   NVARCHAR(500)";
                cmd.ExecuteNonQuery();
                //***************************ItemEnCode表
                cmd.CommandText = "ALTER TABLE ItemEnCode ALTER  COLUMN  Code   NVARCHAR(500)";
                // ItemEnCode's Code, Name and Material get the same NVARCHAR(500) width as in
                // ItemDetl just above.
                cmd.ExecuteNonQuery();

                //名称
                cmd.CommandText = "ALTER TABLE ItemEnCode ALTER  COLUMN  Name   NVARCHAR(500)";
                cmd.ExecuteNonQuery();

                //材料
                cmd.CommandText = "ALTER TABLE ItemEnCode ALTER  COLUMN  Material   NVARCHAR(500)";
                cmd.ExecuteNonQuery();
                //***************************CadBom表
                //父零件的代号
                cmd.CommandText = "ALTER TABLE CadBom ALTER  COLUMN  ParentCode   NVARCHAR(500)";
                // CadBom's ParentCode and ParentName are set to the same 500-character width as
                // the item code and name columns.
                cmd.ExecuteNonQuery();

                //父零件的名称
                cmd.CommandText = "ALTER TABLE CadBom ALTER  COLUMN  ParentName   NVARCHAR(500)";
                cmd.ExecuteNonQuery();

                //***************************RptTypeDesc表

                //行导出位置Y坐标
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  rowExportPos   INT DEFAULT(1)";
                // The eight RptTypeDesc columns added from here have no FldMap or FldTab rows: the
                // two position columns are INT with defaults 1 and 0, serialStyle is INT with
                // default 0, and the rest are NVARCHAR(50) with default ''.
                cmd.ExecuteNonQuery();

                //行导出位置X坐标
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  colExportPos   INT DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //甲乙会签合并导出字段名
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  mergeName   NVARCHAR(50) DEFAULT('')";
                cmd.ExecuteNonQuery();

                //描述表序列号排序类型
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  serialStyle   INT DEFAULT(0)";
                cmd.ExecuteNonQuery();

                //描述表序列号排序内容
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  serialAfter   NVARCHAR(50) DEFAULT('')";
                cmd.ExecuteNonQuery();

                //非导出栏label
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  noExportCol   NVARCHAR(50) DEFAULT('')";
                cmd.ExecuteNonQuery();

                //描述页不导出判断空属性
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  emptySort   NVARCHAR(50) DEFAULT('')";
                cmd.ExecuteNonQuery();

                //描述页不导出判断内容
                cmd.CommandText = "ALTER TABLE RptTypeDesc ADD  noContent   NVARCHAR(50) DEFAULT('')";
                cmd.ExecuteNonQuery();

                // 0 means every 1050 change ran inside the open transaction; UpdateDatabase then
                // writes '1050' to RptSet and commits.
                return 0;
            }
            catch
            {
                // Ends the step with -1 on the first failing statement and leaves rollback to
                // UpdateDatabase, as the first step does.
                return -1;
            }
        }
    }
}
