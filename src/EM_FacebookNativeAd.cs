/*
 * Holds the text, image and button references of a native ad layout. Awake takes AdChoices and
 * CanvasGroup from this same object, replacing any values set in the inspector. OnDestroy asks
 * EM_Native to hide the native ad, so EM_Native must be assigned.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;

public class EM_FacebookNativeAd : MonoBehaviour
{
    [System.Serializable]
    public class NativeElements
    {
        public Text advertiserName;
        public Text socialContext;
        public Text body;
        public Text sponsored;

        [Header("Images:")]
        public GameObject mediaView;
        public GameObject iconImage;

        [Header("Buttons:")]
        public Button callToActionButton;
    }

    public NativeElements NativeUI;

    public AdChoices adChoices;

    public BrireLio.EasyMonetizer.EM_FacebookAds EM_Native;

    public CanvasGroup NativeCanvas;

    void Awake()
    {
        adChoices = GetComponent<AdChoices>();
        NativeCanvas = GetComponent<CanvasGroup>();
    }

    void OnDestroy()
    {
        EM_Native.HideNativeAd();
    }

}
