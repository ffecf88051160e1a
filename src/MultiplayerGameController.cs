/*
 * Multiplayer game controller that picks machines by host role at start and spawns slot prefabs,
 * setting their unit level, network authority and, for the remote side, enemy status.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerGameController : MainGameController {

    [SerializeField]
    private List<GameObject> slotPrefabs, equipmentSlotPrefabs;
    [SerializeField]
    private GameObject wonPanel;

    public static MultiplayerGameController GetInstance() {
        // The cast throws if the registered instance is another MainGameController subclass.
        return (MultiplayerGameController)instance;
    }

    private void Start() {
        MultiplayerMachinePicker.instance.SetMachines(ConnectionController.getInstance().isHost());
    }

    public GameObject SpawnBaseSlot(int slotId, bool equipmentSlot, Transform place, bool local) {
        List<GameObject> prefabs = equipmentSlot ? equipmentSlotPrefabs : slotPrefabs;
        // A null entry at the slot index spawns nothing and returns null; an index beyond the list
        // throws.
        if (prefabs[slotId] == null) {
            return null;
        }
        GameObject spawned = Instantiate(prefabs[slotId], place.position, Quaternion.identity);
        Character character = spawned.GetComponentInChildren<Character>();
        if (character != null) {
            Singleton<mUserProgressManager>.Instance.setUnitLevel(spawned, character.getUnitId());
        }
        foreach (mNetworkBehaviour behaviour in spawned.GetComponentsInChildren<mNetworkBehaviour>(true)) {
            behaviour.setLocalAuthority(local);
        }
        if (!local) {
            // Objects spawned for the other player are flagged as enemies, including inactive
            // children.
            foreach (ISetEnemy s in spawned.GetComponentsInChildren<ISetEnemy>(true)) {
                s.SetAsEnemy();
            }
        }
        return spawned;
    }

    public void OnGameWon() {
        wonPanel.SetActive(true);
    }
}
