/*
 * Keeps the health of an object shared by two networked players. Each side adds the damage it
 * deals to a synchronized total and sends that total as a Damage message. The other side applies
 * only the rise over the last total it received. On death, each Rewardable gets the share of max
 * health that this side dealt.
 */
using UnityEngine;

public class MultiplayerObjectHealthCounter : mHealthCounter {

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
    }

    protected override void die() {
        // This early return keeps a second call from paying rewards twice.
        if (dead) return;
        base.die();
        foreach (var r in GetComponents<Rewardable>()) {
            // The float cast avoids integer division: 40 damage dealt on a maxHealth of 200 gives
            // a reward of 0.2.
            r.reward((float)localDamageTaken.getValue() / maxHealth);
        }
        Debug.Log("died");
    }

    public override void getHit(float damage) {
        if (enabled && counting) {
            // Damage is truncated before it is added, so a hit of 7.9 counts as 7 in both the
            // total and the health.
            localDamageTaken.setValue(localDamageTaken.getValue() + (int)damage);
            changeHealth(-(int)damage);
        }
    }

    private void sendDamageTakenRefresh() {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder((byte)NetworkMessageType.Damage)
                 .addUShorts((ushort)localDamageTaken.getValue()), false, false);
    }

    /// <summary>
    /// Totals only grow, so a stale or repeated total that is lower or equal is ignored. For
    /// example, after 30 has been applied, a total of 50 lowers health by 20.
    /// </summary>
    private void setRemoteDamageTaken(int damage) {
        if (damage > remoteDamageTaken && counting) {
            changeHealth(remoteDamageTaken - damage);
            remoteDamageTaken = damage;
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message) {
        switch ((NetworkMessageType)message.Category) {
            case NetworkMessageType.Damage:
                setRemoteDamageTaken(message.getNextUShort());
                break;
        }
    }

    public enum NetworkMessageType { Damage }
}
