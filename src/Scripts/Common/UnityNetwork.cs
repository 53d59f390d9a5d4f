/*
 * Reports online unless Unity's reachability is NotReachable, so carrier and local network both
 * count.
 */
using UnityEngine;

public class UnityNetwork
{
    // ネットにつながっているか
    public static bool isConnecting
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }
}
