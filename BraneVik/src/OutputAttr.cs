using System;
using System.Collections.Generic;

namespace BraneVik
{
    /// <summary>
    /// 一个输出字段的标题及内容位置
    /// </summary>
    public class OutputAttr
    {
        public string FldId = "";
        public string FldName = "";
        /// <summary>
        /// The configured position text as given: "rT,cT,r,c" for a heading, "c1-c2-c3" for content.
        /// </summary>
        public string CellPos = "";
        public int StartPos;
        public int RowStep;
        public int BackStartPos;
        public int PType;
        public int RowPosT;
        public int ColPosT;
        public int RowPos;
        public int ColPos;
        public int BackColPos;
        /// <summary>
        /// Every column listed in CellPos, in order.
        /// </summary>
        public List<int> ColSelection = new List<int>();

        /// <summary>
        /// The column for the index-th repetition of the field: the index-th column listed in
        /// CellPos, or the current column when the list has no such entry.
        /// </summary>
        public int NextColPos(int index)
        {
            if (index >= 0 && index < ColSelection.Count)
            {
                return ColSelection[index];
            }
            return ColPos;
        }
    }
}
