using System;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// One attribute of an object as the editor's controls see it: its value (read from and
    /// written to the object), whether it may be written, and the control state (read or write).
    /// </summary>
    public class GalvazoUIAttribute
    {
        private EnumControlState state;
        private object galvazoValue;

        public GalvazoUIAttribute(IGalvazoObjectBase entity, IGalvazoClassAttribute attribute, EnumControlState state)
        {
            Entity = entity;
            Attribute = attribute;
            this.state = state;
        }

        public IGalvazoObjectBase Entity { get; private set; }

        public IGalvazoClassAttribute Attribute { get; private set; }

        public string Name { get { return Attribute.Name; } }

        /// <summary>Whether the attribute may be written at all (not read-only, not a system attribute).</summary>
        public bool CanWrite { get { return !Attribute.ReadOnly; } }

        public EnumControlState State
        {
            get { return state; }
            set
            {
                state = value;
                if (GalvazoUIStateChanged != null) GalvazoUIStateChanged(this, EventArgs.Empty);
            }
        }

        public object GalvazoValue { get { return galvazoValue; } }

        /// <summary>The value the user entered; it is written to the object on Save.</summary>
        public void SetGalvazoValue(object value)
        {
            galvazoValue = value;
            Changed = true;
            if (GalvazoValueChanged != null) GalvazoValueChanged(this, EventArgs.Empty);
        }

        public bool Changed { get; private set; }

        /// <summary>Reads the value from the object and tells the control its state and value.</summary>
        public void Initialize()
        {
            galvazoValue = Entity == null ? null : Entity.GetValue(Name);
            Changed = false;
            if (GalvazoUIStateChanged != null) GalvazoUIStateChanged(this, EventArgs.Empty);
            if (GalvazoValueChanged != null) GalvazoValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Writes a changed value back to the object.</summary>
        public void Save()
        {
            if (Changed && CanWrite && Entity != null)
                Entity.SetValue(Name, galvazoValue);
            Changed = false;
        }

        public event EventHandler GalvazoUIStateChanged;

        public event EventHandler GalvazoValueChanged;
    }
}
