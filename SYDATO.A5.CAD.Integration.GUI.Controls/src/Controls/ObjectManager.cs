using System;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// define event handler 
    /// </summary>
    public delegate void BeforeObjectManagerEventHandler(BeforeObjectManagerArgs e);

    /// <summary>
    /// The after event carries the operation type and property change details. It has no Cancel
    /// flag.
    /// </summary>
    public delegate void AfterObjectManagerEventHandler(AfterObjectManagerArgs e);

    /// <summary>
    /// 对对象管理类在操作之前事件参数的定义
    /// </summary>
    public class BeforeObjectManagerArgs : EventArgs
    {
            /// <summary>
            /// Cancel starts false. A handler sets it to true to stop the operation.
            /// </summary>
            public BeforeObjectManagerArgs()
            {
                Cancel = false;
            }
            /// <summary>
            /// newValue is unsigned, while OldValue is untyped.
            /// </summary>
            public uint newValue;
            /// <summary>
            /// 是否取消操作
            /// </summary>
            public bool Cancel;

            /// <summary>
            /// old value
            /// </summary>
            public object OldValue;
    }

    /// <summary>
    /// 对对象管理类在操作之后事件参数的定义
    /// </summary>
    public class AfterObjectManagerArgs : EventArgs
    {
            /// <summary>
            /// operate type of the class
            /// </summary>
            public EnumObjectManagerEventType OperateType;
            public uint newValue;
            /// <summary>
            /// property changed event args
            /// </summary>
            public IGalvazoPropertyChangedEventArgs PropertyChangedArgs;
            /// <summary>
            /// old value
            /// </summary>
            public object OldValue;
    }
}
