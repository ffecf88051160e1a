/*
 * Unit selection toggle that, on state change, refreshes its image and price and reports the
 * selection and its index to the units panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitButtonManager : MonoBehaviour
{
    public int id;
    public int index;
    public int price;
    public Sprite unitSprite;
    public Text unitNameText;

    [SerializeField]
    private Image unitImage;
    [SerializeField]
    private Text priceText;

    public void stateChanged()
    {
        unitImage.sprite = unitSprite;
        priceText.text = "" + price;
        UnitsPanelController.instance.unitsSelected(GetComponent<Toggle>().isOn, index);
    }
}
