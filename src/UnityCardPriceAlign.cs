/*
 * Each frame sizes a price label and its coin icon in proportion to screen height, then enables
 * the layout fitter.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

public class UnityCardPriceAlign : MonoBehaviour
{
    public GameObject text;
    public GameObject coin;
    public ContentSizeFitter fitter;

    public float coinWidthRatio = 0.04f;

    // Update is called once per frame
    public void Update ()
    {
        // With a screen height of 700, each character adds 20 pixels, so "150" gets a width of 60.
        text.GetComponent<LayoutElement>().preferredWidth = text.GetComponent<Text>().text.Length * (Screen.height / 35.0f);
        float coinWidth = coinWidthRatio;
        coinWidth *= Screen.height;
        coin.GetComponent<LayoutElement>().preferredWidth = coinWidth;
        fitter.enabled = true;
    }
}
