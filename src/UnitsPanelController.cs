/*
 * Builds a horizontal row of unit buttons in Start, one per GameController clone prefab, ordered
 * by price. Each button is cloned from the template first, filled in through its UnitButtonManager
 * and positioned in pixels from the left edge. An optional moreUnits button can follow. The panel
 * is then resized to fit the row and centred when there is room. inAnimEnd auto-selects a lone
 * unit, unitsSelected records the chosen index and shows the clone button, and selectedAnim hides
 * that button and plays the parent's "out" animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitsPanelController : MonoBehaviour
{
    public GameObject first;
    public GameObject moreUnits;
    private GameObject[] buttons;
    public static UnitsPanelController instance;
    private float gaps = 5;
    public GameObject cloneButton;
    public int currentUnitSelected = -1;
    private float heightToTotal = 4.875f/10f;
    private float widthToTotal = 1;
    public bool showMoreUnits = true;

    // Start is called before the first frame update
    void Start()
    {
        // The instance is set in Start, so it is still null for code that runs before this.
        instance = this;
        int index = 0;
        if(GameController.instance != null)
        {
            buttons = new GameObject[GameController.instance.clonePrefabs.Count];
            float placesTakenTogether = 0;
            // The sort reorders GameController's own list by ascending price, so button indices
            // match that order.
            GameController.instance.clonePrefabs.Sort(delegate (GameObject a, GameObject b)
            {
                return a.GetComponent<UnitPackController>().price.CompareTo(b.GetComponent<UnitPackController>().price);
            });
            foreach (GameObject clone in GameController.instance.clonePrefabs)
            {
                buttons[index] = Instantiate(first);
                buttons[index].transform.SetParent(first.transform.parent);
                buttons[index].transform.localScale = first.transform.localScale;
                buttons[index].GetComponent<UnitButtonManager>().id = clone.GetComponent<UnitPackController>().unitId;
                buttons[index].GetComponent<UnitButtonManager>().unitSprite = clone.GetComponent<UnitPackController>().selectImage;
                buttons[index].GetComponent<UnitButtonManager>().price = clone.GetComponent<UnitPackController>().price;
                buttons[index].GetComponent<UnitButtonManager>().unitNameText.text = clone.GetComponent<UnitPackController>().unitName;
                buttons[index].GetComponent<UnitButtonManager>().index = index;

                // Zeroing the horizontal anchors makes the offsets below pixel distances from the
                // parent's left edge.
                buttons[index].GetComponent<RectTransform>().anchorMin = new Vector2(0, buttons[index].GetComponent<RectTransform>().anchorMin.y);
                buttons[index].GetComponent<RectTransform>().anchorMax = new Vector2(0, buttons[index].GetComponent<RectTransform>().anchorMax.y);
                // The width comes from the button's vertical anchor span. Example: a span of 0.8
                // on a 1080-pixel screen gives 0.8 × 1080 × 0.4875 = 421.2 px.
                float width = buttons[index].GetComponent<RectTransform>().anchorMax.y - buttons[index].GetComponent<RectTransform>().anchorMin.y;
                width *= Screen.height * heightToTotal;
                // A gap goes before each button. With a width of 421.2, button 0 spans 5–426.2 and
                // button 1 spans 431.2–852.4.
                placesTakenTogether += gaps;
                buttons[index].GetComponent<RectTransform>().offsetMax = new Vector2(width + placesTakenTogether, 0);
                buttons[index].GetComponent<RectTransform>().offsetMin = new Vector2(placesTakenTogether, 0);

                // Called after every field is set, so the button's state uses its id, sprite,
                // price and name.
                buttons[index].GetComponent<UnitButtonManager>().stateChanged();

                placesTakenTogether += width;
                index++;
            }
            // The template is removed once all copies exist, so it does not appear as an extra
            // button.
            Destroy(first);
            // moreUnits appears only with fewer than 4 prefabs, no movement records and
            // showMoreUnits set. It is placed with the same gap and width rule as the unit
            // buttons.
            if ((GameController.instance.clonePrefabs.Count < 4) && (GameController.movementRecords.Count == 0) && showMoreUnits)
            {
                moreUnits.SetActive(true);

                moreUnits.GetComponent<RectTransform>().anchorMin = new Vector2(0, moreUnits.GetComponent<RectTransform>().anchorMin.y);
                moreUnits.GetComponent<RectTransform>().anchorMax = new Vector2(0, moreUnits.GetComponent<RectTransform>().anchorMax.y);
                float width = moreUnits.GetComponent<RectTransform>().anchorMax.y - moreUnits.GetComponent<RectTransform>().anchorMin.y;
                width *= Screen.height * heightToTotal;
                placesTakenTogether += gaps;
                moreUnits.GetComponent<RectTransform>().offsetMax = new Vector2(width + placesTakenTogether, 0);
                moreUnits.GetComponent<RectTransform>().offsetMin = new Vector2(placesTakenTogether, 0);


                placesTakenTogether += width;
            }

            // A trailing gap closes the row. canvasWidth is the panel's original horizontal anchor
            // span in pixels, and placesTakenTogether is reused for its original left position.
            float wholePanelSize = placesTakenTogether + gaps;
            float canvasWidth = GetComponent<RectTransform>().anchorMax.x - GetComponent<RectTransform>().anchorMin.x;
            canvasWidth *= Screen.width * widthToTotal;
            placesTakenTogether = GetComponent<RectTransform>().anchorMin.x * widthToTotal * Screen.width;

            GetComponent<RectTransform>().anchorMin = new Vector2(0, (GetComponent<RectTransform>().anchorMin.y));
            GetComponent<RectTransform>().anchorMax = new Vector2(0, (GetComponent<RectTransform>().anchorMax.y));
            // A row wider than the span starts at the original left edge at full width. Otherwise
            // it is centred. Example: span 1000 and row 857.4 leave 142.6, so the offsets run from
            // 71.3 to 928.7 past the left start.
            if(canvasWidth < wholePanelSize)
            {
                GetComponent<RectTransform>().offsetMax = new Vector2(placesTakenTogether + wholePanelSize, 0);
                GetComponent<RectTransform>().offsetMin = new Vector2(placesTakenTogether, 0);
            }
            else
            {
                float leftOver = canvasWidth - wholePanelSize;
                GetComponent<RectTransform>().offsetMax = new Vector2(canvasWidth - leftOver / 2 + placesTakenTogether, 0);
                GetComponent<RectTransform>().offsetMin = new Vector2(leftOver / 2 + placesTakenTogether, 0);
            }

        }
    }
    public void inAnimEnd()
    {
        if (GameController.instance != null)
            if (GameController.instance.clonePrefabs.Count == 1)
            {
                buttons[0].GetComponent<Toggle>().isOn = true;
            }
    }
    public void selectedAnim()
    {
        cloneButton.SetActive(false);
        transform.parent.GetComponent<Animator>().SetBool("out",true);
    }
    public void selectedFinal()
    {

    }
    public void unitsSelected(bool on, int index)
    {
        // Turning a toggle off leaves currentUnitSelected unchanged. Its starting value of -1
        // means nothing has been chosen yet.
        if (on)
        {
            currentUnitSelected = index;
            cloneButton.SetActive(true);
            cloneButton.GetComponent<Button>().interactable = true;
            cloneButton.GetComponent<Animator>().enabled = true;
        }
    }
}
