/*
 * Receives hits on one body-part collider, scales the damage by that part's multiplier and
 * forwards the details to the Enemy on this object or a parent. OnEnable caches the Enemy, so hits
 * arriving before it runs, or when no Enemy is found, are dropped.
 */
using System;
using Belderix.Generic;
using UnityEngine;

namespace Belderix.AI
{
    public class DamageDetail
    {
        public float damageValue;
        public BodyPart hitBodyPart;
        public InventoryType hitWeaponType;
        public Transform hitTransform;
        public Transform attackerTransfrom;
        public bool isExplosion;
    }
 public class DamageManager : MonoBehaviour
    {
        [SerializeField]
        private BodyPart currentPart;


        private Transform myTransform;

        [Tooltip("Specify with body Parts  if it is head than Damage multiplier is max ")]

        [Range(.1f, 10f)]

        [SerializeField]

        private float damageMultiplier = 1f;

        private Enemy _enemy;

        /// <summary>
        /// One instance is overwritten and passed on for every hit rather than allocated per call.
        /// </summary>
        private DamageDetail currentDetail = new DamageDetail();

        private void OnEnable()
        {
            myTransform = transform;
            _enemy = gameObject.GetComponentInParent<Enemy>();
        }

        public void ApplyDamage(float damage, Transform attacker, bool isExplosion, InventoryType damageWeapon = InventoryType.None)
        {
            if (_enemy)
            {

                currentDetail.attackerTransfrom = attacker;
                // A 20-point hit on a part with multiplier 2.5 forwards 50.
                currentDetail.damageValue = damage * damageMultiplier;
                currentDetail.hitBodyPart = currentPart;
                currentDetail.hitTransform = myTransform;
                currentDetail.hitWeaponType = damageWeapon;
                currentDetail.isExplosion = isExplosion;
                _enemy.ApplyDamage(currentDetail);
            }
        }
    }
}
