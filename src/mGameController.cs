/*
 * Base for networked game controllers: stores each side's chosen unit, spawns units at the spawn
 * machine with their level and network authority, and shows a dialog when the other player
 * disconnects.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class mGameController : MonoBehaviour {

    public static mGameController instance;

    [SerializeField]
    private List<GameObject> unitPrefabs;
    [SerializeField]
    private GameObject disconnectedDialog;

    /// <summary>
    /// Minus one means that side has not chosen a unit yet.
    /// </summary>
    protected int playerUnitId = -1;
    protected int coplayerUnitId = -1;

    public mGameConnectionHandler GameConnection { get; private set; }

    protected virtual void Awake() {
        instance = this;
        GameConnection = GetComponent<mGameConnectionHandler>();
    }

    public virtual void unitSelected(bool mine, int unitId) {
        if (mine) {
            playerUnitId = unitId;
        } else {
            coplayerUnitId = unitId;
        }
    }

    public void spawnUnit(int unitId, bool host) {
        GameObject unit = Instantiate(unitPrefabs[unitId], mSpawnMachineManager.instance.getSpawnPlace().position, Quaternion.identity);
        Singleton<mUserProgressManager>.Instance.setUnitLevel(unit, unitId);
        // Compares the sender's role with ours: a unit flagged host belongs to us only when we are
        // the host.
        bool mine = host == ConnectionController.getInstance().isHost();
        foreach (mNetworkBehaviour behaviour in unit.GetComponentsInChildren<mNetworkBehaviour>(true)) {
            behaviour.setLocalAuthority(mine);
        }
        unitSpawned(unit, mine);
    }

    protected virtual void unitSpawned(GameObject unit, bool mine) {
    }

    public virtual void otherPlayerDisconnected() {
        disconnectedDialog.SetActive(true);
    }
}
