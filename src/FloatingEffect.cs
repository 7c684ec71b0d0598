/*
 * Bobs the object up and down around its starting position, following a sine wave over game time.
 */
using UnityEngine;

public class FloatingEffect : MonoBehaviour
{
    [SerializeField]
    private float amplitude = 0.5f;
    [SerializeField]
    private float frequency = 1f;

    private Vector3 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        // With amplitude 0.5 the offset ranges from -0.5 to 0.5; a frequency of 1 gives one full
        // cycle about every 6.28 seconds.
        float yOffset = Mathf.Sin(Time.time * frequency) * amplitude;
        transform.position = startPos + new Vector3(0, yOffset, 0);
    }
}
