/*
 * Health slider that copies the camera's rotation and follows its target at an offset each frame;
 * EnemyHealth supplies the main camera through SetCamera in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingHealthBar : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Camera camera;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private Vector3 offset;
    public void UpdateHealthBar(float currentValue, float maxValue)
    {
        // Health is shown as a fraction: 40 out of 100 sets the slider to 0.4.
        slider.value = currentValue / maxValue;
    }

    public void SetCamera(Camera cam)
    {
        camera = cam;
    }

    void Update()
    {
        // Requires a camera, assigned either in the Inspector or through SetCamera, before the
        // first Update.
        transform.rotation = camera.transform.rotation;
        transform.position = target.position + offset;
    }
}
