/*
 * Animates a Text or UI graphic's alpha, scale and position from AnimationCurves, then runs a
 * callback and optionally hides or destroys the object. Show, or StartPosAnim which calls it,
 * resets the timer and applies the starting values. Update then waits out DelayTime and samples
 * each curve at (elapsed − DelayTime) / AnimTime. It lerps between the start and end values and,
 * once AnimTime has passed, stops and runs the finish steps. Awake caches the components, and with
 * FadeOverride the child graphics, that Show and Update write to, so it has to run before Show.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 添加这个脚本的文本会根据设定动起来
/// 可以做伤害飘字动画
/// </summary>
public class HudText : MonoBehaviour
{

    public bool PlayTextAnim = false;
    public bool PlayAlphaAnim = false;
    public bool PlayScaleAnim = false;
    public bool PlayPosAnim = false;

    /// <summary>
    /// When true, position moves write the RectTransform's localPosition; when false, they write
    /// the Transform's world position. In both cases z is set to 0.
    /// </summary>
    public bool IsUIAnimation = false;

    /// <summary>
    /// Chosen when the animation finishes: None leaves the object shown, Hide deactivates it so
    /// that a later Show can reuse it, and Destroy removes it.
    /// </summary>
    public DestroyType Destroy;
    /// <summary>
    /// Duration counted after DelayTime. Every curve is sampled at (elapsed − DelayTime) /
    /// AnimTime, which reaches 1 when the animation ends.
    /// </summary>
    public float AnimTime;
    public float DelayTime;

    /// <summary>
    /// Each curve supplies the factor for Mathf.Lerp, which clamps it to 0..1. Curve values outside
    /// that range therefore hold the start or the end value.
    /// </summary>
    public AnimationCurve AlphaAnim;
    public AnimationCurve PosXAnim;
    public AnimationCurve PosYAnim;
    public AnimationCurve ScaleAnim;

    public Vector2 StartPosXY;
    public Vector2 EndPosXY;

    /// <summary>
    /// Both the Text fade and the graphic fade lerp between these two values.
    /// </summary>
    public float StartAlpha = 0;
    public float EndAlpha = 1;

    // FadeOverride can help to make non MaskableGraphic to fade and use its children to fade. For example a transparent icon with shadow
    public bool FadeOverride;

    [Range(0, int.MaxValue)]
    public float StartScale = 1f;

    [Range(0, int.MaxValue)]
    public float EndScale = 0.3f;

    float _curTime = 0f;

    RectTransform _rectTrans;
    Transform _trans;
    Text _text;
    MaskableGraphic _ui;

    public bool Playing
    {
        get { return _playing; }
    }

    bool _playing = false;

    MaskableGraphic[] _uis;

    public enum DestroyType
    {
        None = 0,
        Hide = 1,
        Destroy = 2,
    }

    Callback _finishCall;

    void Awake()
    {
        _rectTrans = GetComponent<RectTransform>();
        _text = GetComponent<Text>();
        _trans = transform;
        _ui = GetComponent<MaskableGraphic>();
        // The child graphics are gathered only once here, so FadeOverride must already be set by
        // Awake. GetComponentsInChildren also returns this object's own graphic and, by default,
        // skips inactive children.
        if (FadeOverride) _uis = GetComponentsInChildren<MaskableGraphic>();
    }

    public void StartPosAnim(Vector2 startPos, Vector2 endPos, Callback callback = null)
    {
        StartPosXY = startPos;
        EndPosXY = endPos;
        Show(callback);
    }

    public void Show(Callback callBack = null)
    {
        // Replacing the callback means that a callback still pending from an earlier Show never
        // runs.
        _finishCall = callBack;
        _playing = true;
        _curTime = 0f;
        gameObject.SetActive(true);


        if (PlayScaleAnim)
        {
            _trans.localScale = Vector3.one * EndScale;
        }

        if (PlayPosAnim)
        {
            if (IsUIAnimation)
            {
                _rectTrans.localPosition = new Vector3(StartPosXY.x, StartPosXY.y, 0);
            }
            else
            {
                _trans.position = new Vector3(StartPosXY.x, StartPosXY.y, 0);
            }
        }

        if (PlayAlphaAnim)
        {
            // Only the alpha changes; RGB is kept from each graphic's current color.
            if (FadeOverride)
            {
                for (int i = 0, count = _uis.Length; i < count; i++)
                {
                    MaskableGraphic graphic = _uis[i];
                    graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, StartAlpha);
                }
            }
            else if (_ui != null)
            {
                _ui.color = new Color(_ui.color.r, _ui.color.g, _ui.color.b, StartAlpha);
            }
        }


    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }

        //计时   极其简单的计时把~~~~（精度不高的）
        _curTime += Time.deltaTime;

        // Nothing is updated during the delay, so the state set by Show stays on screen until
        // DelayTime has passed.
        if (_curTime < DelayTime)
        {
            return;
        }

        // Skipped when StartAlpha equals EndAlpha, because the lerp would give the same value
        // every frame.
        if (PlayTextAnim && _text != null && StartAlpha != EndAlpha)
        {
            //修改文本透明度
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b,
                Mathf.Lerp(StartAlpha, EndAlpha, AlphaAnim.Evaluate((_curTime - DelayTime) / AnimTime)));
        }

        if (PlayAlphaAnim && StartAlpha != EndAlpha)
        {
            if (FadeOverride)
            {
                for (int i = 0, count = _uis.Length; i < count; i++)
                {
                    MaskableGraphic graphic = _uis[i];
                    graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b,
                        Mathf.Lerp(StartAlpha, EndAlpha, AlphaAnim.Evaluate((_curTime - DelayTime) / AnimTime)));
                }
            }
            else if (_ui != null)
            {
                _ui.color = new Color(_ui.color.r, _ui.color.g, _ui.color.b,
                    Mathf.Lerp(StartAlpha, EndAlpha, AlphaAnim.Evaluate((_curTime - DelayTime) / AnimTime)));
            }
        }

        if (PlayScaleAnim)
        {
            //变大变小
            float t = ScaleAnim.Evaluate((_curTime - DelayTime) / AnimTime);
            // Example: StartScale 1, EndScale 0.3 and a curve value of 0.5 give a scale of 1 +
            // (0.3 − 1) × 0.5 = 0.65.
            _trans.localScale = Vector3.one * Mathf.Lerp(StartScale, EndScale, t);

            // On the final frame the scale snaps to EndScale, so the end result does not depend on
            // the curve's last key.
            if (_curTime - DelayTime >= AnimTime)
            {
                _trans.localScale = Vector3.one * EndScale;
            }

        }

        if (PlayPosAnim && StartPosXY != EndPosXY)
        {
            //移动
            if (IsUIAnimation)
            {
                _rectTrans.localPosition = new Vector3(
                Mathf.Lerp(StartPosXY.x, EndPosXY.x, PosXAnim.Evaluate((_curTime - DelayTime) / AnimTime)),
                Mathf.Lerp(StartPosXY.y, EndPosXY.y, PosYAnim.Evaluate((_curTime - DelayTime) / AnimTime)),
                0);
            }
            else
            {
                _trans.position = new Vector3(
                Mathf.Lerp(StartPosXY.x, EndPosXY.x, PosXAnim.Evaluate((_curTime - DelayTime) / AnimTime)),
                Mathf.Lerp(StartPosXY.y, EndPosXY.y, PosYAnim.Evaluate((_curTime - DelayTime) / AnimTime)),
                0);
            }
            if (_curTime - DelayTime >= AnimTime)
            {
                // The Vector2 converts implicitly to a Vector3 with z = 0.
                if (IsUIAnimation) _rectTrans.localPosition = EndPosXY;
                else _trans.position = EndPosXY;
            }
        }

        // On completion, _playing is cleared before the callback runs, and the callback is invoked
        // once and then dropped.
        if (_curTime - DelayTime >= AnimTime)
        {
            //动画结束
            _playing = false;

            if (_finishCall != null)
            {
                _finishCall();
                _finishCall = null;
            }

            //动画结束destroy物体
            if (Destroy == DestroyType.Hide)
            {
                gameObject.SetActive(false);
            }
            else if (Destroy == DestroyType.Destroy)
            {
                // Written as Object.Destroy because, inside this class, the Destroy field hides
                // the inherited method of the same name.
                Object.Destroy(gameObject);
            }
        }
    }
}
