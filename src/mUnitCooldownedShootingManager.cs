/*
 * Handles shooting for a unit whose shots have a cooldown. Starting to shoot is refused until the
 * cooldown ends; otherwise it sets the animator flag. On the side with authority, it then sends
 * the state in an 'S' message, and when starting it also records a shooting trigger, shows the
 * cooldown in the UI and fires a pooled bullet from shootplace. Copies without authority only
 * mirror the animator flag from 'S' messages.
 */
using UnityEngine;

public class mUnitCooldownedShootingManager : mNetworkBehaviour, mShootable {

    [SerializeField]
    protected Transform shootplace;
    [SerializeField]
    private UnitBulletController bulletPrefab;
    [SerializeField]
    private float cooldownTime;

    protected Animator animator;
    protected mUnitRecorder recorder;
    protected BulletPool<UnitBulletController> bulletPool;

    private float cooldownEnd;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        recorder = GetComponent<mUnitRecorder>();
        bulletPool = new BulletPool<UnitBulletController>(bulletPrefab, null);
    }

    public virtual void shoot(bool on)
    {
        if (on)
        {
            // Only starting is cooled down, and stopping always goes through. With cooldownTime 2
            // and a shot at t=10, any start before t=12 returns without changing anything.
            if (Time.time < cooldownEnd) return;
            cooldownEnd = Time.time + cooldownTime;
        }
        animator.SetBool("shooting", on);
        if (hasAuthority())
        {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S')
                 .addShorts((short)(on ? 1 : 0)), true, false);
            if (on)
            {
                recorder.recordTriggerAnimation(mUnitTriggerAnimationRecord.SHOOTING);
                mUiManager.instance.getUnitControl().showCooldown(cooldownTime);
                performShoot();
            }
        }
    }

    public virtual void performShoot()
    {
        bulletPool.getBullet().initialize(shootplace);
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch (message.getCategory())
        {
            case 'S':
                animator.SetBool("shooting", message.getNextShort() == 1);
                break;
        }
    }
}
