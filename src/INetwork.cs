/*
 * Subject contract of an observer pattern: register, unregister and notify observers.
 */
using UnityEngine;

public interface INetwork
{
    void RegisterObserver(IObserver observer);
    void UnRegisterObserver(IObserver observer);
    void NotifyObserver();
}
