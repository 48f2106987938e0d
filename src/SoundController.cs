using UnityEngine;

/// <summary>
/// Plays the clips of the game by name through this object's AudioSource.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController m_pIns = null;
	public AudioClip[] m_Clips;
	private AudioSource m_Source;

	void Awake()
	{
		m_pIns = this;
		m_Source = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public void PlaySoundByName(string soundName)
	{
		foreach (AudioClip clip in m_Clips)
		{
			if (clip.name == soundName)
			{
				m_Source.PlayOneShot(clip);
				return;
			}
		}
		Debug.LogWarning("No sound named " + soundName);
	}
}
