/*
 * Finds a direct child of this object by exact name and returns the first match, or null if none
 * matches; grandchildren are not searched.
 */
using UnityEngine;

namespace Core.Util
{
    public class HandlerObject : MonoBehaviour
    {
        public GameObject FindChildByName(string name)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == name)
                {
                    return transform.GetChild(i).gameObject;
                }
            }

            return null;
        }
    }
}
