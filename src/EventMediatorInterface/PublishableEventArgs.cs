/*
 * Base type for events sent through the event mediator.
 */
using System;

namespace Torrimex.Navsuite.EventMediatorInterface
{
    public abstract class PublishableEventArgs : EventArgs
    {
    }
}
