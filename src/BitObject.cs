using UnityEngine;

/// <summary>
/// The root of the GUI framework's components.
/// </summary>
public abstract class BitObject : MonoBehaviour
{
}
