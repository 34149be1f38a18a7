/*
 * Keeps one persistent sound player with two outputs: the object's own AudioSource carries
 * background music and one-shot effects, while inGameLoopAudioSource plays one tool sound at a
 * time. Each tool method stops the loop source first and then plays its clip if assigned, so a
 * missing clip still silences the previous tool sound. Background methods only swap the clip, and
 * Start decides whether music begins; the mute methods act on the music source.
 */
using UnityEngine;

/// <summary>
/// Unity adds an AudioSource when this component is attached, so the
/// GetComponent&lt;AudioSource&gt;() calls below find one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager>
{
	public AudioSource inGameLoopAudioSource;
	public bool isMultipleSounds;
    public AudioClip buttonClickSound;
    public AudioClip trashSound;
    public AudioClip doorClickSound;
    public AudioClip cameraSound;
    public AudioClip magicalSound;
    public AudioClip levelFailedSound;
    public AudioClip levelSuccessSound;
    public AudioClip popUpSound;
    public AudioClip iapSuccessSound;
    public AudioClip dailyBonusSound;
	public AudioClip creamApplySound;
	public AudioClip ketchupApplySound;
	public AudioClip microwaveSound;
	public AudioClip PouringSound;
	public AudioClip mixtureSound;
	public AudioClip eggBreakingSound;
	public AudioClip flourSound;
	public AudioClip waterSound;
	public AudioClip cheeseSound;
	public AudioClip oilDropSound;
	public AudioClip ParticleSound;
	public AudioClip DoughSound;
	//Background sounds 
	public AudioClip menuBGSound;
    public AudioClip gameBGSound;
    public  AudioClip endGameBGSound;
    public bool isSound=true;

    void Awake()
    {
        // Keeps this object and its sources alive across scene loads.
        DontDestroyOnLoad(gameObject);
        
    }

    void Start()
    {
        // isSound, true by default, sets the starting mute state of the music source.
        if (!isSound)
        {
			GetComponent<AudioSource>().mute=true;
        }
        else
        {
			GetComponent<AudioSource>().mute=false;
        }

		// isMultipleSounds picks the menu track instead of the game track as the first clip.
		if(isMultipleSounds)
			PlayMenuBackgroundSound();
		else
        	PlayBackgroundSound();

		
		// The background methods start no source that was stopped, so this is where the music
		// starts. A source that is already playing is left as it is.
		if(!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play();
    }
	public void PlayDoughSound()
	{
		StopInGameLoop();
		if (DoughSound)
		{
			inGameLoopAudioSource.clip = DoughSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayCreamApplySound()
	{
		StopInGameLoop();
		if (creamApplySound)
		{
			inGameLoopAudioSource.clip = creamApplySound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayKetchUpSound()
	{
		StopInGameLoop();
		if (ketchupApplySound)
		{
			inGameLoopAudioSource.clip = ketchupApplySound;
			inGameLoopAudioSource.Play();
		}
	}
	public void StopInGameLoop()
	{
		// Milk and Mixture call this when a tool is released or a step ends, which cuts off
		// whatever tool clip is playing.
		inGameLoopAudioSource.Stop();
	}
	public void PlayWaterSound()
	{
		StopInGameLoop();
		if (waterSound)
		{
			inGameLoopAudioSource.clip = waterSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayOilDropSound()  
	{
		StopInGameLoop();
		if (oilDropSound)
		{
			inGameLoopAudioSource.clip = oilDropSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayflourSound()
	{
		StopInGameLoop();
		if (flourSound)
		{
			inGameLoopAudioSource.clip = flourSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlaycheeseSound()
	{
		StopInGameLoop();
		if (cheeseSound)
		{
			inGameLoopAudioSource.clip = cheeseSound;
			inGameLoopAudioSource.Play();
		}
	}
	
	//Sounds set to background music source
	
	public void PlayBackgroundSound()
    {        
        // This swaps the clip; music that was playing goes on with the new clip, and a stopped
        // source is not started.
        if (gameBGSound)
        {
            bool wasPlaying = GetComponent<AudioSource>().isPlaying;
            GetComponent<AudioSource>().clip = gameBGSound;
            if (wasPlaying)
                GetComponent<AudioSource>().Play();
        }
    }
    public void PlayEndGameSound()
    {
        if (endGameBGSound)
        {
			bool wasPlaying = GetComponent<AudioSource>().isPlaying;
			GetComponent<AudioSource>().clip = endGameBGSound;
			if (wasPlaying)
				GetComponent<AudioSource>().Play();
        }
    }
    public void PlayMenuBackgroundSound()
    {
        if (menuBGSound)
        {
            bool wasPlaying = GetComponent<AudioSource>().isPlaying;
            GetComponent<AudioSource>().clip = menuBGSound;
            if (wasPlaying)
                GetComponent<AudioSource>().Play();
        }
    }
	//ButtonClicking Sound
	public void PlayButtonClickSound()
	{
		if (buttonClickSound)
		{
			// PlayOneShot layers the clip over the music without replacing its clip, and muting
			// the music source also silences it.
			GetComponent<AudioSource>().PlayOneShot(buttonClickSound);
		}
	}
	public void PlayParticleClickSound()
	{
		if (ParticleSound)
		{
			GetComponent<AudioSource>().PlayOneShot(ParticleSound);
		}
	}
 
    //SUccess and failed popsups
    public void PlayLevelFailedSound()
    {
        // Level result sounds use the music source too, so a muted game plays none of them.
        if (levelFailedSound)
        {
			GetComponent<AudioSource>().PlayOneShot(levelFailedSound);
            
        }
    }
    public void PlayLevelCompleteSound()
	{
        if (levelSuccessSound)
        {
			GetComponent<AudioSource>().PlayOneShot(levelSuccessSound);
            
        }
    }
    public void PlayPopUpSound()
    {
        if (popUpSound)
        {
			GetComponent<AudioSource>().PlayOneShot(popUpSound);
            
        }
    }
    public void PlayIAPSucessSound()
	{
        if (iapSuccessSound)
        {
			GetComponent<AudioSource>().PlayOneShot(iapSuccessSound);
            
        }
    }
    public void PlayDailyBonusSound()
    {
        if (dailyBonusSound)
        {
			GetComponent<AudioSource>().PlayOneShot(dailyBonusSound);
            
		}
    }
	public void PlayMicroWaveSound()
	{
		StopInGameLoop();
		if (microwaveSound)
		{
			
			// Microwave, pouring, mixture and egg sounds share the loop source with the earlier
			// tool methods, so starting any of them stops the others.
			inGameLoopAudioSource.clip=microwaveSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayPouringSound()
	{
		StopInGameLoop();
		if (PouringSound)
		{
			inGameLoopAudioSource.clip=PouringSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayMixtureSound()
	{
		StopInGameLoop();
		if (mixtureSound)
		{
			inGameLoopAudioSource.clip=mixtureSound;
			inGameLoopAudioSource.Play();
		}
	}
	public void PlayEggBreakingSound()
	{
		StopInGameLoop();
		if(eggBreakingSound)
		{
			inGameLoopAudioSource.clip=eggBreakingSound;
			inGameLoopAudioSource.Play();
		}
	}
    public void PlayMuteSound()
    {
        isSound = false;
		// Only the music source is muted; inGameLoopAudioSource keeps playing unless it refers to
		// that same source.
		GetComponent<AudioSource>().mute = true;
    }
    public void PlayUnMuteSound()
    {
        isSound = true;
		GetComponent<AudioSource>().mute = false;
    }

}
