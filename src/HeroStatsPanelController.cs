/*
 * Fills the hero stats panel from a Hero: base attack, defense and speed from its hero type, each
 * shown beside a signed bonus, then up to two ability slots. Defense and speed bonuses below zero
 * get the negative color; zero or above gets the positive one. Only the body and weapon items are
 * checked for abilities, body first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroStatsPanelController : MonoBehaviour {

	[SerializeField]
	private Text baseAttack;

	[SerializeField]
	private Text bonusAttack;

	[SerializeField]
	private Text baseDefense;

	[SerializeField]
	private Text bonusDefense;

	[SerializeField]
	private Text baseSpeed;

	[SerializeField]
	private Text bonusSpeed;

	[SerializeField]
	private Color positiveAmountColor;

	[SerializeField]
	private Color negativeAmountColor;

	[SerializeField]
	private Text ability1Text;

	[SerializeField]
	private Image ability1Image;

	[SerializeField]
	private GameObject ability1None;

	[SerializeField]
	private Text ability2Text;

	[SerializeField]
	private Image ability2Image;

	[SerializeField]
	private GameObject ability2None;


	public void showStats(Hero hero) {
		baseAttack.text = "" + hero.getHeroType().getDefaultAttack();
		// The attack bonus always gets a "+" prefix, and its color is not changed here.
		bonusAttack.text = "+" + hero.getBonusAttack();
		baseDefense.text = "" + hero.getHeroType().getDefaultDefense();
		// Example: a bonus of -3 shows "-3" in negativeAmountColor, while 0 shows "+0" in
		// positiveAmountColor.
		if(hero.getBonusDefense() < 0) {
			bonusDefense.text = "-" + (-hero.getBonusDefense()); // ked neni novymi itemami, tak nevidno to -
			bonusDefense.color = negativeAmountColor;
		} else {
			bonusDefense.text = "+" + hero.getBonusDefense();
			bonusDefense.color = positiveAmountColor;
		}
		baseSpeed.text = "" + hero.getHeroType().getDefaultSpeed();
		if(hero.getBonusSpeed() < 0) {
			bonusSpeed.text = "-" + (-hero.getBonusSpeed()); // ked neni novymi itemami, tak nevidno to -
			bonusSpeed.color = negativeAmountColor;
		} else {
			bonusSpeed.text = "+" + hero.getBonusSpeed();
			bonusSpeed.color = positiveAmountColor;
		}

		// Both slots are reset first, so abilities from a previously shown hero don't stay
		// visible.
		hideAbilities();

		if(hero.Body.hasAbility()) {
			showAbility1(hero.Body.getOutgameSprite(), hero.Body.getAbilityText());
		}
		// The weapon takes slot 1 when the body has no ability and slot 2 otherwise, so slot 2 is
		// used only when both have one.
		if(hero.Weapon.hasAbility()) {
			if(!hero.Body.hasAbility()) {
				showAbility1(hero.Weapon.getOutgameSprite(), hero.Weapon.getAbilityText());
			} else {
				showAbility2(hero.Weapon.getOutgameSprite(), hero.Weapon.getAbilityText());
			}
		}
	}

	/// <summary>
	/// Puts each slot into its none state, with the placeholder on and the image and text off.
	/// </summary>
	private void hideAbilities() {
		ability1None.SetActive(true);
		ability1Image.gameObject.SetActive(false);
		ability1Text.gameObject.SetActive(false);
		ability2None.SetActive(true);
		ability2Image.gameObject.SetActive(false);
		ability2Text.gameObject.SetActive(false);
	}

	private void showAbility1(Sprite itemImage, string text) {
		ability1None.SetActive(false);
		ability1Text.gameObject.SetActive(true);
		ability1Image.gameObject.SetActive(true);
		ability1Image.sprite = itemImage;
		ability1Text.text = text;
	}
	private void showAbility2(Sprite itemImage, string text) {
		ability2None.SetActive(false);
		ability2Text.gameObject.SetActive(true);
		ability2Image.gameObject.SetActive(true);
		ability2Image.sprite = itemImage;
		ability2Text.text = text;
	}
}
