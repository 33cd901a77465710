/*
 * Moves a scene light between a shown colour and a clear colour that depends on the background.
 * The Light is cached in Start. ShowLight picks the target by whether the battle background's name
 * contains BG_CityWall and tweens the colour linearly over one second with LeanTween.
 */
using UnityEngine;

public class SGFieldLightEffect : MonoBehaviour
{

    private Light _light;
    private Color _fieldClearColor = new Color(0.2196078f, 0.2627451f, 0.2862745f);
    private Color _wallClearColor = new Color(0.1333333f, 0.2392157f, 0.2941177f);
    private Color _RaninColor = new Color(1f, 1f, 1f);
    private float _intensity = 0.5f;
    // Use this for initialization
    void Start()
    {
        _light = GetComponent(typeof(Light)) as Light;
    }

    /// <summary>
    /// Does nothing before Start has cached the light or when no battle background exists. The
    /// intensity is set at once rather than tweened: 0.5 on the wall background or 0.6 elsewhere
    /// when shown, and 2 otherwise.
    /// </summary>
    public void ShowLight(bool isShow)
    {
        if (_light == null)
        {
            return;
        }

        GameObject go = CSBattleObjectMgr.Instance != null ? CSBattleObjectMgr.Instance.BackgroundGO : null;

        if (go != null)
        {
            if (go.name.Contains("BG_CityWall"))
            {
                if (isShow)
                {
                    _intensity = 0.5f;
                  LeanTween.value(gameObject, _light.color, _RaninColor, 1.0f).setEase(LeanTweenType.linear).setOnUpdate(delegate(Color color)
                  {
                      _light.color = color;
                  });
                }
                else
                {
                    _intensity = 2f;
                    LeanTween.value(gameObject, _light.color, _wallClearColor, 1.0f).setEase(LeanTweenType.linear).setOnUpdate(delegate(Color color)
                    {
                        _light.color = color;
                    });
                }
            }
            else
            {
                if (isShow)
                {
                    _intensity = 0.6f;
                    LeanTween.value(gameObject, _light.color, _RaninColor, 1.0f).setEase(LeanTweenType.linear).setOnUpdate(delegate(Color color)
                    {
                        _light.color = color;
                    });
                }
                else
                {
                    _intensity = 2f;
                    LeanTween.value(gameObject, _light.color, _fieldClearColor, 1.0f).setEase(LeanTweenType.linear).setOnUpdate(delegate(Color color)
                    {
                        _light.color = color;
                    });
                }
            }
            _light.intensity = _intensity;
        }
    }
}
