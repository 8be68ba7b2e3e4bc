// Stand-in for Lean Touch (Lean.Touch): one finger driven by the host's pointer. Press, drag and
// release raise OnFingerDown, OnFingerUpdate and OnFingerTap as the touch library does.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 StartScreenPosition;
        public Vector2 ScreenPosition;
        internal float StartTime;

        public float GetStartScreenDistance(Vector2 point) { return Vector2.Distance(StartScreenPosition, point); }

        /// <summary>Angle from the reference point to the finger: 0 up, 90 right, -90 left, 180 down.</summary>
        public float GetDegrees(Vector2 referencePoint)
        {
            var d = ScreenPosition - referencePoint;
            return (float)(Math.Atan2(d.x, d.y) * 180.0 / Math.PI);
        }
    }

    public static class LeanTouch
    {
        public const float TapThreshold = 0.2f;
        public const float TapDistance = 20f;
        public static event Action<LeanFinger> OnFingerDown, OnFingerUpdate, OnFingerTap;
        static LeanFinger finger;

        public static void Press(Vector2 point)
        {
            finger = new LeanFinger { StartScreenPosition = point, ScreenPosition = point, StartTime = Time.time };
            OnFingerDown?.Invoke(finger);
            OnFingerUpdate?.Invoke(finger);
        }

        public static void Drag(Vector2 point)
        {
            if (finger == null) return;
            finger.ScreenPosition = point;
            OnFingerUpdate?.Invoke(finger);
        }

        public static void Release()
        {
            if (finger == null) return;
            if (finger.GetStartScreenDistance(finger.ScreenPosition) < TapDistance && Time.time - finger.StartTime <= TapThreshold)
                OnFingerTap?.Invoke(finger);
            finger = null;
        }
    }
}
