/*
 * A road helper collider, typed as ditch or block, whose enabled state other code sets through
 * SetHelpColliderEnable, with the value flipped for blocks. Once the role is dead, a block that
 * was marked hit turns its collider back on a single time.
 */
using UnityEngine;

public class RoadHelpCollider : MonoBehaviour {

    public enum ColliderType
    {
        TYPE_DITCH,
        TYPE_BLOCK
    }
    public ColliderType m_Type;
    private Collider m_Collider;
    public bool m_bHit;

	void Awake ()
    {
        m_Collider = (Collider)GetComponent(typeof(Collider));

    }
    public bool GetBeHit()
    {
        return m_bHit;
    }
    public void SetBeHit(bool bhit)
    {
        m_bHit = bhit;
    }

    public void SetHelpColliderEnable(bool able)
    {
        if (null == m_Collider)
        {
            return;
        }

        if (m_Type == ColliderType.TYPE_BLOCK)
        {
            //block被吹飞的时机跟ground不同
            able = !able;
        }

        // So SetHelpColliderEnable(true) enables a ditch collider but disables a block one.
        m_Collider.enabled = able;
    }
    void Update()
    {
        if (m_Type == ColliderType.TYPE_DITCH)
        {
            return;
        }
        if (!RoleControl.m_pIns.m_bDead)
        {
            return;
        }
        if (!m_bHit)
        {
            return;
        }
        // The flag is cleared first, so this re-enable runs once per hit and not every frame.
        m_bHit = false;
        collider.enabled = true;
    }
}
