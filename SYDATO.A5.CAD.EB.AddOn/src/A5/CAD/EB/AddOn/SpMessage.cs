/*
 * Holds message fields as plain auto-properties with no logic. SpMessage exposes them only through
 * explicit ICxMessage members, using 64-bit handle and parameter types, while ISpMessage declares
 * a narrower set with 32-bit types.
 */
using SYDATO.EB.Interop;

namespace SYDATO.A5.CAD.EB.AddOn
{
    internal interface ISpMessage
    {
        int hWnd { get; set; }
        int lParam { get; set; }
        uint Message { get; set; }
        string SourceID { get; set; }
        string sParam { get; set; }
        object varParam { get; set; }
        uint wParam { get; set; }
    }
    public class SpMessage : ICxMessage
    {
        bool ICxMessage.IsRespondInNoActive { get; set; }
        uint ICxMessage.Message { get; set; }
        string ICxMessage.SourceID { get; set; }
        long ICxMessage.hWnd { get; set; }
        long ICxMessage.lParam { get; set; }
        string ICxMessage.sParam { get; set; }
        object ICxMessage.varParam { get; set; }
        ulong ICxMessage.wParam { get; set; }
    }
}
