/*
 * Plays a repeating playlist of six clips on the attached AudioSource and shows each clip's
 * description through thememusicfade when it starts. Update drives the playlist while play is true
 * and gm.reverse is false. When the source stops, Update moves to the next theme and restarts it,
 * and while fade is set it ramps the pitch once per frame in the direction fadeIn or fadeOut
 * chooses. Play and PitchDown set these flags, so any ramp happens over the following frames.
 * PlayReverseTheme plays the reverse theme separately, and GetEndSongPercentage reports progress
 * against its length.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    private AudioSource audioSurce;

    #region //Parametri tracce
    [Header("theme 01: ")]
    public AudioClip theme1;
    public string theme1Description;
    public string theme1URL;

    [Header("theme 02: ")]
    public AudioClip theme2;
    public string theme2Description;
    public string theme2URL;

    [Header("theme 03: ")]
    public AudioClip theme3;
    public string theme3Description;
    public string theme3URL;

    [Header("theme 04: ")]
    public AudioClip theme4;
    public string theme4Description;
    public string theme4URL;

    [Header("theme 05: ")]
    public AudioClip theme5;
    public string theme5Description;
    public string theme5URL;

    [Header("theme 06: ")]
    public AudioClip theme6;
    public string theme6Description;
    public string theme6URL;

    [Header("reverseTheme= ")]
    public AudioClip reverseTheme;
    public string reverseThemeDescription;
    public string reverseThemeURL;

    #endregion

    /// <summary>
    /// Index of the loaded theme, 1 to 6; 0 means none has been chosen yet, so the first change
    /// selects theme 1.
    /// </summary>
    public int currTheme = 0;
    /// <summary>
    /// Number of playlist slots; ChangeThemeMusic wraps currTheme back to 1 once it goes past this.
    /// </summary>
    private int themes = 6;

    public Thememusicfade thememusicfade;

    public AudioMixerGroup mixer;

    private GManager gm;

    /// <summary>
    /// Play and PitchDown set these flags and Update reads them: fade turns ramping on, fadeIn or
    /// fadeOut picks its direction, and pitchVal is the pitch being ramped.
    /// </summary>
    public bool play = false;
    public bool fade = false;
    public bool fadeIn = false;
    public bool fadeOut = false;
    public float pitchVal = 1.0f;



    private void Start()
    {

        // Needs an object named "GameManager" with a GManager in the scene at Start, since Update
        // reads its reverse flag every frame.
        gm = GameObject.Find("GameManager").GetComponent<GManager>();
        audioSurce = GetComponent<AudioSource>();

    }


    private void Update()
    {

        if (gm.reverse == false && play == true)
        {

            // This also covers a clip ending on its own, so the playlist moves on by itself: when
            // theme 6 ends, theme 1 starts.
            if (!audioSurce.isPlaying)
            {
                ChangeThemeMusic();
                audioSurce.Play();
            }
            if (fade == true)
            {
                if(fadeOut == true)
                {
                    // A fade-out multiplies pitch by 0.97 each frame; from 1 it drops below 0.05
                    // after 99 frames. It is then set to 0 and both directions are cleared, so
                    // fade stays true but does nothing until Play or PitchDown picks a direction
                    // again.
                    pitchVal *= 0.97f;
                    audioSurce.pitch = pitchVal;
                    if (pitchVal < 0.05f)
                    {
                        pitchVal *= 0f;
                        audioSurce.pitch = pitchVal;
                        fade = true;
                        fadeIn = false;
                        fadeOut = false;
                    }
                }
                
                if (fadeIn == true)
                {
                    // A fade-in from 0 starts at 0.05, since multiplying 0 by 1.05 would never
                    // grow; from 0.05 it passes 1 after 62 frames and is clamped to 1.
                    if (pitchVal <= 0f)
                    {
                        pitchVal = 0.05f;
                    }
                    if (pitchVal < 1f)
                    {
                        pitchVal *= 1.05f;
                        audioSurce.pitch = pitchVal;
                        if (pitchVal > 1f)
                        {
                            pitchVal = 1f;
                            audioSurce.pitch = pitchVal;
                            fade = true;
                            fadeIn = false;
                            fadeOut = false;
                        }
                    }
                }

            }
        }

    }

    /// <summary>
    /// While paused, output goes through the mixer group; on resume it goes to the default output
    /// with no group.
    /// </summary>
    public void Paused(bool paused)
    {
        if (paused)
        {
            audioSurce.outputAudioMixerGroup = mixer;
        }
        else
        {
            audioSurce.outputAudioMixerGroup = null;
        }
    }

    public void Stop()
    {
        audioSurce.Stop();
        play = false;
    }

    /// <summary>
    /// The sign of fadeType picks the effect: 0 stops any ramp and sets pitch to 1 at once, a
    /// positive value starts a ramp up, a negative one a ramp down. With changeTheme true the next
    /// theme starts at once; otherwise Update starts it only when the source is not playing.
    /// </summary>
    public void Play(bool changeTheme, int fadeType)
    {
        play = true;

        // decide quale tipo di pitch si vuole ottenere
        /*
            pitch normal = 0;
            pitch up = 1;
            pitch down = -1;
        */
        if(fadeType == 0)
        {            
            fade = false;
            fadeIn = false;
            fadeOut = false;
            pitchVal = 1;
            audioSurce.pitch = pitchVal;
        }
        if (fadeType > 0)
        {          
            fade = true;
            fadeIn = true;
            fadeOut = false;
        }
        if (fadeType < 0)
        {           
            fade = true;
            fadeIn = false;
            fadeOut = true;
        }

        if (changeTheme == true)
        {
            ChangeThemeMusic();
            audioSurce.Play();
        }
    }

    /// <summary>
    /// Picks the ramp the same way as Play, but 0 only stops the ramp and leaves the pitch where it
    /// is, and the clip never changes.
    /// </summary>
    public void PitchDown(int fadeType)
    {
        // decide quale tipo di pitch si vuole ottenere
        /*
            pitch normal = 0;
            pitch up = 1;
            pitch down = -1;
        */
        if (fadeType == 0)
        {
            fade = false;
            fadeIn = false;
            fadeOut = false;
        }
        if (fadeType > 0)
        {
            fade = true;
            fadeIn = true;
            fadeOut = false;
        }
        if (fadeType < 0)
        {
            fade = true;
            fadeIn = false;
            fadeOut = true;
        }
    }

    /// <summary>
    /// Advances currTheme with wrap-around, loads that clip and its description, then shows the
    /// text; for example currTheme 6 becomes 7, goes past themes and wraps to 1.
    /// </summary>
    private void ChangeThemeMusic()
    {

        currTheme++;

        if (currTheme > themes)
        {
            currTheme = 1;
        }

        if (currTheme == 1)
        {
            audioSurce.clip = theme1;
            thememusicfade.showText = theme1Description;
        }
        if (currTheme == 2)
        {
            audioSurce.clip = theme2;
            thememusicfade.showText = theme2Description;
        }
        if (currTheme == 3)
        {
            audioSurce.clip = theme3;
            thememusicfade.showText = theme3Description;
        }
        if (currTheme == 4)
        {
            audioSurce.clip = theme4;
            thememusicfade.showText = theme4Description;
        }
        if (currTheme == 5)
        {
            audioSurce.clip = theme5;
            thememusicfade.showText = theme5Description;
        }
        if (currTheme == 6)
        {
            audioSurce.clip = theme6;
            thememusicfade.showText = theme6Description;
        }
        thememusicfade.Show();
    }

    /// <summary>
    /// Opens the page for themes 1 to 6, or for index 7 the reverse theme; any other index opens
    /// nothing.
    /// </summary>
    public void GoToSongPage(int index)
    {
        if(index == 1)
        {
            Application.OpenURL(theme1URL);
        }
        if (index == 2)
        {
            Application.OpenURL(theme2URL);
        }
        if (index == 3)
        {
            Application.OpenURL(theme3URL);
        }
        if (index == 4)
        {
            Application.OpenURL(theme4URL);
        }
        if (index == 5)
        {
            Application.OpenURL(theme5URL);
        }
        if (index == 6)
        {
            Application.OpenURL(theme6URL);
        }

        //reverse theme
        if(index == 7)
        {
            Application.OpenURL(reverseThemeURL);
        }
    }

    /// <summary>
    /// Leaves currTheme unchanged, so when Update next advances the playlist it goes on from the
    /// theme after the last one played.
    /// </summary>
    public void PlayReverseTheme()
    {
        audioSurce.clip = reverseTheme;
        audioSurce.Play();
    }

    /// <summary>
    /// Progress is measured against reverseTheme's length, whatever clip is loaded; for example 30
    /// seconds into a 120-second reverse theme gives 25.
    /// </summary>
    public float GetEndSongPercentage()
    {
        // per 100
        float timePerc = audioSurce.time / reverseTheme.length;

        return timePerc *100f;
    }

}
