using UnityEngine;

/// <summary>
/// Fades its panel out through the panel's CanvasGroup once StartFadeIn is set, then hides the
/// panel and shows NextPanel.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public bool StartFadeIn;
    public GameObject NextPanel;
    public float FadeTime = 0.5f;
    CanvasGroup group;

    void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        if (!StartFadeIn)
            return;
        group.alpha -= Time.deltaTime / FadeTime;
        if (group.alpha <= 0)
        {
            StartFadeIn = false;
            // Alpha is restored so the panel is visible again the next time it is opened.
            group.alpha = 1;
            gameObject.SetActive(false);
            NextPanel.SetActive(true);
        }
    }
}
