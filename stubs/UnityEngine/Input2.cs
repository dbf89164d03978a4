// Stand-in for the MOGA controller plug-in: no controller is connected unless the host connects
// one; its B button is the key "joystick button 1".
using UnityEngine;

public static class Input2
{
    public static bool connected, pro;

    public static bool isMogaActive() => connected;

    public static bool isMogaPro() => connected && pro;

    public static bool mBPress => connected && Input.GetKeyDown("joystick button 1");
}
