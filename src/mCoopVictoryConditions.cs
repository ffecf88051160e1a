/// <summary>
/// Counts living enemies and wins when the count returns to zero, except in machine-destruction
/// levels, which win only through the machine; the won flag makes level completion fire once.
/// </summary>
public class mCoopVictoryConditions : VictoryConditions {

    public static mCoopVictoryConditions instance;

    private int enemiesAlive;

    protected override void Awake() {
        instance = this;
        base.Awake();
    }

    protected override void init() {
        type = mCoopLevelsSettings.getCurrentLevelSettings().type;
    }

    public void enemyUnitSpawned() {
        enemiesAlive++;
    }

    public void enemyUnitDied() {
        enemiesAlive--;
        if (enemiesAlive == 0 && type != mCoopLevelSettings.LevelType.DESTROY_MACHINE) {
            win();
        }
    }

    protected override void win() {
        if (won) {
            return;
        }
        won = true;
        mCoopGameController.getInstance().levelCompleted();
    }
}
