using UnityEngine;

namespace Belderix.MiniMap
{
    public enum MM_ItemType
    {
        SkyDiver,
        Player
    }

    /// <summary>
    /// Keeps the minimap over the player it was last handed, at its own height.
    /// </summary>
    public class MiniMapController : MonoBehaviour
    {
        Transform player;

        public void SetPlayer(MM_ItemType type, GameObject playerObject)
        {
            player = playerObject.transform;
        }

        void LateUpdate()
        {
            if (player)
            {
                transform.position = new Vector3(player.position.x, transform.position.y, player.position.z);
            }
        }
    }
}
