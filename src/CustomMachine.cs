using UnityEngine;

public class CustomMachine : MonoBehaviour {

    public SpriteRenderer body, cloneMachine, face, hat, healthBar;
}
