/*
 * Drives a humanoid character's Animator: each public method writes one named parameter, trigger
 * or layer weight, and the bone setters override the head, chest and spine poses. Awake caches the
 * Animator and three bone transforms, so it must run before any other call. Weapon actions pair a
 * trigger with a layer weight or arms state, so the matching layer is active when the trigger
 * fires. LerpArmsLayer runs a coroutine that fades the arms layer in slowly and then back out
 * quickly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belderix.AI
{
 
    public class AnimatorAI : MonoBehaviour, AnimtorInterface
    {
        private Transform headBone;

        private Transform chestBone;

        private Transform spineBone;

        protected Animator animator;

        /// <summary>
        /// Layer that the LerpLayerValue coroutine fades; it is set just before the coroutine
        /// starts.
        /// </summary>
        private int currentLayerIndex;

        private const string strafeAmmountString = "StrafeAmt";

        private const string moveXString = "MoveX";

        private const string moveYString = "MoveY";

        private const string moveDirectionString = "MoveDir";

        private const string proneTransitionString = "ProneTransition";

        private const string swimgString = "SwimBlend";

        private const string moveStateString = "MoveState";

        private const string forwardSpeedString = "ForwardSpeed";

        private const string shotgunAnimString = "ShotgunAnim";

        private const string offHandMeleeBashString = "OffhandMeleeBash";

        private const string armsStateString = "ArmsState";

        private const string pulleString = "Pull";

        private const string throwString = "Throw";

        private const string fireString = "Fire";

        private const string weaponTypeString = "WeaponType";

        private const string rpgString = "RPG";

        private const string equipWeaponString = "EquipWeapon";

        private const string onHitString = "OnHit"; 

        /// <summary>
        /// Indices into the Animator controller's layer list, where 0 is the base layer.
        /// </summary>
        const int armsLayerId = 1;

        const int upperBodyLayerId = 2;

        /// <summary>
        /// Seconds used to smooth the strafe parameter toward its target.
        /// </summary>
        const float dampTime = 0.4f;
      
        void Awake()
        {
            animator = GetComponent<Animator>();
            // Bone lookups return null when the rig is not humanoid or lacks that bone, which is
            // why each bone setter checks its transform before writing.
            headBone = animator.GetBoneTransform(HumanBodyBones.Head);
            chestBone = animator.GetBoneTransform(HumanBodyBones.Chest);
            spineBone = animator.GetBoneTransform(HumanBodyBones.Spine);
        }

        public void OnHit()
        {
            animator.SetTrigger(onHitString);
        }

        public void EquipWeapon()
        {
            animator.SetTrigger(equipWeaponString);
        }
        
        public void SetHeadEulerAngle(Vector3 eularAngle)
        {
            if (headBone)
            {
                // eulerAngles is world-space, so the angle ignores the parent's rotation; a write
                // made before the Animator updates in a frame is overwritten by the animation.
                headBone.eulerAngles = eularAngle;
            }
        }

        public void SetChestRotation(Quaternion rotation)
        {
            if (chestBone)
            {
                chestBone.rotation = rotation;
            }
        }

        public void SetSpineEulerAngle(Vector3 eularAngle)
        {
            if (spineBone) 
            {
                spineBone.eulerAngles = eularAngle;
            }
        }

        public  void ThrowGrenade()
        {
            // Full upper-body weight lets the throw animation override the base pose.
            SetUpperBodyLayer(1);
            animator.SetTrigger(throwString);
        }

        public  void Pull()
        {
            animator.SetTrigger(pulleString);
            SetUpperBodyLayer(1);
        }

        public  void Fire()
        {
            // The arms state is written first, so transitions that test it already see the new
            // value when the trigger is consumed.
            ArmsState(2);
            animator.SetTrigger(fireString);
        }

        public  void WeaponType(int index)
        {
            animator.SetInteger(weaponTypeString, index);
        }

        public  void StrafeAmmount(float ammount)
        {
            // Damped SetFloat moves the parameter only part of the way on each call, so it must be
            // called every frame to settle on the target within about dampTime.
            animator.SetFloat(strafeAmmountString, ammount, dampTime, Time.deltaTime);
        }

        public  void Move(float x, float y)
        {
            animator.SetFloat(moveXString, x);
            animator.SetFloat(moveYString, y);
        }
        public  void MoveState(int stateId)
        {
            animator.SetInteger(moveStateString, stateId);
        }

        public  void MoveDirection(int index)
        {
            animator.SetInteger(moveDirectionString, index);
        }

        
        public  void ForwardSpeed(float speed)
        {  
                animator.SetFloat(forwardSpeedString, speed);
        }

        public  void ProneTransition(int transitionID)
        {
            animator.SetInteger(proneTransitionString, transitionID);
        }

        public  void ArmsState(int index)
        {
            animator.SetInteger(armsStateString, index);
        }

        public  void Swim(float blendValue)
        {
            animator.SetFloat(swimgString, blendValue);
        }

        public  void ShotgunAnimation(bool isTrue)
        {
            animator.SetBool(shotgunAnimString, isTrue);
        }

        public  void OffHandMeleeBash(bool isTrue)
        {
            animator.SetBool(offHandMeleeBashString, isTrue);
        }

        public  void RpgAnimation( bool isPlay )
        {
            animator.SetBool(rpgString, isPlay);
        }

        /// <summary>
        /// Unity clamps the weight to 0..1.
        /// </summary>
        public  void SetArmsLayer( float weight)
        {
            animator.SetLayerWeight(armsLayerId, weight);
        }

        public  void SetUpperBodyLayer(float weight)
        {
            animator.SetLayerWeight(upperBodyLayerId, weight);
        }

        public void LerpArmsLayer()
        {
            currentLayerIndex = armsLayerId;
            // Stopping by name first restarts the fade from zero instead of running two fades that
            // fight over the same layer weight.
            StopCoroutine("LerpLayerValue");
            StartCoroutine("LerpLayerValue");
        }
      
        IEnumerator LerpLayerValue()
        {
            // A step of deltaTime/20 per frame makes the rise from 0 to 1 take about 20 seconds,
            // which is roughly 1200 frames at 60 fps.
            for (float i = 0; i <= 1; i += Time.deltaTime / 20)
            {
                animator.SetLayerWeight(currentLayerIndex, i);
                yield return null;
            }

            // The fade-out uses deltaTime/2, so it takes about 2 seconds, ten times faster than
            // the rise.
            for (float i = 1; i >= 0; i -= Time.deltaTime / 2)
            {
                animator.SetLayerWeight(currentLayerIndex, i);
                yield return null;
            }

            yield return null;
            StopCoroutine( LerpLayerValue() );
        }
    }

}
