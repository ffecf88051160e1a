/*
 * Quest counting clone creations of one configured id, from both the unit pack and player
 * character events, subscribed in startTracking and removed in stopTracking.
 */
using UnityEngine;

[CreateAssetMenu(fileName="Create", menuName="Quest/Clone create")]
public class mCloneCreatedQuest : mQuest
{
    [SerializeField]
    private int cloneId;

	public override void startTracking(System.Action onQuestCompleted)
    {
		base.startTracking(onQuestCompleted);

        UnitPackController.onCloneCreated += cloneCreated;
        mPlayerCharacter.onCloneCreated += cloneCreated;
    }

    public override void stopTracking()
    {
		base.stopTracking();

        UnitPackController.onCloneCreated -= cloneCreated;
        mPlayerCharacter.onCloneCreated -= cloneCreated;
    }

    private void cloneCreated(int id)
    {
        // Creations of any other id leave progress unchanged.
        if(cloneId == id)
        {
			incrementProgress();
        }
    }
}
