using UnityEngine;

namespace CustomCode
{
	public delegate void EmptyEventHandler();

	/// <summary>
	/// The one manager, made on first use on an object of its own that survives level loads; it
	/// raises the application's scene, pause, resume, inactive and orientation events.
	/// </summary>
	public class CustomResourcesManager : MonoBehaviour {

		private static CustomResourcesManager instance;
		private ScreenOrientation orientation;

		public event EmptyEventHandler NewSceneEvent;
		public event EmptyEventHandler PauseEvent;
		public event EmptyEventHandler ResumeEvent;
		public event EmptyEventHandler ApplicationInactiveEvent;
		public event EmptyEventHandler OrientationChangeEvent;

		public static CustomResourcesManager Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject ("CustomResourcesManager");
					DontDestroyOnLoad (go);
					instance = go.AddComponent<CustomResourcesManager> ();
				}
				return instance;
			}
		}

		void Awake () {
			orientation = Screen.orientation;
		}

		void Update () {
			if (Screen.orientation != orientation) {
				orientation = Screen.orientation;
				Raise (OrientationChangeEvent);
			}
		}

		void OnLevelWasLoaded (int level) {
			Raise (NewSceneEvent);
		}

		void OnApplicationPause (bool paused) {
			Raise (paused ? PauseEvent : ResumeEvent);
		}

		void OnApplicationFocus (bool focused) {
			if (!focused) Raise (ApplicationInactiveEvent);
		}

		void Raise (EmptyEventHandler handler) {
			if (handler != null) handler ();
		}
	}
}
