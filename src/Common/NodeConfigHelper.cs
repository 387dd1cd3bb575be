/*
 * Tells whether this machine is the master node by comparing its name with a configured master
 * name.
 */
using System;

namespace Torrimex.Navsuite.Common
{
    public class NodeConfigHelper
    {
        public static readonly NodeConfigHelper Instance = new NodeConfigHelper();

        public string MasterNode
        {
            get
            {
                // When the variable is unset, this machine's own name is used, so IsMaster is then
                // true.
                return Environment.GetEnvironmentVariable("NAVSUITE_MASTER_NODE") ?? Environment.MachineName;
            }
        }

        public bool IsMaster
        {
            get
            {
                // Case is ignored, so a setting of "bridge1" matches a machine named BRIDGE1.
                return string.Equals(MasterNode, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
