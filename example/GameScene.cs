// Builds the game scene in code from the real components, as the Unity scene holds them: ground, the plane
// with the diver aboard, the camera rig, the skydive UI, the game controller and its HUD, the screen fader,
// the mission briefing, an enemy, a bullet and a cover point.
using System.Collections.Generic;
using System.Linq;
using Belderix.AI;
using Belderix.Controller;
using Belderix.FPS;
using Belderix.Generic;
using Belderix.MiniMap;
using Belderix.SkyDiver;
using Belderix.UI;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using static Example.Scene;

namespace Example
{
    public static class GameScene
    {
        public const int GroundLayer = 8;

        public static void Build()
        {
            // Reset comes first, so the host's objects are cleared before anything is made; all
            // objects are then created in one callback handed to Host.Load, in the order written
            // below.
            Host.Reset();
            Host.Load(() =>
            {
                // The ground is a 4000 by 4000 box, one unit thick. Centred at y = -0.5, its top
                // face lies at y = 0, the height where the enemy and the cover point stand.
                GameObject ground = Make("Ground", null, typeof(BoxCollider));
                ground.layer = GroundLayer;
                ground.transform.position = new Vector3(0, -0.5f, 0);
                ground.GetComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);

                GameObject plane = Make("Airplane", null, typeof(AirplaneController));
                // The plane starts 100 units up and 300 units back along z, and the diver is made
                // as its child.
                plane.transform.position = new Vector3(0, 100, -300);

                // Built before the game controller, so that its Start, which takes its parts, runs first.
                SkyDiver diver = Make("SkyDiver", plane.transform, typeof(SkyDiver)).GetComponent<SkyDiver>();
                // The box is 1.8 tall and centred 0.9 up, so it spans y 0 to 1.8 and the diver's
                // feet sit at its pivot.
                diver.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
                diver.GetComponent<BoxCollider>().size = new Vector3(0.6f, 1.8f, 0.6f);
                diver.GetComponent<Rigidbody>().drag = 1;
                diver.hitLayer = 1 << GroundLayer;
                // Each camera anchor is given as a name, a height and a distance behind. Their
                // order matters: cameraFollowTransform is indexed, and index 0, StartCamera, is
                // the one the AutoCam targets.
                var cameraPoints = new[] { ("StartCamera", 2f, -8f), ("HeliCamera", 6f, -12f), ("ShakeCamera", 2f, -5f), ("FreeFallCamera", 3f, -6f), ("ParachuteCamera", 2f, -7f), ("FocusCamera", 1.5f, -5f) };
                // Select makes the anchors in array order, so list entry i matches cameraPoints[i]
                // in the loop below. For example, HeliCamera ends up at local (0, 6, -12).
                diver.cameraFollowTransform = cameraPoints.Select(p => Make(p.Item1, diver.transform).transform).ToList();
                for (int i = 0; i < cameraPoints.Length; i++)
                {
                    diver.cameraFollowTransform[i].localPosition = new Vector3(0, cameraPoints[i].Item2, cameraPoints[i].Item3);
                }
                // The effect and the canopy are diver children; the canopy sits 3 above the diver.
                // Both are hidden right away, so they start inactive.
                diver.flayerEffect = Make("FlyerEffect", diver.transform);
                diver.parachuteTransform = Make("Canopy", diver.transform).transform;
                diver.parachuteTransform.localPosition = new Vector3(0, 3, 0);
                Hide(diver.flayerEffect, diver.parachuteTransform.gameObject);

                // The AutoCam sits under a separate CameraRig root. Its position is copied from
                // the first anchor, so the view starts at StartCamera and does not begin at the
                // origin.
                AutoCam autoCam = Make("AutoCam", Make("CameraRig", null).transform, typeof(AutoCam)).GetComponent<AutoCam>();
                autoCam.m_Target = diver.cameraFollowTransform[0];
                autoCam.transform.position = autoCam.m_Target.position;

                SkyDiverUI ui = Ui("SkydiveUI", null, typeof(SkyDiverUI)).GetComponent<SkyDiverUI>();
                var elements = new SkyDiverUI.UIElements
                {
                    jumpButton = Button("Jump", ui.transform, ui.OnJumpButtonClick).gameObject,
                    parachuteButton = Button("Parachute", ui.transform, ui.OnParachuteButtonClick).gameObject,
                    ControlsButton = Button("Controls", ui.transform, null).gameObject,
                    updownSlider = Ui("DescentSlider", ui.transform, typeof(Slider)),
                    perfectLanding = Label("PerfectLanding", ui.transform, "Perfect Landing!").gameObject,
                    inputControls = new[] { "JoystickControl", "TiltControl", "TouchControl" }.Select(n => Ui(n, ui.transform)).ToList()
                };
                // ControlChoice is a child of the Controls button, and clicking Controls activates
                // it. Its three buttons pass 0, 1 and 2, the same order as the names in
                // inputControls.
                GameObject choice = Ui("ControlChoice", elements.ControlsButton.transform);
                elements.ControlsButton.GetComponent<Button>().onClick.AddListener(() => choice.SetActive(true));
                Button("Joystick", choice.transform, () => ui.ChangeInputControls(0));
                Button("Tilt", choice.transform, () => ui.ChangeInputControls(1));
                Button("Touch", choice.transform, () => ui.ChangeInputControls(2));
                elements.gravitySlider = elements.updownSlider.GetComponent<Slider>();
                // The slider's new value is dropped here, because OnSliderValueChange takes no
                // argument.
                elements.gravitySlider.onValueChanged.AddListener(value => ui.OnSliderValueChange());
                Set(ui, "uiElements", elements);
                GameObject timer = Ui("Timer", ui.transform);
                Set(ui, "TimerObject", timer);
                Set(ui, "timerText", Label("TimerText", timer.transform, ""));
                GameObject countDown = Ui("CountDown", ui.transform);
                Set(ui, "countDownAnimation", countDown);
                // All of the diver UI starts inactive. The input controls list is turned into an
                // array so it fits the same params call.
                Hide(elements.jumpButton, elements.parachuteButton, elements.ControlsButton, choice, elements.updownSlider, elements.perfectLanding, timer, countDown);
                Hide(elements.inputControls.ToArray());
                diver.uiController = ui;

                // ShowKillCount writes into killCountText. The LevelFailed label starts inactive,
                // and GameController.OnGameFailed turns it on through levelFailedPanel.
                UIController hud = Ui("GameUI", null, typeof(UIController)).GetComponent<UIController>();
                Set(hud, "killCountText", Label("KillCount", hud.transform, ""));
                GameObject failed = Label("LevelFailed", hud.transform, "Level Failed").gameObject;
                failed.SetActive(false);
                // The fighter's FPSPlayer goes to game.fpsPlayer. The fighter is also placed, one
                // entry each, into three private lists on the diver.
                GameObject fighter = Make("GroundFighter", null, typeof(FPSPlayer));
                GameController game = Make("GameController", null, typeof(GameController)).GetComponent<GameController>();
                game.miniMap = Make("MiniMap", null, typeof(MiniMapController)).GetComponent<MiniMapController>();
                // The minimap is placed 150 up. MiniMapController.LateUpdate keeps that height and
                // follows the x and z of the player it is handed.
                game.miniMap.transform.position = new Vector3(0, 150, 0);
                game.fpsPlayer = fighter.GetComponent<FPSPlayer>();
                game.uiController = hud;
                Set(game, "levelFailedPanel", failed);
                Set(diver, "ActiveOrDeactiveObjs", new List<GameObject> { fighter });
                Set(diver, "PostionObjects", new List<Transform> { fighter.transform });
                Set(diver, "RotationObjects", new List<Transform> { fighter.transform });

                GameObject fader = Ui("ScreenFader", null, typeof(Image), typeof(ScreenFader));
                // The fader is black with alpha 0, so the screen starts clear. The same Image is
                // handed to the fader's private fadeImage field.
                fader.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                Set(fader.GetComponent<ScreenFader>(), "fadeImage", fader.GetComponent<Image>());

                StartMessage briefing = Ui("MissionBriefing", null, typeof(StartMessage)).GetComponent<StartMessage>();
                briefing.transform.localPosition = new Vector3(0, 800, 0);
                Set(briefing, "description", Label("Description", briefing.transform, ""));
                // The StartMission button calls the briefing's own method.
                Button("StartMission", briefing.transform, briefing.StartMission);

                // Enemy.Awake looks up an AnimtorInterface on this same object, and ApplyDamage
                // calls OnHit on it with every hit.
                GameObject enemy = Make("Enemy", null, typeof(Enemy), typeof(AnimatorAI), typeof(Animator));
                enemy.transform.position = new Vector3(0, 0, 30);
                // The parts nest as Enemy/Spine/Chest/Head. Spine is 1 up and Chest 0.3 above it,
                // so the chest centre is at y 1.3; Head is 0.5 above that, at y 1.8. With the
                // enemy at z 30, the chest sits at (0, 1.3, 30).
                Transform chest = Make("Chest", Make("Spine", enemy.transform).transform, typeof(BoxCollider), typeof(DamageManager)).transform;
                Transform head = Make("Head", chest, typeof(BoxCollider), typeof(DamageManager)).transform;
                chest.parent.localPosition = new Vector3(0, 1, 0);
                chest.localPosition = new Vector3(0, 0.3f, 0);
                chest.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 1);
                Set(chest.GetComponent<DamageManager>(), "currentPart", BodyPart.Body);
                head.localPosition = new Vector3(0, 0.5f, 0);
                head.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
                Set(head.GetComponent<DamageManager>(), "currentPart", BodyPart.Head);
                // Only the head gets a damageMultiplier of 2.5. The chest keeps its component's
                // default.
                Set(head.GetComponent<DamageManager>(), "damageMultiplier", 2.5f);

                BulletHandler bullet = Make("Bullet", null, typeof(Rigidbody), typeof(BoxCollider), typeof(BulletHandler)).GetComponent<BulletHandler>();
                // The bullet is on the chest's line, at the same height of 1.3 and 4 units short
                // on z (26 against 30).
                bullet.transform.position = new Vector3(0, 1.3f, 26);
                // It has no gravity and a trigger collider 0.1 across. It starts inactive.
                bullet.GetComponent<Rigidbody>().useGravity = false;
                bullet.GetComponent<BoxCollider>().isTrigger = true;
                bullet.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
                bullet.speed = 20;
                Set(bullet, "maxSpeed", 200f);
                Set(bullet, "speedMult", 1.1f);
                bullet.gameObject.SetActive(false);

                // The cover point is 5 units to the side of the enemy and 5 units nearer.
                Make("CoverPoint", null, typeof(CoverPoint)).transform.position = new Vector3(5, 0, 25);
            });
        }
    }
}
