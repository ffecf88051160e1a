/*
 * Builds the unit selection cards and reports the pick. Start clones the card template once for
 * each configured unit, marking locked ones, and adds a hero card if the hero is unlocked, then
 * hides the template. A pick sends a runnable message carrying the unit id, or 0 for the hero, and
 * whether the sender is the host.
 */
using UnityEngine;

public class mUnitSelectionManager : MonoBehaviour {

    public const int HERO_UNIT_ID = 0;

    public static mUnitSelectionManager instance;

    [SerializeField]
    private mUnitCardManager cardTemplate;

    void Awake() {
        instance = this;
    }

    void Start() {
        RectTransform template = cardTemplate.GetComponent<RectTransform>();
        foreach (CoopUnit unit in mCoopUnitsSettings.getSettings().getUnits()) {
            Instantiate(cardTemplate).setup(unit.unit, template, !Singleton<mUserProgressManager>.Instance.isUnitUnlocked(unit.unit.UnitId));
        }
        if (Singleton<mUserProgressManager>.Instance.getHeroProgress().isHeroUnlocked()) {
            Instantiate(cardTemplate).setupHeroCard(template, Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero());
        }
        cardTemplate.gameObject.SetActive(false);
    }

    public void unitSelected(mPlayerUnit unit, bool hero) {
        int unitId = hero ? HERO_UNIT_ID : unit.UnitId;
        mGameController.instance.GameConnection.sendRunnableMessage(new mRunnableMessageUnitSelected(unitId, ConnectionController.getInstance().isHost()), true);
    }
}
