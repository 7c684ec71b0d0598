/*
 * Pickup that calls AddCoin on a Player-tagged collider's PlayerController when it enters the
 * trigger, then destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<PlayerController>().AddCoin();
            Destroy(gameObject);
        }
    }
}
