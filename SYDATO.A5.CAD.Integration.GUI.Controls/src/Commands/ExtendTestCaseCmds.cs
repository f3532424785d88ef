/*
 * These commands drive the CAD retrieve engine reached through EAPEntry.Instance.RetrieveEngine.
 * Each class overrides Run of AbstractCommand, calls one file operation (open, close, save,
 * save-as, child-file insert, rename or replace, or property retrieve, add, update or delete),
 * then re-reads engine or file state to judge the outcome. Results go to TestHelper.Instance or to
 * ExMessage boxes. FullTestCase chains the steps in order: close all files, open PartOne, save it
 * as PartOneSaveAs, clear and add properties on that copy, then save, update, save again and
 * close. The other commands act on whatever ActiveFile is, so a file must already be open; path
 * checks compare FullName ignoring case.
 */
using System;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;
using ICSharpCode.Core;
using IO = System.IO;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    /// <summary>
    /// End-to-end scenario that relies on shared state in one RetrieveEngine. Each step works on
    /// the file left by the step before, so the order of the regions below matters.
    /// </summary>
    public class FullTestCase : AbstractCommand
    {
        public override void Run()
        {
            // Pads the heading with asterisks up to 50 characters, so a 22-character title gets 28
            // asterisks appended.
            TestHelper.Instance.Log("测试Open、Save、Close File".PadRight(50, '*'));
            var partOnePath = TestHelper.Instance.PartOne;
            #region 信呼叫打开文件
            // Closes every open file first, so the later check that exactly one file is open after
            // OpenFile means the open step added exactly that file. A null array skips the loop.
            ICxCADFile[] opendFiles = EAPEntry.Instance.RetrieveEngine.OpendFiles;
            if (opendFiles != null)
            {
                foreach (var file in opendFiles)
                {
                    file.Close(false);
                }
                // Re-reads OpendFiles instead of the array cached above, to see the engine's state
                // after the closes. It only records a warning, and the test goes on.
                if (EAPEntry.Instance.RetrieveEngine.OpendFiles.Length != 0)
                {
                    TestHelper.Instance.Warning("", "关闭所有打开的文件失败，退出。");
                }
            }
            //调用打开文件的函数
            bool result = EAPEntry.Instance.RetrieveEngine.OpenFile(partOnePath);
            // The open result is logged before it is judged, so a failed open still leaves a trace
            // in the log.
            TestHelper.Instance.Log("Open result:" + result.ToString());
            // Stops the whole scenario on a failed open, because every later step needs the file
            // handle.
            if (!result)
            {
                TestHelper.Instance.Result("OpenFile", false, @"reuslt is false.");
                return;
            }

            // Passes only if exactly one file is open and the active file's path equals PartOne
            // ignoring case. For example, "P1.PRT" matches "p1.prt".
            if (EAPEntry.Instance.RetrieveEngine.OpendFiles.Length == 1
                && EAPEntry.Instance.RetrieveEngine.ActiveFile.FullName.Equals(partOnePath, StringComparison.OrdinalIgnoreCase))
            {
                TestHelper.Instance.Result("OpenFile", true, "");
            }
            else
            {
                TestHelper.Instance.Warning("OpenFile", "Openfile count is not 1, or active file is not " + partOnePath);
            }
            #endregion

            #region 其中从信呼叫文件的类中应该有的属性和函数
            // Looks the opened file up by path and checks three facts a freshly opened, untouched
            // file should show. It must match the PartOne path, it must not be new, and it must
            // not be marked changed.
            ICxCADFile file_part_1 = EAPEntry.Instance.RetrieveEngine.GetFile(partOnePath);
            if (!file_part_1.FullName.Equals(TestHelper.Instance.PartOne, StringComparison.OrdinalIgnoreCase))
            {
                TestHelper.Instance.Result("File.FullName", false, "is not equals " + partOnePath);
            }
            if (file_part_1.IsNew)
            {
                TestHelper.Instance.Result("File.IsNew", false, "the IsNew should be  false");
            }
            if (file_part_1.Changed)
            {
                TestHelper.Instance.Result("File.Changed", false, "the IsNew should be false");
            }
            #endregion

            #region SaveAs test
            // The SaveAs outcome is only recorded. The scenario continues even when it returns
            // false.
            result = file_part_1.SaveAs(TestHelper.Instance.PartOneSaveAs);
            if (result)
            {
                TestHelper.Instance.Result("SaveAs", true, "");
            }
            else
            {
                TestHelper.Instance.Result("SaveAs", false, "result is false");
            }
            #endregion

            // From here on, file_part_1 is the handle GetFile returns for the PartOneSaveAs path.
            // All property edits, saves and the close below go through it rather than the handle
            // for PartOne.
            file_part_1 = EAPEntry.Instance.RetrieveEngine.GetFile(TestHelper.Instance.PartOneSaveAs);
            ICxCADRetrieveError retError;
            // Retrieve returns null when there is nothing to report, so the deletion pass only
            // runs on a non-null result. retError is not examined anywhere in this method.
            var retResult = file_part_1.Retrieve(out retError);
            if (retResult != null)
            {
                // Removes every existing property, so the count check after adding two properties
                // can expect exactly 2.
                foreach (var prop in retResult.Properies)
                {
                    file_part_1.DeleteProperty(prop.Name);
                }
                // Retrieves again after deleting. Either a null result or an empty property array
                // counts as all properties gone.
                retResult = file_part_1.Retrieve(out retError);
                if (retResult != null && retResult.Properies.Length != 0)
                {
                    TestHelper.Instance.Warning("File.DeleteProperty", "the retireve is not null, for all properties is deleted.");
                }
                else
                {
                    TestHelper.Instance.Log("All properties has been deleted.");
                    TestHelper.Instance.Result("File DeleteProperty.");
                }
            }

            #region AddProperty
            // Adds two string properties. The names and values here are matched literally in the
            // check after the save.
            file_part_1.AddProperty("TEST_ID", "part_1", EnumPropertyType.String);
            file_part_1.AddProperty("TEST_Name", "Part One", EnumPropertyType.String);
            // Changed is expected to be true after AddProperty and is checked before Save, which
            // should then clear it.
            if (!file_part_1.Changed)
            {
                TestHelper.Instance.Warning("File.Changed", "the Changed should be true, for the properties is changed.");
            }
            if (!file_part_1.Save())
            {
                TestHelper.Instance.Warning("Save", "the properties is changed，but the result is false, ");
            }
            else
            {
                TestHelper.Instance.Result("File Save");
            }

            // Retrieves after the save. It expects exactly two properties, each name/value pair
            // present once.
            retResult = file_part_1.Retrieve(out retError);
            if (retResult != null)
            {
                if (retResult.Properies.Length != 2)
                {
                    TestHelper.Instance.Warning("AddProperty", "two properties is added, but the retrieve count is not 2.");
                }
                // Both name and Value.ToString() are compared with current-culture ignore-case,
                // and each Count must be exactly 1. A duplicate matching pair therefore fails the
                // check, as does a missing one.
                if (retResult.Properies.Where(e => e.Name.Equals("TEST_ID", StringComparison.CurrentCultureIgnoreCase)
                    && e.Value.ToString().Equals("part_1", StringComparison.CurrentCultureIgnoreCase)).Count() == 1
                    && retResult.Properies.Where(e => e.Name.Equals("TEST_Name", StringComparison.CurrentCultureIgnoreCase)
                    && e.Value.ToString().Equals("Part One", StringComparison.CurrentCultureIgnoreCase)).Count() == 1)
                {
                    TestHelper.Instance.Result("AddProperty", true, "");
                }
                else
                {
                    TestHelper.Instance.Warning("AddProperty", "two properties is added, but the prop and value is not equals in retrieve result.");
                }
            }
            else
            {
                // A null result here ends the scenario. The update region below reads
                // retResult.Properies without a null check.
                TestHelper.Instance.Result("AddProperty", false, "two properties is added, but the retrieve reuslt is still null.");
                return;
            }
            #endregion

            #region Update Property
            // On success, the property is re-read to confirm TEST_ID now holds the new value, with
            // the same ignore-case matching as above.
            if (!file_part_1.UpdataProperty("TEST_ID", "part_1 updated"))
            {
                TestHelper.Instance.Warning("UpdataProperty", "the result of UpdataProperty is false.");
            }
            else
            {
                retResult = file_part_1.Retrieve(out retError);
                if (retResult.Properies.Where(e => e.Name.Equals("TEST_ID", StringComparison.CurrentCultureIgnoreCase)
                    && e.Value.ToString().Equals("part_1 updated", StringComparison.CurrentCultureIgnoreCase)).Count() == 1)
                {
                    TestHelper.Instance.Result("UpdataProperty");
                }
                else
                {
                    TestHelper.Instance.Warning("UpdataProperty", "the propertis is changed, but the retrieve result is not changed.");
                }
                // Logs the full retrieve result's ToString text for inspection.
                TestHelper.Instance.Log(retResult.ToString());
            }
            #endregion

            #region Save test
            // Persists the update. The Save result is not examined.
            file_part_1.Save();
            #endregion

            #region Close File
            // Closes the saved-as copy, leaving no file open from this scenario.
            file_part_1.Close(false);
            #endregion

            TestHelper.Instance.Log("Open Test end.");
            // Shown whenever Run reaches this point, including when earlier steps recorded
            // failures or warnings.
            ExMessage.Information("Success.");
        }
    }

    /// <summary>
    /// Opens PartOne without closing other files first. It reports through
    /// TestHelper.Instance.Message instead of Result/Warning.
    /// </summary>
    public class TestOpenFile : AbstractCommand
    {
        public override void Run()
        {
            #region   信呼叫打开文件
            var pathTestPart = TestHelper.Instance.PartOne;
            bool result = EAPEntry.Instance.RetrieveEngine.OpenFile(pathTestPart);

            TestHelper.Instance.Message("Open result:" + result.ToString());
            if (!result)
            {
                TestHelper.Instance.Message("OpenFile:" + false.ToString() + " reuslt is false.");
                return;
            }

            // Only the active file's path is compared, ignoring case; the number of open files is
            // not checked here.
            if (EAPEntry.Instance.RetrieveEngine.ActiveFile.FullName.Equals(pathTestPart, StringComparison.OrdinalIgnoreCase))
            {
                TestHelper.Instance.Message("OpenFile " + result.ToString());
            }
            else
            {
                TestHelper.Instance.Warning("OpenFile", "Openfile count is not 1, or active file is not " + pathTestPart);
            }
            #endregion
            // Fetches the file by the same path and shows its ToString text.
            var file = EAPEntry.Instance.RetrieveEngine.GetFile(pathTestPart);
            TestHelper.Instance.Message(file.ToString());
        }
    }

    /// <summary>
    /// Closes the active file, then confirms it is gone by searching OpendFiles for its path with
    /// current-culture ignore-case.
    /// </summary>
    public class TestCloseFile : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Information("当前文件为空，无法关闭");
                return;
            }
            // The path is captured before Close, so the lookup afterwards does not depend on the
            // closed handle.
            var filename = file.FullName;
            var result = file.Close(false);
            ExMessage.Information("File Close Result: " + result.ToString());
            // Any match (Count > 0) means the engine still lists the file, which is reported as a
            // failed close.
            if (EAPEntry.Instance.RetrieveEngine.OpendFiles.Where(e =>
                    e.FullName.Equals(filename, StringComparison.CurrentCultureIgnoreCase)).Count() > 0)
            {
                ExMessage.Information("关闭失败，从OpenedFiles中依然可以找到此文件");
            }
            else
                ExMessage.Information("关闭成功！");
        }
    }

    /// <summary>
    /// Saves the active file. A new file first goes through SaveAs to PartOneSaveAs; then any file
    /// still marked changed is saved in place.
    /// </summary>
    public class TestSaveFile : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("ActiveFile为空,无法调用保存操作");
                return;
            }

            // Deletes any earlier copy at the target path, so the File.Exists check after SaveAs
            // proves this run wrote the file.
            string newfileName = TestHelper.Instance.PartOneSaveAs;
            if (IO.File.Exists(newfileName))
            {
                IO.File.Delete(newfileName);
            }

            // A new file has no path to save to, so Save returning true is reported as unexpected
            // before SaveAs is tried.
            if (file.IsNew)
            {
                if(file.Save())
                    ExMessage.Information("New file save result should be false");

                var result = file.SaveAs(newfileName);
                ExMessage.Information("This is a new file. SaveAs Result:" + result.ToString());
                if (!result)
                {
                    return;
                }

                // SaveAs counts as successful only if all four hold. The file exists on disk,
                // Changed is cleared, IsNew is cleared, and FullName now points to the new path.
                if (IO.File.Exists(newfileName) && !file.Changed && !file.IsNew && file.FullName.Equals(newfileName, StringComparison.OrdinalIgnoreCase))
                {
                    ExMessage.Information("保存成功！");
                }
                else
                {
                    ExMessage.Error("保存失败");
                    // Tells apart the two failure cases: the file is missing on disk, or it exists
                    // but the file's flags or path were not updated, in which case its details are
                    // shown.
                    if (!IO.File.Exists(newfileName))
                    {
                        ExMessage.Error("未找到保存后的文件！");
                    }
                    else
                    {
                        ExMessage.Error("保存的属性为更新！");
                        ShowFileInfo(file);
                    }
                }
            }

            // Runs after the new-file branch as well. A new file that is still marked changed
            // after SaveAs is saved again here.
            if (file.Changed)
            {
                var result = file.Save();
                ExMessage.Information("Save Result: " + result.ToString());
                if (!result)
                {
                    return;
                }
                // After a successful Save, Changed must be false. Otherwise the save is reported
                // as not having taken effect.
                if (file.Changed)
                {
                    ExMessage.Information("文件未保存成功，依然为已修改状态！");
                }
                else
                {
                    ExMessage.Information("保存成功");
                }
            }
            else
            {
                ExMessage.Information("文件未修改，不需要保存！");
            }
        }

        /// <summary>
        /// Builds one multi-line message with the file's name, path, type and its Changed, IsNew
        /// and ReadOnly flags. TestSaveAsFile and TestRelatedFile carry identical copies.
        /// </summary>
        private void ShowFileInfo(ICxCADFile file)
        {
            ExMessage.Information("File is not null.\n" +
                " Name: " + file.Name + "\n" +
                " FullName: " + file.FullName + "\n" +
                " FileType: " + file.FileType + "\n" +
                " Changed: " + file.Changed.ToString() + "\n" +
                " IsNew: " + file.IsNew.ToString() + "\n" +
                " ReadOnly: " + file.ReadOnly.ToString());
        }
    }

    /// <summary>
    /// Saves the active file under its own full name with a suffix, then checks disk and file
    /// state.
    /// </summary>
    public class TestSaveAsFile : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("ActiveFile为空,无法调用保存操作");
                return;
            }

            // Appends the suffix to the whole path, keeping the existing extension. For example,
            // "part.prt" becomes "part.prt.3dxml".
            string fullFileName = (file.FullName + ".3dxml");

            var result = file.SaveAs(fullFileName);
            ExMessage.Information("SaveAs Result:" + result.ToString());
            if (!result)
            {
                return;
            }

            // Uses the same four-part success rule as TestSaveFile: file on disk, Changed and
            // IsNew cleared, and FullName equal to the target ignoring case.
            if (IO.File.Exists(fullFileName) && !file.Changed && !file.IsNew && file.FullName.Equals(fullFileName, StringComparison.OrdinalIgnoreCase))
            {
                ExMessage.Information("保存成功！");
            }
            else
            {
                ExMessage.Error("保存失败");
                if (!IO.File.Exists(fullFileName))
                {
                    ExMessage.Error("未找到保存后的文件！");
                }
                else
                {
                    ExMessage.Error("保存的属性为更新！");
                    ShowFileInfo(file);
                }
            }
        }

        private void ShowFileInfo(ICxCADFile file)
        {
            ExMessage.Information("File is not null.\n" +
                " Name: " + file.Name + "\n" +
                " FullName: " + file.FullName + "\n" +
                " FileType: " + file.FileType + "\n" +
                " Changed: " + file.Changed.ToString() + "\n" +
                " IsNew: " + file.IsNew.ToString() + "\n" +
                " ReadOnly: " + file.ReadOnly.ToString());
        }
    }

    /// <summary>
    /// Lists the active file's related files, one message box per entry.
    /// </summary>
    public class TestRelatedFile : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("ActiveFile为空！");
                return;
            }

            // A null array and an empty array are both reported as "no related files" and end the
            // command.
            if (file.RelatedFile == null || file.RelatedFile.Length == 0)
            {
                ExMessage.Error("RelatedFile为空！");
                return;
            }

            foreach (var subFile in file.RelatedFile)
            {
                ShowFileInfo(subFile);
            }
        }

        private void ShowFileInfo(ICxCADFile file)
        {
            ExMessage.Information("File is not null.\n" +
                " Name: " + file.Name + "\n" +
                " FullName: " + file.FullName + "\n" +
                " FileType: " + file.FileType + "\n" +
                " Changed: " + file.Changed.ToString() + "\n" +
                " IsNew: " + file.IsNew.ToString() + "\n" +
                " ReadOnly: " + file.ReadOnly.ToString());
        }
    }

    /// <summary>
    /// Inserts PartOne as a child of the active file. The outer try shows any exception as an error
    /// box instead of letting it escape Run.
    /// </summary>
    public class TestInsertChildFile : AbstractCommand
    {
        public override void Run()
        {
            try
            {
                var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
                if (file == null)
                {
                    ExMessage.Error("ActiveFile为空！");
                    return;
                }

                // Diagnostic only. When RelatedFile is null, the first message still shows and the
                // Length access throws; that exception is swallowed so the insert still runs.
                try
                {
                    var relatedFile = file.RelatedFile;
                    ExMessage.Information("Files is null? " + (relatedFile == null).ToString());
                    ExMessage.Information(relatedFile.Length.ToString());
                }
                catch (Exception)
                {
                }

                string FullName = TestHelper.Instance.PartOne;
                // Refuses to insert PartOne if it is already among the children, comparing paths
                // ignoring case.
                if (file.RelatedFile != null && file.RelatedFile.Where(e => e.FullName.Equals(FullName, StringComparison.OrdinalIgnoreCase)).Count() > 0)
                {
                    ExMessage.Error("当前文件的子文件中已经存在所选子文件！请选择其他子图");
                    return;
                }

                var result = file.InsertChildFile(FullName);
                ExMessage.Information("InsertChildFile Result:" + result.ToString());
                if (!result)
                {
                    return;
                }

                // Confirms the insert by re-reading RelatedFile and finding the path. Both
                // outcomes are shown through ExMessage.Error.
                if (file.RelatedFile != null && file.RelatedFile.Where(e => e.FullName.Equals(FullName, StringComparison.OrdinalIgnoreCase)).Count() > 0)
                {
                    ExMessage.Error("在文件的RelatedFile找到所选子图，插入成功！");
                }
                else
                {
                    ExMessage.Error("未在文件的RelatedFile找到所选子图，插入失败！");
                }
            }
            catch (Exception ex)
            {
                ExMessage.Error(ex.ToString());
            }
        }
    }
    /// <summary>
    /// Renames a child of the active file. Both paths are built relative to the active file's
    /// folder.
    /// </summary>
    public class TestRenameChildFile : AbstractCommand
    {
        public override void Run()
        {
           
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            // FileInfo is used only to get the folder of the active file.
            var fi = new System.IO.FileInfo(file.FullName);//装配文件全路径
            // Path.Combine joins the folder and the name, e.g. folder "D" and "x.prt" give
            // "D\x.prt". If the second argument is a rooted path, Combine returns that path
            // unchanged.
            string renameFilePath = IO.Path.Combine(fi.Directory.FullName, TestHelper.Instance.PartOneRename);//重命名后的文件路径
            string oldFilePath = IO.Path.Combine(fi.Directory.FullName, TestHelper.Instance.PartOne);//原来的文件路径

            var result = file.RenameChildFile(oldFilePath, renameFilePath);
            ExMessage.Information("RenameChildFile Result: " + result.ToString());
            if (!result)
            {
                return;
            }
            // Success is judged only by the renamed path existing on disk. Both outcomes are shown
            // through ExMessage.Error.
            if (!IO.File.Exists(renameFilePath))
            {
                ExMessage.Error("重命名后的文件未找到！" + renameFilePath);
            }
            else
            {
                ExMessage.Error("重命名成功！" + renameFilePath);
            }
        }
    }

    /// <summary>
    /// Replaces the child PartOne of the active file with PartTwo. It then checks that RelatedFile
    /// now lists the PartTwo path, ignoring case.
    /// </summary>
    public class TestReplaceChildFile : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            var oldFile = TestHelper.Instance.PartOne;
            var FileName = TestHelper.Instance.PartTwo; ;

            var result = file.ReplaceChildFile(oldFile, FileName);
            ExMessage.Information("ReplaceChildFile Result: " + result.ToString());
            if (!result)
            {
                return;
            }
            else
            {
                if (file.RelatedFile != null && file.RelatedFile.Where(e => e.FullName.Equals(FileName, StringComparison.OrdinalIgnoreCase)).Count() > 0)
                {
                    ExMessage.Error("在文件的RelatedFile找到所选子图，插入成功！");
                }
                else
                {
                    ExMessage.Error("未在文件的RelatedFile找到所选子图，插入失败！");
                }
            }
        }
    }

    /// <summary>
    /// Shows every property of the active file and of each related retrieve result in one message
    /// box.
    /// </summary>
    public class TestRetrieve : AbstractCommand
    {
        public override void Run()
        {
            try
            {
                var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
                if (file == null)
                {
                    ExMessage.Error("当前文件为空，请打开一个文件");
                    return;
                }

                ICxCADRetrieveError retrieveError = null;
                var retrieveResult = file.Retrieve(out retrieveError);
                if (retrieveResult == null)
                {
                    ExMessage.Error("提取结果为空！");
                    return;
                }
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (var pro in retrieveResult.Properies)
                {
                    // The newline is prepended only when text already exists, so entries are
                    // separated rather than terminated. Properties A=1 and B=2 give "A:1\nB:2".
                    if (sb.Length > 0)
                    {
                        sb.Append("\n");
                    }
                    sb.Append(pro.Name).Append(":").Append(pro.Value.ToString());
                }

                foreach (var subResult in retrieveResult.RelatedResult)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\n");
                    }

                    // AppendLine ends the related path with Environment.NewLine, and the next
                    // property then prepends "\n" as well. On Windows, a related file with one
                    // property C=3 yields "sub\r\n\nC:3".
                    sb.AppendLine(subResult.FullName);
                    foreach (var pro in subResult.Properies)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("\n");
                        }
                        sb.Append(pro.Name).Append(":").Append(pro.Value.ToString());
                    }
                }

                ExMessage.Information("Properties: " + sb.ToString());
            }

            catch (Exception ex)
            {
                ExMessage.Error(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Writes the TestAdd property, then re-retrieves to confirm that the stored value equals what
    /// was written.
    /// </summary>
    public class TestUpdateProperty : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("请先打开一个装配或零件图");
                return;
            }

            ICxCADRetrieveError retrieveError = null;
            var retrieveResult = file.Retrieve(out retrieveError);
            if (retrieveResult == null)
            {
                ExMessage.Error("提取结果为空！");
                return;
            }

            // Collects the current property names joined by "|", e.g. "A|B"; the text is not shown
            // anywhere.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var pro in retrieveResult.Properies)
            {
                if (sb.Length > 0)
                {
                    sb.Append("|");
                }
                sb.Append(pro.Name);
            }


            const string PROP_NAME = "TestAdd";
            // The current time as a long time string gives each run a new value. A match
            // afterwards therefore reflects this update rather than an older value, as long as
            // runs fall in different seconds.
            string PROP_VALUE = DateTime.Now.ToLongTimeString();
            var result = file.UpdataProperty(PROP_NAME, PROP_VALUE);
            ExMessage.Information("UpdataProperty Result: " + result.ToString());
            if (!result)
            {
                return;
            }

            retrieveResult = file.Retrieve(out retrieveError);
            if (retrieveResult == null)
            {
                ExMessage.Error("更新失败，因为重新获取的retrieveResult为空！");
                return;
            }

            // Uses exact, case-sensitive == on both name and value, unlike the ignore-case
            // matching in FullTestCase.
            if (retrieveResult.Properies.Where(e => e.Name == PROP_NAME && e.Value.ToString() == PROP_VALUE).Count() > 0)
            {
                ExMessage.Information("更新成功。");
            }
            else
            {
                ExMessage.Error("更新失败，因为在属性集合中未找到对应的名称和值！");
            }
        }
    }
    /// <summary>
    /// Adds the same TestAdd property name that TestUpdateProperty and TestDeleteProperty work on,
    /// with a fixed value.
    /// </summary>
    public class TestAddProperty : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("请先打开一个装配或零件图");
                return;
            }

            ICxCADRetrieveError retrieveError = null;
            const string PROP_NAME = "TestAdd";
            const string PROP_VALUE = "Test Add Value";
            var result = file.AddProperty(PROP_NAME, PROP_VALUE, EnumPropertyType.String);
            ExMessage.Information("AddProperty Result: " + result.ToString());
            if (!result)
            {
                return;
            }

            var retrieveResult = file.Retrieve(out retrieveError);
            if (retrieveResult == null)
            {
                ExMessage.Error("添加失败，因为获取的retrieveResult为空！");
                return;
            }

            // Success needs at least one property with exactly this name and value, compared
            // case-sensitively.
            if (retrieveResult.Properies.Where(e => e.Name == PROP_NAME && e.Value.ToString() == PROP_VALUE).Count() > 0)
            {
                ExMessage.Information("添加成功。");
            }
            else
            {
                ExMessage.Error("添加失败，因为在属性集合中未找到对应的名称和值！");
            }
        }
    }
    /// <summary>
    /// Deletes TestAdd from the active file and checks that no property with that exact name
    /// remains.
    /// </summary>
    public class TestDeleteProperty : AbstractCommand
    {
        public override void Run()
        {
            var file = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            if (file == null)
            {
                ExMessage.Error("请先打开一个装配或零件图");
                return;
            }

            ICxCADRetrieveError retrieveError = null;
            const string PROP_NAME = "TestAdd";
            var result = file.DeleteProperty(PROP_NAME);
            ExMessage.Information("DeleteProperty Result: " + result.ToString());
            if (!result)
            {
                return;
            }

            var retrieveResult = file.Retrieve(out retrieveError);
            // A null retrieve result means the file reports no properties at all, so it is treated
            // as a successful delete.
            if (retrieveResult == null)
            {
                ExMessage.Information("删除成功，因为重新获取的retrieveResult为空！");
                return;
            }

            // Count <= 0 is the only success case. Any remaining property named exactly TestAdd,
            // case-sensitive, is reported as a failed delete.
            if (retrieveResult.Properies.Where(e => e.Name == PROP_NAME).Count() <= 0)
            {
                ExMessage.Information("删除成功。");
            }
            else
            {
                ExMessage.Error("删除失败，因为在属性集合中还能找到对应的名称！");
            }
        }
    }
}
