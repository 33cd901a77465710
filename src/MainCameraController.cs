/*
 * Unity component whose Start and Update call the virtual OnStart and OnUpdate, which subclasses
 * override; by default OnStart sets up CSCameraManager's camera.
 */
using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    protected virtual void OnUpdate()
    { 
    
    }
    
    protected virtual void OnStart()
    {
        CSCameraManager.Instance.SetCamera();
    }

    protected virtual void Release()
    {
        CSCameraManager.Instance.Release();
    }

    void Start()
    {
        OnStart();
    }
    void Update()
    {
        OnUpdate();
    }
}
