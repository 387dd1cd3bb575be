/*
 * Event asking nodes to shut down, naming which nodes and how; the main window handles it by
 * closing itself.
 */
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediatorPublishableEvents
{
    public enum NodeTypesToShutdown
    {
        AllNodes
    }

    public enum ShutdownType
    {
        ShutDownApp
    }

    public class ShutdownNodesEventArgs : PublishableEventArgs
    {
        public ShutdownNodesEventArgs(NodeTypesToShutdown nodeTypes, ShutdownType shutdownType)
        {
            NodeTypes = nodeTypes;
            ShutdownType = shutdownType;
        }

        public NodeTypesToShutdown NodeTypes { get; private set; }
        public ShutdownType ShutdownType { get; private set; }
    }
}
