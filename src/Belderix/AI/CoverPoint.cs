/*
 * Marks a scene object as a cover spot with an occupancy flag.
 */
using UnityEngine;
namespace Belderix.AI
{ 
    public class CoverPoint : MonoBehaviour
    {
        public bool inCover = false;
    }
}
