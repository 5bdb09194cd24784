using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows a panel by scaling it in from zero, or hides it at once.
/// </summary>
public class UIAC : MonoBehaviour
{
    public void PlayPnlAnimation(GameObject panel, bool show)
    {
        if (show)
        {
            panel.SetActive(true);
            panel.transform.localScale = Vector3.zero;
            panel.transform.DOScale(1, .3f);
        }
        else
        {
            panel.SetActive(false);
        }
    }
}
