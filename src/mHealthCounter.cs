/*
 * Base health for networked units. Start fills health to maxHealth. changeHealth clamps health to
 * between 0 and max, rescales the bar and calls die at zero. die stops counting and notifies each
 * Dieable, then two seconds later diedFinal notifies them again and disables the component.
 * Subclasses supply getHit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class mHealthCounter : mNetworkBehaviour {
    [SerializeField]
    protected int maxHealth;
    protected int currentHealth;
    private HealthBar healthBar;
    protected bool counting = true;
    protected bool dead;

    protected virtual void Start() {
        currentHealth = maxHealth;
    }

    /// <summary>
    /// The previous bar is hidden so that only one bar shows. The new bar must not be null.
    /// </summary>
    protected void setHealthBar(HealthBar bar) {
        if (healthBar != null) {
            healthBar.show(false);
        }
        healthBar = bar;
        bar.show(true);
    }

    public void setCounting(bool on) {
        counting = on;
    }

    public void setInvulnerable(bool on) {
        counting = !on;
        healthBar.gameObject.SetActive(!on);
    }

    protected void changeHealth(int amount) {
        // Without a bar, health is left unchanged, not only undrawn.
        if (healthBar == null) {
            Debug.LogError("Health bar missing in " + gameObject.name);
            return;
        }
        currentHealth += amount;
        // Overkill is absorbed: at 10 health, a change of -25 sets 0 and triggers die.
        if (currentHealth <= 0) {
            currentHealth = 0;
            die();
        } else if (currentHealth > maxHealth) {
            currentHealth = maxHealth;
        }
        healthBar.scaleBar((float)currentHealth / maxHealth);
    }

    /// <summary>
    /// Revives the unit: it resets both limits and clears the dead and counting flags that die set.
    /// </summary>
    public void setNewHealth(int amount) {
        maxHealth = amount;
        currentHealth = amount;
        if (healthBar != null) {
            healthBar.scaleBar(currentHealth / maxHealth);
        }
        counting = true;
        dead = false;
        enabled = true;
    }

    protected virtual void die() {
        if (dead) return;
        counting = false;
        dead = true;
        foreach (var d in GetComponents<Dieable>()) {
            d.onDie();
        }
        Invoke("diedFinal", 2f);
    }

    protected virtual void diedFinal() {
        foreach (var d in GetComponents<Dieable>()) {
            d.onDieFinal();
        }
        enabled = false;
    }

    public abstract void getHit(float damage);
}
