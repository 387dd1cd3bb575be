/*
 * Process-wide publish/subscribe hub. It finds, by reflection, each subscriber's public
 * HandleEvent method that accepts the event's type and calls it. Controls flagged for the UI
 * thread get the call queued with BeginInvoke; all other subscribers run at once on the publishing
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torrimex.Navsuite.EventMediatorInterface;

namespace Torrimex.Navsuite.EventMediator
{
    public static class EventMediatorFacade
    {
        private static readonly Dictionary<object, bool> _Subscribers = new Dictionary<object, bool>();

        public static void Subscribe(object subscriber, bool onUiThread)
        {
            // Subscribing again only updates the flag.
            _Subscribers[subscriber] = onUiThread;
        }

        public static void Unsubscribe(object subscriber)
        {
            _Subscribers.Remove(subscriber);
        }

        public static void Publish(PublishableEventArgs publishedEvent)
        {
            // Iterating a snapshot lets handlers subscribe or unsubscribe while the loop runs.
            foreach (KeyValuePair<object, bool> subscriber in _Subscribers.ToArray())
            {
                MethodInfo handler = subscriber.Key.GetType().GetMethod("HandleEvent", new[] { publishedEvent.GetType() });
                if (handler == null)
                {
                    continue;
                }

                Action handle = () => handler.Invoke(subscriber.Key, new object[] { publishedEvent });
                Control control = subscriber.Key as Control;
                if (subscriber.Value && control != null)
                {
                    control.BeginInvoke(handle);
                }
                else
                {
                    // Exceptions thrown here arrive wrapped in TargetInvocationException and end
                    // delivery to the remaining subscribers.
                    handle();
                }
            }
        }
    }
}
