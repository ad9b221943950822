/*
 * Holds badge nodes by id in one lazily created shared instance and resolves ids to nodes for the
 * tree walks in RedPoint.
 */
using System.Collections.Generic;

namespace UtilRp
{
    public class RedPointManager
    {
        static RedPointManager singleton = null;
        public static RedPointManager Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new RedPointManager();
                }
                return singleton;
            }
        }

        /// <summary>
        /// Registry keyed by node id. GetRedPointById returns null for an id that was never added.
        /// </summary>
        Dictionary<NodeId, RedPoint> redPoints = new Dictionary<NodeId, RedPoint>();

        public void Init()
        {

        }

        public void AddRedPoint(NodeId selfNode, NodeId parentNodes = NodeId.None)
        {
            // A duplicate id is ignored, so the first parent given wins. The node is constructed,
            // and linked to its parent, before it is stored.
            if (!redPoints.ContainsKey(selfNode))
            {
                RedPoint redPoint = new RedPoint(selfNode, parentNodes);
                redPoints.Add(selfNode, redPoint);
            }
        }

        public RedPoint GetRedPointById(NodeId id)
        {
            RedPoint rp;
            redPoints.TryGetValue(id, out rp);
            return rp;
        }
    }

}
