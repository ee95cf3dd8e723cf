// Replacement for Control Freak's CFInput: the touch controls are not rebuilt here, so no on-screen
// stick feeds an axis and every axis falls back to Input.GetAxis.
using UnityEngine;

public static class CFInput
{
    public static float GetAxis(string axisName)
    {
        return Input.GetAxis(axisName);
    }
}
