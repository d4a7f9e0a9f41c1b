/*
 * At Start, applies the inspector's fog distances and colour and the ambient light colour to the
 * scene's render settings.
 */
using UnityEngine;

public class TorchLightSetting : MonoBehaviour
{
    public bool _allowPixelLightForVeryHigh = false;

    /// <summary>
    /// Components are written as 0–255 values divided by 255 because Color takes components from 0
    /// to 1.
    /// </summary>
    public Color _fogColor = new Color(129.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f);
    public float _fogStartDistance = 20f;
    public float _fogEndDistance = 80f;

    public Color _ambientColor = new Color(36.0f / 255.0f, 6.0f / 255.0f, 6.0f / 255.0f);

    public float _bgSpotLightIntensity = 6.08f;
    public Color _bgSpotLightColor = new Color(1, 228.0f / 255.0f, 237.0f / 255.0f);
    public float _bgSpotLightRange = 10;

    public float _bgSpotPixelLightIntensity = 6.08f;
    public float _bgSpotPixelLightLightRange = 10;

    public float _charDirLightIntensity = 1.09f;
    public Color _charDirLightColor = new Color(1, 211.0f / 255.0f, 216.0f / 255.0f);

    public float _bgFarDirLightIntensity = 1.6f;
    public Color _bgFarDirLightColor = new Color(1, 211.0f / 255.0f, 233.0f / 255.0f);

    public float _lowEndLightIntensity = 1f;
    public float _lowEndLightRange = 20;

    void Start ()
    {
        RenderSettings.fogColor = _fogColor;
        // Fog start and end distances are used by Unity's linear fog mode.
        RenderSettings.fogStartDistance = _fogStartDistance;
        RenderSettings.fogEndDistance = _fogEndDistance;

        RenderSettings.ambientLight = _ambientColor;

        // The light settings take the current quality setting into account here.
        if ( TorchQualitySetting.Instance.GetCurrSetting() == TorchQualitySetting.Quality.Low )
        {
        }
    }

    void Update ()
    {

    }

}
