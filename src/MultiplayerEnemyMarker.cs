/*
 * Turns a character into its enemy version. SetAsEnemy moves the object to layer 11 and swaps the
 * hat, face and body to the enemy sprites. MultiplayerMachinePicker calls it on every ISetEnemy
 * under the enemy machine.
 */
using UnityEngine;

public class MultiplayerEnemyMarker : MonoBehaviour, ISetEnemy {
    [SerializeField]
    private SpriteRenderer hat;
    [SerializeField]
    private Sprite enemyHatSprite;
    [SerializeField]
    private SpriteRenderer face;

    [SerializeField]
    private Sprite enemyFaceSprite;
    [SerializeField]
    private SpriteRenderer body;

    [SerializeField]
    private Sprite enemyBodySprite;

    /// <summary>
    /// Reset looks up child objects named exactly hat, face and body, so each of them must exist.
    /// </summary>
    void Reset() {
        hat = transform.Find("hat").GetComponent<SpriteRenderer>();
        face = transform.Find("face").GetComponent<SpriteRenderer>();
        body = transform.Find("body").GetComponent<SpriteRenderer>();
    }

    public void SetAsEnemy() {
        gameObject.layer = 11;
        hat.sprite = enemyHatSprite;
        face.sprite = enemyFaceSprite;
        body.sprite = enemyBodySprite;
    }

}
