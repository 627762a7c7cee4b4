/*
 * A tutorial overlay that moves a hand image from the local player's screen position to a target
 * in a loop and shows or swaps a tip text. GotoPos sets both endpoints of the motion. Update moves
 * the hand only while _destination is nonzero, so nothing moves until GotoPos has run.
 */
using Framework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WndGuide : MonoBehaviour
{
    public Image Hand;
    public TMPro.TextMeshProUGUI TipsTxt;
    public TMPro.TextMeshProUGUI TitleTxt;
    private Vector3 _startPos;
    private Vector3 _destination;
    private RectTransform _rectTrans;
    private float _curTime = 0;
    private float _time = 0;

    private void Awake()
    {
        _rectTrans = transform as RectTransform;
        TitleTxt.text= BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2083);
    }

    public void ActiveHand(bool active)
    {
       Hand.gameObject.SetActive(active);
    }

    public void SetTips(string tips)
    {
        // A null or empty tip hides the whole tip box.
        if (string.IsNullOrEmpty(tips))
        {
            TipsTxt.transform.parent.gameObject.SetActive(false);
            return;
        }
        if (TipsTxt.transform.parent.gameObject.activeSelf )
        {
            // If a tip is already showing, its close animation plays first; toggling enabled
            // re-runs the component's enable logic before the new text is set.
            var comp = TipsTxt.GetComponent<ActivateOnEnable>();
            comp.CloseAnimation(new Callback(() => {
                comp.enabled = false;
                comp.enabled = true;
                TipsTxt.transform.parent.gameObject.SetActive(true);
                TipsTxt.text = tips;


            }));
        }
        else
        {
            TipsTxt.text = tips;
            TipsTxt.transform.parent.gameObject.SetActive(true);
        }
    }
    public void GotoPos(Vector3 Pos3d)
    {
        ActiveHand(true);
        _time = 1.5f;
        Vector2 _screenPos = Camera.main.WorldToScreenPoint(Pos3d);

        if (_rectTrans == null)
            _rectTrans = transform as RectTransform;
        Vector3 __screenPos;
        // Screen points are mapped onto this rectangle's plane with a null camera, as for an
        // overlay canvas; if the mapping fails, the previous endpoint is kept.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTrans, _screenPos, null, out __screenPos))
        {
            _destination = __screenPos;
        }

        _screenPos = Camera.main.WorldToScreenPoint(PlayerCtrl.LocalPlayerInstance.SelfTrans.position);

        if (_rectTrans == null)
            _rectTrans = transform as RectTransform;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTrans, _screenPos, null, out __screenPos))
        {
            _startPos = __screenPos;
        }
        
        Hand.color = new Color(1, 1, 1, 1);
    }
    void Update()
    {
        if (_destination != Vector3.zero)
        {
            
            _curTime += Time.deltaTime;
            // The hand moves for _time seconds, then loses 2 alpha per second for half a second
            // (1.75 s gives alpha 0.5), then starts again from _startPos.
            Hand.transform.position = Vector3.Lerp(_startPos, _destination, _curTime / _time);
            if (_curTime >= _time)
            {
                Hand.color = new Color(1, 1, 1, 1 - (_curTime - _time) * 2);
                if (_curTime >= _time + 0.5f)
                {
                    _curTime = 0;
                    Hand.color = new Color(1, 1, 1, 1);
                    Hand.transform.position = _startPos;

                }
            }
            
        }
    }
}
