/*
 * Base for bullets that deal their serialized damage to any mHealthCounter they touch.
 */
using UnityEngine;

public abstract class mUnfriendlyBulletController : UnitBulletController {

    [SerializeField]
    protected int damage;

    public virtual void initializeUnfriendlyBullet(Transform start)
    {
        initialize(start);
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (impacted)
        {
            return;
        }
        mHealthCounter target = other.gameObject.GetComponent<mHealthCounter>();
        if (target != null)
        {
            target.getHit(damage);
        }

        // Impact happens on any trigger contact, even with objects without health. The impacted
        // check above stops a second hit.
        impact();

    }

 }
