// Stand-in for the facade that sends a command across the Navsuite network of nodes to the master node's
// data cache server. That network is not rebuilt here: when this node is the master the command runs on its
// own DataCacheServerSingleton; another master node cannot be reached, so the command fails.
using System;
using Torrimex.Navsuite.CommandQueue;
using Torrimex.Navsuite.Common;

namespace Torrimex.Navsuite.DataCacheServer
{
    public static class DataCacheServerFacade
    {
        public static object TryExecuteCommand(ICommand command, out Exception exception)
        {
            if (NodeConfigHelper.Instance.IsMaster)
            {
                return DataCacheServerSingleton.Instance.TryExecuteCommand(command, out exception);
            }

            exception = new InvalidOperationException("The master node " + NodeConfigHelper.Instance.MasterNode + " cannot be reached");
            return null;
        }
    }
}
