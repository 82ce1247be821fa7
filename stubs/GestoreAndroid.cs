// Stand-in for the script that talks to the Android device: a toast becomes a logged line.
using UnityEngine;

public class GestoreAndroid : MonoBehaviour {
	public static void Toast(string message, bool longDuration) { Debug.Log("Toast: " + message); }
}
