/*
 * Damages each HealthCounter object that enters a reusable explosion's trigger while its collider
 * is briefly live. InitB resets the counters. With delay set, the collider waits delayTime seconds
 * before turning on, and in both cases it is switched off when updates reaches 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class ExplosionManager : MonoBehaviour,InitiableB
{
    public int damage;
    private int updates;

    public bool delay;
    private bool delayed;
    public float delayTime;
    private float currentTime;

    void FixedUpdate()
    {
        if (delay && delayed)
        {
            currentTime += Time.fixedDeltaTime;
            if (currentTime > delayTime)
            {
                delayed = false;
                GetComponent<Collider2D>().enabled = true;
            }
        }else
        {
            // Without delay, the collider stays on while updates counts 0, 1 and 2, and the fourth
            // step turns it off.
            if (updates == 3)
            {
                GetComponent<Collider2D>().enabled = false;
            }
            updates++;
        }
    }

	void OnTriggerEnter2D(Collider2D other)
	{
        if (other.gameObject.GetComponent<HealthCounter>() != null)
		{
			other.gameObject.GetComponent<HealthCounter>().incrementHealth(-damage);
		}
	}
	public void End()
	{
		gameObject.SetActive(false);
	}

    public void InitB()
    {
        updates = 0;
        delayed = true;
        currentTime = 0;
        if (delay)
        {
            GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            GetComponent<Collider2D>().enabled = true;
        }
    }
}
