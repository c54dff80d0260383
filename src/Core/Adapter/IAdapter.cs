/*
 * Contract for filling a more-games panel's two texts and returning a link.
 */
using Core.Services;
using Core.Model;
using UnityEngine.UI;

namespace Core.Adapter
{
    public interface IAdapter
    {
        void ShowMoreGame(Text titler, Text content);

        string GetLink();
    }
}
