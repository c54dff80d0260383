/*
 * Routes named UI events to handlers that a subclass registers, each keyed by its delegate's
 * method name. StartController stores the view that subclasses use, and OnHandlerEvent looks up
 * the handler by name and calls it.
 */
using System.Collections.Generic;
using Core.View;
using UnityEngine;

namespace Core.Controller
{
    public class UIController : IController
    {
        public delegate void HandlerEvent(Dictionary<string, object> param);

        protected IView View;
        private Dictionary<string, HandlerEvent> listHandlerEvent;


        public UIController()
        {
            if (listHandlerEvent == null) listHandlerEvent = new Dictionary<string, HandlerEvent>();
        }

        public void StartController(IView view)
        {
            View = view;
        }

        public void OnHandlerEvent(string function, Dictionary<string, object> param)
        {
            // An event name with no registered handler is silently ignored.
            if (listHandlerEvent.ContainsKey(function))
            {
                var evt = listHandlerEvent[function];
                evt(param);
            }
        }

        protected void RegisterHandlerEvent(HandlerEvent evt)
        {
            // Dictionary.Add throws if a handler with the same method name is already registered.
            listHandlerEvent.Add(evt.Method.Name, evt);
        }

        protected void UnRegisterHandlerEvent(HandlerEvent function)
        {
            listHandlerEvent.Remove(function.Method.Name);
        }

    }
}
