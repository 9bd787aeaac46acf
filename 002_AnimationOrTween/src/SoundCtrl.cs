/*
 * Plays music and sound effects through AudioSources on GameObjects that the framework object
 * passed to the constructor supplies. Callers first register clips: per-scene bundles of music
 * tracks, ambient loops and ambient one-shots with AddBGElem, and one clip per effect with
 * AddEffectSound. PlayBGSound switches scenes at once, while NextPlayBGSound queues a switch that
 * Update makes later. Update must be called every frame: it advances the music playlist and fires
 * random ambient clips. All playback goes through the private PlaySound overloads, which reuse the
 * single AudioSource on a GameObject, so each GameObject carries one sound at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SoundCtrl
{
	public enum eBG
	{
		LOADING,
		STORYVIEW,
		PLANETVIEW,
		SPACEVIEW,
		NUM_OF_BG,
	}

	public enum eEffect
	{
			BUILDING_CLICK,
			CONSTRUCT_SPARK,
			CONSTRUCTING,
			RESEARCHING,
			PLANETVIEW_ENV_1,
			PLANETVIEW_ENV_2,
			PLANETVIEW_ENV_LOOP_1,
			MAIN_UI_OPEN,
			UI_CLOSE,
			PAGE_UI_OPEN,
			LEVELUP_UI_OPEN,
			LEVELUP,
			PLANET_COMMENT_UI_OPEN,
			MAIN_BTN_CLICK,
			SUB_BTN_CLICK,
			CLOSE_BTN_CLICK,			
			PLANETARY_COMMENT_UI_OPEN,			
			MARCH_START,
			EFFECTMESSAGE,
			ALARM,
			SHIP_EXPLO,
			SHIP_DROP,
			ITEM_USE,
			WIN,
			LOSE,
			DROP_ROCK,
			NUM_OF_EFFECT,
			
	}
	
	/// <summary>
	/// Sound set for one scene: music tracks played in turn, ambient loops of which only the first
	/// is used, and ambient clips fired at random. m_iPlayBGIndex lives here rather than in
	/// SoundCtrl, so a scene resumes its playlist where it left off when it is switched back in.
	/// </summary>
	public class BGElem 
	{
		public int						m_iPlayBGIndex   ;
		public ArrayList				m_tBG			= new ArrayList();
		public ArrayList				m_tEnvLoop		= new ArrayList();
		public ArrayList				m_tEnv			= new ArrayList();
		
	}
	
	/// <summary>
	/// State of the scene now set; m_eBg is NUM_OF_BG while no scene is set, and each AudioSource
	/// field is null once stopped.
	/// </summary>
	public class PlayBGInfo 
	{
		public eBG						m_eBg			= eBG.NUM_OF_BG;
		public BGElem					m_pBG			= null;
		public AudioSource				m_pBGAudioSrc	= null;
		public AudioSource				m_pEnvLoopAudioSrc	= null;
	}
	
	private class Elem 
	{
		public AudioSource m_pSound	= null;
		public string m_tKey = System.String.Empty;
	}
	
	private ClientFw												m_pFW;
	
	float															m_fBGAccumSec			= 0;
	float															m_fEnvAccumSec			= 0;
	/// <summary>
	/// Round-robin cursor over the children of the effect dummy, kept between calls by
	/// GetNextEffectSoundDummy.
	/// </summary>
	private uint													m_uiCurrEffectDummyIndex= 0;

	private Dictionary<eEffect, AudioClip>							m_tEffectSrc				= new Dictionary<eEffect, AudioClip>();
	private Dictionary<eBG, BGElem>									m_tBGSrc					= new Dictionary<eBG, BGElem>();
    private Queue<Elem>  								 			m_tPlayingList  			= new Queue<Elem>(100);
	private PlayBGInfo												m_pCurrBg					= new PlayBGInfo();
	/// <summary>
	/// Scene queued by NextPlayBGSound. It is not cleared after a switch, but ChangeBG returns
	/// early for the current scene, so later frames do nothing with it.
	/// </summary>
	private eBG														m_eNextBg					= eBG.NUM_OF_BG;
	
	float															m_fMaxBGVolume				= 1.0f;

	public SoundCtrl(ClientFw pFW)
	{
		m_pFW							= pFW;
	}
	
	public ClientFw GetFramework()
	{
		return m_pFW;
	}
	
	/// <summary>
	/// Runs once per frame. A queued scene from NextPlayBGSound is switched in only when nothing is
	/// playing, the current scene has no track, or its track has ended, so a track is never cut off
	/// midway. While no scene is set, nothing else runs.
	/// </summary>
	public void Update(float dt)
	{
		if(m_eNextBg != eBG.NUM_OF_BG)
		{			
			if(m_pCurrBg.m_eBg == eBG.NUM_OF_BG)
			{
				ChangeBG(m_eNextBg, false);	
			}
			else if(null == m_pCurrBg.m_pBGAudioSrc || m_pCurrBg.m_pBGAudioSrc.isPlaying == false)
			{
				ChangeBG(m_eNextBg, false);	
			}
		}
		
		// Every step below reads m_pCurrBg.m_pBG, which is null exactly when no scene is set.
		if(m_pCurrBg.m_eBg == eBG.NUM_OF_BG)
		{
			return;
		}
		
		m_fEnvAccumSec += dt;
		m_fBGAccumSec += dt;
		
		// Every 30 seconds, if the track has ended, the next one starts. With three tracks the
		// index runs 0, 1, 2 and then wraps to 0. m_pBGAudioSrc is only non-null when the scene
		// has at least one track, so the indexing here has something to read.
		if(m_fBGAccumSec >= 30.0f)
		{
			m_fBGAccumSec = 0.0f;
			if(null != m_pCurrBg.m_pBGAudioSrc)
			{
				if(false== m_pCurrBg.m_pBGAudioSrc.isPlaying
				&& true == m_pCurrBg.m_pBGAudioSrc.clip.isReadyToPlay)
				{
					if(m_pCurrBg.m_pBG.m_iPlayBGIndex >= m_pCurrBg.m_pBG.m_tBG.Count)
					{
						m_pCurrBg.m_pBG.m_iPlayBGIndex = 0;
					}
					AudioClip pClip = (m_pCurrBg.m_pBG.m_tBG[m_pCurrBg.m_pBG.m_iPlayBGIndex] as AudioClip);
					AudioSource pData = PlaySound(pClip, m_fMaxBGVolume, m_pFW.GetBGSoundDummy());					
	                m_pCurrBg.m_pBGAudioSrc = pData;                                                                             
	                m_pCurrBg.m_pBG.m_iPlayBGIndex ++;
				}			
			}
		}	
        
		// Once a second, each ambient clip gets its own draw from 0 to 29 and plays when the draw
		// equals its index, giving each clip with an index below 30 a 1 in 30 chance. These clips
		// play on the effect dummy itself, not on its pooled children.
		if(m_fEnvAccumSec >= 1.0f)
		{
			m_fEnvAccumSec = 0.0f;		
			for(int i=0; i<m_pCurrBg.m_pBG.m_tEnv.Count; i++)
			{
		        int iRand = UnityEngine.Random.Range(0, 30);
				if(iRand == i)
				{
		            AudioClip pClip = (m_pCurrBg.m_pBG.m_tEnv[i] as AudioClip);
	                PlaySound(pClip, m_pFW.GetEffectSoundDummy());
				}
			}
		}	
	}
	
	public bool AddBGElem(eBG e, BGElem pSrc)
	{
		if(null == pSrc)
		{
			return false;
		}
		// Dictionary.Add throws on a duplicate key, so each scene can be registered only once.
		m_tBGSrc.Add(e, pSrc);
		return true;
	}
	
	public BGElem GetBGElem(eBG e)
	{
		if(m_tBGSrc.ContainsKey(e) == false)
		{
			return null;
		}		
		return m_tBGSrc[e] ;
	}
	
	public bool AddEffectSound(eEffect eff, AudioClip pSrc)
	{
		// Casting to UnityEngine.Object makes the check use Unity's own equality, which also
		// treats a destroyed clip as null.
		if( null == (UnityEngine.Object)pSrc)
		{
			return false;
		}
		
		m_tEffectSrc.Add(eff, pSrc);
		return true;
	}
	
	public void PlayEffectSound(eEffect eff)
	{
		if(m_tEffectSrc.ContainsKey(eff) == false)
		{
			Debug.Log("SoundCtrl::PlayEffectSound() - if(!m_tEffectSrc.ContainsKey(eff))");
			return;
		}
		
		AudioClip pClip = m_tEffectSrc[eff];
		
		// A null result means the effect pool has no children; the effect is then dropped without
		// a log entry.
		GameObject pObjectPool = GetNextEffectSoundDummy();		
		
		if(null != pObjectPool)		
		{
			PlaySound(pClip, pObjectPool);
		}
	}
	
	public void PlayEffectSound(string tString)
	{
		// Unknown names come back as NUM_OF_EFFECT, which fails the key check below unless a clip
		// was registered under that value.
		eEffect eff = GetEffectFromString(tString);
		if(m_tEffectSrc.ContainsKey(eff) == false)
		{
			Debug.Log("SoundCtrl::PlayEffectSound() - if(!m_tEffectSrc.ContainsKey(eff))");
			return;
		}
		
		AudioClip pClip = m_tEffectSrc[eff];
		
		GameObject pObjectPool = GetNextEffectSoundDummy();		
		
		if(null != pObjectPool)		
		{
			PlaySound(pClip, pObjectPool);
		}		
	}
	
	/// <summary>
	/// Hands out the pool's children in turn, so up to child-count effects overlap and each further
	/// one replaces the oldest. With three children the index goes 0, 1, 2, then 3 is reset to 0.
	/// </summary>
	private GameObject GetNextEffectSoundDummy()
	{
		GameObject pObjectPool = m_pFW.GetEffectSoundDummy();
		if(pObjectPool.transform.GetChildCount() <= 0)
		{
			return null;
		}
		
		
		if(m_uiCurrEffectDummyIndex >= pObjectPool.transform.GetChildCount())
		{
			m_uiCurrEffectDummyIndex = 0;
		}
		Transform play = pObjectPool.transform.GetChild((int)m_uiCurrEffectDummyIndex);
		m_uiCurrEffectDummyIndex++;		
		return play.gameObject;
	}
	
	private void ChangeBG(eBG e, bool IsDirect)
	{		
		// Switching to the scene already set leaves the running track and loop untouched.
		if(e == m_pCurrBg.m_eBg)
		{
			return;
		}
		
		m_pCurrBg.m_eBg = e;
		// The old sources must be stopped before the new clips are assigned. The music dummy's
		// single AudioSource is reused, so m_pBGAudioSrc may be the very source that is about to
		// get the new clip.
		m_pCurrBg.m_pBG = m_tBGSrc[e];
		
		if(null != m_pCurrBg.m_pBGAudioSrc)
		{
			m_pCurrBg.m_pBGAudioSrc.Stop();		
			m_pCurrBg.m_pBGAudioSrc = null;
		}
		
		if(null != m_pCurrBg.m_pEnvLoopAudioSrc)
		{
			m_pCurrBg.m_pEnvLoopAudioSrc.Stop();		
			m_pCurrBg.m_pEnvLoopAudioSrc = null;
		}
		
		if(m_pCurrBg.m_pBG.m_tBG.Count > 0)
		{
			if(m_pCurrBg.m_pBG.m_iPlayBGIndex >= m_pCurrBg.m_pBG.m_tBG.Count)
			{
				m_pCurrBg.m_pBG.m_iPlayBGIndex = 0;
			}
			AudioClip pClip = (m_pCurrBg.m_pBG.m_tBG[m_pCurrBg.m_pBG.m_iPlayBGIndex] as AudioClip);
			AudioSource pData = PlaySound(pClip, m_fMaxBGVolume, m_pFW.GetBGSoundDummy());
        	// When not direct, the track is only prepared. Update starts it later from the same
        	// index, so the index moves on only for a track that plays now.
        	if(false == IsDirect)
       		{
          		pData.Stop();
         	}
         	
            m_pCurrBg.m_pBGAudioSrc = pData;                                                                             
            if(IsDirect) m_pCurrBg.m_pBG.m_iPlayBGIndex ++;	
		}
		
		// The loop plays on its own dummy so that it runs alongside the music track.
		if(m_pCurrBg.m_pBG.m_tEnvLoop.Count > 0)
		{
			AudioClip pClip = (m_pCurrBg.m_pBG.m_tEnvLoop[0] as AudioClip);		
            AudioSource pData = PlaySound(pClip, true, m_pFW.GetEnvSoundDummy());                    
            m_pCurrBg.m_pEnvLoopAudioSrc = pData;
		}
	}
	
	public void PlayBGSound(eBG e, bool IsDirect)
	{
		if(m_tBGSrc.ContainsKey(e) == false)
		{
			Debug.Log("SoundCtrl::PlayBGSound() - if(!m_tBGSrc.ContainsKey(e))");
			return;
		}

		ChangeBG(e, IsDirect);
	}
	
	public void NextPlayBGSound(eBG e)
	{
		m_eNextBg = e;
	}
	
	public bool IsExistCurrentBGSound()
	{
		if(m_pCurrBg.m_eBg == eBG.NUM_OF_BG)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Clears the scene and any queued one first, so Update returns early from then on until a new
	/// scene is set.
	/// </summary>
	public void StopBGSound()
	{		
		m_eNextBg = eBG.NUM_OF_BG;
		m_pCurrBg.m_eBg = eBG.NUM_OF_BG;
		m_pCurrBg.m_pBG = null;
		
		if(null != m_pCurrBg.m_pBGAudioSrc)
		{
			m_pCurrBg.m_pBGAudioSrc.Stop();		
			m_pCurrBg.m_pBGAudioSrc = null;
		}
		
		if(null != m_pCurrBg.m_pEnvLoopAudioSrc)
		{
			m_pCurrBg.m_pEnvLoopAudioSrc.Stop();		
			m_pCurrBg.m_pEnvLoopAudioSrc = null;
		}
	}

    private AudioSource PlaySound(AudioClip clip, GameObject pContainer)
    {
        return PlaySound(clip, 1.0f, 1.0f, false, 0, pContainer);
    }
    private AudioSource PlaySound(AudioClip clip, bool IsLoop, GameObject pContainer)
    {
        return PlaySound(clip, 1.0f, 1.0f, IsLoop, 0, pContainer);
    }
    private AudioSource PlaySound(AudioClip clip, bool IsLoop, ulong uDelaySec, GameObject pContainer)
    {
        return PlaySound(clip, 1.0f, 1.0f, IsLoop, uDelaySec, pContainer);
    }

    private AudioSource PlaySound(AudioClip clip, float volume, GameObject pContainer)
    {
        return PlaySound(clip, volume, 1.0f, false, 0, pContainer);
    }
    
    private AudioSource PlaySound(AudioClip clip, float volume, bool IsLoop, GameObject pContainer)
    {
        return PlaySound(clip, volume, 1.0f, IsLoop, 0, pContainer);
    }

    private AudioSource PlaySound(AudioClip clip, float volume, float pitch, bool IsLoop, ulong uDelaySec, GameObject pContainer)
    {
        // Clips at or below 0.01 volume are not played, and null is returned as for a missing
        // clip.
        if (clip != null && volume > 0.01f)
        {
			// Reuses the container's existing AudioSource and adds one only the first time, so a
			// new sound on the same container replaces the one before it.
			AudioSource source = pContainer.audio;
			
			if(source == null)
			{
				source = pContainer.AddComponent<AudioSource>();
			}
            source.pitch = pitch;
            source.clip = clip;
            source.volume = volume;
            source.loop = IsLoop;

            source.Play(uDelaySec);		
            
            return source;
        }

        return null;
    }

	public eEffect GetEffectFromString(string tString)
	{		
			// Matches whole names with String.CompareTo, which compares by the current culture;
			// each name is the enum member's own spelling.
			if(tString.CompareTo("BUILDING_CLICK") == 0) return eEffect.BUILDING_CLICK;
			else if(tString.CompareTo("CONSTRUCT_SPARK") == 0) return eEffect.CONSTRUCT_SPARK;
			else if(tString.CompareTo("CONSTRUCTING") == 0) return eEffect.CONSTRUCTING;
			else if(tString.CompareTo("RESEARCHING") == 0) return eEffect.RESEARCHING;

			else if(tString.CompareTo("PLANETVIEW_ENV_1") == 0) return eEffect.PLANETVIEW_ENV_1;
			else if(tString.CompareTo("PLANETVIEW_ENV_2") == 0) return eEffect.PLANETVIEW_ENV_2;
			else if(tString.CompareTo("PLANETVIEW_ENV_LOOP_1") == 0) return eEffect.PLANETVIEW_ENV_LOOP_1;			
			
			else if(tString.CompareTo("MAIN_UI_OPEN") == 0) return eEffect.MAIN_UI_OPEN;
			else if(tString.CompareTo("UI_CLOSE") == 0) return eEffect.UI_CLOSE;
			else if(tString.CompareTo("PAGE_UI_OPEN") == 0) return eEffect.PAGE_UI_OPEN;
			else if(tString.CompareTo("LEVELUP_UI_OPEN") == 0) return eEffect.LEVELUP_UI_OPEN;
			else if(tString.CompareTo("LEVELUP") == 0) return eEffect.LEVELUP;
			else if(tString.CompareTo("PLANET_COMMENT_UI_OPEN") == 0) return eEffect.PLANET_COMMENT_UI_OPEN;

			else if(tString.CompareTo("MAIN_BTN_CLICK") == 0) return eEffect.MAIN_BTN_CLICK;
			else if(tString.CompareTo("SUB_BTN_CLICK") == 0) return eEffect.SUB_BTN_CLICK;
			else if(tString.CompareTo("CLOSE_BTN_CLICK") == 0) return eEffect.CLOSE_BTN_CLICK;
			
			else if(tString.CompareTo("PLANETARY_COMMENT_UI_OPEN") == 0) return eEffect.PLANETARY_COMMENT_UI_OPEN;
			
			else if(tString.CompareTo("MARCH_START") == 0) return eEffect.MARCH_START;			
			else if(tString.CompareTo("EFFECTMESSAGE") == 0) return eEffect.EFFECTMESSAGE;
			else if(tString.CompareTo("ALARM") == 0) return eEffect.ALARM;
			
			else if(tString.CompareTo("SHIP_EXPLO") == 0) return eEffect.SHIP_EXPLO;			
			else if(tString.CompareTo("SHIP_DROP") == 0) return eEffect.SHIP_DROP;
			
			else if(tString.CompareTo("ITEM_USE") == 0) return eEffect.ITEM_USE;
			else if(tString.CompareTo("WIN") == 0) return eEffect.WIN;
			else if(tString.CompareTo("LOSE") == 0) return eEffect.LOSE;
			else if(tString.CompareTo("DROP_ROCK") == 0) return eEffect.DROP_ROCK;
	
			else
			{				
				return eEffect.NUM_OF_EFFECT;
			}
	}
	
}
