/*
 * Slides the start pop-up on screen when enabled and sets a random enemy kill target on
 * GameController. StartMission slides the pop-up off, then deactivates the object half a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Belderix.UI {
	public class StartMessage : MonoBehaviour {

		[SerializeField]
		GameObject _PopUp = null;
		[SerializeField]
		private Text description;

		
		private int randomEnemy;

		void OnEnable () {
			// Without an assigned pop-up, this object itself is animated.
			if (_PopUp == null) {
				_PopUp = gameObject;
			}
			LeanTween.move (_PopUp.GetComponent<RectTransform>(), new Vector3 (0, 0, 0f), 0.25f)
				.setEase (LeanTweenType.easeInOutBack);
			Message ();
		}
	
		private void Message()
		{
			// Integer Range excludes the maximum, so the target is 10 to 13.
			randomEnemy = Random.Range(10, 14);
			description.text = "Kill :"+randomEnemy+"  Enemy \n It is the survival of the fittest situation where you have to gun down all the passengers landed along, before they take on you. Make sure you are the last man standing to win the game!";
			GameController.Instance.maxLevelEnemies = randomEnemy;
			GameController.Instance.uiController.ShowKillCount (0, randomEnemy);
		}

		public void StartMission(){
			LeanTween.move (_PopUp.GetComponent<RectTransform>(), new Vector3 (0, 800f, 0f), 0.25f)
				.setEase (LeanTweenType.easeInOutBack);
			// The 0.5 s delay lets the 0.25 s exit tween finish first.
			Invoke ("Close", 0.5f);
		}
			
		private void Close(){
			CancelInvoke ("Close");
			gameObject.SetActive (false);
		}


	}
}
