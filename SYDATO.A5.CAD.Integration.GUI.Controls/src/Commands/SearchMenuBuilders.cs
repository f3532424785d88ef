/*
 * Builds two search submenus for an owner that handles search conditions. One lists each
 * configured searchable class, and a click resets the search UI to that class. The other lists
 * each saved personal search, and a click loads its stored condition. Each item gets its own
 * handler object holding the owner and the chosen class or setting. An owner of any other type
 * gets an empty submenu.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary;
using System.Collections.Generic;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.UTility;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class SearchByClassBuilder : ISubmenuBuilder
    {
        #region ISubmenuBuilder 成员

        /// <summary>
        /// Holds the pad and class for one item; Click calls InitUI with that class.
        /// </summary>
        private class EventHanlderWrapper
        {
            private ISearchConditionHanlder Pad;
            private string Text;
            private EAP.CommonLibrary.MetaInfo.IGalvazoClassBase mClass;

            public EventHanlderWrapper(ISearchConditionHanlder pad, EAP.CommonLibrary.MetaInfo.IGalvazoClassBase mclass, string text)
            {
                this.mClass = mclass;
                this.Pad = pad;
                Text = text;
            }

            public void Action(object sender, EventArgs e)
            {
                Pad.InitUI(this.mClass);
            }
        }

        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> result = new List<ToolStripItem>();
            if (!(owner is ISearchConditionHanlder))
            {
                return result.ToArray();
            }

            // A null list from SearchConfigUtility gives an empty submenu.
            List<string> classes = SearchConfigUtility.Instance.GetSearchClasses();
            if (classes != null)
            {
                foreach (string each in classes)
                {
                    // Each configured name is resolved through the current session's metadata. The
                    // label puts the class name in brackets before its external name, so a class
                    // Part with external name Part Drawing shows as "[Part] Part Drawing".
                    var mclass = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(each);
                    var name = "[" + mclass.ClassName + "] " + mclass.ExternalName;
                    ToolStripMenuItem item = new ToolStripMenuItem(name);
                    EventHanlderWrapper handler = new EventHanlderWrapper(owner as ISearchConditionHanlder, mclass, name);
                    item.Click += handler.Action;
                    result.Add(item);
                }
            }

            return result.ToArray();
        }

        #endregion
    }

    public class PersonalSearchBuilder : ISubmenuBuilder
    {
        #region ISubmenuBuilder 成员

        private class EventHanlderWrapper
        {
            public EventHanlderWrapper(ISearchConditionHanlder pad, MetaData setting)
            {
                Pad = pad;
                Setting = setting;
            }

            private ISearchConditionHanlder Pad
            {
                get;
                set;
            }

            private MetaData Setting
            {
                get;
                set;
            }

            public void Action(object sender, EventArgs e)
            {
                this.Pad.InitCondition(this.Setting);
            }
        }
        public ToolStripItem[] BuildSubmenu(Codon codon, object owner)
        {
            List<ToolStripItem> result = new List<ToolStripItem>();
            if (!(owner is ISearchConditionHanlder))
            {
                return result.ToArray();
            }
            // The shared SerachConfigs is cleared and then refilled from local storage before its
            // keys are read. Each build of the menu therefore lists the saved searches as loaded
            // at that moment.
            SearchConfigUtility.Instance.SerachConfigs.Clear();
            UltraSearchPad.Instance.LoadPersonalSearchFromLocal();
            var keys = SearchConfigUtility.Instance.SerachConfigs.Keys;
            foreach (string each in keys)
            {
                // Each key becomes the label, and the stored value is passed to InitCondition as
                // MetaData. An entry of another type becomes null under the as cast.
                MetaData setting = SearchConfigUtility.Instance.SerachConfigs.GetValue(each) as MetaData;
                ToolStripMenuItem item = new ToolStripMenuItem(each);
                EventHanlderWrapper handler = new EventHanlderWrapper(owner as ISearchConditionHanlder, setting);
                item.Click += handler.Action;
                result.Add(item);
            }
            return result.ToArray();
        }

        #endregion
    }
}
