/*
 * Builds a list of OutputAttr placement records for header fields and content fields by parsing
 * their text settings into integers. Two running counters supply default columns: _HeadColIndex
 * for headers, starting at 3 with titles in row 1 and values in row 2, and _ContentColIndex for
 * content, starting at 1. An explicit position moves the matching counter to the column after it,
 * so later fields without a position follow on. A field whose startPos, rowStep or pType does not
 * parse is not added at all. Init and ResetColPos later rewrite the stored positions of every
 * entry.
 */
using System;
using System.Collections.Generic;

namespace BraneVik
{
    /// <summary>
    /// 设定标题内容及文件段落偏移
    /// </summary>
    public class OutputAttrs
    {
        private int _HeadColIndex = 3;   //标题位置，从第一行第三列开始输出
        private int _ContentColIndex = 1; //内容起始位置
        public List<OutputAttr> mCol = new List<OutputAttr>();

        public OutputAttrs()
        {
        }

        /// <summary>
        /// colPos is read as four comma-separated numbers "rowT,colT,row,col"; for example
        /// "1,5,2,5" puts the title at row 1 column 5 and the value at row 2 column 5, and sets
        /// _HeadColIndex to 6.
        /// </summary>
        public void AddToHead(string fldID, string fldName, string colPos, string startPos, string rowStep, string pType)
        {
            OutputAttr oac = new OutputAttr();

            try
        {
            oac.FldId = fldID;  //fldID
            oac.FldName = fldName;  //fldName
            if (startPos != string.Empty)
            {
                oac.StartPos = Int32.Parse(startPos);
            }

            if (rowStep != string.Empty)
            {
                oac.RowStep = Int32.Parse(rowStep);
            }
            // BackStartPos keeps the parsed start so ResetColPos can restore StartPos later.
            oac.BackStartPos = oac.StartPos;

            if (pType != string.Empty)
            {
                oac.PType = Int32.Parse(pType);
            }

            if (colPos != string.Empty)
            {
                try
                {
                    var parts = colPos.Split(',');
                    // With any part count other than four, none of the positions is set here and
                    // the counter stays unchanged.
                    if (parts.Length == 4)
                    {
                        oac.RowPosT = Int32.Parse(parts[0]);
                        oac.ColPosT = Int32.Parse(parts[1]);
                        oac.RowPos = Int32.Parse(parts[2]);
                        oac.ColPos = Int32.Parse(parts[3]);
                            oac.CellPos = colPos;

                            _HeadColIndex = oac.ColPos + 1;
                        }
                    }
                catch
                    {
                        // A non-numeric part falls back to the next default slot; with the counter
                        // at 3 this gives title (1,3), value (2,3), and the counter becomes 4.
                        oac.RowPosT = 1;
                        oac.ColPosT = _HeadColIndex;
                        oac.RowPos = 2;
                        oac.ColPos = _HeadColIndex;
                        _HeadColIndex++;
                    }
            }
            else
            {
                oac.RowPosT = 1;
                oac.ColPosT = _HeadColIndex;
                oac.RowPos = 2;
                oac.ColPos = _HeadColIndex;
                _HeadColIndex++;

            }
            mCol.Add(oac);
        }
         catch
        {
        }

    }
        public void AddToContent(string fldID, string fldName, string colPos, string startPos, string rowStep, string pType)
        {
            OutputAttr oac = new OutputAttr();
        try
        {
            oac.FldId = fldID;  //fldID
            oac.FldName = fldName;  //fldName 
                oac.CellPos = colPos;  //存储原始值，用于rowstep时位置变换
                if (startPos != string.Empty)
            {
                oac.StartPos = Int32.Parse(startPos);
            }


            if (rowStep != string.Empty)
            {
                oac.RowStep = Int32.Parse(rowStep);
            }
            oac.BackStartPos = oac.StartPos;


            if (pType != string.Empty)
            {
                oac.PType = Int32.Parse(pType);
            }

            if (colPos != string.Empty)
            {
                try
                {
                    // colPos is a dash-separated list such as "2-4-6": the first number, 2,
                    // becomes ColPos and BackColPos and moves the counter to 3, and all three
                    // numbers go into ColSelection.
                    var parts = colPos.Split('-');
                    int len; int i; int t;
                    len = parts.Length;
                    for (i = 0; i < len; i++)
                        {
                            t = Int32.Parse(parts[i]);
                            if (i == 0)
                            {
                                oac.ColPos = t;
                                oac.BackColPos = t;  //初始化为配置位置
                                _ContentColIndex = t + 1;
                            }
                            oac.ColSelection.Add(t);

                        }
                    }
                catch
                    {
                        // After a bad number, ColSelection keeps the values parsed before it, and
                        // ColPos takes the current counter value.
                        oac.ColPos = _ContentColIndex;
                        oac.BackColPos = _ContentColIndex;
                        _ContentColIndex++;
                    }
            }
            else
            {
                oac.ColPos = _ContentColIndex;  
                oac.BackColPos = _ContentColIndex;
                _ContentColIndex++;
            }
            mCol.Add(oac);
        }
        catch
        {
        }

    }
        /// <summary>
        /// Counts through the list to the given position; returns null for a negative index or one
        /// past the end.
        /// </summary>
        public OutputAttr GetValue(int index)
        {
            int i = 0;
            foreach (OutputAttr oac in mCol)
            {
                if (i == index)
                {
                    return oac;
                }
                i++;
            }
            return null;
        }
        /// <summary>
        /// 获取最后一个输出标题的位置
        /// </summary>
        public int GetLastHeadPos()
        {
            // This is one past the column of the most recently placed header, that is, the next
            // free header column, not the last used one.
            return _HeadColIndex;
        }
        public void Init()
        {
            //重置所有配置位置（用于该文件，插入多个表格后重置退回初始值）
            foreach (OutputAttr oac in mCol)
            {
                // Only BackColPos changes here; ColPos and StartPos keep their values.
                oac.BackColPos = oac.ColPos;
              
            }
        }
        public void ResetColPos(int index)
        {
            //重置所有配置位置（用于该文件，插入多个表格后重置退回初始值）
            foreach (OutputAttr oac in mCol)
            {
                // Each entry takes the column its NextColPos gives for index, BackColPos is synced
                // to it, and StartPos goes back to the value saved when the field was added.
                oac.ColPos = oac.NextColPos(index);
                oac.BackColPos = oac.ColPos;
                oac.StartPos = oac.BackStartPos;

            }
        }
    }
}
