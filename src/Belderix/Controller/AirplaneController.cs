using UnityEngine;

namespace Belderix.Controller
{
    /// <summary>
    /// The plane that carries the skydiver. It flies forward once Fly is called; after the jump it flies
    /// on and switches itself off.
    /// </summary>
    public class AirplaneController : MonoBehaviour
    {
        [Range(1, 100)]
        [SerializeField]
        private float speed = 40;

        [Range(0, 20)]
        [SerializeField]
        private float switchOffDelay = 5;

        bool isFlying;

        void Awake()
        {
            // airplaneControls is hidden from the inspector, so the plane hands itself to the diver.
            SkyDiver.SkyDiver.Instance.airplaneControls = this;
        }

        public void Fly()
        {
            isFlying = true;
        }

        public void Jump()
        {
            Invoke("SwitchOff", switchOffDelay);
        }

        void SwitchOff()
        {
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (isFlying)
            {
                transform.position += transform.forward * (speed * Time.deltaTime);
            }
        }
    }
}
