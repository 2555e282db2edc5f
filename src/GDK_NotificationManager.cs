/*
 * Keeps one local notification scheduled on iOS and Android through the native plugin, as a single
 * persistent object. On Start it first cancels pending local notifications and clears delivered
 * ones. It then registers alert, badge and sound types and schedules a notification that fires
 * Time seconds later and repeats by Interval. Because cancelling comes before scheduling on every
 * launch, a notification left from an earlier launch is replaced and the countdown restarts. The
 * event handlers only write log lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

#region GDK_NotificationManager Class
/// <summary>
/// Notification manager that makes iOS and Android sav evices that the user has not interacted with the app for a certain amount of time to make them more inclined to click on it again
/// </summary>
public class GDK_NotificationManager : MonoBehaviour {

	public static GDK_NotificationManager Instance { get; private set;}

	/// <summary>
	/// Delay in seconds. Inside this class the name Time means this field, so UnityEngine.Time
	/// would have to be written out in full.
	/// </summary>
	[Sirenix.OdinInspector.BoxGroup("Notification/Timer (Seconds)")] [Sirenix.OdinInspector.VerticalGroup("Notification", PaddingTop=5, PaddingBottom=5)]
	public int Time;
	[Sirenix.OdinInspector.BoxGroup("Notification/Timer (Seconds)")]
	public eNotificationRepeatInterval Interval;

	/// <summary>
	/// Title reaches only the Android ContentTitle; the shared alert body and the Android ticker
	/// use Message.
	/// </summary>
	[Sirenix.OdinInspector.BoxGroup("Notification/Text Settings")]
	public string Title;
	[Sirenix.OdinInspector.BoxGroup("Notification/Text Settings")] [Sirenix.OdinInspector.MultiLineProperty(3)]
	public string Message;

	#region UnityMethods
	/// <summary>
	/// The duplicate is destroyed before Start can run, so only the surviving instance cancels and
	/// schedules.
	/// </summary>
	void Awake(){
		if(Instance != null){
			DestroyImmediate (this.gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Cancelling first keeps repeated launches from stacking several scheduled notifications.
	/// </summary>
	void Start () {
		// cancel any scheduled notification
		CancelAllLocalNotifications();
		InitNotificationManager();
	}
	#endregion

	#region Initializer Methods

	/// <summary>
	/// Inits the notification manager.
	/// </summary>
	void InitNotificationManager () {
		// enable notification
		NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.ALERT |
																NotificationType.BADGE |
																NotificationType.SOUND);

		ScheduleNotification();
	}
	#endregion

	#region NP Helper Methods
	/// <summary>
	/// Schedules the interstitial notification.
	/// </summary>
	void ScheduleNotification () {
		// Reads Time and Interval as they are at call time, so inspector changes made before Start
		// take effect.
		ScheduleLocalNotification(CreateNotification(Time, Interval));
	}

	/// <summary>
	/// Creates the notification.
	/// </summary>
	/// <returns>The notification.</returns>
	/// <param name="_fireAfterSec">Notification Delay (seconds).</param>
	/// <param name="_repeatInterval">Repeat intervals (Daily/Weekly/etc).</param>
	CrossPlatformNotification CreateNotification (long _fireAfterSec, eNotificationRepeatInterval _repeatInterval){
		// Example : User Info
		IDictionary _userInfo   = new Dictionary <string, string>();
		// A fixed key and value are attached as user info; no handler here reads it.
		_userInfo["data"]       = "custom data";
		
		CrossPlatformNotification.iOSSpecificProperties _iOSProperties		= new CrossPlatformNotification.iOSSpecificProperties ();
		_iOSProperties.HasAction											= true;
		_iOSProperties.AlertAction											= "alert action";

		// Android custom properties
		CrossPlatformNotification.AndroidSpecificProperties _androidProperties	= new CrossPlatformNotification.AndroidSpecificProperties ();
		_androidProperties.ContentTitle											= Title;
		_androidProperties.TickerText											= Message;
		// The icon and sound file names are passed as plain strings, and nothing here checks that
		// they exist.
		_androidProperties.LargeIcon											= "Icon.png";

		// creaye notification
		CrossPlatformNotification _notification				= new CrossPlatformNotification ();
		_notification.AlertBody 							= Message;
		// FireDate uses local device time. Example: Time = 86400 gives a date 24 hours after
		// Start, which then repeats by Interval.
		_notification.FireDate 								= System.DateTime.Now.AddSeconds (_fireAfterSec);
		_notification.RepeatInterval 						= _repeatInterval;
		_notification.SoundName								= "Notification.mp3";
		_notification.UserInfo 								= _userInfo;
		_notification.iOSProperties							= _iOSProperties;
		_notification.AndroidProperties						= _androidProperties;

		return _notification;
	}

	/// <summary>
	/// Schedules the local notification.
	/// </summary>
	/// <returns>The local notification.</returns>
	/// <param name="_notification">Notification.</param>
	string ScheduleLocalNotification (CrossPlatformNotification _notification)	{
		// schedule notificaion
		return NPBinding.NotificationService.ScheduleLocalNotification(_notification);
	}
		
	/// <summary>
	/// Cancels all local notifications.
	/// </summary>
	void CancelAllLocalNotifications () {
		// The first call removes scheduled notifications and the second removes ones already
		// delivered.
		NPBinding.NotificationService.CancelAllLocalNotification();
		NPBinding.NotificationService.ClearNotifications();
	}
	#endregion

	#region UnityMethods
	/// <summary>
	/// Paired with OnDisable so that handlers are not left subscribed on a disabled or destroyed
	/// object.
	/// </summary>
	void OnEnable  ()	{
		// register for events
		NotificationService.DidFinishRegisterForRemoteNotificationEvent		+= DidFinishRegisterForRemoteNotificationEvent;
		NotificationService.DidLaunchWithLocalNotificationEvent				+= DidLaunchWithLocalNotificationEvent;
		NotificationService.DidLaunchWithRemoteNotificationEvent			+= DidLaunchWithRemoteNotificationEvent;
		NotificationService.DidReceiveLocalNotificationEvent				+= DidReceiveLocalNotificationEvent;
		NotificationService.DidReceiveRemoteNotificationEvent				+= DidReceiveRemoteNotificationEvent;
	}

	void OnDisable ()   {
		// de-register events
		NotificationService.DidFinishRegisterForRemoteNotificationEvent     -= DidFinishRegisterForRemoteNotificationEvent;
		NotificationService.DidLaunchWithLocalNotificationEvent             -= DidLaunchWithLocalNotificationEvent;
		NotificationService.DidLaunchWithRemoteNotificationEvent            -= DidLaunchWithRemoteNotificationEvent;
		NotificationService.DidReceiveLocalNotificationEvent                -= DidReceiveLocalNotificationEvent;
		NotificationService.DidReceiveRemoteNotificationEvent               -= DidReceiveRemoteNotificationEvent;
	}
	#endregion

	#region DELEGATE_METHODS
	void DidLaunchWithLocalNotificationEvent (CrossPlatformNotification _notification){
		Debug.Log ("Application did launch with local notification.");
	}

	void DidLaunchWithRemoteNotificationEvent (CrossPlatformNotification _notification){
		Debug.Log ("Application did launch with remote notification.");
	}

	void DidReceiveLocalNotificationEvent (CrossPlatformNotification _notification){
		Debug.Log ("Application received local notification.");
	}

	void DidReceiveRemoteNotificationEvent (CrossPlatformNotification _notification){
		Debug.Log ("Application received remote notification.");
	}

	/// <summary>
	/// _error is not checked; a null error is formatted as an empty string in the log.
	/// </summary>
	void DidFinishRegisterForRemoteNotificationEvent (string _deviceToken, string _error){
		Debug.Log (string.Format ("Request to register for remote notification finished. Error = {0}.", _error));
	}
	#endregion
}
#endregion
