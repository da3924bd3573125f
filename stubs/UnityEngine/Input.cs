// Stand-in for the Unity engine (not Unity itself): mouse and touch input and the UI pointer
// check, all set by the host.
using System;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public int fingerId;
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool held, pressedThisFrame;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition => mouse;

        public static int touchCount => touches.Length;

        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static Touch GetTouch(int index) => touches[index];

        // Host: moves the mouse and holds or releases button 0.
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mouse = position;
            pressedThisFrame |= pressed && !held;
            held = pressed;
        }

        // Host: puts these fingers down or moves them (none lifts them); as on a phone, the first
        // finger also works mouse button 0.
        public static void SetTouches(params Vector2[] positions)
        {
            Touch[] next = new Touch[positions.Length];
            for (int i = 0; i < positions.Length; i++)
            {
                Vector2 before = i < touches.Length ? touches[i].position : positions[i];
                next[i] = new Touch { position = positions[i], deltaPosition = positions[i] - before, fingerId = i };
            }
            touches = next;
            SetMouse(positions.Length > 0 ? positions[0] : mouse, positions.Length > 0);
        }

        internal static void EndFrame()
        {
            pressedThisFrame = false;
            for (int i = 0; i < touches.Length; i++)
                touches[i].deltaPosition = new Vector2(0f, 0f);
        }

        internal static void Clear()
        {
            mouse = Vector3.zero;
            held = pressedThisFrame = false;
            touches = new Touch[0];
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // Host: whether the pointer is over UI.
        public bool pointerOverUI;

        public bool IsPointerOverGameObject() => pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}
