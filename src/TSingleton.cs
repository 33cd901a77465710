using System;
using UnityEngine;

/// <summary>
/// Base of a manager that lives once: Instance hands out the one T. A component T is the one in
/// the scene, or is made on a new object named after the type (a subclass's Awake drops any
/// second copy), and made again once a scene load has destroyed it; any other T is made on first use.
/// </summary>
public class TSingleton<T> : MonoBehaviour where T : class
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null || _instance is UnityEngine.Object o && !o)
            {
                if (typeof(Component).IsAssignableFrom(typeof(T)))
                    _instance = (FindObjectOfType(typeof(T)) ?? new GameObject(typeof(T).Name).AddComponent(typeof(T))) as T;
                else
                    _instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
    }
}
