/*
 * Handles drag-and-drop callbacks from the host through COM, wrapping each host data object in a
 * Windows Forms DataObject to read the dragged data. There are two groups of handlers. DragEnter,
 * DragOver, DragLeave and Drop take only key state and point. The OnDrag* handlers also receive
 * the host document and drop region, and report their outcome through out parameters. Drop shows
 * any non-blank dropped text in a message box. OnDrop only checks for text that starts with "@:".
 * The leave handlers and the drop paths that get past their checks set the mouse cursor back to
 * the default.
 */
using System;
using System.Runtime.InteropServices;
using SYDATO.EB.Interop;
using System.Windows.Forms;
using IDataObject = SYDATO.EB.Interop.IDataObject;


namespace SYDATO.A5.CAD.EB.AddOn
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("39781554-0550-4157-8DF4-6593FD2DED98")]
    public class ClsDragDrop
    {
        int count = 0;

        public ClsDragDrop()
        {
        }

        public void DragEnter(IDataObject pDataObj, uint grfKeyState, _POINTL pt, ref uint pdwEffect)
        {
            DataObject DataInfo = new DataObject(pDataObj);
            // The data is kept only if the returned object is a string array; a null or empty
            // result returns at once and leaves pdwEffect unchanged.
            string[] strCompID = DataInfo.GetData(DataFormats.UnicodeText, false) as string[];
            if ((strCompID == null) || (strCompID.Length == 0))
            {
                return;
            }
        }

        public void DragOver(uint grfKeyState, _POINTL pt, ref uint pdwEffect)
        {
        }

        public void DragLeave()
        {
            Cursor.Current = Cursors.Default;
        }

        public void Drop(IDataObject pDataObj, uint grfKeyState, _POINTL pt, ref uint pdwEffect)
        {
            DataObject DataInfo = new DataObject(pDataObj);
            // With autoConvert false, only data stored in exactly the Text format is found; null
            // or whitespace-only text ends the call with no message and no cursor change.
            string strShow = DataInfo.GetData(DataFormats.Text, false) as string;
            if ((strShow == null) || (strShow.Trim().Length == 0))
            {
                return;
            }
            // The message box is modal, so the cursor reset below runs only after the user closes
            // it.
            MessageBox.Show(strShow);
            Cursor.Current = Cursors.Default;
        }

        public uint GetInnerReactor()
        {
            throw new NotImplementedException();
        }

        public void OnDragEnter(IDataObject i_pDataObject, uint i_dwKeyState, int i_lPointX, int i_lPointY, ICxDocument i_ipDocument, DROPREGION i_eRegion, out uint o_pdwDropEffect)
        {
            // The effect is zero for every position and every kind of data; OnDragOver does the
            // same.
            o_pdwDropEffect = 0;
        }

        public void OnDragLeave(ICxDocument i_ipDocument, DROPREGION i_eRegion)
        {
            Cursor.Current = Cursors.Default;
        }

        public void OnDragOver(IDataObject i_pDataObject, uint i_dwKeyState, int i_lPointX, int i_lPointY, ICxDocument i_ipDocument, DROPREGION i_eRegion, out uint o_pdwDropEffect)
        {
            o_pdwDropEffect = 0;
        }

        public void OnDrop(IDataObject i_pDataObject, uint i_dwDropEffect, int i_lPointX, int i_lPointY, ICxDocument i_ipDocument, DROPREGION i_eRegion, out int o_pbSuccess)
        {
            // The out parameter is set first so every return path, including the early ones,
            // reports zero.
            o_pbSuccess = 0;

            DataObject DataInfo = new DataObject(i_pDataObject);
            string strShow = DataInfo.GetData(DataFormats.Text, false) as string;
            if ((strShow == null) || (strShow.Trim().Length == 0))
            {
                return;
            }
            // Only text starting with "@:" reaches the cursor reset; o_pbSuccess stays zero either
            // way.
            if (!strShow.StartsWith(@"@:"))
            {
                return;
            }
            Cursor.Current = Cursors.Default;

        }

        public void PutInnerReactor(uint i_pCrxReactor)
        {

        }

        public void RemoveInnerReactor()
        {

        }
    }

}
