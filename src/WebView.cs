/*
 * Wraps one WebViewObject in a MonoBehaviour, creating it, placing it by pixel margins and showing
 * or hiding it. Both Initialize overloads destroy any earlier object and attach a callback that
 * stores each received message in the static Message. They then load the URL, set margins and set
 * visibility, in that order. LoadURL, SetMargins and SetVisibility call straight into
 * webViewObject, so Initialize must run first.
 */
using UnityEngine;

public class WebView : MonoBehaviour {
    public string url;

    WebViewObject webViewObject;
    /// <summary>
    /// Static, so all instances share it. Each Initialize resets it to empty, and the latest
    /// message callback overwrites it.
    /// </summary>
    public static string Message;

    void Awake()
    {
    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}

    // The web view goes with its WebView.
    void OnDestroy()
    {
        if (webViewObject != null)
            Destroy(webViewObject.gameObject);
    }

    /// <summary>
    /// Each call creates a new WebViewObject and destroys the one an earlier call made.
    /// </summary>
    public void Initialize(string URL, int left, int top, int right, int bottom, bool enable)
    {
        Message = string.Empty;

        if (webViewObject != null)
            Destroy(webViewObject.gameObject);
        webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        webViewObject.Init(
            msg =>
            {
                Message = msg;
                Debug.Log(msg);
            }, true);
        LoadURL(URL);
        SetMargins(left, top, right, bottom);
        SetVisibility(enable);
    }

    public void Initialize(string URL, Vector2 position, Vector2 hit,bool enable)
    {
        Message = string.Empty;

        if (webViewObject != null)
            Destroy(webViewObject.gameObject);
        webViewObject = new GameObject("WebViewObject").AddComponent<WebViewObject>();
        webViewObject.Init(
            msg =>
            {
                Message = msg;
                Debug.Log("!!!!!!" + msg);
            }, true);
        LoadURL(URL);
        SetMargins(position,hit);
        SetVisibility(enable);
    }

    public void LoadURL(string URL)
    {
        webViewObject.LoadURL(URL);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        webViewObject.SetMargins(left, top, right, bottom);
    }

    public void SetMargins(Vector2 position, Vector2 hit)
    {
        // UICamera.DisplayHeight is a float, so this divides as floats.
        float ratio = Screen.height / UICamera.DisplayHeight;

        // Example: DisplayHeight 720 and Screen.height 1440 give ratio 2. With position.y 1 and
        // hit.y 0.5, top = (360 - 150) * 2 = 420 and bottom = (360 + 50) * 2 = 820.
        int top = (int)((UICamera.DisplayHeight / 2f - (position.y + hit.y) * 100f) * ratio);
        int bottom = (int)((UICamera.DisplayHeight / 2f + (position.y - hit.y) * 100f) * ratio);
        int right = (int)((UICamera.DisplayWidth / 2f - (position.x + hit.x) * 100f) * ratio);
        int left = (int)((UICamera.DisplayWidth / 2f + (position.x - hit.x) * 100f) * ratio);
        webViewObject.SetMargins(left, top, right, bottom);
    }

    public void SetVisibility(bool enable)
    {
        webViewObject.SetVisibility(enable);
    }
}
