using UnityEngine;

public interface INetwork
{
    void RegisterObsever(IObserver obsever);
    void UnRegisterObsever(IObserver obsever);
    void NotifyObsever();
}
