// Stand-in for the Unity engine: the built-in components, GUI elements, camera, sound and physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A GUI element covers its position ± localScale/2 of the screen, in viewport units.
    public class GUIElement : Component
    {
        public bool HitTest(Vector3 screenPosition) =>
            Math.Abs(screenPosition.x / Screen.width - transform.position.x) <= transform.localScale.x / 2 &&
            Math.Abs(screenPosition.y / Screen.height - transform.position.y) <= transform.localScale.y / 2;
    }

    public class GUITexture : GUIElement
    {
        public Color color = Color.white;
        public Texture texture;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
    }

    public class Texture : Object { }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first Camera found, whatever its tag, unlike Unity, which returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault();

        // Perspective with a vertical field of view of 60 degrees, looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unlike Unity, this ignores the camera's own fieldOfView and rotation.
            float tan = (float)Math.Tan(Math.PI / 6);
            var direction = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, direction);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;
        public bool loop, isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop and time never advances, unlike Unity, where a clip
            // that is not looping stops at its end.
            isPlaying = true;
            time = 0;
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore) ignored.Add((collider1, collider2));
            else ignored.Remove((collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) =>
            ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));
    }
}
