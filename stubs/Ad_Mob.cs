// Stand-in for the script that talks to the ad network: it only logs what it was asked.
using UnityEngine;

public class Ad_Mob : MonoBehaviour {
	public static void ShowTheBanner() { Debug.Log("Ad: show banner"); }
	public static void HideTheBanner() { Debug.Log("Ad: hide banner"); }
	public static void ShowRevInterstitial(int level) { Debug.Log("Ad: interstitial asked (" + level + ")"); }
}
