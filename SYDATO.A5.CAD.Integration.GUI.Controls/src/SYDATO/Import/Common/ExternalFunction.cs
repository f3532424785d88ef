/*
 * Delegate for a native function that takes one pointer and returns one.
 */
using System;

namespace SYDATO.Import.Common
{
    public delegate IntPtr ExternalFunction(IntPtr parameter);
}
