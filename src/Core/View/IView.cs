using UnityEngine;
using System.Collections.Generic;

namespace Core.View
{
    public interface IView
    {
        /**
         * @param string function A function name which needs Update UI for view
         * @param Dictionary param Parameters send for view
         */
        void OnUpdateUI(string function, Dictionary<string, object> param);
    }
}
