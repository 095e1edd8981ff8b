/*
 * Static values shared by every scene for the game's lifetime; the level number starts at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Globals : MonoBehaviour {
   public static int currentLevelNumber=1;
   public static bool isFlashSelected=false;
    public static int levelsFailedOnTrot = 0;
    public static bool canShoot = false;
    

}
