/*
 * Keeps player health where only the owning side (hasAuthority) applies hits and healing. The
 * owner broadcasts its current health now and then, and remote copies adopt it. Start picks the
 * local or ally bar, and SetAsEnemy switches to the enemy bar. On the owner, death is only
 * announced with a Die message, and base death runs when that message is handled.
 */
using UnityEngine;

public class MultiplayerPlayerHealthCounter : mHealthCounter, ISetEnemy {

    [SerializeField]
    private HealthBar localPlayerHealthBar, allyPlayerHealthBar, enemyPlayerHealthBar;
    private float healingReceived;
    private float currentRefreshTime;
    private float firstRefreshTime = .2f;
    /// <summary>
    /// The send interval starts at 5 seconds and grows 2.5 times after each send: 5, 12.5, 31.25. A
    /// hit or heal drops it to firstRefreshTime, so the change goes out soon.
    /// </summary>
    private float refreshTime = 5;

    protected override void Start() {
        base.Start();
        if (hasAuthority()) {
            setHealthBar(localPlayerHealthBar);
        } else {
            setHealthBar(allyPlayerHealthBar);
        }
    }

    public override void getHit(float damage) {
        if (hasAuthority() && counting) {
            changeHealth(-(int)damage);
            refreshTime = firstRefreshTime;
        }
    }

    public void heal(float healing) {
        if (hasAuthority() && counting) {
            healingReceived += healing;
            // Fractional healing is carried over: three heals of 0.4 apply 0, 0 and then 1,
            // leaving 0.2 stored.
            int healed = (int)healingReceived;
            changeHealth(healed);
            healingReceived -= healed;
            refreshTime = firstRefreshTime;
        }
    }

    private void sendHealthRefreshMessage() {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder((byte)NetworkMessageType.Health)
                 .addShorts((short)currentHealth), false, false);
    }

    private void setHealth(int amount) {
        if (currentHealth <= 0) return; //already dead
        currentHealth = amount;
        // changeHealth(0) clamps the adopted value and redraws the bar. At zero it calls die,
        // which on a copy without authority sends nothing.
        changeHealth(0);
    }

    protected void FixedUpdate() {
        if (hasAuthority()) {
            currentRefreshTime += Time.fixedDeltaTime;
            if (currentRefreshTime > refreshTime) {
                currentRefreshTime = 0;
                refreshTime *= 2.5f;
                sendHealthRefreshMessage();
            }
        }
    }

    /// <summary>
    /// Base die is not called here, so the owner only sends the message. Local death effects wait
    /// until the Die message is handled.
    /// </summary>
    protected override void die() {
        if (hasAuthority()) {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder((byte)NetworkMessageType.Die), true, true);
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message) {
        switch ((NetworkMessageType)message.Category) {
            case NetworkMessageType.Health:
                setHealth(message.getNextShort());
                break;
            case NetworkMessageType.Die:
                base.die();
                break;
        }
    }

    public void SetAsEnemy(){
        setHealthBar(enemyPlayerHealthBar);
    }

    public enum NetworkMessageType { Health, Die }
}
