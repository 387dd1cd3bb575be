// Stand-in for the tracker of the master node's status on the Navsuite network of nodes, which is not rebuilt
// here: the master is ready when it is this node, and never seen ready when it is another.
using Torrimex.Navsuite.Common;

namespace Torrimex.Navsuite.ServerStatusTracking
{
    public enum MasterAvailability
    {
        NotReady,
        Ready
    }

    public class MasterAvailabilityHandler
    {
        public static readonly MasterAvailabilityHandler Instance = new MasterAvailabilityHandler();

        public MasterAvailability MasterAvailability
        {
            get
            {
                return NodeConfigHelper.Instance.IsMaster ? MasterAvailability.Ready : MasterAvailability.NotReady;
            }
        }
    }
}
