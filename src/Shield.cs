/*
 * Defense pickup that gives a Player-tagged collider amount of defense and destroys itself, but
 * only while that player's defense is below its maximum.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    [SerializeField]
    private int amount = 20;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && collision.GetComponent<PlayerHealth>().currentDefense < collision.GetComponent<PlayerHealth>().maxDefense)
        {
            collision.GetComponent<PlayerHealth>().GainDefense(amount);
            Destroy(gameObject);
        }
    }
}
