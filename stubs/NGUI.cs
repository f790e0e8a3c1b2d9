// Stand-in for the NGUI plug-in: the root, the click source and the widgets the scripts touch.
// Nothing is drawn; the host reads the widgets to show what the screen would.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public float pixelSizeAdjustment = 1f;
}

public static class UICamera
{
    // The object last clicked; the host sets it before it calls the click's handler.
    public static GameObject selectedObject;
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1f;
}
