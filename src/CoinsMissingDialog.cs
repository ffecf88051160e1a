/*
 * Shows a prompt when the player lacks coins or dna. showDialog activates the object, fills the
 * three texts for the chosen currency, tells CurrencyManager and plays an error sound. getMore
 * reads the stored flag to open the matching shop page, then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsMissingDialog : MonoBehaviour
{
    /// <summary>
    /// True means coins and false means dna. showDialog sets it and getMore reads it, so getMore
    /// picks the shop page from the last showDialog call.
    /// </summary>
    private bool coinsOrDna = false;

    [SerializeField]
    private Text header;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Text buttonText;



    public void showDialog(bool coinsOrDna)
    {
        this.gameObject.SetActive(true);
        this.coinsOrDna = coinsOrDna;

        if(coinsOrDna)
        {
            header.text = "not enough coins!";
            text.text = "You are out of coins. Visit the shop to get some more!";
            buttonText.text = "get coins";
        } else
        {
            header.text = "not enough dna!";
            text.text = "You are out of dna. Visit the shop to get some more!";
            buttonText.text = "get dna";
        }

        Singleton<CurrencyManager>.Instance.triedToPurchase(true);

        Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR, .05f);
    }

    public void getMore()
    {
        if (coinsOrDna)
        {
            mSceneNavigator.Instance.GoToShopCoins();
        } else
        {
            mSceneNavigator.Instance.GoToShopDna();
        }


        hide();
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }
}
