/*
 * Holds the text, image and button references of a native ad layout, and picks up the AdChoices
 * and CanvasGroup from its own GameObject on Awake. When it is destroyed, it asks the scene's
 * EM_FacebookAds to hide the native ad.
 */
using UnityEngine;
using AudienceNetwork;
using BrireLio.EasyMonetizer;

public class EM_FacebookNativeAd : MonoBehaviour
{
    /// <summary>
    /// Serializable so the elements can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class NativeElements
    {
        public UnityEngine.UI.Text advertiserName;
        public UnityEngine.UI.Text socialContext;
        public UnityEngine.UI.Text body;
        public UnityEngine.UI.Text sponsored;

        [Header("Images:")]
        public GameObject mediaView;
        public GameObject iconImage;

        [Header("Buttons:")]
        public UnityEngine.UI.Button callToActionButton;
    }

    public NativeElements NativeUI;
    public AdChoices adChoices;
    public CanvasGroup NativeCanvas;


    private void Awake()
    {
        // Any value assigned in the inspector is replaced by the component found on this
        // GameObject.
        adChoices = this.GetComponent<AdChoices>();
        NativeCanvas = this.GetComponent<CanvasGroup>();
    }

    private void OnDestroy()
    {
        FindObjectOfType<EM_FacebookAds>().HideNativeAd();
    }
}
