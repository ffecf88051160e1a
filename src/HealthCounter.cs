using UnityEngine;

/// <summary>
/// Raises onDie each time health reaches 0 while active; a listener that calls deactivate stops
/// further changes.
/// </summary>
public class HealthCounter : MonoBehaviour
{
    public event System.Action onDie;

    public int health;
    [SerializeField]
    private HealthBar healthBar;
    private int maxHealth;
    private bool active = true;

    private void Awake()
    {
        maxHealth = health;
    }

    public void incrementHealth(int amount)
    {
        if (!active)
            return;
        health = Mathf.Clamp(health + amount, 0, maxHealth);
        if (healthBar != null)
            healthBar.scaleBar((float) health / maxHealth);
        if (health == 0 && onDie != null)
            onDie();
    }

    public void deactivate()
    {
        active = false;
    }
}
