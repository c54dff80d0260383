/*
 * Fills a pair of UI texts with a fixed exit-game prompt, and hands out one entry from a link list
 * chosen by index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Core.Adapter
{
    public class MoreGame : IAdapter
    {
        private bool isConnection;

        private int index;

        private string linkDefault = string.Empty;

        private string nameDefault = "abv";

        private string[] listLink =
        {
            string.Empty
        };

        private string[] listName =
        {
            string.Empty
        };


        #region getset

        public bool IsConnection
        {
            get => isConnection;
            private set => isConnection = value;
        }

        #endregion

        #region others

        public void ShowMoreGame(Text titler, Text content)
        {
            titler.text = "Exit Game";
            content.text = "Do you want exit game?";
        }

        /// <summary>
        /// index starts at zero and nothing in this class changes it, so this always returns the
        /// first listLink entry.
        /// </summary>
        public string GetLink()
        {
            return listLink[index];
        }

        #endregion
    }
}
