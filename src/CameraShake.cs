/*
 * Jitters this object's local position around the position cached in Start, then restores it.
 * PlayCameraShake resets to that base and restarts the coroutine, so overlapping calls never stack
 * offsets.
 */
using UnityEngine;
using System.Collections;
using System;

public class CameraShake : MonoBehaviour
{
    private Vector3 myLocalPosition = Vector3.zero;

    void Start()
    {
        myLocalPosition = transform.localPosition;
    }

    //=================================================================
    // Common functions
    //=================================================================
    public void PlayCameraShake()
    {
        transform.localPosition = myLocalPosition;
        // Also stops any other coroutine running on this component.
        StopAllCoroutines();
        StartCoroutine(CameraShakeProcess(2f, 1f));
    }
    //==================================================================
    // Core's
    //==================================================================
    IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
    {
        float timer = 0f;
        Vector3 shake = Vector3.zero;
        while (timer < shakeTime)
        {
            // Scaled time: while Time.timeScale is 0 the shake never ends.
            timer += Time.deltaTime;
            shake = Vector3.zero;
            // With shakeSense 1 from PlayCameraShake, each axis gets a fresh offset in [-1, 1]
            // every frame.
            shake.x = UnityEngine.Random.Range(-shakeSense, shakeSense);
            shake.y = UnityEngine.Random.Range(-shakeSense, shakeSense);
            shake.z = UnityEngine.Random.Range(-shakeSense, shakeSense);
            transform.localPosition = myLocalPosition + shake;
            yield return new WaitForEndOfFrame();
        }

        transform.localPosition = myLocalPosition;
    }
}
