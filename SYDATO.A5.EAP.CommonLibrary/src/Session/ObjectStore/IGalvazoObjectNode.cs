using System;
using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>A node of an object graph: the object and the link that leads to it.</summary>
    public interface IGalvazoObjectNode
    {
        IGalvazoObject Entity { get; }
        IGalvazoLinkObject Link { get; }

        /// <summary>The nodes below this one that have no nodes below them and meet the condition.</summary>
        IEnumerable<IGalvazoObjectNode> GetLeafNodes(Func<IGalvazoObjectNode, bool> condition);
    }
}
