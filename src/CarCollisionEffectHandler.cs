/*
 * Plays an impact sound and a particle burst when the car hits an object on layer 12 or 17, graded
 * by relative impact speed. Awake takes the particle handler held by GameSettings, so every
 * instance shares one emitter set. Each hit moves that emitter set to the first contact point
 * before firing it.
 */
using UnityEngine;

/// <summary>
/// 碰撞效果处理类.
/// </summary>
public class CarCollisionEffectHandler : MonoBehaviour
{
	/// <summary>
	/// 播了从哪个特效.
	/// </summary>
	public AudioSource m_sourceToPlayFrom;
	
	/// <summary>
	/// 当撞墙的时候播什么声音.
	/// </summary>
	public AudioClip[] m_soundToPlay;
	
	public AudioClip[] m_soundToPlay_CarVsWall;
	Transform m_impactParticleContainer; //粒子特效
	CarCollisionParticleHandler m_impactParticleHandler;
	float[] m_impactThreshold = { 1.5f, 5.0f, 10.0f };
	float[] m_impactThreshold_CarVsWall = { 1.5f, 5.0f, 10.0f };


	void Awake() 
	{
		m_impactParticleHandler = GameSettings.instance.carCollisionParticleHandler;
		m_impactParticleContainer = m_impactParticleHandler.transform;
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		// Hit wall.
		if (collision.gameObject.layer == 12) 
		{
			// Scans tiers from the highest threshold down and acts on the first one the impact
			// speed exceeds: speed 7 fails 10.0, passes 5.0 and gives tier 1. The return after
			// that tier means only one effect plays per hit.
			for (int i = m_impactThreshold.Length - 1; i > 0; i--) 
			{
				if (collision.relativeVelocity.magnitude > m_impactThreshold[i]) 
				{
					if (!GameSettings.instance.slowHardware && m_impactParticleContainer)
					{
						m_impactParticleContainer.position = collision.contacts[0].point;
						m_impactParticleHandler.FireImpactEffect(i);
					}
							
					// With no source assigned, the clip plays once at the car's position. The
					// IgnoreMe tag silences both paths but still lets particles fire.
					if (m_sourceToPlayFrom != null && collision.gameObject.tag != "IgnoreMe") 
					{
						// A sound that is already playing is left to finish rather than being cut
						// off by a new hit.
						if (!m_sourceToPlayFrom.isPlaying) 
						{  
							m_sourceToPlayFrom.volume = GameSettings.instance.GetSoundPlayVol();//设置play音量
							m_sourceToPlayFrom.clip = m_soundToPlay[i];
							m_sourceToPlayFrom.Play();
						}
					}
					else if(collision.gameObject.tag != "IgnoreMe") 
					{
						//在指定点（位置）播放声音
						AudioSource.PlayClipAtPoint(m_soundToPlay[i], transform.position );
					}
					return;
				}
			}
		}
		if (collision.gameObject.layer == 17) 
		{
			for (int i = m_impactThreshold.Length - 1; i > 0; i--) 
			{
				if (collision.relativeVelocity.magnitude > m_impactThreshold_CarVsWall[i]) 
				{
					if (!GameSettings.instance.slowHardware && m_impactParticleContainer)
					{
						m_impactParticleContainer.position = collision.contacts[0].point;
						m_impactParticleHandler.FireImpactEffect(i);
					}
					if (m_sourceToPlayFrom != null && collision.gameObject.tag != "IgnoreMe") {
						if (!m_sourceToPlayFrom.isPlaying) {  
							m_sourceToPlayFrom.volume = GameSettings.instance.GetSoundPlayVol();
							m_sourceToPlayFrom.clip = m_soundToPlay_CarVsWall[i];
							m_sourceToPlayFrom.Play();
						}
					
					} 
					else if(collision.gameObject.tag != "IgnoreMe") 
					{
						AudioSource.PlayClipAtPoint(m_soundToPlay_CarVsWall[i], transform.position );
					}
					return;
				}
			}
		}
	}
}
