/*
 * Static sound manager. The first call to Play or BGM creates a persistent "Sounds" object holding
 * an AudioListener, five one-shot sources used in rotation and two looping music sources that
 * alternate. Mute settings live in the PlayerPrefs keys MuteSFX and MuteBGM, where 0 means sound
 * on. Muting music fades the current track to silence without stopping it, so unmuting only needs
 * to restore its volume. Fades run through iTween on the Sounds object.
 */
using UnityEngine;
using System.Collections;

public class Sounds : MonoBehaviour
{
	//SINGLETON
	private static Sounds instance;

	private static AudioListener listener;
	private static GameObject soundsGO;
	/// <summary>
	/// Filled by CheckInstance; the entries are null until the first Play or BGM call.
	/// </summary>
	private static AudioSource[] sources = new AudioSource[5];
	private static int lastPlayedSource = 0;

	private static AudioSource[] bgmSources = new AudioSource[2];
	private static int lastBgmSource = 0;
	private static AudioSource currBGMSource;
	
	
	void Awake()
	{
		// Keeps the created Sounds object, and with it the sources held in the static arrays,
		// across scene loads.
		DontDestroyOnLoad( gameObject );
	}

	public static void Play( AudioClip clipToPlay )
	{
		if( !ShouldPlaySFX() )
			return;

		CheckInstance();
								
		AudioSource availableSource = GetNextAudioSource();
		// PlayOneShot lets clips overlap on one source, and with five sources the sixth sound
		// reuses the first one's source.
		availableSource.PlayOneShot( clipToPlay );		
	}

	public static void BGM( AudioClip bgmToPlay )
	{
		CheckInstance();

		if( currBGMSource && currBGMSource.isPlaying )
		{
			Stop( currBGMSource );		
		}
		
				
		AudioSource availableSource = GetNextBGMSource();
		availableSource.clip = bgmToPlay;
		availableSource.Play();
		// Pitch acts on currBGMSource, which GetNextBGMSource has just set.
		Pitch( 1.0f );
		
		// A muted track still plays at zero volume, so PlayAllBGM can bring it back where it is.
		if( ShouldPlayBGM() )
		{
			availableSource.volume = 1f;
		}
		else
		{
			availableSource.volume = 0;
		}
		


	}
	
	public static AudioSource GetNextAudioSource()
	{
		// Advances before reading, so from a fresh start the order is 1, 2, 3, 4, 0, 1.
		lastPlayedSource = ( lastPlayedSource + 1 ) % sources.Length;
		return sources[lastPlayedSource];
	}

	public static AudioSource GetNextBGMSource()
	{
		// Reads before advancing, so the order is 0, 1, 0.
		AudioSource bgmSource = bgmSources[ lastBgmSource ];
		lastBgmSource = ( lastBgmSource + 1 ) % bgmSources.Length;
		
		currBGMSource = bgmSource;
		
		return bgmSource;
	}

	public static AudioSource AddAudioSource( GameObject obj )
	{
		AudioSource source = obj.AddComponent<AudioSource>();

		// Zero doppler and pan level make the sound 2D, so the listener's position has no effect.
		source.dopplerLevel = 0;
		source.panLevel = 0;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.playOnAwake = false;

		return source;
	}
	
	public static bool CheckInstance()
	{			
		// Uses Unity's null check, so a destroyed Sounds object is recreated on the next call.
		if(instance) 
			return true;
			
		soundsGO = new GameObject("Sounds");			
		instance = soundsGO.AddComponent<Sounds>();									
		listener = soundsGO.AddComponent<AudioListener>();
		listener.velocityUpdateMode = AudioVelocityUpdateMode.Auto;
	
		sources[0] = AddAudioSource( soundsGO );
		sources[1] = AddAudioSource( soundsGO );
		sources[2] = AddAudioSource( soundsGO );		
		sources[3] = AddAudioSource( soundsGO );
		sources[4] = AddAudioSource( soundsGO );

		bgmSources[0] = AddAudioSource( soundsGO );
		bgmSources[1] = AddAudioSource( soundsGO );

		bgmSources[0].loop = true;
		bgmSources[1].loop = true;

		return true;
	}

	public static void FadeOut( AudioSource source )
	{				
		// Fades to zero over 0.5 s regardless of time scale. It names Stop, with the source, as
		// the completion callback, and Stop also restores the volume to 1.
		Hashtable ht = iTween.Hash( "audiosource", source, "volume", 0, "time", 0.5f, "oncomplete", "Stop", "oncompleteparams", source, "ignoretimescale", true );		
		iTween.AudioTo( soundsGO, ht );
	}

	public static void FadeOutButNotStop( AudioSource source )
	{
		Hashtable ht = iTween.Hash( "audiosource", source, "volume", 0, "time", 0.5f, "ignoretimescale", true );			
		iTween.AudioTo( soundsGO, ht );
	}
		
	public static void Stop( AudioSource source ) 
	{
		source.Stop();
		// Restored so the source is audible again after a fade has left it at zero.
		source.volume = 1f;
	}
	
	public static void Pause( AudioSource source ) 
	{
		source.Pause();
	}
	
	/// <summary>
	/// Needs BGM to have run once, since currBGMSource is null until then.
	/// </summary>
	public static void Pitch( float pitch ) 
	{
		currBGMSource.pitch = pitch;
	}
	
	public static bool ShouldPlaySFX()
	{		
		return ( PlayerPrefs.GetInt( "MuteSFX", 0 ) == 0 );
	}
	
	public static bool ToggleSFX()
	{
		if( ShouldPlaySFX() )
		{
			PlayerPrefs.SetInt("MuteSFX", 1 );
			StopAllSFX();
		}
		else
		{	
			PlayerPrefs.SetInt("MuteSFX", 0 );
		}
		
		// Returns the new state: true when sound effects are now on.
		return ShouldPlaySFX();
	}
	
	public static bool ShouldPlayBGM()
	{		
		return ( PlayerPrefs.GetInt( "MuteBGM", 0 ) == 0 );
	}
	
	
	public static bool ToggleBGM()
	{
		
		if( ShouldPlayBGM() )
		{
			PlayerPrefs.SetInt("MuteBGM", 1 );			
			StopAllBGM();
		}
		else
		{	
			PlayerPrefs.SetInt("MuteBGM", 0 );			
			PlayAllBGM();
		}
		
		return ShouldPlayBGM();
	}		

	public static void PauseSFX()
	{
		foreach( AudioSource source in sources )
		{	
			source.Pause();
		}
	}
	
	public static void ResumeSFX()
	{
		foreach( AudioSource source in sources )
		{	
			source.Play();
		}
	}
	
	public static void StopAllSFX()
	{
		foreach( AudioSource source in sources )
		{
			// Skips null entries so it works before CheckInstance has filled the array.
			if( source && source.isPlaying)
			{
				FadeOut(source);	
			}
		}		
	}	
	
	public static void StopAllBGM()
	{	
		if( currBGMSource && currBGMSource.isPlaying ) 
		{			
			FadeOutButNotStop( currBGMSource );
		}
	}
	
	public static void PlayAllBGM()
	{	
		if( currBGMSource )
		{
			currBGMSource.volume = 1f;
		}
	}		
}
