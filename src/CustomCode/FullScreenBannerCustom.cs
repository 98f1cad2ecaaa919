/*
 * Forwards lifecycle events from the CustomResourcesManager singleton to static methods of a Java
 * class through AndroidJavaClass. New scene, pause, resume and inactive events each map to one
 * matching static call, and ShowInterstitial makes one more call on demand. The handlers are
 * attached in Awake. Each call is wrapped in a try block, so a failure on the Java or bridge side
 * is logged and does not propagate.
 */
using UnityEngine;
using System;
using CustomCode;

namespace CustomCode
{
	public class FullScreenBannerCustom : MonoBehaviour {

		string msg = "";
		public bool DebugMode = false;
		

		void Awake () {
			CustomResourcesManager.Instance.NewSceneEvent += new EmptyEventHandler(HandleNewSceneEvent);
			CustomResourcesManager.Instance.PauseEvent += new EmptyEventHandler (HandlePauseEvent);
			CustomResourcesManager.Instance.ResumeEvent += new EmptyEventHandler (HandleResumeEvent);
			CustomResourcesManager.Instance.ApplicationInactiveEvent += new EmptyEventHandler (HandleApplicationInactiveEvent);
			CustomResourcesManager.Instance.OrientationChangeEvent += new EmptyEventHandler(HandleOrientationChangeEvent);
		}

		void HandleNewSceneEvent ()
		{
			Debug.Log ("HandleNewSceneEvent");

			try{
				// A new AndroidJavaClass is created and disposed on every call, so nothing on the
				// Java side is held between events.
				using(AndroidJavaClass currentEvent = new AndroidJavaClass("com.am.events.Event"))
					currentEvent.CallStatic("newSceneEvent");
			}catch(Exception e){
				Debug.LogException(e);
			}
		}

		void HandlePauseEvent ()
		{
			Debug.Log ("HandlePauseEvent");

			try{
				using(AndroidJavaClass currentEvent = new AndroidJavaClass("com.am.events.Event"))
					currentEvent.CallStatic("pauseSceneEvent");
			}catch(Exception e){
				Debug.LogException(e);
			}
		}

		void HandleResumeEvent ()
		{
			Debug.Log ("HandleResumeEvent");

			try{
				using(AndroidJavaClass currentEvent = new AndroidJavaClass("com.am.events.Event"))
					currentEvent.CallStatic("resumeSceneEvent");
			}catch(Exception e){
				Debug.LogException(e);
			}
		}
		
		void HandleApplicationInactiveEvent ()
		{
			Debug.Log ("HandleApplicationInactiveEvent");
			
			try{
				using(AndroidJavaClass currentEvent = new AndroidJavaClass("com.am.events.Event"))
					currentEvent.CallStatic("applicationInactiveEvent");
			}catch(Exception e){
				Debug.LogException(e);
			}
		}
	
		/// <summary>
		/// Public entry point for other scripts, using the same wrapped-call pattern as the event
		/// handlers.
		/// </summary>
		public void ShowInterstitial(){
			Debug.Log ("showInterstitial");
			
			try{
				using(AndroidJavaClass currentEvent = new AndroidJavaClass("com.am.events.Event"))
					currentEvent.CallStatic("showInterstitial");
			}catch(Exception e){
				Debug.LogException(e);
			}
		} 

		public void HandleOrientationChangeEvent(){
			string m = Screen.orientation.ToString();
		}

		/// <summary>
		/// Draws msg over the whole screen, but only when DebugMode is set.
		/// </summary>
		void OnGUI()
		{
			if(DebugMode)
			{
				GUI.Label(new Rect(0,0, Screen.width, Screen.height), msg);
			}
		}

	}
}
