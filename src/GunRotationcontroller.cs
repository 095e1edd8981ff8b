/*
 * Spins this object about its local Y axis at speed degrees per second, framerate-independent.
 */
using UnityEngine;

public class GunRotationcontroller : MonoBehaviour
{

    [SerializeField, Range(1f, 100f)]
    float speed = 60f;

    private void Update()
    {
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }

}
