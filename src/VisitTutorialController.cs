/*
 * Tutorial popup that hides the main UI and scales in on start. CloseTut saves a VISIT_TUT flag
 * when the toggle is checked, restores the UI, scales out and destroys the object when the tween
 * completes.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class VisitTutorialController : MonoBehaviour
{
    public SkeletonAnimation spine;
    public Toggle toggle;
    private const string ANIM_ANDROID = "tutorial_android";
    private const string ANIM_IOS = "tutorial_iOS";

    public System.Action onCloseTut;

    void Start()
    {
        MonoSingleton<SimulationInstanceBehaviour>.Instance.hideUI(false, true);
        OpenTut();
    }

    public void OpenTut()
    {
        transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }

    public void CloseTut()
    {
        if (toggle.isOn)
        {
            PlayerPrefs.SetInt("VISIT_TUT", 1);
            PlayerPrefs.Save();
        }

        MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
        transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(() => { Destroy(gameObject); });
        // onCloseTut runs immediately, before the closing tween finishes and the object is
        // destroyed.
        if (onCloseTut!=null)
        {
            onCloseTut();
        }
    }
}
