/*
 * Spawns text messages from a prefab into a container and tracks them in activeMessages.
 * currentMessage points at the newest one. Item and skill messages remove themselves after
 * displayDuration. Interaction messages stay until one of the hide or remove methods clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageManager : MonoBehaviour
{
    public GameObject messagePrefab;
    public Transform messageContainer;
    /// <summary>
    /// The wait uses WaitForSeconds, which runs on scaled time, so timed messages stay up while
    /// timeScale is 0.
    /// </summary>
    public float displayDuration = 2f;

    private List<GameObject> activeMessages = new List<GameObject>();
    private GameObject currentMessage;

    public void ShowItemMessage(string itemName, string itemDescription)
    {
        GameObject message = Instantiate(messagePrefab, messageContainer);
        Text messageText = message.GetComponent<Text>();
        // A prefab without a Text component is still tracked; it just gets no text.
        if (messageText != null)
        {
            messageText.text = itemName + " \n " + itemDescription;
        }

        activeMessages.Add(message);
        currentMessage = message;

        StartCoroutine(RemoveMessageAfterDelay(message, displayDuration));
    }

    /// <summary>
    /// No removal timer is started here, so this message stays until it is hidden or removed.
    /// </summary>
    public void ShowInteractionMessage(string text)
    {
        GameObject message = Instantiate(messagePrefab, messageContainer);
        Text messageText = message.GetComponent<Text>();
        if (messageText != null)
        {
            messageText.text = text;
        }

        activeMessages.Add(message);

        currentMessage = message;
    }

    public void ShowSkillMessage(string player, string weapon)
    {
        GameObject message = Instantiate(messagePrefab, messageContainer);
        Text messageText = message.GetComponent<Text>();
        if (messageText != null)
        {
            messageText.text = "+1 skillpoint for " + player + " \n " + "+1 skillpoint for " + weapon;
        }

        activeMessages.Add(message);
        currentMessage = message;

        StartCoroutine(RemoveMessageAfterDelay(message, displayDuration));
    }

    private IEnumerator RemoveMessageAfterDelay(GameObject message, float delay)
    {
        yield return new WaitForSeconds(delay);
        activeMessages.Remove(message);
        Destroy(message);

        // Clears currentMessage only if no newer message has replaced it. For example, if A
        // expires after B was shown, currentMessage stays B.
        if (currentMessage == message)
        {
            currentMessage = null;
        }
    }

    public void RemoveMessage(GameObject message)
    {
        activeMessages.Remove(message);
        Destroy(message);

        if (currentMessage == message)
        {
            currentMessage = null;
        }
    }

    public void HideCurrentMessage()
    {
        if (currentMessage != null)
        {
            activeMessages.Remove(currentMessage);
            Destroy(currentMessage);
            currentMessage = null;
        }
    }

    public void HideCurrentMessageAfterDelay()
    {
        if (currentMessage != null)
        {
            // Takes the current message at call time, so a newer message shown during the delay is
            // not the one removed.
            StartCoroutine(RemoveMessageAfterDelay(currentMessage, displayDuration));
        }
    }
    
    public void HideAllMessages()
    {
        // Destroys every tracked message. Timers that are still pending still run later against
        // the cleared list.
        foreach (GameObject msg in activeMessages)
        {
            Destroy(msg);
        }
        activeMessages.Clear();
        currentMessage = null;
    }
}
