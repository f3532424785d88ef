/*
 * Decides which revision-pad menu items are enabled, based on the row selected in the grid. Each
 * condition casts the caller to MetaDataGrid and, where needed, to FileRevisionPad. A failed cast
 * or a null on the way throws and is caught, so any other kind of caller or selection yields
 * false. The auto-complete command passes the caller through unchanged.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.UTility;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Common;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class FileLinksAutoCompleteCommand : AbstractAutoCompleteCommand
    {
        public override object GetCaller(object caller)
        {
            return caller;
        }
    }

    public class IsRevisionCondition : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        /// <summary>
        /// True only when the selected row's entity is a revision and the pad allows setting
        /// current. A selected iterator gives false.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                if ((caller as MetaDataGrid).SelectedObject == null)
                    return false;

                if (((caller as MetaDataGrid).SelectedObject as RevisionMetaData).Entity is IGalvazoRevision && (caller as FileRevisionPad).EnableSetCurrent)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }

    public class IsIteratorCondition : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        /// <summary>
        /// Unlike IsRevisionCondition, this ignores EnableSetCurrent and looks only at the entity
        /// type.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                if ((caller as MetaDataGrid).SelectedObject == null)
                    return false;

                if (((caller as MetaDataGrid).SelectedObject as RevisionMetaData).Entity is IGalvazoIterator)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
    public class IsNotCurrentIteratorCondition : IConditionEvaluator
    {
        #region IConditionEvaluator Members

        /// <summary>
        /// EnableSetCurrent is checked before the selection, so a pad that disallows it gives false
        /// even with a row selected. Otherwise the result is the negation of IsCurrentIterator.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            try
            {
                if (!(caller as FileRevisionPad).EnableSetCurrent)
                {
                    return false;
                }
                if ((caller as MetaDataGrid).SelectedObject == null)
                    return false;

                bool isCurrentIterator = (caller as FileRevisionPad).IsCurrentIterator;
                return !isCurrentIterator;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
