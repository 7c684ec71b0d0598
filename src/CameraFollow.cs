/*
 * Keeps the camera on the object tagged Player, clamped to the min/max bounds, and animates zoom
 * through the main camera's PixelPerfectCamera.assetsPPU. The tag search repeats every checkDelay
 * seconds until a player exists, and LateUpdate only follows once one is found and followPlayer is
 * true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.U2D;

public class CameraFollow : MonoBehaviour
{
    private Transform player;
    public float checkDelay = 0.5f; // Espera entre búsquedas
    public Vector3 offset;
    public float minX, maxX, minY, maxY;
    public bool followPlayer = true;
    private PixelPerfectCamera pixelPerfectCamera;

    void Start()
    {
        pixelPerfectCamera = Camera.main.GetComponent<PixelPerfectCamera>();
        StartCoroutine(FindPlayerCoroutine());
    }

    IEnumerator FindPlayerCoroutine()
    {
        while (player == null)
        {
            // The null-conditional gives null when no tagged object exists, so the loop waits and
            // retries instead of throwing.
            player = GameObject.FindGameObjectWithTag("Player")?.transform;
            if (player == null)
            {
                Debug.Log("Buscando al jugador...");
                yield return new WaitForSeconds(checkDelay);
            }
        }
    }

    /// <summary>
    /// Camera z is kept unchanged so its depth stays the same.
    /// </summary>
    void LateUpdate()
    {
        if (player != null && followPlayer)
        {
            Vector3 targetPosition = player.position + offset;
            float clampedX = Mathf.Clamp(targetPosition.x, minX, maxX);
            float clampedY = Mathf.Clamp(targetPosition.y, minY, maxY);
            transform.position = new Vector3(clampedX, clampedY, transform.position.z);
        }
    }

    /// <summary>
    /// target is an assetsPPU value, not a size, and is reached in 0.1 seconds.
    /// </summary>
    public void SetDefaultCameraSize(int target)
    {
        StartCoroutine(ChangeCameraSizeCoroutine(target, 0.1f));
    }

    public void SetCameraSize(float start, float target)
    {
        StartCoroutine(ScaleCameraSizeCoroutine(start, target, 1f));
    }

    System.Collections.IEnumerator ChangeCameraSizeCoroutine(float target, float duration)
    {
        float startPPU = pixelPerfectCamera.assetsPPU;
        float targetPPU = target;
        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // Rounded because assetsPPU is an int, and Lerp clamps t, so the frame where elapsed
            // passes duration already sets the target.
            pixelPerfectCamera.assetsPPU = Mathf.RoundToInt(Mathf.Lerp(startPPU, targetPPU, elapsed / duration));
            yield return null;
        }

        pixelPerfectCamera.assetsPPU = Mathf.RoundToInt(targetPPU);        
    }

    System.Collections.IEnumerator ScaleCameraSizeCoroutine(float startSize, float targetSize, float duration)
    {
        float startPPU = pixelPerfectCamera.assetsPPU;
        // PPU scales inversely with size: going from size 1 to 2 at 32 PPU gives 16.
        float targetPPU = startPPU * (startSize/targetSize);
        Debug.Log($"Start PPU: {startPPU}, Target PPU: {targetPPU}");

        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            pixelPerfectCamera.assetsPPU = Mathf.RoundToInt(Mathf.Lerp(startPPU, targetPPU, elapsed / duration));
            yield return null;
        }

        pixelPerfectCamera.assetsPPU = Mathf.RoundToInt(targetPPU);        
    }

    public void SetFollowPlayer(bool follow)
    {
        followPlayer = follow;
    }

    /// <summary>
    /// If a player is found and followPlayer is still true, the next LateUpdate moves the camera
    /// back onto the player.
    /// </summary>
    public void CenterCamera(Vector3 centerPoint)
    {
        // Center the camera on the specified point
        transform.position = new Vector3(centerPoint.x, centerPoint.y, transform.position.z);
    }

}
