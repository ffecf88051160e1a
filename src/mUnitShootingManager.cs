/*
 * Handles shooting for a unit without a cooldown. shoot sets the animator's shooting flag, and on
 * the side with authority it records the flag and sends it in an 'S' message, which other copies
 * apply. Bullets come from performShoot, which no method in this class calls.
 */
using UnityEngine;

public class mUnitShootingManager : mNetworkBehaviour, mShootable {

    [SerializeField]
    protected Transform shootplace;
    [SerializeField]
    private UnitBulletController bulletPrefab;

    protected Animator animator;
    protected mUnitRecorder recorder;
    protected BulletPool<UnitBulletController> bulletPool;

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        recorder = GetComponent<mUnitRecorder>();
        bulletPool = new BulletPool<UnitBulletController>(bulletPrefab, null);
    }

    public virtual void shoot(bool on)
    {
        setShooting(on);
        if (hasAuthority())
        {
            recorder.recordBoolAnimation(mUnitBoolAnimationRecord.SHOOTING, on);
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('S')
                 .addShorts((short)(on ? 1 : 0)), true, false);
        }
    }

    private void setShooting(bool on)
    {
        animator.SetBool("shooting", on);
    }

    protected virtual void FixedUpdate()
    {
    }

    public void performShoot()
    {
        // Copies without authority fire nothing, so bullets come only from the controlling side.
        if (hasAuthority())
            bulletPool.getBullet().initialize(shootplace);
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
    {
        switch (message.getCategory())
        {
            case 'S':
                setShooting(message.getNextShort() == 1);
                break;
        }
    }
}
