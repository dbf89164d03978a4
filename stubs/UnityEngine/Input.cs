// Stand-in for the Unity engine: touches, keys and typed text, the screen, the device and GUI.TextField.
// The host sets touches, keysDown and inputString before a frame; keys and text last that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<string> keysDown = new HashSet<string>();
        public static string inputString = "";
        public static Vector3 acceleration;
        static Vector3 lastPosition;
        static bool wasTouching;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        // The mouse follows the first touch, as on a phone.
        public static Vector3 mousePosition => touchCount > 0 ? touches[0].position : lastPosition;
        public static bool GetMouseButton(int button) => button == 0 && touchCount > 0;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !wasTouching;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);

        internal static void EndFrame()
        {
            lastPosition = mousePosition;
            wasTouching = touchCount > 0;
            keysDown.Clear();
            inputString = "";
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static float dpi = 240;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in Phone";
        public static string deviceUniqueIdentifier = "standin-device-0001";
    }

    public static class GUI
    {
        public static string TextField(Rect position, string text, int maxLength)
        {
            text += Input.inputString;
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }
}
