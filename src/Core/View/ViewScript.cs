/*
 * Routes UI update commands to registered handler delegates keyed by the handler method's name, so
 * a caller triggers a handler by passing that method's name as the command string to OnUpdateUI.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Core.View {
    /// <summary>
    /// chua cac chuc nang thi hanh cau lenh
    /// kem theo la list cac command theo hanh dong, cac command de duoc update boi bien handle
    /// </summary>
    public class ViewScript : MonoBehaviour, IView {
        /// <summary>
        /// Bien Delegate luu nhung ham cap nhap giao dien
        /// </summary>
        /// <param name="param"></param>
        public delegate void UpdateHandler(Dictionary<string, object> param);
        /// <summary>
        /// Keys are method names alone, so handlers on different objects that have the same method
        /// name share one slot.
        /// </summary>
        private Dictionary<string, UpdateHandler> listUpdateHandler;
        public ViewScript() {
            if (listUpdateHandler == null) {
                listUpdateHandler = new Dictionary<string, UpdateHandler>();
            }
        }
        /// <summary>
        /// viec dang ky chuc nang cap nhat giao dien tren moi scenes
        /// </summary>
        /// <param name="handler"></param>
        public void RegisterUpdater(UpdateHandler handler) {
            // A second registration under a name already present is ignored, and the first handler
            // stays.
            if (!listUpdateHandler.ContainsKey(handler.Method.Name)) {
                listUpdateHandler.Add(handler.Method.Name, handler);
            }
        }
        /// <summary>
        /// vo hieu hoa chuc nang cap nhat
        /// </summary>
        /// <param name="handler"></param>
        public void UnRegisterUpdater(UpdateHandler handler) {
            // Removes by name, so it drops whichever handler holds that name, even one that
            // belongs to another instance.
            if (listUpdateHandler.ContainsKey(handler.Method.Name)) {
                listUpdateHandler.Remove(handler.Method.Name);
            }
        }

        /// <summary>
        /// ham chinh de goi ham cap nhat 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="param"></param>
        public void OnUpdateUI(string command, Dictionary<string, object> param) {
            
            // An unknown command only logs an error; nothing is thrown and no handler runs.
            if (listUpdateHandler.ContainsKey(command)) {
                listUpdateHandler[command].Invoke(param);
            } else {
                Debug.LogError("Not Register delegate " + command);
            }
        }
    }
}
