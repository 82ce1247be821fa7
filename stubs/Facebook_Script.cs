// Stand-in for the script that shares on Facebook: it only logs what it was asked.
using UnityEngine;

public class Facebook_Script : MonoBehaviour {
	public static void StandardPost() { Debug.Log("Facebook: standard post"); }
}
