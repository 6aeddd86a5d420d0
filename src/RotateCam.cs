using UnityEngine;

/// <summary>
/// The player's view: turns by the pointer while enabled.
/// </summary>
public class RotateCam : MonoBehaviour
{
    public int sensitivity = 300;

    void Update()
    {
        transform.Rotate(-Input.GetAxis("Mouse Y") * sensitivity * Time.deltaTime, Input.GetAxis("Mouse X") * sensitivity * Time.deltaTime, 0);
    }
}
