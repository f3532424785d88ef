/*
 * Wraps a desktop control so that a non-generic sort can order controls by their LoadingSort
 * value, compared through Comparer.Default.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SYDATO.A5.DesktopManager.Common.Interface;

namespace SYDATO.A5.DesktopManager.Helper
{
    internal class SortedDesktopControl:IComparable
    {
        private IDesktopControl mDesktopControl = null;
        public SortedDesktopControl(IDesktopControl desktopControl)
        {
            mDesktopControl = desktopControl;
        }

        public IDesktopControl DesktopControl
        {
            get
            {
                return mDesktopControl;
            }
        }

        #region IComparable 成员

        /// <summary>
        /// Explicit implementation, so this is reached only through IComparable, as by
        /// ArrayList.Sort.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {

            SortedDesktopControl targetObj= obj as SortedDesktopControl;
            // Ascending order: LoadingSort 1 against 3 gives a negative result, so the control
            // with 1 comes first.
            return Comparer.Default.Compare(this.DesktopControl.LoadingSort, targetObj.DesktopControl.LoadingSort);
        }
        #endregion
    }
}
