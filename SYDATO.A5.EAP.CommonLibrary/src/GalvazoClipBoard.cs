using System.Collections.Generic;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>What a clipboard item is for: copy, cut (move) or paste as reference.</summary>
    public enum EnumClipType
    {
        EnumCopy,
        EnumCut,
        EnumReferenced
    }

    /// <summary>One object put on the add-on's clipboard, with what it was put there for.</summary>
    public class GalvazoClipItem
    {
        public GalvazoClipItem(EnumClipType clipType, IDisplayObject data)
        {
            ClipType = clipType;
            Data = data;
        }

        public EnumClipType ClipType { get; private set; }

        public IDisplayObject Data { get; private set; }
    }

    /// <summary>The add-on's clipboard (EAPEntry.ClipBorad): Current is the item added last.</summary>
    public class GalvazoClipBoard
    {
        private readonly List<GalvazoClipItem> mItems = new List<GalvazoClipItem>();

        public void Add(GalvazoClipItem item) { mItems.Add(item); }

        public void ClearAll() { mItems.Clear(); }

        public GalvazoClipItem Current { get { return mItems.Count == 0 ? null : mItems[mItems.Count - 1]; } }
    }
}
