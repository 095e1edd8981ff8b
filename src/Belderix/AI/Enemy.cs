using UnityEngine;

namespace Belderix.AI
{
    /// <summary>
    /// Takes the hits that its body parts pass on. At zero health it dies once: the kill is counted and
    /// the enemy goes inactive.
    /// </summary>
    public class Enemy : MonoBehaviour
    {
        [Range(1, 500)]
        public float health = 100;

        private AnimtorInterface animatorInterface;

        void Awake()
        {
            animatorInterface = GetComponent<AnimtorInterface>();
        }

        public void ApplyDamage(DamageDetail detail)
        {
            if (health <= 0)
            {
                return;
            }

            health -= detail.damageValue;
            animatorInterface.OnHit();

            if (health <= 0)
            {
                GameController.Instance.EnemyKilled();
                gameObject.SetActive(false);
            }
        }
    }
}
