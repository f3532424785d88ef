/*
 * List-view rows that stay bound to a display object: at construction each row subscribes to the
 * object's Deleted and PropertiesChanged events, and it unsubscribes when it is removed from a
 * collection. A deletion removes the row from its list, and a property change asks the owning
 * MetaDataListView to refresh the row. The link variant also refreshes when the link's RoleBObject
 * changes.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using Infragistics.Win.UltraWinListView;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    internal class DisplayDataItem : UltraListViewItem
    {
        public IDisplayObject Data { get; private set; }

        public DisplayDataItem(object name, IDisplayObject data, UltraListViewSubItem[] subitems)
            : base(name, subitems)
        {
            // Data must be assigned before HockEvent runs, because the hook reads it, including
            // the LinkObjectItem override called from this base constructor.
            this.Data = data;
            HockEvent(true);
            this.Tag = data;
        }

        protected virtual void HockEvent(bool flag)
        {
            if (flag)
            {
                Data.Deleted += new EventHandler(Data_Deleted);
                Data.PropertiesChanged += new EventHandler(Data_PropertiesChanged);
            }
            else
            {
                // Fresh delegates unsubscribe correctly because delegates with the same target and
                // method compare equal.
                Data.PropertiesChanged -= new EventHandler(Data_PropertiesChanged);
                Data.Deleted -= new EventHandler(Data_Deleted);
            }
        }

        void Data_Deleted(object sender, EventArgs e)
        {
            if (this.Control != null)
            {
                // Removing the row leads to OnRemovedFromCollection, which detaches the event
                // handlers.
                this.Control.Items.Remove(this);
            }
        }

        protected void Data_PropertiesChanged(object sender, EventArgs e)
        {
            MetaDataListView mdlv = this.Control as MetaDataListView;
            mdlv.RefreshItem(this);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            if (this.IsInEditMode)
            {
                EndEdit(true);
            }
            base.OnRemovedFromCollection(primaryCollection);
            // Unhooking after removal stops a removed row from reacting to later events of its
            // object.
            HockEvent(false);
        }
    }


    internal class LinkObjectItem : DisplayDataItem
    {
        public new IGalvazoLinkObject Data
        {
            get { return base.Data as IGalvazoLinkObject; }
        }

        public LinkObjectItem(object name, IGalvazoLinkObject link, UltraListViewSubItem[] subitems)
            : base(name, link, subitems)
        {
        }

        protected override void HockEvent(bool flag)
        {
            base.HockEvent(flag);
            // The same refresh handler is shared, so a change on either end of the link redraws
            // this row.
            if (flag)
            {
                ((IDisplayObject)Data.RoleBObject).PropertiesChanged += new EventHandler(Data_PropertiesChanged);
            }
            else
            {
                ((IDisplayObject)Data.RoleBObject).PropertiesChanged -= new EventHandler(Data_PropertiesChanged);
            }
        }
    }
}
