/*
 * Gives every scene controller Unity's four lifecycle callbacks to implement, plus shared Init,
 * Draw and Release steps for camera setup, GUI drawing and camera release.
 */
using UnityEngine;

using MelbeTra;

public abstract class CSSceneBase : MonoBehaviour
{
    protected abstract void Start();

    protected abstract void Update();

    protected abstract void OnGUI();

    protected abstract void OnDestroy();

    protected virtual void Init()
    {
        CSCameraManager.Instance.SetCamera();
    }

    protected virtual void Draw()
    {
        GUIManager.Instance.DroawGUIInventory();
    }

    protected virtual void Release()
    {
        CSCameraManager.Instance.Release();
    }
}
