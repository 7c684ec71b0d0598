/*
 * Keeps a defense slider rotated to match the camera and positioned at a fixed offset from its
 * target each frame, and displays a value as a fraction of its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingDefenseBar : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Camera camera;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Vector3 offset;

    public void UpdateDefenseBar(float currentValue, float maxValue)
    {
        // A value of 30 out of a maximum of 120 sets the slider to 0.25; maxValue must be nonzero.
        slider.value = currentValue / maxValue;
    }

    void Update()
    {
        transform.rotation = camera.transform.rotation;
        transform.position = target.position + offset;
    }
}
