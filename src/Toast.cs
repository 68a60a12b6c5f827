/*
 * Shows a message on toastText and hides it after the given number of seconds through a coroutine.
 * Awake stores the last Toast to wake in current.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the screen that hides itself.
/// </summary>
public class Toast : MonoBehaviour
{
    public static Toast current;
    public Text toastText;

    void Awake()
    {
        current = this;
    }

    public void Show(string text, float seconds)
    {
        toastText.text = text;
        toastText.gameObject.SetActive(true);
        StartCoroutine(hide(seconds));
    }

    IEnumerator hide(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        toastText.gameObject.SetActive(false);
    }
}
