/*
 * Gives each subclass T a static Instance, set by the first object to run Awake; later objects
 * leave it unchanged.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
  public static T Instance { get; private set; }
 
  protected Singleton() { }
 
  protected virtual void Awake()
  {
    //if Instance hasn't been set yet, we grab it from this object
    if(Instance == null)
    {
      Instance = (T) this;
    }
  }
}
