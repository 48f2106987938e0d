/*
 * Holds the runner's forward speed and runs its dash mode. While enabled, Update raises speed
 * slowly toward MAX_SPEED. When RoleControl reports a dash, Update steps either a distance-bound
 * head boost or a time-bound dash. StartDash and HeadBoost record the speed to return to and call
 * RenderBeginDash, which swaps the hero's materials to translucent rage textures and saves the
 * originals per material slot. RenderEndDash puts those back, restores the speed and clears the
 * saved slots. RoleControl's m_bDash flag is the shared state that tells both sides whether a dash
 * is running.
 */
using UnityEngine;

public class SpeedManager : MonoBehaviour 
{
    public static float MIN_SPEED = 0.9f;
    public static float MAX_SPEED = 2.2f;
    public static float REVIVE_TEST_SPEED = 1.5f;
    public static float REVIVE_REDUCE_SPEED = 0.15f;
    /// <summary>
    /// Set in Awake to the instance that woke last; other scripts reach this component through it.
    /// </summary>
    public static SpeedManager m_pIns;
    public float speed = SpeedManager.MIN_SPEED;
    /// <summary>
    /// Per-second gain in Update: going from MIN_SPEED 0.9 to MAX_SPEED 2.2 takes 1.3 / 0.02 = 65
    /// seconds of enabled, non-tutorial play.
    /// </summary>
    public static float m_spDelta = 0.02f;
    public static float DASH_SPEED = 5f;
    /// <summary>
    /// Added to the speed at dash start to give the speed the dash returns to, capped at MAX_SPEED.
    /// </summary>
    private float dashEndAddedSpeed = 0.4f;
    private static float COLOR_SPEED = 2.5f;
    /// <summary>
    /// Signed per-second rate for the colour pulse near a dash's end; its sign flips at the pulse's
    /// bounds and carries over between dashes.
    /// </summary>
    private float m_colorSpeed = -COLOR_SPEED;
    private float dashTimer = 0f;
    private float dashStartSpeed = 0;

    public Renderer m_ModelRenderer;
    public Texture[] m_RageTexArray;
    public Texture[] m_NormalTexArray;
    public Shader[] m_NormalShaderArray;
    public Color[] m_NormalColorArray;
    public GameObject[] m_RageEffectList;

    private bool m_bEnable = false;
    public float m_DashTime;
    private float m_HeadBoostDis;
    private bool m_bEnableHeadBoost;
    
    void Awake()
    {
        m_pIns = this;

    }
    public void Pause(bool bPause)
    {
        m_bEnable = !bPause;
    }

	void Start () 
    {
        for(int i = 0; i < m_RageEffectList.Length; i++)
        {
            m_RageEffectList[i].renderer.enabled = false;
        }
        m_ModelRenderer = RoleLogic.m_pIns.GetCurrentHeroRenderer();
	}

    /// <summary>
    /// Colours are kept. A null shader in slot 0 afterwards makes RenderEndDash return early on its
    /// next call.
    /// </summary>
    private void ClearNormalData()
    {
        for (int i = 0; i < m_NormalTexArray.Length; i++)
            m_NormalTexArray[i] = null;

        for (int i = 0; i < m_NormalShaderArray.Length; i++)
            m_NormalShaderArray[i] = null;
    }
    public void Reset(bool able)
    {
        // After SetEnable, whose end of a running dash would put back the dash's end speed.
        SetEnable(able);
        speed = MIN_SPEED;
    }
    public void SetEnable(bool able)
    {
        m_bEnable = able;
        RenderEndDash();
        m_bEnableHeadBoost = false;
        for (int i = 0; i < m_RageEffectList.Length; i++)
        {
            m_RageEffectList[i].renderer.enabled = false;
        }
    }
    /// <summary>
    /// Adds a signed change and clamps it to the range: at speed 1.0, a change of -0.3 gives 0.7,
    /// which is raised to MIN_SPEED 0.9.
    /// </summary>
    public void ChangeSpeed(float speedDownEx)
    {
        speed += speedDownEx;
        if (speed < MIN_SPEED)
        {
            speed = MIN_SPEED;
        }
        else if (speed > MAX_SPEED)
        {
            speed = MAX_SPEED;
        }
    }
    void Update()
    {
        if (!m_bEnable)
            return;
        // Dash steps run even during the tutorial, since only the gradual gain below is skipped
        // there; Common.Debug turns dash handling off.
        if(RoleControl.m_pIns.m_bDash && !Common.Debug)
        {
            if (m_bEnableHeadBoost)
            {
                ProcHeadBoostDash();
            }
            else
            {
                ProcNormalDash();
            }

        }
        if (TutorialManager.m_pIns.m_Enable)
            return;

        if (speed < MAX_SPEED)
        {
            speed += m_spDelta * Time.deltaTime;
            if (speed >= MAX_SPEED)
            {
                Debug.Log("Reach Max Speed");
            }
        }
    }
    public void HeadBoost(float distance)
    {
        // Example: at speed 2.0 this gives 2.4, capped to 2.2, which is the speed RenderEndDash
        // restores.
        dashStartSpeed = speed + dashEndAddedSpeed;
        if (dashStartSpeed > MAX_SPEED)
        {
            dashStartSpeed = MAX_SPEED;
        }
        m_HeadBoostDis = distance;
        m_bEnableHeadBoost = true;
        RenderBeginDash();
        CameraFocus.m_pIns.StartShakeFollow(2f);
    }
    public void StartDash(float dashTime)
    {
        // A timed dash is ignored while a head boost runs, so the boost's return speed and end
        // rule stay in charge.
        if (m_bEnableHeadBoost)
            return;

        
        dashStartSpeed = speed + dashEndAddedSpeed;
        if (dashStartSpeed > MAX_SPEED)
        {
            dashStartSpeed = MAX_SPEED;
        }
        m_DashTime = dashTime;
        RenderBeginDash();
        CameraFocus.m_pIns.StartShakeFollow(2f);
    }
    public void RenderBeginDash()
    {
        // When a dash is already running, returning here keeps the saved original materials from
        // being overwritten by the dash ones.
        if (RoleControl.m_pIns.m_bDash)
            return;

        Shadow.m_pIns.SetRenderEnable(false);
        m_ModelRenderer = RoleLogic.m_pIns.GetCurrentHeroRenderer();
        for (int j = 0; j < m_ModelRenderer.materials.Length; ++j)
        {
            Shader transparentShader = Shader.Find("Transparent/Diffuse");
            Shader cutoutShader = Shader.Find("Transparent/Cutout_Cullnone");
            // If either shader is not found, the slot is skipped and no shader is saved for it.
            if (null == transparentShader || null == m_ModelRenderer || null == cutoutShader)
              continue;

            m_NormalShaderArray[j] = m_ModelRenderer.materials[j].shader;
            // Only an already transparent material has its colour saved and put back; other
            // materials get the half-transparent white with no saved colour.
            if(m_ModelRenderer.materials[j].shader == transparentShader || m_ModelRenderer.materials[j].shader == cutoutShader)
            m_NormalColorArray[j] = m_ModelRenderer.materials[j].color;
            m_ModelRenderer.materials[j].shader = transparentShader;
            m_ModelRenderer.materials[j].color = new Color(1f, 1f, 1f,0.5f);
            m_NormalTexArray[j] = m_ModelRenderer.materials[j].mainTexture;
            m_ModelRenderer.materials[j].mainTexture = m_RageTexArray[j];
        }

        for (int i = 0; i < m_RageEffectList.Length; i++)
        {
            m_RageEffectList[i].renderer.enabled = true;
        }
        RoleControl.m_pIns.m_bDash = true;
        RoleControl.m_pIns.SetAnimSpeedRatio(1.25f);
        RoleControl.m_pIns.PlayRunAnim();
        SceneBuilder.m_pIns.EnableHelpCollider(true);
    }
    public void RenderEndDash()
    {
        dashTimer = 0;
        RoleControl.m_pIns.m_bDash = false;
        Shadow.m_pIns.SetRenderEnable(true);
        for (int j = 0; j < m_ModelRenderer.materials.Length; ++j)
        {
            // With no saved shader for this slot (no dash begun, or data already cleared), the
            // method returns and leaves speed, saved data and the help collider as they are.
            if (m_NormalShaderArray[j] == null)
            {
                return;
            }
            Shader transparentShader = Shader.Find("Transparent/Diffuse");
            Shader cutoutShader = Shader.Find("Transparent/Cutout_Cullnone");
            m_ModelRenderer.materials[j].shader = m_NormalShaderArray[j];
            if (m_ModelRenderer.materials[j].shader == transparentShader || m_ModelRenderer.materials[j].shader == cutoutShader)
            m_ModelRenderer.materials[j].color = m_NormalColorArray[j];
            m_ModelRenderer.materials[j].mainTexture = m_NormalTexArray[j];
        }

        // Puts back the speed recorded when the dash began, dropping the dash's extra speed at
        // once.
        speed = dashStartSpeed;
        ClearNormalData();
        SceneBuilder.m_pIns.EnableHelpCollider(false);
    }
    private void ProcHeadBoostDash()
    {

        float distance = GameUIController.m_pIns.m_Distance;
        // The boost ends once the distance shown by GameUIController passes the target given to
        // HeadBoost.
        if (distance > m_HeadBoostDis)
        {
            RenderEndDash();
            m_bEnableHeadBoost = false;
            GameUIController.m_pIns.HeadBoostEnd();            
            return;
        }
        // Within DASH_STOP_DIS_TIP of the end, speed eases down at 2 per second toward the return
        // speed, the effects stop and the colours pulse as a warning.
        if(distance > m_HeadBoostDis - Common.DASH_STOP_DIS_TIP)
        {
            GameUIController.m_pIns.HeadBoostNearEnd();
            
            if (speed > dashStartSpeed)
            {
                speed -=  2f * Time.deltaTime;
            }
            for (int i = 0; i < m_RageEffectList.Length; i++)
            {
                m_RageEffectList[i].renderer.enabled = false;
            }
            RoleControl.m_pIns.SetAnimSpeedRatio(1f);
            for (int k = 0; k < m_ModelRenderer.materials.Length; k++)
            {
                Color newColor = m_ModelRenderer.materials[k].color;
                // r, g and b move together at 2.5 per second and g decides the turn: falling from
                // 1, g reverses below 0.3 after about 0.28 s and then climbs back to 1.
                if (newColor.g >= 1f && m_colorSpeed > 0)
                {
                    m_colorSpeed = -m_colorSpeed;
                }
                else if (newColor.g < 0.3f && m_colorSpeed < 0)
                {
                    m_colorSpeed = -m_colorSpeed;
                }
                newColor.r += m_colorSpeed * Time.deltaTime;
                newColor.r = Mathf.Clamp(newColor.r, 0, 1);
                newColor.g += m_colorSpeed * Time.deltaTime;
                newColor.g = Mathf.Clamp(newColor.g, 0, 1);
                newColor.b += m_colorSpeed * Time.deltaTime;
                newColor.b = Mathf.Clamp(newColor.b, 0, 1);
                m_ModelRenderer.materials[k].color = newColor;
            }
        }
        else if(speed < DASH_SPEED)
        {
            
            // Speed rises by 1 per second while under DASH_SPEED 5, so one frame's step can take
            // it slightly above.
            speed += Time.deltaTime;
        }
    }
    private void ProcNormalDash()
    {
        
        dashTimer += Time.deltaTime;
        // dashTimer counts up from 0 and is reset by RenderEndDash, so the dash ends after
        // m_DashTime seconds.
        if(dashTimer > m_DashTime)
        {
            RenderEndDash();
            return;
        }
        // Inside the last DASH_STOP_TIP seconds, the line below sets speed straight to the return
        // speed each frame.
        if (dashTimer > m_DashTime - Common.DASH_STOP_TIP) 
        {
            if (speed > dashStartSpeed)
            {
                speed -= 2f * Time.deltaTime;
            }
            for (int i = 0; i < m_RageEffectList.Length; i++)
            {
                m_RageEffectList[i].renderer.enabled = false;
            }
            RoleControl.m_pIns.SetAnimSpeedRatio(1f);
            speed = dashStartSpeed;
            for (int k = 0; k < m_ModelRenderer.materials.Length; k++)
            {
                Color newColor = m_ModelRenderer.materials[k].color;
                if (newColor.g >= 1f && m_colorSpeed > 0)
                {
                    m_colorSpeed = -m_colorSpeed;
                }
                else if (newColor.g < 0.3f && m_colorSpeed < 0)
                {
                    m_colorSpeed = -m_colorSpeed;
                }
                newColor.r += m_colorSpeed * Time.deltaTime;
                newColor.r = Mathf.Clamp(newColor.r, 0, 1);
                newColor.g += m_colorSpeed * Time.deltaTime;
                newColor.g = Mathf.Clamp(newColor.g, 0, 1);
                newColor.b += m_colorSpeed * Time.deltaTime;
                newColor.b = Mathf.Clamp(newColor.b, 0, 1);
                m_ModelRenderer.materials[k].color = newColor;
            }

        }
        else if (speed < DASH_SPEED)
        {
            
            speed += Time.deltaTime;
        }
    }

}
