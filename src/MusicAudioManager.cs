using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof(AudioSource))]
public class MusicAudioManager : MonoBehaviour
{
    //the singleton instance
    private static MusicAudioManager _instance;

    public float playbackVolume = 0.5f;
    public List<AudioClip> audioClip;
    public bool loop;
    public bool randomOrder;
    public bool avoidRepetition;

    Vector3 fromPosition;
    Vector3 toPosition;

    public float fadeInTime;
    public float fadeOutTime;

    public AudioSource audio1;

    float audioVolume;
    float internalVolume;
    int clipIndex;

    int lastIndex = -1;
    bool stop;

    float timeSinceNextSongPressed = 0;

	public ShowSongDetails showSongDetails;


    public static MusicAudioManager instance
    {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<MusicAudioManager>();
                DontDestroyOnLoad(_instance.gameObject);

                // the instance didn't Awake on level load, initialize now
                _instance.Init();
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            DontDestroyOnLoad(this);
            Init();
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            
            if(this != _instance) {
                Destroy(this.gameObject);
            }
           
        }

            
    }

    void OnEnable()
    {
        // a duplicate that Awake is destroying stays silent
        if (_instance == this)
            Init();
    }

    void Init()
    {
        // disable music component if music is turned off in the options
        if (!isMusicOn())
        {
            KillAllMusic();
            Debug.Log("Disabling MusicAudioManager");
            enabled = false; // cannot work on inactive components, so nothing else will happen from now on
            return;
        }

        if (!isPlaying)
        {
            Debug.Log("Init MusicAudioManager");
            audio1.loop = false; // looping must build over 2 different clips!

            CheckForErrors();


            clipIndex = -1;
            Play();

            timeSinceNextSongPressed = 0;
        }
    }


    bool isMusicOn() {

        int musicVol = SaveGame.GetInt(PlayerPrefsConstants.GAME_SETTINGS_MUSIC_VOLUME, 10);

        return !(musicVol == 0);
    }

    void CheckForErrors()
    {
        if(audioClip != null && audioClip.Count == 0)
        {
            Debug.LogWarning("AudioManager (" + this.gameObject.name + "): There are no audioClips defined!");
            return;
        }

        for(int i=0; i< audioClip.Count; i++)
        {
            if(audioClip[i] == null)
            {
                Debug.LogError("AudioManager (" + this.gameObject.name + "): audioClip["+ i + "] is not defined!");
                return;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
		if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Next Song") && timeSinceNextSongPressed > 1.2f)
        {
			Stop();
            Play();

            timeSinceNextSongPressed = 0;


            if(audio1.clip != null) {
                DisplayNextSonginGUI(audio1.clip.name);
            }
        }

        if (timeSinceNextSongPressed > 10000000)
        {
            timeSinceNextSongPressed = 0;
        }

        timeSinceNextSongPressed += Time.deltaTime;

    }

    void DisplayNextSonginGUI(String audioClipName)
    {
		if (!showSongDetails.isActiveAndEnabled) {
			showSongDetails.gameObject.SetActive (true);
		}
		showSongDetails.Animate (audioClipName);
    }
    public void SetVolume()
    {
        audioVolume = SettingsManager.GetMusicVolume();
        internalVolume = audioVolume;
        if(audio1)
            audio1.volume = internalVolume;
    }

    int GetNextClipIndex()
    {
        //select next audioClip
        if(randomOrder)
        {
            if(avoidRepetition && audioClip.Count > 1)
            {
                do{
                    clipIndex = UnityEngine.Random.Range(0, audioClip.Count);
                }while(clipIndex == lastIndex);
                lastIndex = clipIndex;
            }
            else
            {
                clipIndex = UnityEngine.Random.Range(0, audioClip.Count);
            }
        }
        else
        {
            clipIndex++;
            if(clipIndex >= audioClip.Count)
                clipIndex = 0;
        }
        return clipIndex;
    }

    IEnumerator FadeIn(AudioSource a, float timeToFade)
    {
        if(Debug.isDebugBuild)
            Debug.Log("Fading in music with internalVolume: " + internalVolume);
        float startTime = Time.time;
        float elapsedTime = 0;
        do{
            elapsedTime = Time.time - startTime;
            a.volume = (internalVolume * elapsedTime / timeToFade);
            yield return null;
        }
        while(elapsedTime < timeToFade && !stop);
        a.volume = internalVolume;
    }

    IEnumerator FadeOut(AudioSource a, float timeToFade)
    {
        float startTime = Time.time;
        float elapsedTime = 0;
        do{
            elapsedTime = Time.time - startTime;
            a.volume = (internalVolume * (1- (elapsedTime / timeToFade)));
            yield return null;
        }
        while(elapsedTime < timeToFade && !stop);
        a.volume = 0;
    }


    IEnumerator PlaySound()
    {
        while(!stop)
        {
            audio1.volume = 0;
            audio1.clip = audioClip[GetNextClipIndex()];
            audio1.Play();
            DisplayNextSonginGUI(audio1.clip.name);


            audio1.volume = internalVolume;

            float timeToWait = audio1.clip.length - fadeOutTime - 1.0f;

            if(timeToWait > 0) {
                yield return new WaitForSeconds(timeToWait);
            } else {
                yield return null;
            }
           
            if(stop)
                yield break;

            while(audio1.isPlaying){
                yield return null;
            }



            if(stop || !loop)
                yield break;
        }
    }


    public void Play(int clipIdx = -1)
    {
        SetVolume();

        stop = false;

        if (clipIdx >= 0 && clipIdx < audioClip.Count)
        {
            this.clipIndex = clipIdx-1;
        }
        StartCoroutine(PlaySound());
    }

    public void Stop()
    {
        stop = true;
        if(audio1)
            audio1.Stop();
        StopAllCoroutines();
    }

    public void KillAllMusic()
    {
        Stop();
        StopAllCoroutines();
    }


    public bool isPlaying
    {
        get { return audio1.isPlaying; }
    }
}
