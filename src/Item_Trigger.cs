/*
 * Collects an item when a collider tagged Player enters this trigger: plays a sound, adds the item
 * to RoleLogic, spawns a pick effect, then destroys itself.
 */
using UnityEngine;

public class Item_Trigger : MonoBehaviour 
{
	public Item_Type m_Type;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
            SoundController.m_pIns.PlaySoundByName("GetItem");
			Debug.LogWarning("Trigger Item  " + m_Type + "     " + Time.time);
			RoleLogic.m_pIns.AddItem(m_Type);
			
			EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PICK, other.transform.position, other.transform.rotation);
			Debug.Log("Effect Pick  position:" + other.transform.position + "   rotation:" + other.transform.rotation);
		    Destroy(gameObject);
		}
		else
		{
			// Any other collider is made to ignore this one, so it raises no further contacts
			// here.
			Physics.IgnoreCollision(other,gameObject.collider);
		}
	}
}
