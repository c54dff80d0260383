/*
 * Removes its own game object three seconds after it starts.
 */
using UnityEngine;

public class EffectDestroy : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 3);
    }
}
