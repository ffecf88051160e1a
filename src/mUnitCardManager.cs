/*
 * Fills one unit card in the selection list. The setup places the card under the template's parent
 * with the template's scale, then fills the price, name and image. It disables the Toggle when the
 * unit is locked or unaffordable. setSelected reports the unit, or the hero, to the selection
 * manager and mirrors the toggle state in the animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUnitCardManager : MonoBehaviour {

    [SerializeField]
    Text price;
    [SerializeField]
    Image img;
    [SerializeField]
    Text unitName;
    [SerializeField]
    Color lowMoneyTeColor;
    [SerializeField]
    Material lowMoneyShader;
    [SerializeField]
    GameObject lockedText;
    [SerializeField]
    GameObject lockedImage;
    mPlayerUnit unit;
    bool isHero;

    public void setup(mPlayerUnit unit, RectTransform template, bool locked) {
        isHero = false;

        RectTransform thisRect = GetComponent<RectTransform>();
        // Passing false keeps the card's local layout values instead of its world position when it
        // is reparented.
        thisRect.SetParent(template.parent, false);
        thisRect.localScale = template.localScale;

        price.text = "" + unit.Price;
        unitName.text = unit.UnitName;
        img.sprite = unit.Card;

        // The locked check comes first, so a locked card hides its price whatever the money. An
        // unaffordable card only greys out and recolours its price.
        if (locked) {
            price.transform.parent.gameObject.SetActive(false);
            lockedText.SetActive(true);
            lockedImage.SetActive(true);
            img.material = lowMoneyShader;
            GetComponent<Toggle>().enabled = false;
        } else if (mMoneyManager.instance.getMoney() < unit.Price) {
            img.material = lowMoneyShader;
            price.color = lowMoneyTeColor;
            GetComponent<Toggle>().enabled = false;
        }

        this.unit = unit;
    }

    public void setupHeroCard(RectTransform template, Hero hero) {
        isHero = true;

        RectTransform thisRect = GetComponent<RectTransform>();
        thisRect.SetParent(template.parent, false);
        thisRect.localScale = template.localScale;

        price.text = "" + hero.getBluePrice();
        unitName.text = "Hero";
        img.sprite = hero.getHeroType().getSelectionImage();

        // Hero cards are never locked, only greyed out when the money is below the hero's price.
        if (mMoneyManager.instance.getMoney() < hero.getBluePrice()) {
            img.material = lowMoneyShader;
            price.color = lowMoneyTeColor;
            GetComponent<Toggle>().enabled = false;
        }

    }

    public void setSelected() {
        // isHero is set by whichever setup method ran last. A hero card reports a null unit with
        // the hero flag set.
        if (!isHero) {
            mUnitSelectionManager.instance.unitSelected(unit, false);
        } else {
            mUnitSelectionManager.instance.unitSelected(null, true);
        }
        GetComponent<Animator>().SetBool("selected", GetComponent<Toggle>().isOn);
    }
}
