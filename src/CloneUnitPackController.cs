/*
 * Forwards each Move passed to doAction to the allyAction subscribers.
 */
using UnityEngine;

public class CloneUnitPackController : MonoBehaviour
{
    public event System.Action<Move> allyAction;

    public void doAction(Move mv)
    {
        allyAction(mv);
    }
}
