// Stand-in for the in-app billing plug-in (a component on the main camera): every purchase
// answers unpaid, so nothing is unlocked.
using UnityEngine;

public class IABUIManager : MonoBehaviour
{
    public void UnlockAll() => Debug.Log("Purchase of unlock all did not go through: not paid");
}
