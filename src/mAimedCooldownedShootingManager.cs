/*
 * Adds networked aiming to the cooldown shooting manager. The owner passes an aim in the range 0
 * to 1, which drives the animator and the recorder. The value is stored in a synchronized value
 * that sends 'A' messages. Copies without authority ease their shown aim toward the last received
 * value on each physics step.
 */
using UnityEngine;

public class mAimedCooldownedShootingManager : mUnitCooldownedShootingManager, mAimable {

    private mSynchronizedValue<float> aimAngle;
    private float currentAim;

    protected override void Awake() {
        base.Awake();
        aimAngle = new mSynchronizedValue<float>(.5f, this, sendAimRefreshMessage, .25f, 3f, false);
        currentAim = .5f;
    }

    public void setAim(float value) {//assume 0,1
        setAimAngle(value);
        aimAngle.setValue(value);
    }

    private void sendAimRefreshMessage() {
        sendNetworkBehaviourMessage(getBehaviourMessageBuilder('A')
             .addFloats(aimAngle.getValue()), false, false);
    }

    private void setAimAngle(float angle) {
        animator.SetFloat("aimingAngle", angle);
        if (hasAuthority()) {
            // Only the owner records aim animation, so a remote copy's smoothed aim is never
            // recorded.
            recorder.recordFloatAnimation(mUnitFloatAnimationRecord.AIMING, angle);
        }
    }

    protected virtual void FixedUpdate() {
        if (!hasAuthority()) {
            // Each step covers 6.6% of the remaining gap. Easing from 0.5 toward 1, the first step
            // gives 0.533.
            currentAim = Mathf.Lerp(currentAim, aimAngle.getValue(), 0.066f);
            setAimAngle(currentAim);
        }
    }

    protected override void receiveNetworkMessage(mNetworkBehaviourMessage message) {
        // The base handler runs first, so message categories handled by the parent still work.
        base.receiveNetworkMessage(message);
        switch (message.getCategory()) {
            case 'A':
                aimAngle.updateValue(message.getNextFloat());
                break;
        }
    }
}
