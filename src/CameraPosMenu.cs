using UnityEngine;

/// <summary>
/// The menu camera over the level map: moves sideways with the pointer while enabled.
/// </summary>
public class CameraPosMenu : MonoBehaviour
{
    void Update()
    {
        transform.Translate(Input.GetAxis("Mouse X"), 0, 0);
    }
}
