/*
 * On-screen joystick driven by pointer events, plus WASD or arrow keys when UseUnityAxis is set.
 * Three radii are fractions of the background width. Movement is read against radius, the skill
 * aim is clamped to _skillRadius, and moving past _dragRadius raises OnCancelSkill. A press
 * counter allows dragging only while exactly one input is held; keyboard input counts as one
 * press. Update fires a one-time long press after 0.8 s and, in axis mode, eases the background
 * toward the thumb while reporting movement. Release and reset paths send the background back to
 * ResetPos, and ResetJoyStick arms inReset so the next release is swallowed without firing
 * onTouchEnd.
 */
using GCenter;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NORRIVIK_JoyStick : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler
{
    [Tooltip("使用WASD方向键控制行走的开关，建议不勾选，在手机上没有作用，电脑测试用")]
    public bool UseUnityAxis;
    [Tooltip("背景框图片")]
    public Image bgImage;
    public RectTransform AreaImage;
    [Tooltip("摇杆按钮RectTransform，模式居中置零")]
    public RectTransform thumbTransform;
    [Tooltip("特殊控制模式，底盘也可移动")]
    public bool OnSpecialCtrl;
    private bool isReturnning;
    private bool inDrag;
    public bool _isInitDrag;
    /// <summary>
    /// Set by ResetJoyStick so the next OnPointerUp only consumes the flag and the press count,
    /// without firing onTouchEnd.
    /// </summary>
    private bool inReset;
    /// <summary>
    /// Radii derived in Awake: with a background width of 200, radius is 25.6, _dragRadius is 30
    /// and _skillRadius is 60.
    /// </summary>
    private float radius;
    private float _dragRadius;
    [Tooltip("不使用摇杆时隐藏背景框")]
    public bool HideBgWhenNotActive = true;
    public bool isDrag = true;
    private bool _isFire = true;
    private int frameCounter2 = 0;
    private RectTransform bgRectTrans;
    private Vector3 draggingDir;

    /// <summary>
    /// Local position the background returns to on release and on disable.
    /// </summary>
    public Vector3 ResetPos = new Vector3(-157f, -266f, 0f);
    public bool CanDragThumb = true;
    public bool _isUnityAxis = false;
    public bool isSlient;
    private Vector2 unityAxisV2 = Vector2.zero;

    /// <summary>
    /// Default limits are the left half of the screen; Awake replaces them from the background and
    /// area sizes when UseUnityAxis is set.
    /// </summary>
    private Vector3 MaxZone = new Vector3((float) Screen.width * 0.5f, (float) Screen.height, 0f);
    private Vector3 MinZone = new Vector3(0f, 0f, 0f);
    private bool _isPointerDown;
    private const string unityAxisX = "Horizontal";
    private const string unityAxisY = "Vertical";
    public Action<Vector2> onTouchStart;
    public Action<bool> onTouchEnd;
    public Action onMoveStart;
    public Action OnLongPress;
    public Action<Vector2> onMove;
    public Action OnUpdate;
    public Action<bool> OnCancelSkill;
    private float _skillRadius;
    /// <summary>
    /// Count of pointers plus keyboard presses currently held. Both SetDraggedPosition overloads
    /// act only when it is exactly 1.
    /// </summary>
    private int _clickAxisFingerCount = 0;
    private bool _longPressTriggered;
    private float _timePressStarted;
    private float _pressThreshold = 0.8f;
    private bool _clickKeyboard = false;

    private float _followTime;
    private float _delta = 0;

    public Action<Vector2> Drag;
    private Vector3 _fingerPos;
    private Vector3 _dragStartPos = Vector2.zero;

    private void Awake()
    {
        bgRectTrans = bgImage.GetComponent<RectTransform>();
        radius = bgRectTrans.sizeDelta.x * 0.128f;
        _dragRadius = bgRectTrans.sizeDelta.x * 0.15f;
        _skillRadius = bgRectTrans.sizeDelta.x * 0.3f;
        if (this.UseUnityAxis)
        {
            this.MaxZone = new Vector3(bgRectTrans.position.x + this.AreaImage.rect.width * 0.5f - 130f,
                bgRectTrans.position.y + this.AreaImage.rect.height * 0.5f - 70,
                0f);
            this.MinZone = new Vector3(
            bgRectTrans.position.x - this.AreaImage.rect.width * 0.5f + 150,
                bgRectTrans.position.y - this.AreaImage.rect.height * 0.5f + 230,
                0f);
        }
        if (this.HideBgWhenNotActive)
        {
            this.bgImage.enabled = false;
        }
        this.thumbTransform.localPosition = Vector3.zero;
    }

    private void Update()
    {
        // Fires OnLongPress at most once per press, after the pointer has stayed down longer than
        // _pressThreshold. Dragging past the skill radius clears _isPointerDown, which prevents
        // it.
        if (this._isPointerDown && !this._longPressTriggered && (Time.time - this._timePressStarted) > _pressThreshold)
        {
            this._longPressTriggered = true;
            if (this.OnLongPress != null)
            {
                this.OnLongPress();
            }
        }

        if (this.OnUpdate != null)
        {
            this.OnUpdate();
        }
        if (this.UseUnityAxis)
        {
            // The background is lerped toward the thumb with t = _followTime / 0.03, so it catches
            // up 0.03 s after the last drag event; OnDrag resets that timer. onMove gets the
            // offset over radius times 1.6: an offset of 16 with a radius of 25.6 reports 1.0.
            var d = bgRectTrans.position - thumbTransform.position;
            if (Vector3.SqrMagnitude(d) > 0.01f)
            {
                _followTime += Time.deltaTime;
                float t = _followTime / 0.03f;
                var v = Vector3.Lerp(bgRectTrans.position, thumbTransform.position, t);
                if (inDrag && onMove != null)
                    onMove((v - bgRectTrans.position) / radius * 1.6f);
                bgRectTrans.position = v;
            }

            if (Input.GetButton(unityAxisX) || Input.GetButton(unityAxisY))
            {
                // _clickKeyboard makes a held key count as a single press, however many frames it
                // stays down.
                if (_clickKeyboard == false)
                {
                    this._clickAxisFingerCount++;
                    _clickKeyboard = true;
                }
                // A zero vector here means the keys were just pressed, so a drag is begun with no
                // event data and _dragStartPos becomes zero.
                if (unityAxisV2 == Vector2.zero)
                {
                    OnBeginDrag(null);
                }
                unityAxisV2 = new Vector2(Input.GetAxis(unityAxisX), Input.GetAxis(unityAxisY));
                SetDraggedPosition(unityAxisV2);
            }

            if (!Input.GetButton(unityAxisX) && !Input.GetButton(unityAxisY))
            {
                // The release runs only if a key vector was active. OnPointerUp does not read its
                // argument, so null is acceptable.
                if (unityAxisV2 != Vector2.zero)
                {
                    if (_clickKeyboard == true)
                    {
                        this._clickAxisFingerCount--;
                        _clickKeyboard = false;
                    }
                    OnPointerUp(null);
                    unityAxisV2 = Vector2.zero;
                }
            }
        }
    }

    /// <summary>
    /// Any focus change in axis mode releases the stick. If no press was held, the count drops to
    /// -1, which still reaches the full reset that sets it back to 0.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (UseUnityAxis)
        {
            this.OnPointerUp(null);
        }
    }

    /// <summary>
    /// The press time is recorded even while silent. When silent outside axis mode, the press is
    /// not counted and no visuals change. In floating mode (_isUnityAxis), the background and thumb
    /// jump to the touch point.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        this._timePressStarted = Time.time;
        this._isPointerDown = true;
        this._longPressTriggered = false;
        if ((!this.UseUnityAxis) && this.isSlient)
        {
            return;
        }
        this._clickAxisFingerCount++;
        if (this.HideBgWhenNotActive)
        {
            this.bgImage.enabled = true;
        }

        if (_isUnityAxis)
        {
            bgRectTrans.position = eventData.position;
            thumbTransform.position = eventData.position;
        }

        // onTouchStart is raised only while the current game mode is in its Start state.
        if (onTouchStart != null && GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.Start)
        {
            onTouchStart(eventData.position);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this._isPointerDown = false;
        if (this.inReset)
        {
            this.inReset = false;
            this._clickAxisFingerCount--;
            return;
        }
        this._clickAxisFingerCount--;
        // In axis mode another held input keeps the stick active, so the full reset waits for the
        // last release.
        if (this.UseUnityAxis && (this._clickAxisFingerCount > 0))
        {
            return;
        }
        _dragStartPos = Vector3.zero;
        if (this.HideBgWhenNotActive)
        {
            this.bgImage.enabled = false;
        }
        this.inDrag = false;
        this._clickAxisFingerCount = 0;
        this.isReturnning = true;
        // Snaps the background home, reports whether to fire, and re-arms _isFire for the next
        // press.
        bgRectTrans.localPosition = ResetPos;
        onTouchEnd?.Invoke(_isFire);
        _isInitDrag = false;
        _isFire = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        inDrag = true;
        // A keyboard start passes null, so the start position becomes zero.
        _dragStartPos = eventData != null ? (Vector3)eventData.position : Vector3.zero;

        onMoveStart?.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!inDrag) return;

        {
            if (!isDrag) return;
        }
        // Restarting _followTime makes the background ease again toward the thumb's new position.
        _followTime = 0;
        this.SetDraggedPosition(eventData);
    }

    /// <summary>
    /// The thumb follows the finger when CanDragThumb is set. Axis mode divides its local offset by
    /// radius without clamping. Otherwise the offset is clamped to _skillRadius, so the direction
    /// magnitude stays at most 1: with a skill radius of 60, a thumb at (90,0) is pulled to (60,0)
    /// and gives (1,0). Leaving that radius also clears _isPointerDown, which stops a long press.
    /// </summary>
    private void SetDraggedPosition(PointerEventData eventData)
    {
        if (this._clickAxisFingerCount != 1)
        {
            return;
        }
        _delta = eventData.delta.magnitude;
        if (this.CanDragThumb)
        {
            _fingerPos = eventData.position;
            thumbTransform.position = _fingerPos;
        }
        if (Drag != null) Drag(eventData.position);
        Vector2 v2 = Vector2.zero;
        if (UseUnityAxis)
        {
            v2 = new Vector2(this.thumbTransform.localPosition.x / this.radius, this.thumbTransform.localPosition.y / this.radius);
        }
        else
        {
            if (this.thumbTransform.localPosition.magnitude > this._skillRadius)
            {
                this._isPointerDown = false;
                this.thumbTransform.localPosition = this.thumbTransform.localPosition.normalized * this._skillRadius;
            }
            v2 = new Vector2(this.thumbTransform.localPosition.x / this._skillRadius, this.thumbTransform.localPosition.y / this._skillRadius);
        }
        this.draggingDir = v2;
        // Past _dragRadius, the skill is reported as cancelled and _isFire is set to true.
        if (this.thumbTransform.localPosition.magnitude > this._dragRadius)
        {
            this.OnCancelSkill?.Invoke(false);
            _isFire = true;
        }
    }

    /// <summary>
    /// Keyboard axes in the -1..1 range are scaled by radius and clamped to the circle. Diagonal
    /// (1,1) would be about 1.414 radii long, so it is normalised to about (0.707, 0.707).
    /// </summary>
    private void SetDraggedPosition(Vector2 dirV2)
    {
        if (this._clickAxisFingerCount != 1)
        {
            return;
        }
        this.thumbTransform.localPosition = new Vector3(dirV2.x * radius, dirV2.y * radius, 0);
        if (this.thumbTransform.localPosition.magnitude > this.radius)
        {
            this.thumbTransform.localPosition = this.thumbTransform.localPosition.normalized * this.radius;
        }
        this.draggingDir = new Vector2(this.thumbTransform.localPosition.x / this.radius, this.thumbTransform.localPosition.y / this.radius);
    }

    public void SetEnable(bool b)
    {
        // While silent, thumb hit-testing is left as SetSlient set it.
        if (isSlient) return;
        thumbTransform.GetComponent<Image>().raycastTarget = b;
    }

    /// <summary>
    /// Going silent resets the stick and leaves inReset set, so the release of the current press is
    /// swallowed. Leaving silence clears those flags, and the thumb receives raycasts only when not
    /// silent.
    /// </summary>
    public void SetSlient(bool b)
    {
        isSlient = b;
        if (b)
        {
            ResetJoyStick();
        }
        else
        {
            isReturnning = false;
            inReset = false;
        }
        thumbTransform.GetComponent<Image>().raycastTarget = !b;
    }

    /// <summary>
    /// Same as ResetJoyStick, but without arming the swallowed release.
    /// </summary>
    public void ResetMoveStick()
    {
        ResetJoyStick();
        inReset = false;
    }

    /// <summary>
    /// Does not move the background; only OnPointerUp and OnDisable send it to ResetPos.
    /// </summary>
    public void ResetJoyStick()
    {
        if (this.HideBgWhenNotActive)
        {
            this.bgImage.enabled = false;
        }
        this.inDrag = false;
        this._clickAxisFingerCount = 0;
        this.isReturnning = true;
        this.inReset = true;
        this._isInitDrag = false;
    }

    /// <summary>
    /// Full reset when the object is disabled, including leaving silence. Only radius is recomputed
    /// from the background width; the drag and skill radii keep their Awake values. The thumb is
    /// hidden unless in floating mode.
    /// </summary>
    public void OnDisable()
    {
        this.thumbTransform.localPosition = Vector3.zero;
        if (!this._isUnityAxis)
        {
            this.thumbTransform.gameObject.SetActive(false);
        }
        this.isReturnning = false;
        this._isInitDrag = false;
        this.inDrag = false;
        this.inReset = false;
        this._clickAxisFingerCount = 0;
        this.isSlient = false;
        frameCounter2 = 0;
        bgRectTrans = bgImage.GetComponent<RectTransform>();
        radius = bgRectTrans.sizeDelta.x * 0.128f;
        if (HideBgWhenNotActive)
        {
            bgImage.enabled = false;
        }
        bgRectTrans.localPosition = ResetPos;
        draggingDir = Vector3.zero;
    }
}
