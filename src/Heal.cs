/*
 * Health pickup that heals a Player-tagged collider by amount and destroys itself, but only when
 * that player is below maximum health; otherwise it stays in place.
 */
using UnityEngine;

public class Heal : MonoBehaviour
{
    [SerializeField]
    private int amount = 20;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && collision.GetComponent<PlayerHealth>().currentHealth < collision.GetComponent<PlayerHealth>().maxHealth)
        {
            collision.GetComponent<PlayerHealth>().Heal(amount);
            Destroy(gameObject);
        }
    }
}
