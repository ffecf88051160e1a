/*
 * Keeps co-op enemy health in step across both players. Each player sends its own running damage
 * total as 'D', and the other side applies only increases. Start registers the spawn with
 * mCoopVictoryConditions, and die reports the death and rewards each Rewardable with the share of
 * max health this side dealt.
 */
using UnityEngine;

public class mCoopEnemyHealthCounter : mHealthCounter {

    [SerializeField]
    private HealthBar enemyHealthBar;

    private mSynchronizedValue<int> localDamageTaken;
    private int remoteDamageTaken;

    protected override void Awake() {
        base.Awake();
        localDamageTaken = new mSynchronizedValue<int>(0, this, sendDamageTakenRefresh, 1, 2f, true);
        setHealthBar(enemyHealthBar);
    }

    protected override void Start() {
        base.Start();
        mCoopVictoryConditions.instance.enemyUnitSpawned();
    }

    protected override void die() {
        // Returning early keeps a repeated die from paying rewards twice or counting the death
        // twice with the victory conditions.
        if (dead) return;
        base.die();
        foreach (var r in GetComponents<Rewardable>()) {
            r.reward((float)localDamageTaken.getValue() / maxHealth);
        }
        mCoopVictoryConditions.instance.enemyUnitDied();
    }

    public override void getHit(float damage) {
        if (enabled && counting) {
            // Damage is truncated to int before it is summed and applied: 4.6 counts as 4.
            localDamageTaken.setValue(localDamageTaken.getValue() + (int)damage);
            changeHealth(-(int)damage);
        }
    }

    private void sendDamageTakenRefresh() {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D')
                 .addUShorts((ushort)localDamageTaken.getValue()), false, false);
    }

    private void setRemoteDamageTaken(int damage) {
        // Lower or equal totals are stale and are skipped. Going from 10 to 25 removes 15 health.
        if (damage > remoteDamageTaken && counting) {
            changeHealth(remoteDamageTaken - damage);
            remoteDamageTaken = damage;
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message) {
        switch (message.getCategory()) {
            case 'D':
                setRemoteDamageTaken(message.getNextUShort());
                break;
        }
    }

}
