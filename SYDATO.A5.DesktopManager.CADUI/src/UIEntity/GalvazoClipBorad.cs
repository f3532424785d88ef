/*
 * Keeps the latest cut, copy or paste of a tree node as the current item, plus a bounded history
 * of earlier items. Each Add pushes the old current into history, trims it, paints the old item's
 * node black and the new one by its clip type, and puts the node's text on the Windows clipboard.
 * Clear and PopupData reuse Add(null).
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.ObjectTree;
using System.Windows.Forms;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// 客户端剪贴板
    /// </summary>
    public class GalvazoClipBorad
    {
        /// <summary>
        /// Holds earlier items, oldest first; each Add removes at most one entry, so its size stays
        /// at RecordCount or below.
        /// </summary>
        private List<GalvazoClipItem> history;//剪粘记录器
        private int m_RecordCount;
        public GalvazoClipBorad()
            : this(1)
        {
        }
        /// <summary>
        /// 客户端剪贴板
        /// </summary>
        /// <param name="maxCount">剪粘板可容纳数据的条数，默认为1(系统剪粘板只保存最新一条数据)</param>
        public GalvazoClipBorad(int maxCount)
        {
            history = new List<GalvazoClipItem>();
            RecordCount = maxCount;
        }
        /// <summary>
        /// 能记录数据的（除最新条数数据外）条数
        /// </summary>
        public int RecordCount { get => m_RecordCount; private set => m_RecordCount = value; }
        /// <summary>
        /// 数据缓冲区是否有数据
        /// </summary>
        public bool HasData
        {
            get { return Current != null && Current.Data != null; }
        }
        /// <summary>
        /// 剪粘(第一次剪切和复制)添加新项
        /// </summary>
        public void Add(GalvazoClipItem item)
        {
            if (Current != null)  //如果有原来数据
            {
                history.Add(Current);//先把原来数据保存到历史记录器
            }

            Current = item;       //再保存当前剪粘数据
            // With RecordCount 1, adding A, B, C leaves history [A], then [A,B], then trims A to
            // leave [B].
            if (history.Count > RecordCount) //如果超过历史记录器数容量
            {
                history.RemoveAt(0);        //移除出历史记录器最前一条数据
            }

            // Last is now the item just replaced, so its node loses the highlight; Last is null
            // when its Data is null.
            if (Last != null)     //如果存在最后一条记录(不一定是数据最后一条记录)，还原其原样式
            {
                Last.Data.ForeColor = System.Drawing.Color.Black;
            }
            if (HasData)         //如果剪切板上有数据，不管是不是第一次剪切板项目，都将对应的样式改为剪切中样式
            {
                switch (Current.ClipType)
                {
                    case EnumClipType.Cut:
                        Current.Data.ForeColor = System.Drawing.Color.Brown;
                        break;
                    case EnumClipType.Copy:
                        Current.Data.ForeColor = System.Drawing.Color.Silver;
                        break;
                    case EnumClipType.Paste:
                        Current.Data.ForeColor = System.Drawing.Color.Blue;
                        break;
                }
                try
                {
                    // Assumes the node is an UltraTreeNode; any failure, including a bad cast, is
                    // swallowed and the in-app item still stands.
                    Clipboard.SetData(DataFormats.StringFormat, ((Infragistics.Win.UltraWinTree.UltraTreeNode)item.Data).Text);
                }
                catch { };
            }
        }
        public void Add(EnumClipType type, TreeNodeBase node)
        {
            Add(new GalvazoClipItem(type, node));
        }
        /// <summary>
        /// 当前新剪切的项
        /// </summary>
        public GalvazoClipItem Current { get; private set; }
        /// <summary>
        /// 历史记录器中最后一项，不一定存在某条数据
        /// </summary>
        public GalvazoClipItem Last { get { return (history.Count > 0 && history[history.Count - 1].Data != null) ? history[history.Count - 1] : null; } }
        /// <summary>
        /// 从剪贴板取出新数据（若当前新剪切数据的Type为“剪切”，将剪切板设为空）
        /// </summary>
        public GalvazoClipItem PopupData()
        {
            GalvazoClipItem temp = Current;
            if (Current.ClipType == EnumClipType.Cut)
            {
                // A cut can be taken once: Add(null) moves the item into history and leaves no
                // current data.
                Add(null);
            }
            return temp;
        }

        public void Clear()
        {
            Add(null);
        }

        public void ClearAll()
        {
            Clear();
            // Clear runs first so the current item is pushed and its colour reset before history
            // is dropped.
            history.Clear();
        }
    }
}
