/*
 * Contract for a controller that is started with the view it drives.
 */
using Core.View;
using UnityEngine;

namespace Core.Controller{
    public interface IController
    {
        void StartController(IView view);
    }
}
