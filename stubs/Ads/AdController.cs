// Stand-in for the ad service (AdController on the object tagged "UI"). It shows no ad and never
// grants a reward: ChangeState only records the request held in AdConstants.currentState.
using System.Collections.Generic;
using UnityEngine;

public class AdController : MonoBehaviour
{
    public readonly List<AdConstants.States> requests = new List<AdConstants.States>();

    public void ChangeState()
    {
        requests.Add(AdConstants.currentState);
    }
}
