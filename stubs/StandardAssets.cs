// Stand-in for Unity Standard Assets' CrossPlatformInputManager (virtual axes that the on-screen controls set)
// and AutoCam (a camera rig that follows its target), written from what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void Clear() => axes.Clear();
    }
}

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform m_Target;
        public float m_MoveSpeed = 3, m_TurnSpeed = 1;

        public void SetTarget(Transform newTransform) => m_Target = newTransform;

        // Moves and turns toward the target each frame, faster with higher speeds.
        void LateUpdate()
        {
            if (m_Target)
            {
                transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
                transform.rotation = Quaternion.Slerp(transform.rotation, m_Target.rotation, Time.deltaTime * m_TurnSpeed);
            }
        }
    }
}
