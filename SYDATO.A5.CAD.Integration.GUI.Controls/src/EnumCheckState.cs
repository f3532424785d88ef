/*
 * Models a file's check-out state as a fixed set of shared instances, each wrapping one integer
 * code, instead of a C# enum. Callers can use the static readonly instances or compare State with
 * the Int constants, and ToString turns each code into its Chinese display label.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 检出状态
    /// </summary>
    public class EnumCheckState
    {
        /// <summary>
        /// 状态值
        /// </summary>
        public int State { get; private set; }

        #region 静态成员

        #region 静态常量
        /// <summary>
        /// 未知状态 = -5
        /// </summary>
        public const int IntUnKnown = -5;

        /// <summary>
        /// 检入
        /// </summary>
        /// <remarks>
        /// 检入 = 0
        /// </remarks>
        public const int IntCheckedIn = 0;

        /// <summary>
        /// 本地检出
        /// </summary>
        /// <remarks>
        /// 本地检出 = 5
        /// </remarks>
        public const int IntCheckedOutByMyselfInThisComputer = 5;

        /// <summary>
        /// 异地检出
        /// </summary>
        /// <remarks>
        /// 异地检出 = 10
        /// </remarks>
        public const int IntCheckedOutByMyselfInOtherComputer = 10;

        /// <summary>
        /// 他人检出
        /// </summary>
        /// <remarks>
        /// 他人检出 = 15
        /// </remarks>
        public const int IntCheckedOutByOther = 15;
        #endregion

        /// <summary>
        /// 未知状态
        /// </summary>
        public static readonly EnumCheckState UnKnown = new EnumCheckState(EnumCheckState.IntUnKnown);

        /// <summary>
        /// 检入
        /// </summary>
        public static readonly EnumCheckState CheckedIn = new EnumCheckState(EnumCheckState.IntCheckedIn);

        /// <summary>
        /// 本地检出
        /// </summary>
        public static readonly EnumCheckState CheckedOutByMyselfInThisComputer = new EnumCheckState(EnumCheckState.IntCheckedOutByMyselfInThisComputer);

        /// <summary>
        /// 异地检出        
        /// </summary>
        public static readonly EnumCheckState CheckedOutByMyselfInOtherComputer = new EnumCheckState(EnumCheckState.IntCheckedOutByMyselfInOtherComputer);

        /// <summary>
        /// 他人检出
        /// </summary>
        public static readonly EnumCheckState CheckedOutByOther = new EnumCheckState(EnumCheckState.IntCheckedOutByOther);

        #endregion


        /// <summary>
        /// Private, so the five static fields are the only instances; with State's private setter,
        /// each instance's code stays fixed.
        /// </summary>
        private EnumCheckState(int state)
        {
            State = state;
        }

        public override string ToString()
        {
            switch (State)
            {
                // The cases use the const ints, so an instance holding 10 returns "异地检出".
                case IntUnKnown:
                    return "未知状态";

                case IntCheckedIn:
                    return "检入";

                case IntCheckedOutByMyselfInThisComputer:
                    return "本地检出";

                case IntCheckedOutByMyselfInOtherComputer:
                    return "异地检出";

                case IntCheckedOutByOther:
                    return "他人检出";

                // Any other code, such as 3, gets the same label as IntUnKnown (-5), so the text
                // cannot tell an unexpected value from the unknown state.
                default:
                    return "未知状态";
            }
        }
    }
}
