/*
 * Drives press-and-release scale feedback on a UI object with DOTween. The scripted Play methods
 * first call AnimStop, which kills all three stored tweeners, and then chain scale tweens,
 * starting each stage from the previous stage's OnComplete. Pointer events replace only the first
 * tweener, with a quick shrink on press and an elastic return on release, and both run on unscaled
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BtnScaleMono : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler{

	//UI点击缩放
	Tweener _tweener,_tweener2,_tweener3;

    public void PlayScaleAnim()
    {
        AnimStop();

        // The object ends at 1.2 and stays there until PlayScaleAnimSmall or a pointer release
        // brings it back to 1.
        _tweener = transform.DOScale(0.8f, 0.05f).OnComplete(() =>
        {
            _tweener2 = transform.DOScale(1.2f, 0.05f);
        });
    }

    public void PlayScaleAnimSmall()
    {
        AnimStop();

        _tweener = transform.DOScale(1f, 0.1f);
    }

    public void PlayScaleItemAnim()
    {
        AnimStop();
        _tweener = transform.DOScale(0.8f, 0.05f).OnComplete(() =>
        {
            _tweener2 = transform.DOScale(1.2f, 0.05f).OnComplete(() =>
            {
                _tweener3 = transform.DOScale(1f, 0.1f);
            });
        });
    }


    public void PlayScaleAnim_Battle()
    {
        AnimStop();

        _tweener = transform.DOScale (0.8f, 0.05f).OnComplete (()=>{
            _tweener2 = transform.DOScale(1.1f, 0.05f).OnComplete (()=>{
                _tweener3 = transform.DOScale (1f, 0.1f);
            });
        });
    }

    /// <summary>
    /// Kill without completing skips OnComplete, so stopping an early stage also prevents the later
    /// stages from being created.
    /// </summary>
    void AnimStop ()
	{
		
		if (_tweener != null) 
		{
			_tweener.Kill ();
		}

		if (_tweener2 != null) 
		{
			_tweener2.Kill ();
		}

		if (_tweener3 != null) 
		{
			_tweener3.Kill ();
		}
		
	}

    public void PlayerDeleteScaleAnimStart()
    {
        PlayScaleAnim();
    }

    public void PlayerDeleteScaleAnimEnd()
    {
        PlayScaleAnimSmall();
    }

	/// <summary>
	/// Removes any EventTrigger on this GameObject when the component wakes.
	/// </summary>
	public void Awake()
	{
		EventTrigger trigger = gameObject.GetComponent<EventTrigger> ();
		if (trigger != null) 
		{
			Destroy (trigger);
		}
	}

	bool _isPointerDown;
    /// <summary>
    /// Leaving while pressed runs the release path once, and the flag stops a later real release
    /// from repeating it.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (_isPointerDown)
            OnPointerUp(eventData);

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_tweener != null)
        {
            _tweener.Kill(false);
        }

        _tweener = transform.DOScale(0.9f, 0.05f).SetUpdate(true);
        _isPointerDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_tweener != null)
        {
            _tweener.Kill(false);
        }

        _tweener = transform.DOScale(1f, 0.5f).SetEase(Ease.OutElastic).SetUpdate(true);
        _isPointerDown = false;
    }
}
