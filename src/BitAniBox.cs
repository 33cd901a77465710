/*
 * Swaps the box's normal background through a texture list while playing, then draws through
 * BitBox. StartBoxAni saves the resting background and the start time. StopBoxAni puts it back,
 * either when called or from DoDraw once a delayed stop time has passed.
 */
using UnityEngine;

/// <summary>
/// A box that cycles its background through PTextureList while the animation plays and gets its
/// own background back when it stops.
/// </summary>
public class BitAniBox : BitBox
{
    [SerializeField]
    private Texture2D[] _textureList = null;
    [SerializeField]
    private float _frameTime = 0.2f;
    private Texture2D _restImage;
    private float _startTime;
    private float _stopTime;
    private bool _isPlayAni = false;

    public Texture2D[] PTextureList
    {
        get { return _textureList; }
        set { _textureList = value; }
    }

    public bool IsPlayAni
    {
        get { return _isPlayAni; }
    }

    public void StartBoxAni()
    {
        // The background is saved only on the first start. A restart mid-animation would otherwise
        // save a frame texture as the resting image.
        if (!_isPlayAni)
        {
            _restImage = Style.normal.background;
        }
        _isPlayAni = true;
        _startTime = Time.time;
        _stopTime = 0f;
    }

    public void StopBoxAni()
    {
        if (_isPlayAni)
        {
            Style.normal.background = _restImage;
        }
        _isPlayAni = false;
    }

    public void DelayStopBoxAni(float delay)
    {
        _stopTime = Time.time + delay;
    }

    public override void DoDraw()
    {
        if (_isPlayAni && _stopTime > 0f && Time.time >= _stopTime)
        {
            StopBoxAni();
        }
        if (_isPlayAni && _textureList != null && _textureList.Length > 0)
        {
            // Elapsed time divided by frame time, wrapped by the list length, picks the frame:
            // with 0.2 seconds and 4 textures, 0.9 seconds gives 4, so index 0.
            Style.normal.background = _textureList[(int)((Time.time - _startTime) / _frameTime) % _textureList.Length];
        }
        base.DoDraw();
    }
}
