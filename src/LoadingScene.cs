using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The start, on the Social_Hub object of the LoadingScene: reads the saved record, activates
/// Play Games and signs in, keeps the hub across scenes and opens the GameScene. A later load of
/// the LoadingScene drops its second hub and goes straight to the game.
/// </summary>
public class LoadingScene : MonoBehaviour {

	private static GameObject hub;

	void Start () {
		if(hub) {
			Destroy(gameObject);
		} else {
			hub = gameObject;
			DontDestroyOnLoad(gameObject);
			SecurePlayerPrefs.Init();
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) => { });
		}
		Application.LoadLevel("GameScene");
	}
}
