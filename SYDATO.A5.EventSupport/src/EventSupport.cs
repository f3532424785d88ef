/*
 * Turns calls on an interface T into broadcasts to a list of listeners. EventSupport builds a
 * Castle DynamicProxy for T with no target and hands out that proxy as EventSender. Every call on
 * the proxy goes to EventRaiseInterceptor, which invokes the same method, with the same arguments,
 * on each registered handler. When a handler throws, the call is queued and a Windows Forms timer
 * retries it about once a second. A call that fails again is dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Castle.DynamicProxy;
using System.Xml.Serialization;


namespace SYDATO.A5.EventSupport
{
    [Serializable]
    public class EventSupport<T> where T : class
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public EventSupport()
            : this(false)
        {

        }

        /// <summary>
        /// 事件处理器
        /// </summary>
        private EventRaiseInterceptor<T> Supporter = new EventRaiseInterceptor<T>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="checktype">是否检查类型相等</param>
        public EventSupport(bool checktype)
        {
            this.Supporter.CheckType = checktype;
            // The proxy shares this Supporter, so handlers added or removed later take effect on
            // the next call through EventSender.
            this.EventSender = CreateProxy();
        }
        private T _Sender;

        [XmlIgnore]
        public virtual T EventSender
        {
            get { return _Sender; }
            private set { _Sender = value; }
        }

        public virtual T CreateProxy()
        {
            ProxyGenerator generator = new ProxyGenerator();
            // T must be an interface. The proxy has no implementation behind it, so every member
            // call on it reaches Intercept.
            return generator.CreateInterfaceProxyWithoutTarget<T>(this.Supporter);
        }

        public virtual void AddEventHandler(T handler)
        {
            if (null != handler)
            {
                // Handlers already in the list are skipped, so a call reaches each distinct
                // handler once.
                if (!Supporter.EventHandlers.Contains(handler))
                {
                    this.Supporter.EventHandlers.Add(handler);
                }
            }
        }
        public virtual void RemoveEventHandler(T handler)
        {

            if (null != handler)
            {
                if (this.Supporter.EventHandlers.Contains(handler))
                {
                    Supporter.EventHandlers.Remove(handler);
                }
            }


        }

        public void ClearEventHandler()
        {
            Supporter.EventHandlers.Clear();
        }


    }

    public class EventRaiseInterceptor<T> : IInterceptor where T : class
    {
        private Timer timer;

        /// <summary>
        /// Holds calls that failed and are waiting to be retried, in the order they failed.
        /// </summary>
        private List<IInvocation> taskList;

        private delegate object InvokeDelegate(object obj, object[] arguments);
        /// <summary>
        /// 构造函数
        /// </summary>
        public EventRaiseInterceptor()
        {
            this.EventHandlers = new List<T>();
            timer = new Timer();
            // The interval is in milliseconds. A Forms timer raises Tick through the message loop,
            // so retries run only while that loop is pumping.
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            taskList = new List<IInvocation>();
        }


        /// <summary>
        /// 是否需要检查类型
        /// </summary>
        private bool checkType;
        /// <summary>
        /// 事件处理者
        /// </summary>
        private List<T> eventHandlers;

        public bool CheckType
        {
            get { return checkType; }
            set { checkType = value; }
        }


        public List<T> EventHandlers
        {
            get { return eventHandlers; }
            set { eventHandlers = value; }
        }

        public void Intercept(IInvocation invocation)
        {
            try
            {
                // Handlers run from a snapshot, so they can add or remove handlers during the call
                // without breaking the loop.
                List<T> copy = new List<T>();
                copy.AddRange(this.EventHandlers);

                foreach (T t in copy)
                {
                    if (this.CheckType)
                    {
                        // Handlers whose runtime type does not implement the method's declaring
                        // type are skipped.
                        if (invocation.Method.DeclaringType.IsAssignableFrom(t.GetType()))
                        {
                            // ReturnValue is overwritten for each handler, so the caller gets the
                            // last handler's result. If no handler runs, it is left unset.
                            invocation.ReturnValue = invocation.Method.Invoke(t, invocation.Arguments);
                        }
                    }
                    else
                    {
                        invocation.ReturnValue = invocation.Method.Invoke(t, invocation.Arguments);
                    }
                }

                copy.Clear();

                // A queued call that now succeeds leaves the queue, and the timer stops once the
                // queue is empty.
                if (taskList.Contains(invocation))
                {
                    taskList.Remove(invocation);
                    if (taskList.Count == 0) timer.Enabled = false;
                }
            }
            catch(System.Reflection.TargetInvocationException)
            {
                // When a listener throws, the whole call is queued and retried once later;
                // listeners that already ran are called again on that retry.
                if (!taskList.Contains(invocation))
                {
                    taskList.Add(invocation);
                    if (!timer.Enabled) timer.Enabled = true;
                }
                else
                {
                    // A call that was already queued has failed twice, so it is dropped.
                    taskList.Remove(invocation);
                    if (taskList.Count == 0) timer.Enabled = false;
                }
            }
            catch
            { }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Debug.WriteLine("EventSupport: retry to invocation.");

            // Each tick retries only the head of the queue. For example, three queued calls take
            // about three seconds to drain.
            if (taskList.Count == 0)
            {
                timer.Enabled = false;
            }
            else Intercept(taskList[0]);

        }
    }
}
