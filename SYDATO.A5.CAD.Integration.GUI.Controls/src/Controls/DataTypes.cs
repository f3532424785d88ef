using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    #region enums

    /// <summary>
    /// View is 0, so an unset mode reads as View.
    /// </summary>
    public enum EnumMode
    {
        View,
        NewChildAndLink,
        NewLink,
        Update
    }
    /// <summary>
    /// State of the control
    /// </summary>
    public enum EnumControlState
    {
        Default,
        Read,
        Write
    }

    /// <summary>
    /// Values start at 1, so a zero value is not a valid operation type.
    /// </summary>
    public enum EnumObjectManagerEventType
    {
        Insert = 1,
        Update = 2,
        Delete = 3
    }

    #endregion

    internal interface IGalvazoAttributeUI 
    {
        bool IsValidated { get; set; }
        EnumControlState State { get; set; }
        GalvazoUIAttribute UIAttribute { get; }
        void Initialize();
    }
    #region TreeNode

    /// <summary>
    /// node status storaged for retriving
    /// </summary>
    public struct NodeState
    {
        /// <summary>
        /// node's view status
        /// </summary>
        public bool Selected;
        /// <summary>
        /// node's expand status
        /// </summary>
        public bool Expanded;
        /// <summary>
        /// node's display text
        /// </summary>
        public string Text;
    }

    /// <summary>
    /// define the icon size
    /// </summary>
    public enum IconSize
    {
        /// <summary>
        /// Values are pixel sizes, for example Medium is 32.
        /// </summary>
        Small = 16,
        Medium = 32,
        Large = 48
    }

    /// <summary>
    /// icon list group
    /// </summary>
    public enum IconGroup
    {
        /// <summary>
        /// Members after Calendar count up from 0, so Machines is 8.
        /// </summary>
        Calendar = 0,
        Customers,
        Employees,
        Orders,
        OrderDetails,
        Products,
        Exit,
        ViewStyle,
        Machines
    }

    public enum FontStates
    {
        /// <summary>
        /// Read is 0 and the rest count up from there, so UnreadCounter is 6.
        /// </summary>
        Read=0,
        Unread,
        Flag,
        Referrer,
        Error,
        NewComments,
        UnreadCounter
    }
    #endregion
}
