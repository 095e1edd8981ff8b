/*
 * Plays the game scene through text command scripts and checks the state of its objects
 * afterwards. Each script goes to Run, or to Log, whose returned output the tests search for
 * expected text. Objects are looked up by name with Find. The constructor starts the scene afresh,
 * and xUnit makes a new instance of the class for each test, so no test sees another's changes.
 * The scripts tap buttons or named methods, wait in game seconds, set input axes and move sliders.
 */
using Belderix.AI;
using Belderix.SkyDiver;
using Example;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class GameSceneTests
    {
        /// <summary>
        /// xUnit runs this before every test, so each test starts from a freshly started scene.
        /// </summary>
        public GameSceneTests()
        {
            Program.Start("game");
        }

        static SkyDiver Diver => SkyDiver.Instance;

        static AutoCam Camera => Find<AutoCam>("AutoCam");

        [Fact]
        public void TakeOffFliesThePlaneWithTheDiverAboard()
        {
            float z = Find("Airplane").transform.position.z;
            Run("wait 1");

            // A 40-unit gain in z over one second means the plane flies at about 40 units a
            // second. The 0.1 margin allows for frame-step rounding.
            Assert.InRange(Find("Airplane").transform.position.z - z, 39.9f, 40.1f);
            Assert.Equal(Find("Airplane").transform, Diver.transform.parent);
            Assert.True(Find("Jump").activeInHierarchy && Find("Controls").activeInHierarchy);
        }

        [Fact]
        public void ChosenControlShowsOnceTheParachuteIsOpen()
        {
            Run("tap Controls", "tap Tilt");
            Assert.False(Find("Controls").activeInHierarchy);

            // The control was chosen before the jump. It stays hidden until the parachute opens
            // and then shows only the tilt control.
            Run("tap Jump", "wait 1", "tap Parachute");
            Assert.True(Find("TiltControl").activeInHierarchy);
            Assert.False(Find("JoystickControl").activeInHierarchy);
        }

        [Fact]
        public void JumpLeavesThePlaneIntoFreeFall()
        {
            Run("tap Jump", "wait 1");

            Assert.Null(Diver.transform.parent);
            Assert.Equal(SkyDiver.States.FreeFall, Diver.currentState);
            // From rest, gravity alone would give only -9.81 after one second, so this needs more
            // downward speed than a plain fall from a standstill.
            Assert.True(Diver.GetComponent<Rigidbody>().velocity.y < -10);
            // The camera follows slot 3 of cameraFollowTransform in free fall and slot 4 under the
            // parachute.
            Assert.Equal(Diver.cameraFollowTransform[3], Camera.m_Target);
            Assert.True(Find("FlyerEffect").activeSelf);
            Assert.False(Find("Jump").activeInHierarchy);
            Assert.True(Find("Parachute").activeInHierarchy);
        }

        [Fact]
        public void ParachuteGrowsAndTheDiverSteers()
        {
            Run("tap Jump", "wait 1", "tap Parachute", "wait 1");
            // One second after opening, the canopy has reached its full scale of 1.
            Assert.Equal(1, Find("Canopy").transform.localScale.x);
            Assert.Equal(Diver.cameraFollowTransform[4], Camera.m_Target);
            Assert.True(Find("DescentSlider").activeInHierarchy && Find("JoystickControl").activeInHierarchy);

            // Let go after pulling back, the canopy glides forward again.
            Run("axis Vertical -1", "wait 2", "axis Vertical 0", "wait 2");
            Assert.True(Diver.GetComponent<Rigidbody>().velocity.z > 1);

            float yaw = Diver.transform.eulerAngles.y;
            Run("axis Horizontal 1", "wait 1");
            Assert.InRange(Diver.transform.eulerAngles.y - yaw, 1, 90);

            Run("slide DescentSlider -10", "wait 2");
            // The value given to the slider comes through unchanged. The body then climbs, so a
            // negative descent value means rising.
            Assert.Equal(-10, Diver.verticalSpeed);
            Assert.True(Diver.GetComponent<Rigidbody>().velocity.y > 0);

            // A second opening grows the canopy from nothing again.
            Run("tap SkydiveUI OnParachuteButtonClick", "wait 0.1");
            // After 0.1 s the scale must be between 0.01 and 0.5, which shows the growth started
            // again from near zero rather than staying at 1.
            Assert.InRange(Find("Canopy").transform.localScale.x, 0.01f, 0.5f);
        }

        [Fact]
        public void SafeLandingHandsOverToTheGroundFighter()
        {
            Run("tap Jump", "wait 2", "tap Parachute", "slide DescentSlider 6");
            // Twelve seconds under the canopy, with the descent slider at 6, is long enough to
            // reach the ground and log the landing.
            Assert.Contains("landed", Log("wait 12"));

            GameObject fighter = Find("GroundFighter");
            Assert.True(fighter.activeSelf);
            // The fighter takes over at the diver's landing z.
            Assert.Equal(Diver.transform.position.z, fighter.transform.position.z);
            Assert.False(Find("SkydiveUI").activeSelf);
            Assert.False(Find("CameraRig").activeSelf);
            Assert.False(Find("LevelFailed").activeSelf);

            fighter.transform.position = new Vector3(20, 0, 40);
            Run("wait 0.1");
            // Within 0.1 s the minimap has moved to the fighter's new z of 40.
            Assert.Equal(40, Find("MiniMap").transform.position.z);
        }

        [Fact]
        public void LandingWithoutAMiniMapStillHandsOver()
        {
            // The miniMap reference is null here, and the landing must still hand over.
            GameController.Instance.miniMap = null;
            Run("tap Jump", "wait 2", "tap Parachute", "slide DescentSlider 6", "wait 12");

            Assert.True(Find("GroundFighter").activeSelf);
            Assert.False(Find("SkydiveUI").activeSelf);
        }

        [Fact]
        public void FallAndGlideKeepTheirSpeedAtAnyFrameRate()
        {
            Run("tap Jump", "wait 1", "tap Parachute", "wait 2");
            Vector3 at50 = Diver.transform.position;

            // The same script is replayed at 0.01 s a frame. Positions must agree within one unit,
            // so both falling and gliding must scale their per-frame motion by the frame time.
            Program.Start("game");
            Host.FrameStep = 0.01f;
            Run("tap Jump", "wait 1", "tap Parachute", "wait 2");
            Assert.InRange(Diver.transform.position.y, at50.y - 1, at50.y + 1);
            Assert.InRange(Diver.transform.position.z, at50.z - 1, at50.z + 1);
        }

        [Fact]
        public void GroundInFreeFallFailsTheGame()
        {
            // Eight seconds of free fall without opening the parachute reaches the ground.
            Run("tap Jump", "wait 8");

            Assert.Equal(SkyDiver.States.Ground, Diver.currentState);
            Assert.True(Find("LevelFailed").activeInHierarchy);
            Assert.False(Find("GroundFighter").activeSelf);
        }

        [Fact]
        public void HudShowsTimerCountdownAndPerfectLanding()
        {
            Text timer = Find<Text>("TimerText");
            Run("tap SkydiveUI ShowTimerText 3700");
            // 3700 seconds gives 3700 / 60 = 61 minutes with 40 left over. Minutes are not wrapped
            // into hours.
            Assert.Equal("61 : 40", timer.text);
            Assert.True(timer.gameObject.activeInHierarchy);

            Run("tap SkydiveUI ShowTimerText 65 left");
            // 65 seconds gives 01 : 05, with both parts padded to two digits. The extra argument
            // follows after a space.
            Assert.Equal("01 : 05 left", timer.text);

            Run("tap SkydiveUI ShowTimerText 30 false");
            Assert.False(Find("Timer").activeSelf);
            // A time of 0 hides the timer even right after a visible one was shown.
            Run("tap SkydiveUI ShowTimerText 65", "tap SkydiveUI ShowTimerText 0");
            Assert.False(Find("Timer").activeSelf);

            Run("tap SkydiveUI PlayCounDownAnimation", "tap SkydiveUI PerfectLand");
            Assert.True(Find("CountDown").activeSelf && Find("PerfectLanding").activeSelf);
        }

        [Fact]
        public void BriefingSetsTheKillGoalAndClosesOnStart()
        {
            int goal = GameController.Instance.maxLevelEnemies;
            Assert.InRange(goal, 10, 13);
            Assert.Equal("0 / " + goal, Find<Text>("KillCount").text);
            // The description begins with the goal between "Kill :" and a space, so the text and
            // maxLevelEnemies must agree.
            Assert.StartsWith("Kill :" + goal + " ", Find<Text>("Description").text);

            Run("wait 0.3");
            // After 0.3 s the briefing panel has slid to y 0.
            Assert.Equal(0, Find("MissionBriefing").transform.localPosition.y);

            Run("tap StartMission", "wait 0.6");
            Assert.False(Find("MissionBriefing").activeSelf);
        }

        [Fact]
        public void HitsScaleByBodyPartUntilTheEnemyDies()
        {
            Enemy enemy = Find<Enemy>("Enemy");
            Run("tap Head ApplyDamage 20");
            Assert.Equal(50, enemy.health);
            Assert.True(enemy.GetComponent<Animator>().GetBool("OnHit"));

            // Chest hits count at face value: three hits of 20 take health from 50 to -10.
            Run("tap Chest ApplyDamage 20", "tap Chest ApplyDamage 20", "tap Chest ApplyDamage 20");
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal("1 / " + GameController.Instance.maxLevelEnemies, Find<Text>("KillCount").text);

            // A dead enemy takes no more hits and is not counted again.
            Find<DamageManager>("Chest").ApplyDamage(20, null, false);
            Assert.Equal(-10, enemy.health);
            Assert.StartsWith("1 / ", Find<Text>("KillCount").text);
        }

        [Fact]
        public void AnimatorCallsSetParametersBonesAndTheArmsLayerOverTime()
        {
            Animator animator = Find<Animator>("Enemy");
            // The last argument is parsed as a vector of three comma-separated numbers.
            Run("tap Enemy WeaponType 3", "tap Enemy SetUpperBodyLayer 2", "tap Enemy SetHeadEulerAngle 0,45,0");
            Assert.Equal(3, animator.GetInteger("WeaponType"));
            Assert.Equal(1, animator.GetLayerWeight(2));
            Assert.InRange(Find("Head").transform.eulerAngles.y, 44.9f, 45.1f);

            Run("tap Enemy LerpArmsLayer", "wait 10");
            // The arms layer weight is about 0.5 ten seconds after LerpArmsLayer starts, and near
            // 0 by 22 seconds.
            Assert.InRange(animator.GetLayerWeight(1), 0.4f, 0.6f);
            Run("wait 12");
            Assert.InRange(animator.GetLayerWeight(1), 0, 0.05f);
        }

        [Fact]
        public void BulletSpeedsUpToItsCapAndEndsOnContactOrAfterItsLife()
        {
            GameObject bullet = Find("Bullet");
            // The active bullet reaches the enemy's chest within half a second, logs the hit and
            // switches itself off.
            Assert.Contains("Collide with : Chest", Log("tap Bullet SetActive true", "wait 0.5"));
            Assert.False(bullet.activeSelf);

            // Reused with nothing in the way, it flies its whole life again.
            Run("tap Enemy SetActive false", "tap Bullet SetActive true", "wait 4.8");
            Assert.True(bullet.activeSelf);
            Assert.Equal(200, bullet.GetComponent<BulletHandler>().speed);
            Run("wait 0.3");
            Assert.False(bullet.activeSelf);
        }
    }
}
