/*
 * Instantiates a coins-earned dialog prefab from Resources showing the amount with a plus sign and
 * an optional message; done destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoinsEarnedDialogController : MonoBehaviour
{
	private const string DIALOG_PREFAB = "prefabs/ui/CoinsEarnedDialog";

	[SerializeField]
	private Text amountText;
	[SerializeField]
	private Text messageText;

	public static void show(int amount, string message)
	{
		mCoinsEarnedDialogController dialog = Instantiate(Resources.Load<GameObject>(DIALOG_PREFAB)).GetComponent<mCoinsEarnedDialogController>();
		dialog.amountText.text = "+" + amount;
		// A null message keeps whatever text the prefab holds.
		if (message != null)
		{
			dialog.messageText.text = message;
		}
	}

	public void done()
	{
		Destroy(gameObject);
	}
}
