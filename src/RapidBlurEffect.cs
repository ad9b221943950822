using UnityEngine;

/// <summary>
/// Blurs what the main camera draws, while it is on: the windows that show a blurred picture of
/// the screen behind them turn it on for their capture and off after. (This player draws
/// nothing, so the blur is only switched.)
/// </summary>
public class RapidBlurEffect : MonoBehaviour
{
    private static RapidBlurEffect Effect()
    {
        Camera camera = Camera.main;
        if (camera == null)
            return null;
        RapidBlurEffect effect = camera.GetComponent<RapidBlurEffect>();
        return effect != null ? effect : camera.gameObject.AddComponent<RapidBlurEffect>();
    }

    public static void RenderStart()
    {
        RapidBlurEffect effect = Effect();
        if (effect != null)
            effect.enabled = true;
    }

    public static void RenderEnd()
    {
        RapidBlurEffect effect = Effect();
        if (effect != null)
            effect.enabled = false;
    }
}
