/*
 * Lets add-in menu entries switch the display mode of whatever object owns them, and enable or
 * disable an entry from a flag on that object. The condition evaluator and the five commands all
 * take the caller or Owner as an IDisplayHandler. The condition reads EnableDisplayPerformance.
 * Each command calls one display method: large icon, tile, small icon, list or details. When the
 * object is not an IDisplayHandler, the condition yields false and each command shows an
 * information message instead of throwing.
 */
using SYDATO.A5.CAD.Integration.GUI.Interface;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    ///  自定义按扭条件
    /// </summary>
    class EnableDisplayPerformanceCondition : IConditionEvaluator
    {
        /// <summary>
        /// Returns the handler's EnableDisplayPerformance flag. A null caller or one of any other
        /// type gives false, because the as-cast yields null.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            IDisplayHandler dis = caller as IDisplayHandler;
            if(dis == null)
            {
                return false;
            }
            return dis.EnableDisplayPerformance;
        }
    }

    /// <summary>
    /// The same cast-and-call pattern repeats in all five commands, so a new display mode needs a
    /// new IDisplayHandler method plus one more class like this.
    /// </summary>
    public class LargeIconDisplayEntity : AbstractMenuCommand
    {
        public override void Run()
        {
            IDisplayHandler dis = Owner as IDisplayHandler;
            if (dis != null)
            {
                dis.LargeIconDisplay();
            }
            else
            {
                // Reached when Owner is null or not an IDisplayHandler, so the menu click is
                // reported to the user rather than ignored.
                SYDATO.A5.Collection.ExMessage.Information("wrong");
            }
        }
    }
    public class TileDisplayEntity : AbstractMenuCommand
    {
        public override void Run()
        {
            IDisplayHandler dis = Owner as IDisplayHandler;
            if (dis != null)
            {
                dis.TileDisplay();
            }
            else
            {
                SYDATO.A5.Collection.ExMessage.Information("wrong");
            }
        }
    }
    public class SmallIconDisplayEntity : AbstractMenuCommand
    {
        public override void Run()
        {
            IDisplayHandler dis = Owner as IDisplayHandler;
            if (dis != null)
            {
                dis.SmallIconDisplay();
            }
            else
            {
                SYDATO.A5.Collection.ExMessage.Information("wrong");
            }
        }
    }
    public class ListDisplayEntity : AbstractMenuCommand
    {
        public override void Run()
        {
            IDisplayHandler dis = Owner as IDisplayHandler;
            if (dis != null)
            {
                dis.ListDisplay();
            }
            else
            {
                SYDATO.A5.Collection.ExMessage.Information("wrong");
            }
        }
    }
    public class DetailsDisplayEntity : AbstractMenuCommand
    {
        public override void Run()
        {
            IDisplayHandler dis = Owner as IDisplayHandler;
            if (dis != null)
            {
                dis.DetailsDisplay();
            }
            else
            {
                SYDATO.A5.Collection.ExMessage.Information("wrong");
            }
        }
    }
}
