/*
 * Gives gameplay code one guarded entry point to a model's Animator, renderers and attach points.
 * Init sets animator speed to 1, finds or creates the effect, shoot and HP-bar anchors by child
 * name, and clones the normal and freeze materials into per-instance copies. SetFreeze and SetHurt
 * swap renderers between these copies, so they expect Init to have run. Every animator setter
 * first checks that the controller has a parameter of that name and type, so a missing parameter
 * is skipped without error. SetHurt is a coroutine that flashes the hurt material on roles and
 * otherwise shows the attached HudText.
 */
using System.Collections;
using UnityEngine;

public class ModelEntity : MonoBehaviour
{
    #region Field

    [Space]
    public Transform FxPoint_109053;
    #endregion



    #region 绑定点 Bip
    /// <summary>
    /// Child names that InitBindTrans searches for under the bone root or this transform before
    /// creating a fallback anchor.
    /// </summary>
    public const string BipName_MoveDir = "t_moveDir";
    public const string BipName_ShootStart = "t_shootStart";
    public const string BipName_fxParent = "t_fxRoot";
    public const string BipName_hpBar = "t_head";
    #endregion


    #region Public Variable


    public Animator Animator;

    //动画参数
    private const string AnimParamName_Attack = "Attack";
    private const string AnimParamName_Run = "Run";
    private const string AnimParamName_Skill = "SkillNum";
    private const string AnimParamName_Speed = "Speed";
    private const string AnimParamName_Hit = "Hit";
    private const string AnimParamName_Death = "Death";
    private const string AnimParamName_Random = "Random";


    [Space]
    public Transform Transform_Bone; // 骨骼


    public Transform Transform_FXParent; // 特效挂点                           
    public Transform Transform_ShootStartPoint; // 子弹发射点 
    public Transform Transform_SurroundFXStay; //挡在怪物前面的围绕特效，随怪移动
    public Transform Transform_HpBar; // 血条挂点

    [Space]
    public Renderer[] Renderer;         // 受击闪红
    [Space]
    public Material[] NormalMaterial;//正常材质
    public Material FreezeMaterial;//冰冻材质
    public Material InvisibleMaterial;//穿墙

    public int RenderQ;
    #endregion

    #region 材质 Material
    #region 受击 Hurt
    /// <summary>
    /// Applied as the shared asset itself; unlike the normal and freeze materials it is never
    /// cloned.
    /// </summary>
    public Material Mat_Hurt;
    #endregion

    [Space]
    public Transform Hand;

    /// <summary>
    /// 正常材质
    /// </summary>
    private Material[] Mat_Normal;
    /// <summary>
    /// 冻结材质
    /// </summary>
    private Material Mat_Freeze;
    #endregion

    /// <summary>
    /// Reads 0 and ignores writes when no Animator is assigned.
    /// </summary>
    public float AnimatorSpeed
    {
        get
        {
            if (Animator)
                return Animator.speed;
            return 0;
        }
        set
        {
            if (Animator)
                Animator.speed = value;
        }
    }

    HudText _hudText;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // InitMaterial also caches the HudText that SetHurt uses.
        AnimatorSpeed = 1;
        InitBindTrans();
        InitMaterial();
    }


    /// <summary>
    /// 播放移动
    /// </summary>
    public void PlayRun()
    {
        SetTrigger(AnimParamName_Run);
    }

    /// <summary>
    /// 播放站立跑步动画
    /// </summary>
    /// <param name="value"></param>
    public void PlayMove(int value)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Int, AnimParamName_Speed))
        {
            Animator.SetInteger(AnimParamName_Speed, value);
        }
    }

    /// <summary>
    /// 设置Random值
    /// </summary>
    /// <param name="value"></param>
    public void SetRandom(int value)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Int, AnimParamName_Random))
        {
            Animator.SetInteger(AnimParamName_Random, value);
        }
    }

    /// <summary>
    /// 播放攻击动画
    /// </summary>
    public void PlayAttack()
    {
        SetTrigger(AnimParamName_Attack);
    }

    /// <summary>
    /// 播放受击动画
    /// </summary>
    public void PlayHit()
    {
        SetTrigger(AnimParamName_Hit);
    }

    /// <summary>
    /// 播放技能动画
    /// </summary>
    public void PlaySkill(int value)
    {
        // Skills use an int parameter, not a trigger, so the value stays set until another call
        // changes it.
        SetInteger(AnimParamName_Skill, value);
    }

    /// <summary>
    /// 播放死亡
    /// </summary>
    public void PlayDeath(bool active)
    {
        if (active)
        {
            SetTrigger(AnimParamName_Death);
        }
        else
        {
            // Clears a Death trigger that was set but not yet consumed, so it does not fire on a
            // later transition.
            SetResetTrigger(AnimParamName_Death);
        }

    }


    /// <summary>
    /// 是否存在参数
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private bool IsExistParameter(AnimatorControllerParameterType type, string name)
    {
        // Linear scan of every controller parameter on each call. A name match with the wrong type
        // fails, e.g. a Bool named Run makes PlayRun do nothing.
        foreach (var item in Animator.parameters)
        {
            if (item.type == type && item.name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// trigger 动画参数
    /// </summary>
    /// <param name="name"></param>
    private void SetTrigger(string name)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Trigger, name))
        {
            Animator.SetTrigger(name);
        }
    }

    private void SetResetTrigger(string name)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Trigger, name))
        {
            Animator.ResetTrigger(name);
        }
    }

    /// <summary>
    /// int 动画参数
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    private void SetInteger(string name, int value)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Int, name))
        {
            Animator.SetInteger(name, value);
        }
    }

    /// <summary>
    /// boolean 动画参数
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    private void SetSetBool(string name, bool value)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Bool, name))
        {
            Animator.SetBool(name, value);
        }
    }

    /// <summary>
    /// 浮点数 动画参数
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    private void SetFloat(string name, float value)
    {
        if (Animator && IsExistParameter(AnimatorControllerParameterType.Float, name))
        {
            Animator.SetFloat(name, value);
        }
    }

    private void InitMaterial()
    {
        // If NormalMaterial is empty, Mat_Normal stays null. Later restores through
        // SetFreeze(false) or SetHurt then pass a null array, which SetRendererMaterial ignores,
        // leaving the current material in place.
        if (NormalMaterial != null && NormalMaterial.Length > 0)
        {
            this.Mat_Normal = new Material[NormalMaterial.Length];
            for (int i = 0, count = Mat_Normal.Length; i < count; i++)
            {
                // Each renderer gets its own copy, so changes to it do not reach the asset shared
                // with other models.
                Mat_Normal[i] = new Material(NormalMaterial[i]);
            }
            SetRendererMaterial(Mat_Normal);
        }

        // 冻结材质
        if (FreezeMaterial != null)
        {
            Mat_Freeze = new Material(FreezeMaterial);
        }

        _hudText = GetComponent<HudText>();
    }

    /// <summary>
    /// 设置模型材质
    /// </summary>
    /// <param name="mat"></param>
    public void SetRendererMaterial(params Material[] mat)
    {
        if (mat == null)
            return;
        int count = Renderer.Length;
        // Equal lengths map one to one; otherwise every renderer gets mat[0], e.g. three renderers
        // with two materials all get the first.
        if (mat.Length == Renderer.Length)
        {
            for (int i = 0; i < count; i++)
            {
                if (Renderer[i] != null)
                    Renderer[i].material = mat[i];
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                if (Renderer[i] != null)
                    Renderer[i].material = mat[0];
            }
        }
    }

    /// <summary>
    /// 是否显示模型
    /// </summary>
    /// <param name="active"></param>
    public void SetRendererActive(bool active)
    {
        for (int i = 0, count = Renderer.Length; i < count; i++)
        {
            if (Renderer[i] != null)
                Renderer[i].enabled = active;
        }
    }

    #region Transform & Material 绑定

    /// <summary>
    /// 绑定骨骼 物体特效挂载点 
    /// </summary>
    public void InitBindTrans()
    {
        // The anchors below hang under the bone root, except the HP bar, which hangs under this
        // transform.
        Transform_Bone = Animator ? Animator.transform : transform;

        if (Transform_FXParent == null)
        {
            Transform_FXParent = GetTransform(Transform_Bone, BipName_fxParent, Vector3.up * 0.5f);
        }

        if (Transform_ShootStartPoint == null)
        {
            Transform_ShootStartPoint = GetTransform(Transform_Bone, BipName_ShootStart, new Vector3(0, 0.5f, 1));
        }

        if (Transform_HpBar == null)
        {
            Transform_HpBar = GetTransform(transform, BipName_hpBar, Vector3.up);
        }
    }
    private Transform GetTransform(Transform parent, string child, Vector3 defaultPos)
    {
        // Find matches a direct child by name, so an anchor deeper in the hierarchy is not found
        // and a new one is created.
        Transform trans = parent.Find(child);

        if (trans == null)
        {
            // Fallback local positions: effects at (0, 0.5, 0), shoot point at (0, 0.5, 1), HP bar
            // at (0, 1, 0).
            trans = new GameObject(child).transform;
            trans.SetParent(parent, false);
            trans.localEulerAngles = Vector3.zero;
            trans.localPosition = defaultPos;
            trans.localScale = Vector3.one;
        }

        return trans;
    }
   
    #region 受击闪烁特效材质-MeshRenderer   SetHurtTexture
    void SetHurtTexture(Texture texture)
    {
        if (Mat_Hurt == null)
        {
            return;
        }
    }

    /// <summary>
    /// 获取受击材质
    /// </summary>
    /// <returns></returns>
    public Material GetHurtMaterial()
    {
        return Mat_Hurt;
    }

    /// <summary>
    /// Returns the clone made in Init, so it is null before Init or when no FreezeMaterial is set.
    /// </summary>
    public Material GetFreezeMaterial()
    {
        return Mat_Freeze;
    }

    public Material GetInvisibleMaterial()
    { 
        return InvisibleMaterial;
    }
    public void SetHurtTexture_AddHp()
    {
    }
    public void SetHurtTexture_Self()
    {
    }
    public void SetHurtTexture_Other()
    {
    }
    #endregion



    /// <summary>
    /// 是否激活
    /// </summary>
    public bool IsActive
    {
        get
        {
            // Reports only the first renderer's state, and false when there is none.
            if (Renderer == null || Renderer.Length == 0 || Renderer[0] == null)
            {
                return false;
            }

            return Renderer[0].enabled;
        }

        set
        {
            if (Renderer == null)
            {
                return;
            }

            SetRendererActive(value);
        }
    }

    /// <summary>
    /// 设置是否冰冻
    /// </summary>
    /// <param name="value"></param>
    public void SetFreeze(bool value)
    {
        // True swaps every renderer to the freeze clone; false swaps them back to the normal
        // clones.
        if (Renderer == null || Renderer.Length == 0)
        {
            return;
        }

        if (value)
        {
            SetRendererMaterial(Mat_Freeze);
        }
        else
        {
            SetRendererMaterial(Mat_Normal);
        }
    }


    /// <summary>
    /// 设置受击效果
    /// </summary>
    public IEnumerator SetHurt(bool isRole, bool hasDead)
    {
        // Must run through StartCoroutine. For a role it flashes five times, 0.2 s hurt then 0.2 s
        // normal, about 2 s in all.
        if (Renderer == null)
        {
            yield break;
        }

        if (Mat_Hurt != null && isRole)
        {
            for (int i = 0; i < 5; i++)
            {
                SetRendererMaterial(Mat_Hurt);
                yield return new WaitForSeconds(0.2f);
                SetRendererMaterial(Mat_Normal);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            // Reached for non-roles and whenever Mat_Hurt is missing; the HUD text is skipped once
            // the model has died.
            if (_hudText != null && !hasDead)
            {
                _hudText.Show(null);
            }

        }
    }

    #endregion

    public void SetMaterialRenderQ(int renderQ)
    {
    }
}
