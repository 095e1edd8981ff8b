/*
 * Drives a skydiver from a seat on the airplane through the jump, free fall, parachute glide and
 * landing, then hands play to another set of objects. The Controller coroutine runs one state step
 * per frame and starts itself again until the state becomes Stop or Ground. JumpButton and
 * ParachuteButton, called from the UI, set the state, and the running loop acts on it in the next
 * frame. Each state change is sent to SkyDiverUI.ChangeUI, and cameras follow entries of
 * cameraFollowTransform chosen by index while CameraSpeed ramps the AutoCam speeds. A landing
 * inside the focus range fades the screen and enables the next controller; any other landing
 * reports a failed game.
 */
using System.Collections;
using System.Collections.Generic;
using Belderix.MiniMap;
using Belderix.FPS;
using Belderix.Controller;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;

namespace Belderix.SkyDiver
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(Rigidbody))]
    public class SkyDiver : MonoBehaviour
    {
        private Animator anim;
        private Rigidbody rb;
        private AutoCam autoCam;
        [HideInInspector]
        public AirplaneController airplaneControls;

        /// <summary>
        /// Backing field for Instance, filled by the first read of Instance.
        /// </summary>
        static SkyDiver _instance;

        /// <summary>
        /// Positions in cameraFollowTransform for each camera view, so that list needs at least six
        /// entries for focusCameraIndex 5 to be valid.
        /// </summary>
        int heliCameraIndex = 1, startCameraIndex = 0, freeFallCameraIndex = 3, parachuteCameraIndex = 4, focusCameraIndex = 5;

        [Range(0, 20)]
        public float jumpForce = 8f, horizontalSpeed = 8f;

        [Range(0, 30)]
        public float freeFallForce = 15;

        [Range(-10, 0)]
        public float verticalSpeedMin = -10;

        [Range(0, 20)]
        public float verticalSpeedMax = 6;

        /// <summary>
        /// Scales the downward push during the parachute glide; the UI slider edits it live between
        /// verticalSpeedMin and verticalSpeedMax, and a negative value turns the push upward.
        /// </summary>
        [Range(-10, 10)]
        public float verticalSpeed = 1.4f;

        [Range(0, 30)]
        public float tiltAngle = 10;

        [Range(0, 5)]
        public float tiltSpeed = 1.3f;

        [Range(0, 15)]
        public float focusHitDistance = 8;

        [Range(0, 1)]
        public float groundHitDistance = 0.2f;

        [Range(0, 5)]
        public float forwardHitDistance = 1;

        /// <summary>
        /// CameraSpeed ramps the AutoCam speeds up to cameraMoveSpeed, then sets the turn speed to
        /// cameraTurnSpeed.
        /// </summary>
        [Range(1, 50)]
        public float cameraMoveSpeed = 15, cameraTurnSpeed = 30;

        public States currentState;

        [HideInInspector]
        public float xInput, yInput;

        /// <summary>
        /// horizontalValue is the forward drive that Move sets and the parachute step multiplies
        /// into its forward force.
        /// </summary>
        float horizontalValue, verticalValue;

        /// <summary>
        /// Set when ground lies within focusHitDistance below the diver; it decides whether a
        /// landing succeeds or fails.
        /// </summary>
        bool isFocusOn;
        int cameraFollowIndex;
        /// <summary>
        /// True while CameraSpeed is still ramping, so the parachute step leaves m_MoveSpeed alone
        /// until the ramp ends.
        /// </summary>
        bool isSpeedLerp;
        public GameObject flayerEffect;

        public List<Transform> cameraFollowTransform;
        Quaternion targetAngle;
        /// <summary>
        /// xValue and yValue hold the smoothed input that drives tilt, turning and forward drive in
        /// Move.
        /// </summary>
        float angleX, angleZ, angleY, tempSpeed, xValue, yValue;

        #region Animations
        const string jumpString = "Jump", parachuteString = "Parachute", horizontalString = "X", verticalString = "Y", groundString = "Ground";
        #endregion

        #region Parachute

        [Header("---Parachute--")]
        public Transform parachuteTransform;
        /// <summary>
        /// The parachute grows from startScale to endScale; LerpParachuteScale replaces endScale
        /// with the canopy's own scale before each opening.
        /// </summary>
        float startScale = 0f, endScale = 1;
        float tempTime;
        #endregion

        #region Camera Shake
        [Header("---Shake Camera--")]
        [Range(0, 1)]
        public float shakeAmount = 0.1f;

        [Range(0, 5)]
        public float shakeDuration = 2;

        /// <summary>
        /// Shake time still left, counted down by ShakeCameraControl.
        /// </summary>
        float _shakeDuration;
        Transform cameraTransform;
        Vector3 originalPos;
        float decreaseFactor = 1;
        #endregion

        #region Hit

        [Header("---Ground Hit Raycast--")]
        public LayerMask hitLayer;
        public bool isOnGround;
        Ray ray;
        RaycastHit hit;

        #endregion

        bool isLookAt;
        float tempLookAtTime;
        int followIndex;

        [Header("----Next Controller Objects----")]
        [SerializeField]
        List<GameObject> ActiveOrDeactiveObjs;

        /// <summary>
        /// On handover each of these objects takes the diver's position, or the diver's heading
        /// with zero pitch and roll.
        /// </summary>
        [SerializeField]
        List<Transform> PostionObjects, RotationObjects;

        #region Instance
        /// <summary>
        /// Finds the scene's SkyDiver on first use and returns the cached one afterwards.
        /// </summary>
        public static SkyDiver Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<SkyDiver>();
                }

                return _instance;
            }
        }

        #endregion

        [Header("-------Skydiver Ui-------")]
        public SkyDiverUI uiController;

        /// <summary>
        /// Turns the UI on and calls NextController(false), so the objects of the next controller
        /// stay inactive while the skydiver stage runs.
        /// </summary>
        void Start()
        {
            if (uiController)
                uiController.gameObject.SetActive(true);
            
            anim = GetComponent<Animator>();
            rb = GetComponent<Rigidbody>();
            autoCam = FindObjectOfType<AutoCam>();
            NextController(false);

            if (GameController.Instance.miniMap)
                GameController.Instance.miniMap.SetPlayer(MM_ItemType.SkyDiver, gameObject);
        }

        /// <summary>
        /// Acts only in Idle; that step starts the airplane and sets Stop, which ends the loop
        /// until JumpButton starts it again.
        /// </summary>
        public void StartController()
        {
            if (currentState.Equals(States.Idle))
            {
                StopCoroutine(Controller());
                StartCoroutine(Controller());
            }            
        }

        /// <summary>
        /// Stores the index so the parachute step can tell which view is active; without an AutoCam
        /// nothing changes.
        /// </summary>
        void SetTarget(int index)
        {
            if (autoCam)
            {
                cameraFollowIndex = index;
                autoCam.SetTarget(cameraFollowTransform[index]);
            }
        }

        /// <summary>
        /// Raises both AutoCam speeds from 0.1 by speedMutiply per second until they reach
        /// cameraMoveSpeed; with speedMutiply 5 and cameraMoveSpeed 15 this takes about three
        /// seconds. Once the speed passes 2 during free fall it turns the flyer effect on. Callers
        /// start it by name so StopCoroutine("CameraSpeed") can end a ramp that is already running.
        /// </summary>
        IEnumerator CameraSpeed(float speedMutiply)
        {
            float speed = 0.1f;

            isSpeedLerp = true;
            while(speed < cameraMoveSpeed)
            {
                speed += Time.deltaTime * speedMutiply;
                autoCam.m_MoveSpeed = speed;
                autoCam.m_TurnSpeed = speed;
                if(speed > 2 && currentState.Equals(States.FreeFall))
                {
                    FlayerEffect(true);
                }
                yield return null;
            }
            isSpeedLerp = false;
            autoCam.m_MoveSpeed = cameraMoveSpeed;
            autoCam.m_TurnSpeed = cameraTurnSpeed;
            StopCoroutine("CameraSpeed");
        }
        #region Controller
        /// <summary>
        /// Puts the camera at the point facing the airplane, follows that point and ramps its speed
        /// at 3 per second.
        /// </summary>
        public void ChangeCamerPosition(Transform point)
        {
            StopCoroutine("CameraSpeed");
            StartCoroutine("CameraSpeed", 3f);
            autoCam.transform.position = point.position;
            autoCam.transform.LookAt(airplaneControls.transform);
            autoCam.SetTarget(point);
            autoCam.enabled = true;
        }

        IEnumerator Controller()
        {
            // This loop runs once a frame, so each continuous force in free fall and in the parachute
            // glide is scaled by the frame's share of a physics step.
            float stepShare = Time.deltaTime / Time.fixedDeltaTime;

            switch (currentState)
            {
                // Kinematic so the body rides along with the airplane and physics does not move
                // it.
                case States.Idle:
                    rb.isKinematic = true;
                    autoCam.m_TurnSpeed = cameraTurnSpeed;
                    airplaneControls.Fly();
                    uiController.ChangeUI(currentState);
                    currentState = States.Stop;
                    break;
                // One-off jump: forward force of mass*100*jumpForce and downward force of
                // mass*20*jumpForce; with mass 1 and jumpForce 8 that is 800 forward and 160 down
                // for this step.
                case States.Jump:
                    rb.isKinematic = false;
                    StopCoroutine("CameraSpeed");
                    StartCoroutine("CameraSpeed", 5f);
                    SetTarget(freeFallCameraIndex);
                    JumpAniamtion(true);
                    // Moves the diver out from under the airplane's transform, so the plane's
                    // motion no longer carries it.
                    transform.SetParent(airplaneControls.transform.parent);

                    rb.AddForce(transform.forward * (rb.mass * 100 * jumpForce));
                    rb.AddForce(-transform.up * (rb.mass * 20 * jumpForce));

                    // Stops collisions and forces from spinning the body during free fall.
                    rb.freezeRotation = true;

                    if(GameController.Instance.miniMap)
                        GameController.Instance.miniMap.SetPlayer(MM_ItemType.SkyDiver, gameObject);

                    currentState = States.FreeFall;
                    uiController.ChangeUI(currentState);
                    break;
                case States.FreeFall:
                    // Ray of groundHitDistance straight down from the diver's position.
                    isOnGround = IsRaycastHitGround(groundHitDistance, hitLayer, transform.position, -transform.up);

                    if (!isOnGround)
                    {
                        // Equal forward and downward pushes: with mass 1, freeFallForce 15 and a
                        // frame twice as long as a physics step (stepShare 2), each push is 30.
                        rb.AddForce(transform.forward * (rb.mass * freeFallForce * stepShare));
                        rb.AddForce(-transform.up * (rb.mass * freeFallForce * stepShare));
                    }
                    else
                    {
                        OnGround();
                    }
                    break;
                // One-frame transition: rotation is released and the camera swap starts with no
                // delay, and that swap also opens the parachute.
                case States.OpenParachute:
                    rb.freezeRotation = false;
                    FlayerEffect(false);
                    SwitchCamera(parachuteCameraIndex, 0);
                    currentState = States.Parachute;
                    uiController.ChangeUI(currentState);
                    break;
                case States.Parachute:

                    // The ground is tested only after an earlier frame found the focus range, so
                    // until then isOnGround keeps its free-fall value.
                    if (isFocusOn)
                    {
                        isOnGround = IsRaycastHitGround(groundHitDistance, hitLayer, transform.position, -transform.up);
                    }

                    if (!isOnGround)
                    {
                        UseInputs();

                        isFocusOn = IsRaycastHitGround(focusHitDistance, hitLayer, transform.position, -transform.up);

                        if (isFocusOn)
                        {
                            // Inside the focus range the push is a fifth: verticalSpeed 1.4 gives
                            // 0.28 per unit of mass and step. The index check makes the switch to
                            // the focus view happen only once.
                            rb.AddForce(-transform.up * (rb.mass * verticalSpeed / 5 * stepShare));

                            if(cameraFollowIndex == parachuteCameraIndex)
                            {
                                StopCoroutine("CameraSpeed");
                                StartCoroutine("CameraSpeed", 5f);
                                SetTarget(focusCameraIndex);
                            }
                        }
                        else
                        {
                            rb.AddForce(-transform.up * (rb.mass * verticalSpeed * stepShare));
                        }

                        if (!isSpeedLerp)
                        {
                            // The move speed drops by half the size of verticalSpeed, so 15 and
                            // 1.4 give 14.3.
                            autoCam.m_MoveSpeed = cameraMoveSpeed - (Mathf.Abs(verticalSpeed) / 2);
                        }

                        // Two forward rays, from the body and from one unit above it. While both
                        // are clear, gravity is off and the diver is pushed forward; if either
                        // hits, gravity comes back and the forward push stops.
                        if (!IsRaycastHitGround(forwardHitDistance, hitLayer, transform.position, transform.forward)
                            &&
                            !IsRaycastHitGround(forwardHitDistance, hitLayer, transform.position + transform.up, transform.forward)
                            )
                        {
                            if (rb.useGravity)
                                rb.useGravity = false;

                            // With no input horizontalValue is 0.25, so horizontalSpeed 8 gives
                            // 0.25*5*8 = 10 per unit of mass and step.
                            rb.AddForce(transform.forward * (rb.mass * horizontalValue) * 5 * horizontalSpeed * stepShare);
                        }
                        else
                        {
                            rb.useGravity = true;
                        }
                    }
                    else
                    {
                        OnGround();
                    }
                    break;
                case States.Stop:
                    break;
            }

            yield return null;
            StopCoroutine(Controller());

            // The loop stops at Stop or Ground; every other state runs again in the next frame.
            if (!currentState.Equals(States.Stop) && !currentState.Equals(States.Ground))
            {
                StopCoroutine(Controller());
                StartCoroutine(Controller());
            }
        }

        /// <summary>
        /// Both callers get here with isOnGround true, so the Ground animation flag is set, gravity
        /// stays on, the airplane and parachute are hidden and the body is frozen in place.
        /// </summary>
        void OnGround()
        {
            currentState = States.Ground;
            uiController.ChangeUI(currentState);
            ShakeCamera();
            FlayerEffect(false);
            GroundAnimation(isOnGround);
            rb.useGravity = isOnGround;
            airplaneControls.gameObject.SetActive(!isOnGround);
            parachuteTransform.gameObject.SetActive(!isOnGround);
            rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

            // Free fall never sets isFocusOn, so landing without opening the parachute takes the
            // failure branch. On success SwitchControls is subscribed before the fade starts, so
            // it is in place when the fader raises Switch.
            if (isFocusOn)
            {
                ScreenFader.Switch += SwitchControls;                
                ScreenFader.Instance.Fade(0);
                print("landed");
            }
            else
            {
                SetTarget(focusCameraIndex);
                GameController.Instance.OnGameFailed();
            }
        }

        void FlayerEffect(bool isEffect)
        {
            if (flayerEffect)
            {
                flayerEffect.SetActive(isEffect);
            }
        }

        /// <summary>
        /// Needs rb, which Start sets; the airplane's Jump runs first, then the loop starts in the
        /// Jump state.
        /// </summary>
        public void JumpButton()
        {
            if (rb)
            {
                airplaneControls.Jump();
                currentState = States.Jump;
                StopCoroutine(Controller());
                StartCoroutine(Controller());
            }
            else
            {
                print("Rigidbody missing");
            }
        }

        /// <summary>
        /// Only sets the state; the running Controller loop handles it on its next frame.
        /// </summary>
        public void ParachuteButton()
        {
            if (rb)
            {
                currentState = States.OpenParachute;
                JumpAniamtion(false);
            }
        }

        /// <summary>
        /// Smooths input with a lerp factor of deltaTime/3, about 0.0056 of the remaining gap per
        /// frame at 60 fps. Forward input with a positive smoothed value drives forward, backward
        /// input gives 0 and no input gives a 0.25 cruise. Roll and pitch are the smoothed values
        /// times tiltAngle, and the heading gains xValue*10 degrees on each call, so a held
        /// sideways input keeps the diver turning; xValue 0.5 with tiltAngle 10 gives 5 degrees of
        /// roll and 5 more degrees of target heading.
        /// </summary>
        void Move(float x, float y)
        {
            xValue = Mathf.Lerp(xValue, x, Time.deltaTime / 3f);
            yValue = Mathf.Lerp(yValue, y, Time.deltaTime / 3f);

            if (y != 0 && yValue > 0)
            {
                horizontalValue = yValue;
            }
            else if(y != 0 && yValue < 0)
            {
                horizontalValue = 0;
            }
            else
            {
                horizontalValue = 0.25f;
            }

            HorizontalAnimation(x);
            angleY = transform.eulerAngles.y;
            angleZ = xValue * tiltAngle;
            angleX = yValue * tiltAngle;
            angleY += xValue * 10;
            targetAngle = Quaternion.Euler(angleX, angleY, angleZ);
            tempSpeed = Time.deltaTime * tiltSpeed;
            transform.rotation = Quaternion.Slerp(transform.rotation, targetAngle, tempSpeed);
        }

        /// <summary>
        /// Raw axes carry no smoothing of their own; Move does all of the smoothing.
        /// </summary>
        public void UseInputs()
        {
            xInput = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            yInput = CrossPlatformInputManager.GetAxisRaw("Vertical");
            Move(xInput, yInput);
        }
        #endregion

        void JumpAniamtion(bool isJump)
        {
            anim.SetBool(jumpString, isJump);
        }

        void ParachuteAniamtion(bool isParachute)
        {
            anim.SetBool(parachuteString, isParachute);
        }

        void HorizontalAnimation(float xValue)
        {
            anim.SetFloat(horizontalString, xValue);
        }

        void VerticalAnimation(float yValue)
        {
            anim.SetFloat(verticalString, yValue);
        }

        void GroundAnimation(bool isGround)
        {
            anim.SetBool(groundString, isGround);
        }

        #region Parachute
        /// <summary>
        /// Takes the canopy's current scale as the target before setting it to zero, then grows it
        /// again.
        /// </summary>
        void LerpParachuteScale()
        {
            startScale = 0;
            tempTime = 0;
            parachuteTransform.gameObject.SetActive(true);
            endScale = parachuteTransform.localScale.x;
            parachuteTransform.localScale = Vector3.zero;
            StopCoroutine(ScaleParachute());
            StartCoroutine(ScaleParachute());
        }

        /// <summary>
        /// The lerp factor is tempTime * 2, so the grow takes half a second; each opening starts it
        /// again from zero.
        /// </summary>
        IEnumerator ScaleParachute()
        {
            tempTime += Time.deltaTime;
            parachuteTransform.localScale = Vector3.Lerp(new Vector3(startScale, startScale, startScale), new Vector3(endScale, endScale, endScale), tempTime * 2);
            yield return null;

            // Vector3.Lerp clamps its factor at 1, so after half a second the scale equals
            // endScale exactly and the loop ends.
            if (!parachuteTransform.localScale.x.Equals(endScale))
            {
                StopCoroutine(ScaleParachute());
                StartCoroutine(ScaleParachute());
            }
            else
            {
                StopCoroutine(ScaleParachute());
            }
        }
        #endregion

        #region Shake Camera
        /// <summary>
        /// Shakes the view at cameraFollowTransform[2] around its current local position for
        /// shakeDuration seconds.
        /// </summary>
        void ShakeCamera()
        {
            cameraTransform = cameraFollowTransform[2];
            originalPos = cameraTransform.localPosition;
            _shakeDuration = shakeDuration;
            StopCoroutine(ShakeCameraControl());
            StartCoroutine(ShakeCameraControl());
        }

        IEnumerator ShakeCameraControl()
        {
            // Each offset is measured from originalPos, so the offsets do not add up from frame to
            // frame.
            cameraTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            _shakeDuration -= Time.deltaTime * decreaseFactor;
            yield return null;
            StopCoroutine(ShakeCameraControl());

            if (_shakeDuration > 0)
            {
                StopCoroutine(ShakeCameraControl());
                StartCoroutine(ShakeCameraControl());
            }
        }
        #endregion

        #region Hit Detection
        /// <summary>
        /// Casts against hitLayer only and keeps the ray and hit in fields.
        /// </summary>
        bool IsRaycastHitGround(float hitDistance, LayerMask layerMask, Vector3 startPosition, Vector3 direction)
        {
            ray = new Ray(startPosition, direction);
            if (Physics.Raycast(ray, out hit, hitDistance, layerMask))
            {
                return true;
            }
            return false;
        }
        #endregion

        public void ObjectLookAt(Transform lookAtTransform)
        {
            autoCam.transform.LookAt(lookAtTransform.position);
        }

        /// <summary>
        /// The index is stored at once, so the parachute step sees parachuteCameraIndex before the
        /// wait ends.
        /// </summary>
        void SwitchCamera(int camIndex, float switchTime)
        {
            cameraFollowIndex = camIndex;
            StopCoroutine("SwitchCameraWait");
            StartCoroutine(SwitchCameraWait(camIndex, switchTime));
        }

        /// <summary>
        /// Stops camera movement and pulls it toward the free-fall view while it looks at the
        /// diver. After the wait it grows the canopy, ends the look-at, ramps speed at 1 per second
        /// and follows the new view.
        /// </summary>
        IEnumerator SwitchCameraWait(int index, float wait)
        {
            autoCam.m_MoveSpeed = 0;
            CameraLookAt(true, freeFallCameraIndex);
            ParachuteAniamtion(true);

            yield return new WaitForSeconds(wait);
            LerpParachuteScale();
            CameraLookAt(false, index);
            StopCoroutine("CameraSpeed");
            StartCoroutine("CameraSpeed", 1f);
            autoCam.m_Target = cameraFollowTransform[index];
            StopCoroutine("SwitchCameraWait");
        }

        /// <summary>
        /// Passing false only sets the flag, and LookAt stops on its next frame.
        /// </summary>
        public void CameraLookAt(bool _isLookAt, int _index)
        {
            isLookAt = _isLookAt;
            followIndex = _index;

            if (isLookAt)
            {
                tempLookAtTime = 0;
                StopCoroutine(LookAt());
                StartCoroutine(LookAt());
            }            
        }

        /// <summary>
        /// The lerp factor grows with elapsed time, so the rotation reaches the target after one
        /// second and the position after two.
        /// </summary>
        IEnumerator LookAt()
        {
            yield return null;
            if (isLookAt)
            {
                Quaternion rotation = Quaternion.LookRotation((transform.position - autoCam.transform.position).normalized);
                tempLookAtTime += Time.deltaTime;
                autoCam.transform.localRotation = Quaternion.Lerp(autoCam.transform.localRotation, rotation, tempLookAtTime);
                autoCam.transform.position = Vector3.Lerp(autoCam.transform.position, cameraFollowTransform[followIndex].position, tempLookAtTime / 2);
                StopCoroutine(LookAt());
                StartCoroutine(LookAt());
            }
            else
            {
                StopCoroutine(LookAt());
            }
        }

        /// <summary>
        /// Unsubscribes first so a later Switch does not run this again, then moves the minimap
        /// player to the FPS player.
        /// </summary>
        void SwitchControls()
        {
            ScreenFader.Switch -= SwitchControls;

            if (GameController.Instance && GameController.Instance.miniMap)
            {
                GameController.Instance.miniMap.SetPlayer(MM_ItemType.Player, GameController.Instance.fpsPlayer.gameObject);
            }

            if (uiController)
                uiController.gameObject.SetActive(false);

            NextController(true);
        }

        /// <summary>
        /// False toggles only the list. True also moves and turns the listed objects onto the diver
        /// and turns off the AutoCam's parent object.
        /// </summary>
        void NextController(bool isActive)
        {
            for (int a = 0; a < ActiveOrDeactiveObjs.Count; a++)
            {
                ActiveOrDeactiveObjs[a].SetActive(isActive);
            }

            if (isActive)
            {
                for (int a = 0; a < PostionObjects.Count; a++)
                {
                    PostionObjects[a].transform.position = transform.position;
                }

                for (int a = 0; a < RotationObjects.Count; a++)
                {
                    RotationObjects[a].transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                }

                autoCam.gameObject.transform.parent.gameObject.SetActive(!isActive);
            }            
        }

        /// <summary>
        /// Flow: Idle goes to Stop; Jump, FreeFall, OpenParachute and Parachute lead to Ground.
        /// </summary>
        public enum States
        {
            Idle,
            Jump,
            FreeFall,
            OpenParachute,
            Parachute,
            Ground,
            Stop
        }
    }
}
