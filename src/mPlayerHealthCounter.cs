/*
 * Co-op player health where the owning side alone applies hits and healing. It sends 'H' with its
 * current health on a widening schedule, and other copies adopt that value. At zero, the owner
 * sends a 'D' message, and base death runs where that message is handled. Start shows the local
 * bar on the owner and the other-player bar elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPlayerHealthCounter : mHealthCounter {

    [SerializeField]
    private HealthBar localPlayerHealthBar, otherPlayerHealthBar;
    private float healingReceived;
    private float currentRefreshTime;
    private float firstRefreshTime = .2f;
    /// <summary>
    /// The interval grows by 2.5 after each send, from 5 to 12.5 to 31.25 seconds. A hit or heal
    /// resets it to 0.2, so a send follows at the next physics step once the accumulated time
    /// exceeds 0.2.
    /// </summary>
    private float refreshTime = 5;

    protected override void Start() {
        base.Start();
        if (hasAuthority()) {
            setHealthBar(localPlayerHealthBar);
        } else {
            setHealthBar(otherPlayerHealthBar);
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
            // Only whole points are applied. The remainder waits for later heals: 0.7 and then 0.7
            // apply 0 and then 1.
            int healed = (int)healingReceived;
            changeHealth(healed);
            healingReceived -= healed;
            refreshTime = firstRefreshTime;
        }
    }

    private void sendHealthRefreshMessage() {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('H')
                 .addShorts((short)currentHealth), false, false);
    }

    private void setHealth(int amount) {
        // Once health is at or below zero, later updates are ignored, so a late 'H' cannot bring
        // the player back.
        if (currentHealth <= 0) return; //already dead
        currentHealth = amount;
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
    /// until 'D' is handled.
    /// </summary>
    protected override void die() {
        if (hasAuthority()) {
            sendNetworkBehaviourMessage(getBehaviourMessageBuilder('D'), true, true);
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message) {
        switch (message.getCategory()) {
            case 'H':
                setHealth(message.getNextShort());
                break;
            case 'D':
                base.die();
                break;
        }
    }
}
