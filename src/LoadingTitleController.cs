/*
 * Animates a loading label, cycling through the title followed by zero to three dots on a second
 * line, one step per half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTitleController : MonoBehaviour
{
    public string title;

    float time = 0f;

    float interval = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the dots moving even when Time.timeScale is zero, such as during a
        // pause.
        time += Time.unscaledDeltaTime;

        if (time < interval) GetComponent<Text>().text = title + "\n";
        else
        if (time < interval * 2) GetComponent<Text>().text = title + "\n.";
        else
        if (time < interval * 3) GetComponent<Text>().text = title + "\n..";
        else
        if (time < interval * 4) GetComponent<Text>().text = title + "\n...";
        else time = 0;
    }
}
