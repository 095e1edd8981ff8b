using UnityEngine;
namespace Belderix.AI
{
    public class BulletHandler : MonoBehaviour
    {
        /// <summary>
        /// The current speed. FixedUpdate changes it while the bullet is active.
        /// </summary>
        [Range(5, 100)]
        public float speed;

        [Range(1 , 200)] [SerializeField] private float maxSpeed;

        [Range(.1f,5)]
        [SerializeField] private float speedMult = 1f;

        [Range(1, 10)]
        [SerializeField] private float life = 5;
        private Rigidbody rb;

        /// <summary>
        /// The timer is scheduled again each time the object is enabled, so a pooled bullet gets a
        /// full lifetime on every reuse.
        /// </summary>
        private void OnEnable()
        {
            CancelInvoke("DeActive");
            Invoke("DeActive", life);
        }

        void DeActive()
        {
            gameObject.SetActive(false);
        }

        // Start is called before the first frame update
        void Start()
        {
            rb = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            if (rb)
            {
                // Speed grows by a fixed factor each physics step up to maxSpeed; for example,
                // 190 × 1.1 = 209 is held at a cap of 200.
                if (speed < maxSpeed)
                {
                    speed = Mathf.Min(speed * speedMult, maxSpeed);
                }


                // Velocity is set every step, so gravity and collisions never change the bullet's
                // path.
                rb.velocity = transform.forward * speed;

            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Any trigger contact ends the bullet, including other bullets.
            gameObject.SetActive(false);

            Debug.Log("Collide with : " + other.gameObject.name);
        }

    }
}
