using UnityEngine;

namespace Belderix.FPS
{
    /// <summary>
    /// The ground fighter that takes over once the skydiver has landed.
    /// </summary>
    public class FPSPlayer : MonoBehaviour
    {
    }
}
