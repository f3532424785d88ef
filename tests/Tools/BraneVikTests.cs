/*
 * Tests two parts of BraneVik: OutputAttrs, which places report headings and content columns, and
 * the report picker frmSelectRpt, reached through the program's own entry point. The picker test
 * builds a report database with BriveRo's CxUpdateDB. It writes a copy of BraneVik.exe.config that
 * points at that database and runs the program in a separate AppDomain under that config. An
 * Application.Idle handler drives the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneVik;
using BriveRo;
using Xunit;

namespace SYDATO.Tests.Tools
{
    public class OutputAttrsTests
    {
        [Fact]
        public void HeadingsTakeTheirConfiguredCellOrTheNextFreeColumn()
        {
            var attrs = new OutputAttrs();
            // Empty positions: the test expects the title at row 1, column 3 and the value at row
            // 2, column 3.
            attrs.AddToHead("1", "Code", "", "", "", "");
            // The four numbers 1,5,2,5 come back as title row, title column, value row and value
            // column, and 3 comes back as StartPos.
            attrs.AddToHead("2", "Name", "1,5,2,5", "3", "1", "0");
            // A non-number in the position makes this heading land at column 6, after which
            // GetLastHeadPos answers 7.
            attrs.AddToHead("3", "Qty", "1,x,2,3", "", "", "");

            var auto = attrs.GetValue(0);
            Assert.Equal(new[] { 1, 3, 2, 3 }, new[] { auto.RowPosT, auto.ColPosT, auto.RowPos, auto.ColPos });
            var placed = attrs.GetValue(1);
            Assert.Equal(new[] { 1, 5, 2, 5 }, new[] { placed.RowPosT, placed.ColPosT, placed.RowPos, placed.ColPos });
            Assert.Equal(3, placed.StartPos);
            var fallback = attrs.GetValue(2);
            Assert.Equal(6, fallback.ColPos);
            Assert.Equal(7, attrs.GetLastHeadPos());
        }

        [Fact]
        public void ContentColumnsFollowTheirSelectionAcrossRepeats()
        {
            var attrs = new OutputAttrs();
            // 4-7-9 is read as a column selection, with 4 as the starting ColPos and 2 as the
            // StartPos restored by the reset below.
            attrs.AddToContent("1", "Code", "4-7-9", "2", "", "");
            attrs.AddToContent("2", "Name", "", "", "", "");
            // The unparsable 'x' leaves no entry, so GetValue(2) is null.
            attrs.AddToContent("3", "Bad", "1", "x", "", "");

            var code = attrs.GetValue(0);
            Assert.Equal(4, code.ColPos);
            Assert.Equal(new[] { 4, 7, 9 }, code.ColSelection);
            Assert.Equal(5, attrs.GetValue(1).ColPos);
            Assert.Null(attrs.GetValue(2));

            code.StartPos = 10;
            // After StartPos is changed to 10, ResetColPos(1) is expected to move Code to 7 (its
            // selection's entry at index 1), match BackColPos to it and restore StartPos to 2. The
            // column with no selection keeps 5.
            attrs.ResetColPos(1);
            Assert.Equal(7, code.ColPos);
            Assert.Equal(7, code.BackColPos);
            Assert.Equal(2, code.StartPos);
            Assert.Equal(5, attrs.GetValue(1).ColPos);
        }
    }

    public class ReportPickerTests
    {
        /// <summary>Runs BraneVik's Main in a domain of its own, whose config is BraneVik.exe.config.</summary>
        public class PickerRun : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the new domain. The Idle handler waits for a visible frmSelectRpt and
            /// unhooks itself so it acts only once. It then records the tree root and its sorted
            /// children, selects reportName and clicks OK. The result and mCurrentItemId are read
            /// from that form afterwards.
            /// </summary>
            public string[] Pick(string reportName)
            {
                var shown = new string[0];
                frmSelectRpt picker = null;
                EventHandler pick = null;
                pick = delegate
                {
                    picker = Application.OpenForms.OfType<frmSelectRpt>().FirstOrDefault(f => f.Visible);
                    if (picker == null) return;
                    Application.Idle -= pick;
                    var root = picker.Controls.OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single();
                    // Ordinal sorting keeps the expected order independent of culture and of the
                    // tree's own order.
                    shown = new[] { root.Text }.Concat(root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t, StringComparer.Ordinal)).ToArray();
                    root.TreeView.SelectedNode = root.Nodes.Cast<TreeNode>().First(n => n.Text == reportName);
                    picker.Controls.OfType<Button>().Single(b => b.Text == "确定(&O)").PerformClick();
                };
                Application.Idle += pick;
                // Idle events fire while the program's message loop runs, so the handler acts
                // during this call.
                Assembly.Load("BraneVik").EntryPoint.Invoke(null, null);
                return shown.Concat(new[] { picker.DialogResult.ToString(), picker.mCurrentItemId }).ToArray();
            }
        }

        [Fact]
        public void PickerListsTheReportsOfRptDescAndOkReturnsThePickedRptId()
        {
            using (var server = new SqlServerStandIn())
            {
                // 1 is CxUpdateDB's success answer. The upgraded database holds the four RptDesc
                // reports the picker lists.
                Assert.Equal(1, new CxUpdateDB().UpdateDB(server.Server, server.Database, server.User, server.Password));
                string config = Path.Combine(Path.GetTempPath(), server.Database + ".config");
                // Only the connection string is swapped; the rest of the shipped config stays as
                // it is.
                File.WriteAllText(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BraneVik.exe.config"))
                    .Replace("Data Source=localhost;Initial Catalog=RptDB;User ID=sa;Password=", server.ConnectionString()));
                // A separate domain lets the program read the temp file as its application config.
                // ApplicationBase is the test folder, so both BraneVik and this assembly load from
                // there.
                var domain = AppDomain.CreateDomain("BraneVik", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
                try
                {
                    var run = (PickerRun)domain.CreateInstanceAndUnwrap(typeof(PickerRun).Assembly.FullName, typeof(PickerRun).FullName);
                    // Expected: the root 报表, the four reports in ordinal order, then the dialog
                    // result and the id of the picked report, 1003.
                    Assert.Equal(new[] { "报表", "工序编制零件信息", "材料定额主料信息", "材料定额辅料信息", "材料定额零件信息", "OK", "1003" },
                        run.Pick("材料定额辅料信息"));
                }
                finally
                {
                    // The domain is unloaded and the temp config deleted even when the assertion
                    // fails.
                    AppDomain.Unload(domain);
                    File.Delete(config);
                }
            }
        }
    }
}
