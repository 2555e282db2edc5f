/*
 * Runs a cross-promotion ad client for Unity. Initialize clears cached PNGs and loads the ad
 * prefabs, then starts a coroutine chain: it posts the app's details to fetch ad identifiers,
 * posts those identifiers to fetch ad records, and then downloads the images. Ad records are split
 * into parallel lists for interstitial and icon ads, so one index picks an image name, a store
 * link and an app name together. Downloaded images are saved as PNGs under persistentDataPath, and
 * their names are kept in localAdName, which the fetch routines check before downloading.
 * Readiness and running flags, shared by the coroutines and the public Show, Load and availability
 * methods, decide whether a call shows an ad or starts a fetch. Native ads reuse the interstitial
 * lists, and JsonHelper unwraps server arrays sent under an AdsData key.
 */
using BrireLio.EasyMonetizer;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton MonoBehaviour that survives scene loads; Initialize must run before the Show methods
/// have any data to work with.
/// </summary>
public class RavenAdsHandler : MonoBehaviour
{
    #region Ad Data
    /// <summary>
    /// Names of ad images written to disk during this session; the fetch routines compare image
    /// names against it to decide whether a download can be skipped.
    /// </summary>
    private List<string> localAdName = new List<string>();
    /// <summary>
    /// The icon lists and the interstitial lists are each filled in the same order from one
    /// response, so index i in every list of a group refers to the same ad record.
    /// </summary>
    private List<string> iconAppName = new List<string>();
    private List<string> interstitialAppName = new List<string>();
    private List<string> interstitialImageLink = new List<string>();
    private List<string> iconImageLink = new List<string>();
    private List<string> iconStoreLink = new List<string>();
    private List<string> interstitialStoreLink = new List<string>();
    #endregion

    /// <summary>
    /// Sent with every server request; FetchAdsData refuses to run when it equals the empty string.
    /// </summary>
    private string userSignature;
    private bool ShowLog;
    private BrandNames Brand;
    private string platform;
    /// <summary>
    /// Identifiers posted to the ad-data endpoint; serialized so the Inspector can seed it, and
    /// FetchAdIDs appends server ids after any seeded ones.
    /// </summary>
    [SerializeField]
    private List<string> RavenAdIDs = new List<string>();
    /// <summary>
    /// Chooses the Animator trigger, Left or Right, fired when an icon ad is shown; Initialize
    /// overwrites the Inspector value.
    /// </summary>
    [SerializeField]
    private IconPosition iconPosition;

    /// <summary>
    /// Set only after a successful ad-data response; gates every image download and Show path.
    /// </summary>
    private bool adsDataReady;
    private bool hasInterstitialAd;
    private bool hasIconAd;
    private bool hasIconAdLocal;
    private bool hasInterstitialAdLocal;
    private bool adInterstitialReady;
    private bool adIconReady;
    /// <summary>
    /// Running flags stop a coroutine from being started again while its request is in flight; each
    /// routine clears its own flag once its download succeeds or fails.
    /// </summary>
    private bool interstitialRoutineRunning;
    private bool fetchDataRoutineRunning;
    private bool iconRoutineRunning;
    private bool firstLaunchIcon = true;
    /// <summary>
    /// Random index into the icon lists chosen by FetchIconImage; ShowIconAd, IconStoreLink and
    /// IconAppName all read it, so they refer to the same ad.
    /// </summary>
    private int currentIconAd;
    private int currentInterstitialAd;
    public GameObject interstitialAd;
    public GameObject iconAd;
    /// <summary>
    /// Animator of the most recently instantiated interstitial; ShowInterstitialAd fires its Show
    /// trigger, so it stays null until FetchInterstitialImage has built one.
    /// </summary>
    private Animator adAnimator;

    private bool adNativeReady;
    private bool hasNativeAdLocal;
    private bool nativeAdRoutineRunning;
    private bool hasNativeAd;
    public GameObject nativeAd;
    private int currentNativeAd;

    /// <summary>
    /// Scratch list rebuilt by ShowFailOverIcon from localAdName and cleared after each use.
    /// </summary>
    private List<string> downloadedIconList = new List<string>();
    /// <summary>
    /// Stays -1 until a fail-over icon is shown; after that it indexes the icon lists for
    /// IconStoreLink and IconAppName while isFailOverIcon is true.
    /// </summary>
    private int currentFailOverIconAd = -1;
    private bool isFailOverIcon;

    #region Singleton
    public static RavenAdsHandler Instance { get; private set; }

    /// <summary>
    /// Keeps the first instance. Any later copy destroys its own GameObject at once, and only the
    /// survivor is marked DontDestroyOnLoad.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    /// <summary>
    /// Order matters: old PNGs are deleted before anything is fetched, prefabs are loaded before
    /// any ad can be instantiated, and platform is set before FetchAdIDs posts it.
    /// </summary>
    public void Initialize(bool showLogs, string signature, BrandNames brand, IconPosition iconPos)
    {
        ShowLog = showLogs;
        userSignature = signature;
        Brand = brand;
        iconPosition = iconPos;
        DeleteAllAdImages();
        GetPrefabs();
        SpecifyPlatform();
        StartCoroutine(FetchAdIDs());
    }

    #region Startup
    private void GetPrefabs()
    {
        // Resources.Load returns null for a missing asset, and the as-cast also yields null when
        // the asset is not a GameObject; the check covers the icon and interstitial prefabs.
        iconAd = Resources.Load("BrireLio/RavenAds/CrossPromoIconAd") as GameObject;
        interstitialAd = Resources.Load("BrireLio/RavenAds/CrossPromoInterstitialAd") as GameObject;
        nativeAd = Resources.Load("BrireLio/RavenAds/CrossPromoNativeAd") as GameObject;
        if (iconAd == null || interstitialAd == null)
        {
            EasyMonetizer.ShowError("Failed to load ad template from resources.");
        }
    }

    /// <summary>
    /// Appends to localAdName the name of each file in persistentDataPath that matches the search
    /// pattern, for example "*.png", without checking for duplicates.
    /// </summary>
    private void GetLocalAds(string fileExtension)
    {
        var info = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] fileInfo = info.GetFiles(fileExtension);
        foreach (FileInfo file in fileInfo)
        {
            localAdName.Add(file.Name);
        }
    }

    /// <summary>
    /// Removes every PNG in persistentDataPath, so each session starts with no cached ad images,
    /// matching the empty localAdName.
    /// </summary>
    void DeleteAllAdImages()
    {
        var info = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] fileInfo = info.GetFiles("*.png");
        string filePath = null;
        foreach (FileInfo file in fileInfo)
        {
            filePath = Application.persistentDataPath + "/" + file.Name;
            if (File.Exists(filePath))
            {
                File.Delete(Application.persistentDataPath + "/" + file.Name);
            }
        }
    }
    #endregion

    /// <summary>
    /// Posts the signature, bundle id, brand, app version and platform. When the response is
    /// neither an error nor one of the known failure texts, it parses the ids. Whatever the
    /// outcome, it then starts FetchAdsData, which can still work from Inspector-seeded ids.
    /// </summary>
    IEnumerator FetchAdIDs()
    {
        EasyMonetizer.ShowMessage("Fetching RavenAds identifiers.");
        WWWForm form = new WWWForm();
        form.AddField("signature", userSignature);
        form.AddField("bundleId", Application.identifier);
        form.AddField("brand", Brand.ToString());
        form.AddField("version", Application.version);
        form.AddField("platform", platform);
        form.AddField("emVersion", "1.3");

        // Yielding the WWW request suspends the coroutine until the request completes; a non-empty
        // error string marks a failed request.
        WWW www = new WWW(GetIDsFetchURL(), form);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            EasyMonetizer.ShowMessage("Sync Failed ! Check Internet Connection. ERROR: " + www.error);
        }
        else if (www.text.Contains("Invalid Bundle") || www.text.Contains("key constraint"))
        {
            EasyMonetizer.ShowMessage("Sync Failed....Check if project with bundle id " + Application.identifier + " is synced and the ads for advertised games have been created !" + www.text);
        }
        else if (www.text.Contains("Invalid Signature"))
        {
            EasyMonetizer.ShowMessage("Invalid Signature: " + www.text);
        }
        else
        {
            EasyMonetizer.ShowMessage(www.text.ToString());
            // The body must be a JSON object whose AdsData array holds adId entries, as JsonHelper
            // expects.
            RavenAdId[] tmpRavenAdIds = JsonHelper.FromJson<RavenAdId>(www.text);
            if (tmpRavenAdIds.Length > 0)
            {
                EasyMonetizer.ShowMessage("Overriding CrossPromo Ids From Server.");
                for (int i = 0; i < tmpRavenAdIds.Length; i++)
                {
                    // Appending starts at index 1 and skips empty ids, so a response of three ids
                    // adds at most the second and third.
                    if (i > 0 && !string.IsNullOrEmpty(tmpRavenAdIds[i].adId))
                        RavenAdIDs.Add(tmpRavenAdIds[i].adId);
                }
            }
        }
        www.Dispose();
        www = null;

        StartCoroutine(FetchAdsData());
    }


    /// <summary>
    /// Posts every id as bundleId, bundleId1, bundleId2 and so on, plus platform, signature and
    /// brand; for example, three ids send bundleId, bundleId1 and bundleId2. A successful reply
    /// fills the interstitial and icon lists, sets adsDataReady, and starts the three image
    /// routines unless they are already running.
    /// </summary>
    IEnumerator FetchAdsData()
    {
        if (userSignature.CompareTo(string.Empty) != 0 && RavenAdIDs.Count > 0)
        {
            // Set before the first yield, so callers that check it right after StartCoroutine see
            // the request as running.
            fetchDataRoutineRunning = true;
            EasyMonetizer.ShowMessage("Request Sent To RavenAds server.");
            WWWForm form = new WWWForm();
            for (int i = 0; i < RavenAdIDs.Count; i++)
            {
                if (i == 0)
                    form.AddField("bundleId", RavenAdIDs[i]);
                else
                    form.AddField("bundleId" + i, RavenAdIDs[i]);
            }
            form.AddField("platform", platform);
            form.AddField("signature", userSignature);
            form.AddField("brand", Brand.ToString());

            WWW www = new WWW(GetAdDataURL(), form);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                EasyMonetizer.ShowMessage("RavenAds Data Failed to Fecth. Check DB or internet connection ! ERROR: " + www.error);
                www.Dispose();
            }
            else if (www.text.Contains("No Ad Data") || www.text.Contains("Invalid Signature"))
            {
                EasyMonetizer.ShowMessage("RavenAds Data Fetch Failed: " + www.text);
                www.Dispose();
            }
            else if (www.text.Length > 30)
            {
                AdLink[] tmpAdLink = JsonHelper.FromJson<AdLink>(www.text);
                EasyMonetizer.ShowMessage("Data Fetch Successfull: " + www.text);
                // Two separate passes keep each list in response order; records whose adType is
                // neither INTERSTITIAL nor ICON are ignored.
                for (int i = 0; i < tmpAdLink.Length; i++)
                {
                    if (tmpAdLink[i].adType == "INTERSTITIAL")
                    {
                        if (!hasInterstitialAd)
                        {
                            hasInterstitialAd = true;
                        }
                        interstitialImageLink.Add(tmpAdLink[i].link);
                        interstitialStoreLink.Add(tmpAdLink[i].storeLink);
                        interstitialAppName.Add(tmpAdLink[i].advertisedAppName);
                    }
                }
                for (int i = 0; i < tmpAdLink.Length; i++)
                {
                    if (tmpAdLink[i].adType == "ICON")
                    {
                        if (!hasIconAd)
                        {
                            hasIconAd = true;
                        }
                        iconImageLink.Add(tmpAdLink[i].link);
                        iconStoreLink.Add(tmpAdLink[i].storeLink);
                        iconAppName.Add(tmpAdLink[i].advertisedAppName);
                    }
                }
                tmpAdLink = null;
                www.Dispose();
                www = null;
                adsDataReady = true;
                if (!interstitialRoutineRunning)
                {
                    StartCoroutine(FetchInterstitialImage());
                }
                if (!iconRoutineRunning)
                {
                    StartCoroutine(FetchIconImage());
                }
                if (!nativeAdRoutineRunning)
                {
                    StartCoroutine(FetchNativeAdImages());
                }
            }
            else
            {
                EasyMonetizer.ShowMessage("Data fetched failed. No app found with the current BUNDLE ID is synced on the requested PLATFORM: " + www.text);
                www.Dispose();
            }
        }
        else
            Debug.LogError("Invalid User Signature or Ad id list is empty !");
        // Cleared on every path, including the one that sends no request, so a later Show call can
        // try again.
        fetchDataRoutineRunning = false;
    }

    /// <summary>
    /// Picks a random icon index. If that image name is already in localAdName, it marks the icon
    /// ready without yielding, so it finishes inside StartCoroutine. Otherwise, once ad data is
    /// ready, it downloads the image, saves it as a PNG and records its name. Success is signalled
    /// only through IsIconReady.
    /// </summary>
    IEnumerator FetchIconImage()
    {
        // With an empty icon list, Random.Range(0, 0) returns 0, and hasIconAd is still false, so
        // no download is attempted.
        currentIconAd = Random.Range(0, iconImageLink.Count);
        if (localAdName.Count == 0 || iconImageLink.Count == 0)
        {
            hasIconAdLocal = false;
        }
        else
        {
            for (int i = 0; i < localAdName.Count; i++)
            {
                if (iconImageLink[currentIconAd].CompareTo(localAdName[i]) == 0)
                {
                    hasIconAdLocal = true;
                    break;
                }
            }
        }

        if (hasIconAdLocal)
        {
            IsIconReady = true;
        }
        else if (adsDataReady && hasIconAd)
        {
            firstLaunchIcon = false;
            iconRoutineRunning = true;
            string imageUrl = GetAdImageLink() + iconImageLink[currentIconAd];
            WWW www = new WWW(imageUrl);
            EasyMonetizer.ShowMessage("Loading Icon Ad From Server.");
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                EasyMonetizer.ShowMessage("Failed To Fetch Icon Ad Image" + www.error);
                www.Dispose();
                iconRoutineRunning = false;
            }
            else
            {
                EasyMonetizer.ShowMessage("Loaded Icon Ad From Server.");
                Texture2D tex = www.texture;
                byte[] pngData = tex.EncodeToPNG();
                string path = GetAdPath(iconImageLink[currentIconAd]);
                File.WriteAllBytes(path, pngData);

                if (!ExistsInLocalAd(iconImageLink[currentIconAd]))
                {
                    localAdName.Add(iconImageLink[currentIconAd]);
                }

                IsIconReady = true;
                iconRoutineRunning = false;
                // The decoded texture can be destroyed after saving because ShowIconAd reloads the
                // image from the file.
                Destroy(tex);
                www.Dispose();
                www = null;
                imageUrl = null;
            }
        }
    }

    /// <summary>
    /// Linear scan using ordinal string equality; it keeps scanning after a match and returns false
    /// for an empty list.
    /// </summary>
    bool ExistsInLocalAd(string ad)
    {
        bool status = false;
        if (localAdName.Count > 0)
        {
            for (int i = 0; i < localAdName.Count; i++)
            {
                if (ad == localAdName[i])
                {
                    status = true;
                }
            }
        }
        return status;
    }

    /// <summary>
    /// Downloads, one request at a time, every interstitial image that has no file at its path yet.
    /// IsNativeAdReady is set only when every link has a file; after a failed download the flag is
    /// not set, and a later LoadNativeAds call retries only the missing files.
    /// </summary>
    IEnumerator FetchNativeAdImages()
    {
        for (int i = 0; i < interstitialImageLink.Count; i++)
        {
            nativeAdRoutineRunning = true;
            string path = GetAdPath(interstitialImageLink[i]);

            if (!File.Exists(path))
            {
                string imageUrl = GetAdImageLink() + interstitialImageLink[i];
                WWW www = new WWW(imageUrl);

                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    EasyMonetizer.ShowMessage("Failed To Fetch Native Ad Image :" + www.error);
                    www.Dispose();
                }
                else
                {
                    EasyMonetizer.ShowMessage("Loaded " + i + " Native Ad From Server.");
                    Texture2D tex = www.texture;
                    byte[] pngData = tex.EncodeToPNG();
                    File.WriteAllBytes(path, pngData);

                    if (!ExistsInLocalAd(interstitialImageLink[i]))
                    {
                        localAdName.Add(interstitialImageLink[i]);
                    }

                    Destroy(tex);
                    www.Dispose();
                    www = null;
                    imageUrl = null;
                }
            }
        }
        // The Count check is needed because TrueForAll returns true for an empty list.
        if (interstitialImageLink.Count > 0 && interstitialImageLink.TrueForAll(link => File.Exists(GetAdPath(link))))
        {
            EasyMonetizer.ShowMessage("Native Ad Loading Successfully Completed with " + interstitialImageLink.Count + " Ads");
            IsNativeAdReady = true;
        }
        else
        {
            EasyMonetizer.ShowMessage("Native Ad Loading Failed: not every Native Ad Image Downloaded.");
        }
        nativeAdRoutineRunning = false;
    }

    /// <summary>
    /// Returns true after showing a random native ad. Otherwise it starts loading and returns false
    /// so the caller can retry later. Any object already named "Native Ad" is destroyed first, so
    /// this path leaves only one on screen.
    /// </summary>
    public bool ShowNativeAd()
    {
        if (IsNativeAdReady)
        {
            EasyMonetizer.ShowMessage("Showing Native Ad");
            currentNativeAd = Random.Range(0, interstitialImageLink.Count);
            string path = GetAdPath(interstitialImageLink[currentNativeAd]);
            byte[] fileData = File.ReadAllBytes(path);
            // LoadImage replaces these dimensions with the image's own, so the Rect below covers
            // the whole picture.
            Texture2D tex = new Texture2D(1920, 1080);
            tex.LoadImage(fileData);
            GameObject destroyableAd = GameObject.Find("Native Ad");
            if (destroyableAd)
            {
                Destroy(destroyableAd);
            }
            // The sprite goes on the Image of the first child's first child, so the prefab must
            // keep that hierarchy.
            GameObject adImage = Instantiate(nativeAd, Vector3.one, Quaternion.identity);
            adImage.name = "Native Ad";
            var image = adImage.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
            image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            // Reports the shown ad's app name and runtime platform; currentNativeAd must already
            // be set, as it is above.
            EasyMonetizer.Instance.RavenNativeAdShownEvent(Instance.NativeAdAppName(), Application.platform.ToString());
            return true;
        }
        else
        {
            LoadNativeAds();
            return false;
        }
    }

    /// <summary>
    /// Finds the ad by the name ShowNativeAd gives it; does nothing when none exists.
    /// </summary>
    public void HideNativeAd()
    {
        GameObject destroyableAd = GameObject.Find("Native Ad");
        if (destroyableAd)
        {
            Destroy(destroyableAd);
        }
    }

    /// <summary>
    /// Picks a random interstitial and builds its object with the sprite right away, from the disk
    /// copy if one is recorded, else after downloading. Showing it later only fires the Show
    /// trigger on its Animator. Each successful run instantiates one more interstitial object.
    /// </summary>
    IEnumerator FetchInterstitialImage()
    {
        currentInterstitialAd = Random.Range(0, interstitialImageLink.Count);
        hasInterstitialAdLocal = true;
        if (localAdName.Count == 0 || interstitialImageLink.Count == 0)
        {
            hasInterstitialAdLocal = false;
        }
        else
        {
            // The scan sets hasInterstitialAdLocal to false on each mismatch and to true on a
            // match, so it ends true only if the chosen name is in localAdName.
            if (hasInterstitialAdLocal)
            {
                for (int i = 0; i < localAdName.Count; i++)
                {
                    if (interstitialImageLink[currentInterstitialAd].CompareTo(localAdName[i]) == 0)
                    {
                        EasyMonetizer.ShowMessage("Local Interstitial Loaded");
                        hasInterstitialAdLocal = true;
                        break;
                    }
                    else
                        hasInterstitialAdLocal = false;
                }
            }
        }

        // The cached branch reads the PNG from disk with no yield, so it completes inside the
        // StartCoroutine call.
        if (hasInterstitialAdLocal)
        {
            IsInterstitialReady = true;
            string path = GetAdPath(interstitialImageLink[currentInterstitialAd]);
            byte[] fileData = File.ReadAllBytes(path);
            Texture2D tex = new Texture2D(1920, 1080);
            tex.LoadImage(fileData);
            var adImage = Instantiate(interstitialAd, Vector3.one, Quaternion.identity);
            adAnimator = adImage.GetComponentInChildren<Animator>();

            var image = adImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();
            image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            IsInterstitialReady = true;
            interstitialRoutineRunning = false;
        }
        else if (adsDataReady && hasInterstitialAd)
        {
            interstitialRoutineRunning = true;
            string imageUrl = GetAdImageLink() + interstitialImageLink[currentInterstitialAd];
            WWW www = new WWW(imageUrl);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                EasyMonetizer.ShowMessage("Failed To Fetch Interstitial Ad Image :" + www.error);
                www.Dispose();
                interstitialRoutineRunning = false;
            }
            else
            {
                EasyMonetizer.ShowMessage("Loaded Interstitial Ad From Server.");
                Texture2D tex = www.texture;
                byte[] pngData = tex.EncodeToPNG();
                string path = GetAdPath(interstitialImageLink[currentInterstitialAd]);
                File.WriteAllBytes(path, pngData);

                if (!ExistsInLocalAd(interstitialImageLink[currentInterstitialAd]))
                {
                    localAdName.Add(interstitialImageLink[currentInterstitialAd]);
                }
                var adImage = Instantiate(interstitialAd, Vector3.one, Quaternion.identity);
                adAnimator = adImage.GetComponentInChildren<Animator>();

                var image = adImage.transform.GetChild(0).GetChild(0).GetComponent<Image>();

                image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

                IsInterstitialReady = true;
                interstitialRoutineRunning = false;
                Destroy(www.texture);
                www.Dispose();
                www = null;
                adImage = null;
                imageUrl = null;
            }
        }
    }

    /// <summary>
    /// Shows a random icon already on disk: it collects cached names containing ICON, picks one,
    /// and maps it back to its index in the icon lists so the store link and app name match. It
    /// sets isFailOverIcon so IconStoreLink and IconAppName use that index.
    /// </summary>
    public void ShowFailOverIcon()
    {
        if (localAdName.Count > 0)
        {
            for (int i = 0; i < localAdName.Count; i++)
            {
                if (localAdName[i].Contains("ICON"))
                {
                    downloadedIconList.Add(localAdName[i]);
                }
            }
            if (downloadedIconList.Count > 0)
            {
                EasyMonetizer.ShowMessage("Showing Fail Over RavenAds Icon Ad.");

                // Example: with cached icons [a, b] and iconImageLink [x, b], a pick of 1 finds b
                // at index 1. tempCurrent keeps 1 to locate the file in downloadedIconList, and
                // currentFailOverIconAd becomes 1 for the icon lists.
                currentFailOverIconAd = Random.Range(0, downloadedIconList.Count);
                int tempCurrent = -1;

                for (int i = 0; i < iconImageLink.Count; i++)
                {
                    if (downloadedIconList[currentFailOverIconAd].Equals(iconImageLink[i]))
                    {
                        tempCurrent = currentFailOverIconAd;
                        currentFailOverIconAd = i;
                        break;
                    }
                }
                isFailOverIcon = true;

                string path = GetAdPath(downloadedIconList[tempCurrent]);
                byte[] fileData = File.ReadAllBytes(path);
                Texture2D tex = new Texture2D(512, 512);
                tex.LoadImage(fileData);

                if (GameObject.Find("IconAd") != null)
                {
                    Destroy(GameObject.Find("IconAd"));
                }

                GameObject adImage = Instantiate(iconAd, Vector3.one, Quaternion.identity);
                adImage.name = "IconAd";

                var image = adImage.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
                image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                adImage.GetComponentInChildren<Text>().text = iconAppName[currentFailOverIconAd];
                if (iconPosition == IconPosition.BottomLeft)
                {
                    adImage.GetComponent<Animator>().SetTrigger("Left");
                }
                else if (iconPosition == IconPosition.BottomRight)
                    adImage.GetComponent<Animator>().SetTrigger("Right");

                adImage = null;
                tex = null;
                // Cleared so the next call rebuilds it from localAdName without duplicates.
                downloadedIconList.Clear();
            }
        }
    }

    /// <summary>
    /// Starts the data fetch if none has succeeded or is running. If icon records exist, it either
    /// shows the prepared icon or starts FetchIconImage so a later call can show one. Showing
    /// resets IsIconReady and hasIconAdLocal, so the next FetchIconImage picks a new random icon.
    /// </summary>
    public void ShowIconAd()
    {
        if (!adsDataReady && !fetchDataRoutineRunning)
        {
            StartCoroutine(FetchAdsData());
        }
        if (hasIconAd)
        {
            if (adsDataReady && IsIconReady)
            {
                isFailOverIcon = false;
                EasyMonetizer.ShowMessage("Showing RavenAds Icon Ad.");
                string path = GetAdPath(iconImageLink[currentIconAd]);
                byte[] fileData = File.ReadAllBytes(path);
                Texture2D tex = new Texture2D(512, 512);
                tex.LoadImage(fileData);

                // Destroying any existing IconAd first keeps only one icon named IconAd among the
                // active objects GameObject.Find can see.
                if (GameObject.Find("IconAd") != null)
                {
                    Destroy(GameObject.Find("IconAd"));
                }

                GameObject adImage = Instantiate(iconAd, Vector3.one, Quaternion.identity);
                adImage.name = "IconAd";

                var image = adImage.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
                image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                adImage.GetComponentInChildren<Text>().text = iconAppName[currentIconAd];
                if (iconPosition == IconPosition.BottomLeft)
                {
                    adImage.GetComponent<Animator>().SetTrigger("Left");
                }
                else if (iconPosition == IconPosition.BottomRight)
                    adImage.GetComponent<Animator>().SetTrigger("Right");
                IsIconReady = false;
                hasIconAdLocal = false;
                adImage = null;
                tex = null;
            }
            else if (adsDataReady && !IsIconReady)
            {
                if (!iconRoutineRunning)
                {
                    StartCoroutine(FetchIconImage());
                }
            }
            else if (!adsDataReady && !fetchDataRoutineRunning)
            {
                StartCoroutine(FetchAdsData());
            }
        }
    }

    /// <summary>
    /// Same gating as ShowIconAd, but showing only fires Show on the pre-built object.
    /// IsInterstitialReady is not reset here, so repeated calls trigger the same object again.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (!adsDataReady && !fetchDataRoutineRunning)
        {
            StartCoroutine(FetchAdsData());
        }
        if (hasInterstitialAd)
        {
            if (IsInterstitialReady && adsDataReady)
            {
                hasInterstitialAdLocal = false;
                EasyMonetizer.ShowMessage("Showing RavenAds Interstitial Ad.");
                adAnimator.SetTrigger("Show");
            }
            else if (adsDataReady && !IsInterstitialReady)
            {
                if (!interstitialRoutineRunning)
                {
                    StartCoroutine(FetchInterstitialImage());
                }
            }
            else if (!adsDataReady && !fetchDataRoutineRunning)
            {
                StartCoroutine(FetchAdsData());
            }
        }
    }

    /// <summary>
    /// Lets callers prepare an interstitial ahead of time; it does nothing until ad data has
    /// arrived.
    /// </summary>
    public void LoadInterstitial()
    {
        if (adsDataReady && !IsInterstitialReady && !interstitialRoutineRunning)
        {
            StartCoroutine(FetchInterstitialImage());
        }
    }

    public void LoadNativeAds()
    {
        if (adsDataReady && !nativeAdRoutineRunning)
        {
            StartCoroutine(FetchNativeAdImages());
        }
    }

    /// <summary>
    /// Also acts as a loader: a false result starts FetchIconImage unless one is running, and that
    /// routine downloads only once ad data is ready.
    /// </summary>
    public bool IsIconAdAvailable()
    {
        if (IsIconReady)
        {
            return true;
        }
        if (!iconRoutineRunning)
        {
            StartCoroutine(FetchIconImage());
        }
        return false;
    }

    public bool IsInterstitialAdAvailable()
    {
        if (IsInterstitialReady)
        {
            return true;
        }
        if (!interstitialRoutineRunning)
        {
            StartCoroutine(FetchInterstitialImage());
        }
        return false;
    }

    /// <summary>
    /// Locates the icon by its IconAdFunctionality component rather than by name, and destroys that
    /// component's parent object.
    /// </summary>
    public void DestroyIcon()
    {
        if (FindObjectOfType<IconAdFunctionality>() != null)
        {
            Destroy(FindObjectOfType<IconAdFunctionality>().transform.parent.gameObject);
        }
    }

    #region Utility

    /// <summary>
    /// Resolves an image name to a full path under persistentDataPath, or under the working
    /// directory when that path is empty. It throws IOException if the result leaves that folder,
    /// for example for a name like ../x.png. The trailing separator in the prefix stops a sibling
    /// folder whose name starts with the same text from passing.
    /// </summary>
    private string GetAdPath(string imageName)
    {
        string dataPath = Application.persistentDataPath;
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(dataPath) ? "." : dataPath);
        string fullPath = Path.GetFullPath(Path.Combine(basePath, imageName));
        string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
        if (!fullPath.StartsWith(prefix, System.StringComparison.Ordinal))
        {
            throw new IOException("Ad image name resolves outside the data folder: " + imageName);
        }
        return fullPath;
    }

    /// <summary>
    /// Fixed to the Android enum name; both server requests send this value.
    /// </summary>
    void SpecifyPlatform()
    {
        platform = GamePlatform.Android.ToString();
    }

    string GetIDsFetchURL()
    {
        return "https://promo.example/products/easypromoter/files/fetchCrossPromoAdId.php";
    }
    string GetAdDataURL()
    {
        return "https://promo.example/products/easypromoter/files/fetchCrossPromoAdDataV2.php";
    }
    /// <summary>
    /// Image names from ad records are appended directly to this base URL.
    /// </summary>
    string GetAdImageLink()
    {
        return "https://promo.example/products/easypromoter/ads/";
    }
    #endregion

    #region Extra Methods

    /// <summary>
    /// Plain wrappers over the readiness fields; their public setters let outside code mark an ad
    /// ready or not ready.
    /// </summary>
    public bool IsInterstitialReady
    {
        get
        {
            return adInterstitialReady;
        }
        set
        {
            adInterstitialReady = value;
        }
    }

    public bool IsNativeAdReady
    {
        get
        {
            return adNativeReady;
        }
        set
        {
            adNativeReady = value;
        }
    }

    public bool IsIconReady
    {
        get
        {
            return adIconReady;
        }
        set
        {
            adIconReady = value;
        }
    }

    /// <summary>
    /// Follows whichever icon was shown last: the fail-over index after ShowFailOverIcon, otherwise
    /// the random index from FetchIconImage.
    /// </summary>
    public string IconStoreLink()
    {
        if (isFailOverIcon)
            return iconStoreLink[currentFailOverIconAd];
        else
            return iconStoreLink[currentIconAd];
    }

    /// <summary>
    /// currentInterstitialAd is picked again on each FetchInterstitialImage run, so this and
    /// InterstitialStoreLink describe the most recently prepared interstitial.
    /// </summary>
    public string GetApplicationName()
    {
        return interstitialAppName[currentInterstitialAd];
    }

    public string IconAppName()
    {
        return iconAppName[isFailOverIcon ? currentFailOverIconAd : currentIconAd];
    }

    /// <summary>
    /// Native ads share the interstitial lists, indexed by the ad ShowNativeAd picked.
    /// </summary>
    public string NativeAdAppName()
    {
        return interstitialAppName[currentNativeAd];
    }

    public string InterstitialStoreLink()
    {
        return interstitialStoreLink[currentInterstitialAd];
    }

    public string NativeAdStoreLink()
    {
        return interstitialStoreLink[currentNativeAd];
    }

    /// <summary>
    /// Element type of the id response; JsonUtility needs the Serializable attribute and a public
    /// field named adId to match the JSON key.
    /// </summary>
    [System.Serializable]
    public class RavenAdId
    {
        public string adId;
    }
    #endregion
}

/// <summary>
/// One ad record; field names must match the JSON keys, and FetchAdsData keeps only the adType
/// values INTERSTITIAL and ICON.
/// </summary>
[System.Serializable]
public class AdLink
{
    public string link;
    public string storeLink;
    public string adType;
    public string advertisedAppName;
}


/// <summary>
/// JsonUtility cannot parse a top-level JSON array, so arrays travel inside an object with an
/// AdsData field.
/// </summary>
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        // JsonUtility leaves AdsData null when the JSON has no such key, so this can return null.
        return wrapper.AdsData;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.AdsData = array;
        return JsonUtility.ToJson(wrapper);
    }

    /// <summary>
    /// prettyPrint adds indentation and line breaks; the other overload writes compact JSON.
    /// </summary>
    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.AdsData = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] AdsData;
    }
}
