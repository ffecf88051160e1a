/*
 * Builds the current hero from prefabs: the body first, then the head and weapon under the body's
 * anchors, then the leg sprite. The weapon's animator controller is set only when an Animator is
 * present. coop picks the coop body and weapon prefabs.
 */
using UnityEngine;

public class HeroComposer : MonoBehaviour
{
    private GameObject composedBody;

    public void composeHero(bool coop)
    {
        Hero hero = Singleton<mUserProgressManager>.Instance.getHeroProgress().getCurrentHero();
        if (composedBody != null)
        {
            // The old body, with its head and weapon under it, is destroyed so recomposing does
            // not stack copies.
            Destroy(composedBody);
        }

        HeroBodyController body = Instantiate(coop ? hero.Body.getCoopBodyPrefab() : hero.Body.getBodyPrefab(), transform);
        composedBody = body.gameObject;
        Instantiate(hero.Head.getHeadPrefab(), body.getHeadPlace());
        Instantiate(coop ? hero.Weapon.getCoopWeaponPrefab() : hero.Weapon.getWeaponPrefab(), body.getWeaponPlace());
        body.setLegSprite(hero.Legs.getLegSprite());

        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.runtimeAnimatorController = hero.Weapon.getAnimator();
        }
    }
}
