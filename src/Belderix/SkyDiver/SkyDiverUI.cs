/*
 * Holds the on-screen controls for the skydiver stage and links them to the SkyDiver singleton. On
 * Awake it registers itself as SkyDiver.Instance.uiController and copies the vertical speed range
 * and value into the gravity slider. Button and slider handlers forward to SkyDiver, and SkyDiver
 * calls ChangeUI on each state change to show or hide buttons, the slider and the chosen input
 * control. The timer overloads write seconds as minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Belderix.Controller;
using Belderix;
using System;

namespace Belderix.SkyDiver
{
    public class SkyDiverUI : MonoBehaviour
    {
        /// <summary>
        /// The order matches inputControls: Joystick 0, Tilt 1, Touch 2. ChangeInputControls casts
        /// an int to this enum, and ChangeUI uses the hash code as a list index, which for this
        /// int-based enum is its numeric value.
        /// </summary>
        public enum InputType { Joystick, Tilt, Touch }

        [SerializeField]
        SkyDiverUI.InputType inputType;

        [System.Serializable]
        public class UIElements
        {
            public GameObject
                updownSlider,
                jumpButton,
                parachuteButton,
                perfectLanding,
                ControlsButton;

            public Slider gravitySlider;

            public System.Collections.Generic.List<GameObject>
            inputControls;
        }

        [SerializeField]
        UIElements uiElements;

        [Header("------------Timer----------")]

        [Space]
        [SerializeField]
        private GameObject TimerObject;

        [SerializeField]
        private GameObject countDownAnimation;

        [SerializeField]
        private Text timerText;

        private TimeSpan timeSpan;

        void Awake()
        {
            // Awake runs before any Start, so SkyDiver.Start finds this controller already
            // assigned.
            SkyDiver.Instance.uiController = this;

            if (uiElements.gravitySlider)
            {
                uiElements.gravitySlider.minValue = SkyDiver.Instance.verticalSpeedMin;
                uiElements.gravitySlider.maxValue = SkyDiver.Instance.verticalSpeedMax;
                uiElements.gravitySlider.value = SkyDiver.Instance.verticalSpeed;
            }
        }

        public void OnJumpButtonClick()
        {
            SkyDiver.Instance.JumpButton();
        }

        public void OnParachuteButtonClick()
        {
            SkyDiver.Instance.ParachuteButton();
        }

        /// <summary>
        /// The parachute step reads verticalSpeed every frame, so slider changes take effect at
        /// once.
        /// </summary>
        public void OnSliderValueChange()
        {
            SkyDiver.Instance.verticalSpeed = uiElements.gravitySlider.value;
        }

        public void OnSliderHandleClick()
        {
            print("i am here");
        }

        /// <summary>
        /// The choice takes effect when the parachute opens, since ChangeUI shows the matching
        /// input object only then.
        /// </summary>
        public void ChangeInputControls(int Index)
        {
            inputType = (InputType)Index;

            uiElements.ControlsButton.SetActive(false);
        }

        void ActiveInput(int id)
        {
            uiElements.inputControls[id].SetActive(true);
        }

        /// <summary>
        /// SkyDiver passes Idle, FreeFall, Parachute and Ground; its Jump and OpenParachute steps
        /// send the state that follows them, so those cases do nothing.
        /// </summary>
        public void ChangeUI(SkyDiver.States current)
        {
            switch (current)
            {
                case SkyDiver.States.Idle:
                    uiElements.ControlsButton.SetActive(true);
                    uiElements.jumpButton.SetActive(true);
                    break;
                case SkyDiver.States.Jump:
                    break;
                case SkyDiver.States.FreeFall:
                    uiElements.jumpButton.SetActive(false);
                    uiElements.ControlsButton.SetActive(false);
                    uiElements.parachuteButton.SetActive(true);
                    break;
                case SkyDiver.States.OpenParachute:
                    break;
                case SkyDiver.States.Parachute:
                    uiElements.parachuteButton.SetActive(false);
                    ActiveInput(inputType.GetHashCode());
                    uiElements.updownSlider.SetActive(true);
                    break;

                // Hides the same input object the Parachute case showed, because both look it up
                // by inputType.
                case SkyDiver.States.Ground:
                    uiElements.updownSlider.SetActive(false);
                    uiElements.inputControls[inputType.GetHashCode()].SetActive(false);
                    uiElements.parachuteButton.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        public void PerfectLand()
        {
            uiElements.perfectLanding.SetActive(true);
        }

        /// <summary>
        /// Shows whole minutes and seconds, hours counted in the minutes, so 3700 seconds reads
        /// "61 : 40". The timer shows only for positive time.
        /// </summary>
        public void ShowTimerText(float timeSec)
        {
            timeSpan = TimeSpan.FromSeconds(timeSec);
            timerText.text = ((int)timeSpan.TotalMinutes).ToString("00") + " : " + timeSpan.Seconds.ToString("00");
            
            if(timeSec > 0)
            TimerObject.SetActive(true);
            else
            TimerObject.SetActive(false);
        }
        /// <summary>
        /// The sign of the time does not matter here; visibility comes only from isActive.
        /// </summary>
        public void ShowTimerText(float timeSec,bool isActive)
        {
            timeSpan = TimeSpan.FromSeconds(timeSec);
            timerText.text = ((int)timeSpan.TotalMinutes).ToString("00") + " : " + timeSpan.Seconds.ToString("00");

          
            TimerObject.SetActive(isActive);
        }
        /// <summary>
        /// Same format with the description added after a space, and hidden for zero or negative
        /// time.
        /// </summary>
        public void ShowTimerText(float timeSec,string description)
        {
            timeSpan = TimeSpan.FromSeconds(timeSec);
            timerText.text = ((int)timeSpan.TotalMinutes).ToString("00") + " : " + timeSpan.Seconds.ToString("00") +" "+ description;

            if(timeSec > 0)
            TimerObject.SetActive(true);
            else
            TimerObject.SetActive(false);
        }

        public void PlayCounDownAnimation()
        {
            if (countDownAnimation)
            {
                countDownAnimation.SetActive(true);
                
            }
        }
    }
}
