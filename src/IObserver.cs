/*
 * Observer contract that receives a connected-or-not flag through Notify.
 */
using UnityEngine;

public interface IObserver
{
    void Notify(bool isConnected);
}
