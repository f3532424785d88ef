/*
 * Emulates a position-based linked list over List<object>, with positions counting down from the
 * end. The head is the last element, reached from position Count, and the tail is element 0 at
 * position 0. Callers start at GetHeadPosition and call GetNext until the position reaches 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYDATO.A5.CADIntegration.EB.Implement
{
    public class LinkedListBase<T, TCol> : List<object>
    {
        public void AddHead(T i_pItem, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0)] ref int o_lpPosition)
        {
            o_lpPosition = 0;
        }

        public void AddTail(T i_pItem, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0)] ref int o_lpPosition)
        {
            // The returned position equals the new Count, which is also the head position. On an
            // empty list the position becomes 1, and GetNext with 1 returns this item.
            this.Add(i_pItem);
            o_lpPosition = this.Count;
        }

        public T GetAt(int i_pos)
        {
            return (T)this[i_pos];
        }

        public uint GetCount()
        {
            return (uint)(this.Count);
        }

        public T GetHead()
        {
            return (T)this[this.Count - 1];
        }

        public int GetHeadPosition()
        {
            return this.Count;
        }

        public T GetNext(ref int io_pPos)
        {
            // GetNext decrements the position and then reads. With Count 3 and position 3, it
            // reads index 2 and leaves 2; calling it at position 0 would read index -1 and throw.
            io_pPos--;
            return (T)this[io_pPos];
        }

        public T GetPrev(ref int io_pPos)
        {
            // GetPrev reads at the current position and then advances it, so starting from
            // GetTailPosition it reads element 0 first.
            return (T)this[io_pPos++];
        }

        public T GetTail()
        {
            return (T)this[0];
        }

        public int GetTailPosition()
        {
            return 0;
        }

        public bool IsEmpty()
        {
            return this.Count <= 0;
        }
    }
}
