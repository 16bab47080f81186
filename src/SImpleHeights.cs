/*
 * Flashes the lightning object at set points in the "Simple Heights" track, reading the track's
 * playback time from AudioManager every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SImpleHeights : MonoBehaviour
{

    /// <summary>
    /// Seconds into the track, consumed strictly in order; the flashes come in pairs 1.4 s apart.
    /// </summary>
    float[] lightningTimers = { 12.7f, 14.1f,85.9f,87.3f,161.7f,163.1f};
    public GameObject lightning;
    public AudioManager audioManager;
    private int lightningIndex = 0;
    void Start()
    {
        audioManager.Play("Simple Heights");
    }

    // Update is called once per frame
    void Update()
    {
        if(lightningIndex < lightningTimers.Length && audioManager.GetTimer("Simple Heights") > lightningTimers[lightningIndex])
        {
            StartCoroutine(Lightning());
            lightningIndex++;
        }
    }

    IEnumerator Lightning()
    {
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        lightning.SetActive(false);
    }
}
