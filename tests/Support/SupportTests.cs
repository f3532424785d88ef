/*
 * Tests two helper libraries: EventSupport<T>, whose EventSender passes calls on T to the
 * registered handlers, and LangHelper's string lookup. IRaised and its two implementations record
 * which events each handler receives. One of them fails on purpose so the retry timer has work to
 * do.
 */
using System.Collections.Generic;
using SYDATO.A5.EventSupport;
using SYDATO.A5.LanguageHelper;
using Xunit;

namespace SYDATO.Tests.Support
{
    public interface IRaised
    {
        /// <summary>
        /// Returns an int so the tests can see which handler's answer the sender passes back.
        /// </summary>
        int Raise(string what);
    }

    public class SupportTests
    {
        private class Listener : IRaised
        {
            /// <summary>
            /// The events this listener received, in order of arrival.
            /// </summary>
            public readonly List<string> Heard = new List<string>();
            private readonly int answer;
            public Listener(int answer) { this.answer = answer; }
            public int Raise(string what) { Heard.Add(what); return answer; }
        }

        /// <summary>Fails on "saved" always, on "closed" the first time only.</summary>
        private class Failing : IRaised
        {
            private bool closedOnce;
            public int Raise(string what)
            {
                // closedOnce starts false, so any event before the first closed also throws. Trace
                // for saved, closed, saved, closed: throw, throw (flag set), throw, return 0.
                if (what == "saved" || !closedOnce) { closedOnce |= what == "closed"; throw new System.InvalidOperationException(what); }
                return 0;
            }
        }

        [Fact]
        public void EventSupportCallsEveryHandlerOnce()
        {
            var support = new EventSupport<IRaised>();
            var first = new Listener(1);
            var second = new Listener(2);
            support.AddEventHandler(first);
            support.AddEventHandler(second);
            // first is added twice. The assertions expect it to be called once and to be removed
            // by a single RemoveEventHandler.
            support.AddEventHandler(first);

            var result = support.EventSender.Raise("saved");

            Assert.Equal(new[] { "saved" }, first.Heard);
            Assert.Equal(new[] { "saved" }, second.Heard);
            // The result is 2, which is second's answer; it is not the sum 3 and not first's 1.
            Assert.Equal(2, result);

            support.RemoveEventHandler(first);
            support.EventSender.Raise("closed");
            Assert.Single(first.Heard);
        }

        [Fact]
        public void EventSupportRetriesAFailedCallOnceAndThenTheNextQueuedCall()
        {
            var support = new EventSupport<IRaised>();
            var first = new Listener(1);
            support.AddEventHandler(first);
            support.AddEventHandler(new Failing());

            support.EventSender.Raise("saved");
            support.EventSender.Raise("closed");
            // Three ticks of the retry timer, made here: under Mono a Windows Forms timer does not
            // tick reliably in a test process that has run other message loops.
            var hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The private field Supporter and its private timer_Tick are reached by name, so
            // renaming either one breaks this test.
            var interceptor = typeof(EventSupport<IRaised>).GetField("Supporter", hidden).GetValue(support);
            for (int i = 0; i < 3; i++)
                interceptor.GetType().GetMethod("timer_Tick", hidden).Invoke(interceptor, new object[] { null, System.EventArgs.Empty });

            // The exact list means first hears each event once more after the ticks, and nothing
            // beyond that.
            Assert.Equal(new[] { "saved", "closed", "saved", "closed" }, first.Heard);
        }

        [Fact]
        public void LangHelperTurnsStoredBackslashNIntoLineBreaks()
        {
            // The expected text holds \r\n where the stored string has a backslash-n.
            Assert.Equal("外观3D文档不能删除，确定要从PDM删除该外观3D文档文件吗?\r\n此操作不能恢复，是否继续?", LangHelper.GetString("Facade3DConfirm"));
            Assert.Equal("SYDATO 登录", LangHelper.GetString("CADLogin"));
        }
    }
}
