/*
 * Shakes the camera: Shake sets strength and time left and starts Shake_R only if no shake is
 * running, so a later call just replaces both values. Shake_R jitters local x and y each frame,
 * then restores the position it started from.
 */
using UnityEngine;
using System.Collections;

public class Mg_Camera : Singleton<Mg_Camera>
{
    public Camera mainCamera;
    float shakeAmount = 0f;
    float shakeTimer = 0f;

    public void Shake(float amount, float duration)
    {
        bool shaking = shakeTimer > 0f;
        shakeAmount = amount;
        shakeTimer = duration;
        if (!shaking)
        {
            StartCoroutine(Shake_R());
        }
    }

    IEnumerator Shake_R()
    {
        Vector3 origin = mainCamera.transform.localPosition;
        while (shakeTimer > 0f)
        {
            mainCamera.transform.localPosition = origin + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
            shakeTimer -= Time.deltaTime;
            yield return null;
        }
        mainCamera.transform.localPosition = origin;
    }
}
