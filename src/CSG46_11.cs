/*
 * Keeps a UILabel pinned over a world position. Each LateUpdate projects the stored position,
 * lowered by 20 in y, through the UI root and main camera into the label's local position. Init
 * must run before Set_Name, and the label moves only once Init has found both the root and the
 * camera.
 */
using UnityEngine;

public class CSG46_11 : MonoBehaviour {
    private Transform _transform;
    private UILabel _lbl;
    private UIRoot _root;
    private Camera _camera;

    private Vector3 _position = Vector3.zero;

    void Awake()
    {
    }

    void OnDestroy()
    {
        _transform = null;
        _lbl = null;
        _root = null;
        _camera = null;
    }

    public void Init()
    {
        _root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        _camera = CSCameraManager.Instance.MainCamera;
        _lbl = GetComponent<UILabel>();
    }

    public void SetPosition(Vector3 pos)
    {
        _position = pos;
    }

    public void Set_Name(string name)
    {
        _lbl.text = name;
    }

    public void Update_Position()
    {
        if (_root != null && _camera != null)
        {
            Vector3 v = _position;
            v.y -= 20f;
            this.transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(_root, _camera, v);
        }
    }

    public void LateUpdate()
    {
        Update_Position();
    }
}
