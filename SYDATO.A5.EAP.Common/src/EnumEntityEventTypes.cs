/*
 * Names the four entity broadcast moments, valued 0 to 3 in declared order.
 */
namespace SYDATO.A5.EAP.Common
{
    public enum EnumEntityEventTypes
    {
        UpdateBefore,
        UpdateAfter,
        DeleteBefore,
        DeleteAfter
    }
}
