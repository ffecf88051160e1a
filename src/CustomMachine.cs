/*
 * As a Dieable, this machine reports its destruction to VictoryConditions only where its health
 * counter lacks authority, which is the enemy's machine there. onDieFinal does nothing.
 */
using UnityEngine;

public class CustomMachine : MonoBehaviour, Dieable {

    public SpriteRenderer body, cloneMachine, face, hat, healthBar;

    public void onDie(bool showAnimation = true) {
        if (!GetComponent<MultiplayerPlayerHealthCounter>().hasAuthority()) {
            FindObjectOfType<VictoryConditions>().enemyCloningMachineDestroyed();
        }
    }

    public void onDieFinal() {
    }
}
