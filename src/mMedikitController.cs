/*
 * Heals every health counter inside the kit's trigger at a fixed rate per second while a bar
 * shrinks to show the kit's remaining lifetime. When that lifetime runs out, the whole kit object
 * is destroyed. Counters are added to the list on trigger enter and removed on trigger exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class mMedikitController : MonoBehaviour
{
    [SerializeField] private float healingPerSecond;
    [SerializeField] private float duration;
    private float currentDuration;
    [SerializeField] private GameObject durationBar;
    [SerializeField] private GameObject wholeKit;

    private List<mPlayerHealthCounter> enteredHeatlhCounters = new List<mPlayerHealthCounter>();

    private void Awake()
    {
        currentDuration = duration;
    }

    void FixedUpdate()
    {
        currentDuration -= Time.fixedDeltaTime;
        // The bar's x scale falls from 1 toward 0: with a duration of 10, it is 0.6 after 4
        // seconds.
        durationBar.transform.localScale = new Vector3(currentDuration / duration, 1.0f, 1.0f);
        if (currentDuration < 0)
        {
            Destroy(wholeKit);
        }
        foreach (mPlayerHealthCounter healthCounter in enteredHeatlhCounters)
        {
            // The null check skips any counter whose object was destroyed while it was still in
            // the list.
            if (healthCounter != null)
            {
                healthCounter.heal(healingPerSecond * Time.fixedDeltaTime);
            }

        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        mPlayerHealthCounter healthCounter = other.gameObject.GetComponent<mPlayerHealthCounter>();
        if (healthCounter != null)
        {
            // If a counter enters twice, it is listed twice and heals twice as fast, and each exit
            // removes one entry.
            enteredHeatlhCounters.Add(healthCounter);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        mPlayerHealthCounter healthCounter = other.gameObject.GetComponent<mPlayerHealthCounter>();
        if (healthCounter != null)
        {
            enteredHeatlhCounters.Remove(healthCounter);
        }
    }
}
