// Replacement for the Lean Touch package (namespace Lean.Touch), written from its callers in src/:
// the fingers on the screen, read each frame from the engine's touches, and the gesture events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public int Index;
        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;
        public Vector2 ScreenPosition;
        public float Age;
        public bool IsOverGui;
        public bool IsActive;

        public Vector2 DeltaScreenPosition { get { return ScreenPosition - LastScreenPosition; } }

        public Ray GetRay(Camera camera = null)
        {
            return (camera != null ? camera : Camera.main).ScreenPointToRay(ScreenPosition);
        }
    }

    /// <summary>
    /// Each scene holds one; its Update runs before the other scripts' Updates.
    /// </summary>
    [DefaultExecutionOrder(-100)]
    public class LeanTouch : MonoBehaviour
    {
        public static List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<Vector2> OnDrag;
        public static event Action<Vector2> OnSoloDrag;
        public static event Action<Vector2> OnMultiDrag;
        public static event Action<float> OnPinch;

        /// <summary>True while a finger that began over a UI element is down.</summary>
        public static bool GuiInUse { get { return Fingers.Any(f => f.IsOverGui); } }

        public static RaycastResult RaycastGui(Vector2 screenPosition)
        {
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = screenPosition }, results);
            return results.FirstOrDefault();
        }

        protected virtual void Update()
        {
            // Only engine touches become fingers here; the Lean Touch package also turns a mouse
            // press into a finger, and the mouse command makes none.
            var touches = Enumerable.Range(0, Input.touchCount).Select(Input.GetTouch).ToList();
            foreach (var finger in Fingers.Where(f => touches.All(t => t.fingerId != f.Index)).ToList())
            {
                finger.IsActive = false;
                Fingers.Remove(finger);
                OnFingerUp?.Invoke(finger);
            }
            foreach (var touch in touches)
            {
                var finger = Fingers.FirstOrDefault(f => f.Index == touch.fingerId);
                if (finger == null)
                {
                    finger = new LeanFinger { Index = touch.fingerId, StartScreenPosition = touch.position, LastScreenPosition = touch.position,
                        ScreenPosition = touch.position, IsActive = true, IsOverGui = RaycastGui(touch.position).isValid };
                    Fingers.Add(finger);
                    OnFingerDown?.Invoke(finger);
                }
                else
                {
                    finger.LastScreenPosition = finger.ScreenPosition;
                    finger.ScreenPosition = touch.position;
                    finger.Age += Time.deltaTime;
                }
            }
            if (Fingers.Count == 0) return;

            var delta = Mean(f => f.DeltaScreenPosition);
            if (delta != Vector2.zero)
            {
                OnDrag?.Invoke(delta);
                if (Fingers.Count == 1) OnSoloDrag?.Invoke(delta); else OnMultiDrag?.Invoke(delta);
            }
            if (Fingers.Count >= 2)
            {
                // Below 1 the fingers came closer to their centre since the last frame.
                float last = Spread(f => f.LastScreenPosition), now = Spread(f => f.ScreenPosition);
                if (last > 0 && now != last) OnPinch?.Invoke(now / last);
            }
        }

        static Vector2 Mean(Func<LeanFinger, Vector2> point)
        {
            return Fingers.Aggregate(Vector2.zero, (sum, f) => sum + point(f)) / Fingers.Count;
        }

        static float Spread(Func<LeanFinger, Vector2> point)
        {
            var centre = Mean(point);
            return Fingers.Average(f => Vector2.Distance(point(f), centre));
        }
    }
}
