using UnityEngine;

public class mUnitShootingManager : mNetworkBehaviour, mShootable {

    [SerializeField]
    protected Transform shootplace;
    [SerializeField]
    private UnitBulletController bulletPrefab;
    [SerializeField]
    private float shootInterval;

    protected Animator animator;
    protected mUnitRecorder recorder;
    protected BulletPool<UnitBulletController> bulletPool;

    private bool shooting;
    private float nextShotTime;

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
        shooting = on;
        animator.SetBool("shooting", on);
    }

    protected virtual void FixedUpdate()
    {
        if (shooting && hasAuthority())
        {
            nextShotTime -= Time.fixedDeltaTime;
            if (nextShotTime <= 0)
            {
                nextShotTime = shootInterval;
                performShoot();
            }
        }
    }

    public void performShoot()
    {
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
