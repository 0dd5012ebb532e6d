using UnityEngine;

/// <summary>
/// The elite screen's static handle, cleared when a battle loads (LoadingManger.ResetInstance).
/// </summary>
public class EliteManager : MonoBehaviour
{
    public static EliteManager instance;
}
