/*
 * Sends game progression and ad design events to the GameAnalytics SDK and echoes each one through
 * EasyMonetizer.ShowMessage. InititalizeAnalytics loads a prefab from Resources, places a copy
 * under this object and then initializes the SDK. The event methods do not check whether that
 * setup has run. Progression methods report a start, complete or fail for a level, and the ad
 * methods build colon-separated design event ids.
 */
using UnityEngine;

namespace BrireLio.EasyMonetizer {
	public class EM_GameAnalytics : MonoBehaviour
	{
	/// <summary>
	/// Set by InititalizeAnalytics. It holds the loaded prefab asset, not the spawned copy.
	/// </summary>
	GameObject GAPrefab;

		public void InititalizeAnalytics (){
			
			ShowLog ("Setting up GameAnalytics !");

			// The prefab must exist at Resources/GameAnalytics/GameAnalytics. If it is missing,
			// the as cast yields null and the next line throws.
			GAPrefab = Resources.Load("GameAnalytics/GameAnalytics") as GameObject;

			// Passing this transform as the parent makes the copy a child of this object, so it is
			// destroyed along with it.
			Instantiate (GAPrefab.transform, transform);
			
			// Each call to this method spawns another prefab copy and calls Initialize again.
			GameAnalyticsSDK.GameAnalytics.Initialize ();

		}

		public void SceneLoadEvent (string LevelName){
			
			
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, LevelName);

			ShowLog ("Game Analytics: Scene Started -> Scene Name : " + LevelName); 
			
		}

		/// <summary>
		/// The level index goes in the second progression field as a string, so scene Forest at
		/// index 3 is sent as Start, Forest, 3.
		/// </summary>
		public void SceneLoadEvent (string LevelName, int LevelIndex){
			
			
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, LevelName, LevelIndex.ToString ());

			ShowLog ("Unity Analytics: Scene Started -> Scene Name : " + LevelName + " | Level : " + LevelIndex); 
			
		}

		/// <summary>
		/// LevelIndex is sent as the first progression field, the same slot that SceneLoadEvent
		/// fills with the level name.
		/// </summary>
		public void LevelCompleteEvent (string LevelIndex){
		
		
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, LevelIndex);

			ShowLog ("Unity Analytics: Level Completed -> Level : " + LevelIndex); 
			
		}

		public void LevelFailedEvent (string LevelIndex){
			
			
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Fail, LevelIndex);

			ShowLog ("Unity Analytics: Level Failed -> Level : " + LevelIndex); 
			
		}

		public void IconAdShown(string ApplicationName , string Platform)
		{
			// Platform and the Shown or Clicked suffix are joined with no colon, so app Foo on
			// Android gives RavenAds:Icon:Foo:AndroidShown. The interstitial and native methods
			// below follow the same pattern.
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:Icon:"+ApplicationName + ":" + Platform + "Shown");
			ShowLog ("Game Analytics: RavenAds Icon Shown -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		public void IconAdClicked(string ApplicationName , string Platform)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:Icon:"+ApplicationName + ":" + Platform + "Clicked");
			ShowLog ("Game Analytics: RavenAds Icon Clicked -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		public void InterstitialAdShown(string ApplicationName , string Platform)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:Interstitial:"+ApplicationName + ":" + Platform + "Shown");
			ShowLog ("Game Analytics: RavenAds Interstitial Shown -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		public void InterstitialAdClicked(string ApplicationName , string Platform)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:Interstitial:"+ApplicationName + ":" + Platform + "Clicked");
			ShowLog ("Game Analytics: RavenAds Interstitial Clicked -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		public void NativeAdShown(string ApplicationName , string Platform)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:NativeAd:"+ApplicationName + ":" + Platform + "Shown");
			ShowLog ("Game Analytics: RavenAds NativeAd Shown -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		public void NativeAdClicked(string ApplicationName , string Platform)

		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("RavenAds:NativeAd:"+ApplicationName + ":" + Platform + "Clicked");
			ShowLog ("Game Analytics: RavenAds NativeAd Clicked -> Application Name : " + ApplicationName + " Platform: " + Platform);

		}

		/// <summary>
		/// This is the single exit for every log line in this class.
		/// </summary>
		void ShowLog (string message){
			EasyMonetizer.ShowMessage (message);
		}
	}
}
