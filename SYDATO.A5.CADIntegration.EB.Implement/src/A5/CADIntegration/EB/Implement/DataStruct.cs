/*
 * Holds a row of string cells for the EB data-item interface. Each cell is a CDTContent with a
 * content string and an initial-data string, kept in an ArrayList by zero-based position. Status
 * bits 1, 2 and 4 back the hide, merge and delete-3D-part flags. Because m_lStatus is only given
 * its initial 0, those getters return 0. Several setters have empty bodies, so their values are
 * not stored.
 */
namespace SYDATO.A5.CADIntegration.EB.Implement
{
	public class CDTContent
	{
        public CDTContent()
        {
        }
		/// <summary>
		/// Both strings start empty rather than null, which lets GetAt test content against "" and
		/// fall back to the initial data.
		/// </summary>
		public string m_sContent = "";
		public string m_sImpInitData = "";
	}
	public class DataItem : SYDATO.EB.Interop.ICxDataItem
	{
        System.Collections.ArrayList list = new System.Collections.ArrayList();
		public DataItem()
        {
        }
        private uint m_iIndex = 0;
        private int m_lStatus = 0;
        /// <summary>
        /// Only an index that matches an existing position removes anything, so an index past the
        /// end is ignored rather than throwing.
        /// </summary>
        public void DeleteDataAt(uint i_lIndex)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (i_lIndex == i)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
        public string GetAt(uint i_lPos)
        {
            // If a cell's content is "" and its initial data is "A", GetAt returns "A". A position
            // past the end yields "".
            if (list.Count > i_lPos)
            {
                CDTContent pCdtContent = (CDTContent)list[(int)i_lPos]; 
                if (pCdtContent.m_sContent == "")
                    return pCdtContent.m_sImpInitData;
                else
                    return pCdtContent.m_sContent;
            }
            else return ""; ;
        }
        public string GetContentAt(uint i_lPos)
        {
            // This has no bounds check, so a position past the end throws from the ArrayList
            // indexer.
            CDTContent pCdtContent = (CDTContent)list[(int)i_lPos]; 
            return pCdtContent.m_sContent;
        }
        public int GetDel3DPartFlag()
        {
            if ((m_lStatus & 4) == 0)
                return 0;
            else
                return 1;
        }
        public int GetHideItemFlag()
        {
            if ((m_lStatus & 1) == 0)
                return 0;
            else
                return 1;
        }
        public string GetImpInitDataAt(uint i_lPos)
        {
            if (list.Count > i_lPos)
            {
                CDTContent pCdtContent = (CDTContent)list[(int)i_lPos]; 
                return pCdtContent.m_sImpInitData;
            }
            else return "";

        }
        public uint GetIndex() { return m_iIndex; } 
        public int GetMergeItemFlag()
        {
            if ((m_lStatus & 2) == 0)
                return 0;
            else
                return 1;
        }
        /// <summary>
        /// Returns "" and 0 for every column.
        /// </summary>
        public void GetPrefixAndValue(int i_lPnColumn, out string o_pbsPrefix, out int o_plVal)
        {
            o_pbsPrefix = "";
            o_plVal = 0;
        }
        
        public uint GetSize()
        {
            return (uint)list.Count;  
        }
        public void InsertDataAt(uint i_lIndex)
        {
            uint nCount = (uint)list.Count;
            CDTContent pCdtContent;
            // Any index at or past the end appends one cell. With 3 cells and index 5, the new
            // cell lands at position 3.
            if (i_lIndex >= nCount)
            {
                pCdtContent = new CDTContent();
                list.Add(pCdtContent);
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (i_lIndex == i)
                    {
                        pCdtContent = new CDTContent();
                        // Inserting before the existing cell at i shifts it and every later cell
                        // up by one.
                        list.Insert(i, pCdtContent);
                        break;
                    }
                }
            }
        }
        public void ResetSize(uint i_lSize)
        {
            // Discards all cells and their strings, then creates i_lSize empty ones.
            this.list.Clear();
            for (int i = 0; i < i_lSize; i++)
            {
                CDTContent pCdtContent = new CDTContent();
                list.Add(pCdtContent);
            }
        }
        public void SetAt(uint i_lPos, string i_bsVal)
        {
        }
        public void SetContentAt(uint i_lPos, string i_bsVal)
        {
            // Like GetContentAt, this indexes without a bounds check.
            CDTContent pCdtContent = (CDTContent)list[(int)i_lPos]; 
            pCdtContent.m_sContent = i_bsVal;
        }
        public void SetDel3DPartFlag(int lVal)
        {
        }
        public void SetHideItemFlag(int lVal)
        {
        }
        public void SetImpInitDataAt(uint i_lPos, string i_bsVal)
        {
        }
        public void SetIndex(uint  lVal) { m_iIndex = lVal; } 
        public void SetMergeItemFlag(int lVal)
        {
        }
        public void SetValueAt(int i_lPnColumn, int i_lVal)
        {
        }
    }
}
