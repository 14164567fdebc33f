/*
 * Runs the title menu in Unity's immediate-mode GUI: a main page, a music and sound settings
 * dialog, an Escape-toggled quit prompt, and two level pages that load scenes by build index. Each
 * OnGUI pass picks what to draw from settingNew, isQuit, loadlevel and nextlevel; the settings
 * dialog replaces the main page, and either level page hides both the main page and the quit
 * prompt. Music and sound choices live in PlayerPrefs as "True" or "False", normalised in Awake
 * and saved on every toggle. SoundTimer, counted down in Update, swaps a one-shot fire sound for
 * looping background music and reveals three bullet icons.
 */
using System;
using UnityEngine;

[Serializable]
public class menu_all : MonoBehaviour
{
    /// <summary>
    /// Gates the background, main page, settings dialog and quit prompt; the level pages and bullet
    /// icons are drawn whether or not it is set.
    /// </summary>
    public bool background = true;
    public Texture levelmenu;
    public Texture playlevel2;
    [NonSerialized]
    public static bool nextlevel;
    public Texture next;
    public Texture levelbg;
    public Texture levelbg1;
    public Texture leveltex;
    public Texture leveltex2;
    public Texture previous;
    public AudioSource music;
    public Texture GameTitle;
    [NonSerialized]
    public static bool loadlevel;
    public Texture musicOnText;
    public Texture musicOffText;
    public Texture texSoundOn;
    public Texture texSoundOff;
    public Texture texQuit;
    public Texture play;
    public Texture help;
    public Texture BG;
    public Texture Name;
    public Texture soundPop;
    public Texture closebuttondialog;
    public GUISkin mySkin;
    public GameObject texture;
    public Texture nextLevelf;
    public Texture backLevel;
    /// <summary>
    /// Captured once when the component is created, so later resolution changes are not seen by
    /// rects built from SW and SH, while rects built from Screen.width and Screen.height follow
    /// them.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;
    private bool soundSetting;
    public Texture texNo;
    public Texture texYes;
    [NonSerialized]
    public static bool isQuit;
    private bool istexTryMe = true;
    public Texture helpImg;
    public bool helpButton;
    public AudioClip buttonClick;
    private Rect rectTryMe = new Rect(0, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
    public bool closeDialog = true;
    public bool settingNew;
    public bool help1;
    public Texture soundDialogue;
    public Texture closeBtn;
    public Texture Setting_Btn;
    public Texture LockTex;
    public AudioClip FireSound;
    public AudioClip BGSound;
    /// <summary>
    /// Seconds left before background music starts; the same countdown times the bullet icons drawn
    /// at the end of OnGUI.
    /// </summary>
    public float SoundTimer = 3.3f;
    /// <summary>
    /// Set once music starts so Update does not restart the clip on later frames.
    /// </summary>
    public bool BGMusic;
    public Texture Bullet1;
    public Texture Bullet2;
    public Texture Bullet3;

    static menu_all()
    {
        nextlevel = false;
        loadlevel = false;
        isQuit = false;
    }

    /// <summary>
    /// Restores normal time and full volume before the saved preferences are applied over them.
    /// </summary>
    public virtual void Awake()
    {
        Time.timeScale = 1.0f;
        music.enabled = true;
        AudioListener.volume = 1.0f;
        // Only the exact string "False" keeps music off; a missing key or any other value is
        // rewritten as "True", so after Awake both keys always hold one of the two strings.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            PlayerPrefs.SetString("MusicOn", "False");
            music.enabled = false;
            PlayerPrefs.Save();
        }

        else
        {
            PlayerPrefs.SetString("MusicOn", "True");
            music.enabled = true;
            PlayerPrefs.Save();
        }

        // Same normalisation for sound, which mutes through the global AudioListener volume rather
        // than a single source.
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            AudioListener.volume = 0.0f;
            PlayerPrefs.Save();
        }

        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            AudioListener.volume = 1.0f;
            PlayerPrefs.Save();
        }
    }

    public virtual void Start()
    {
        // The fire sound plays first; Update replaces the clip with BGSound once SoundTimer runs
        // out.
        audio.clip = FireSound;
        audio.PlayOneShot(FireSound);
    }

    public virtual void Update()
    {
        // Timer starts at 3.3, so at 60 frames per second music begins after roughly 198 frames;
        // the timer keeps falling afterwards, which BGMusic makes harmless.
        SoundTimer -= Time.deltaTime;
        if (SoundTimer < 0 && !BGMusic)
        {
            BGMusic = true;
            audio.clip = BGSound;
            audio.Play();
            audio.loop = true;
        }

        // A second Escape press hides the quit prompt again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isQuit = !isQuit;
        }

        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
        }

        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
        }
    }

    /// <summary>
    /// OnGUI may run several times per frame, and each GUI.Button call both draws a button and
    /// reports a click, so which buttons exist depends on the flags at that moment.
    /// </summary>
    public virtual void OnGUI()
    {
        if (background)
        {
            GUI.DrawTexture(new Rect(0, 0, SW, SH), BG);
            GUI.skin = mySkin;
            if (!isQuit)
            {
                if (settingNew)
                {
                    // Screen.width and Screen.height are ints, so divisions by whole numbers
                    // truncate: a 1281-pixel width divided by 2 gives 640.
                    GUI.DrawTexture(new Rect((Screen.width / 4f), (Screen.height / 2.33f), (Screen.width / 2), (Screen.height / 4.762f)), soundDialogue);
                    if (PlayerPrefs.GetString("MusicOn") == "True")
                    {
                        // The button shows the current state; a click flips the stored string,
                        // switches the music source to match and saves straight away.
                        if (GUI.Button(new Rect((Screen.width / 1.7f), (Screen.height / 1.979f), (Screen.width / 6), (Screen.height / 3)), musicOnText, mySkin.customStyles[0]))
                        {
                            PlayerPrefs.SetString("MusicOn", "False");
                            music.enabled = false;
                            PlayerPrefs.Save();
                        }
                    }

                    else
                    {
                        if (GUI.Button(new Rect((Screen.width / 1.7f), (Screen.height / 1.979f), (Screen.width / 6), (Screen.height / 3)), musicOffText, mySkin.customStyles[0]))
                        {
                            PlayerPrefs.SetString("MusicOn", "True");
                            music.enabled = true;
                            PlayerPrefs.Save();
                        }
                    }

                    // Sound is toggled through AudioListener.volume, which silences every source
                    // in the scene, music included.
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        if (GUI.Button(new Rect((Screen.width / 3), (Screen.height / 2), (Screen.width / 5), (Screen.height / 6)), texSoundOn, mySkin.customStyles[0]))
                        {
                            PlayerPrefs.SetString("SoundOn", "False");
                            AudioListener.volume = 0.0f;
                            PlayerPrefs.Save();
                        }
                    }

                    else
                    {
                        if (GUI.Button(new Rect((Screen.width / 3), (Screen.height / 2), (Screen.width / 5), (Screen.height / 6)), texSoundOff, mySkin.customStyles[0]))
                        {
                            PlayerPrefs.SetString("SoundOn", "True");
                            AudioListener.volume = 1.0f;
                            PlayerPrefs.Save();
                        }
                    }

                    if (GUI.Button(new Rect(SW * 0.7f, SH * 0.414f, SW * 0.5f, SH * 0.75f), closeBtn, mySkin.customStyles[2]))
                    {
                        settingNew = false;
                    }
                }

                else if (!loadlevel && !nextlevel)
                {
                    // Setting settingNew makes the next pass draw the dialog branch instead of
                    // this main page.
                    if (GUI.Button(new Rect(SW * 0.2f, SH * 0.83f, SW * 0.14f, SH * 0.11f), string.Empty, mySkin.customStyles[14]))
                    {
                        settingNew = true;
                    }

                    GUI.DrawTexture(new Rect(SW * 0.60f, SH * 0.59f, SW * 0.41f, SH * 0.4f), Name);
                    // Opens the first level page; this branch then stops drawing because it
                    // requires both level flags to be clear.
                    if (GUI.Button(new Rect(SW * 0.69f, SH * 0.827f, SW * 0.14f, SH * 0.11f), string.Empty, mySkin.customStyles[1]))
                    {
                        loadlevel = true;
                    }

                    if (GUI.Button(new Rect(SW * 0.582f, SH * 0.845f, SW * 0.10f, SH * 0.10f), string.Empty, mySkin.customStyles[4]))
                    {
                        // The store search link is not opened while running in the Windows editor.
                        if (Application.platform != RuntimePlatform.WindowsEditor)
                        {
                            Application.OpenURL("https://play.google.com/store/search?q=qualetec&hl=en");
                        }
                    }

                    // Opens a share link in the browser on every platform.
                    if (GUI.Button(new Rect(SW * 0.345f, SH * 0.845f, SW * 0.114f, SH * 0.10f), string.Empty, mySkin.customStyles[3]))
                    {
                        Application.OpenURL("http://www.facebook.com/sharer.php?u='https://play.google.com/store/apps/details?id=com.qualetec.elitesnipersharpshooter");
                    }

                    // Also clears isQuit so the help overlay is not hidden behind the quit prompt.
                    if (GUI.Button(new Rect(SW * 0.465f, SH * 0.845f, SW * 0.11f, SH * 0.10f), string.Empty, mySkin.customStyles[15]))
                    {
                        print("Help kr do");
                        help1 = true;
                        isQuit = false;
                    }

                    if (help1)
                    {
                        print("inside help bool");
                        // The overlay is a full-screen button drawn after the others, so it covers
                        // them; its click result is ignored.
                        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, mySkin.customStyles[16]);
                        // Input.anyKey counts held mouse buttons as well as keys, so any click or
                        // key press closes the help overlay.
                        if (Input.anyKey)
                        {
                            help1 = false;
                        }
                    }
                }
            }

            else if (!loadlevel && !nextlevel)
            {
                // Shown only while no level page is open; the button drawn with texNo quits the
                // application and the one drawn with texYes closes the prompt.
                GUI.DrawTexture(new Rect(SW * 0.234f, SH * 0.12f, SW * 0.54f, SH * 0.18f), texQuit);
                if (GUI.Button(new Rect(SW * 0.391f, SH * 0.22f, SW * 0.10f, SH * 0.07f), texNo, mySkin.customStyles[5]))
                {
                    Application.Quit();
                }

                if (GUI.Button(new Rect(SW * 0.564f, SH * 0.22f, SW * 0.10f, SH * 0.07f), texYes, mySkin.customStyles[7]))
                {
                    isQuit = false;
                }

                print("Yes button clicked");
            }
        }

        // Level pages draw in place of the main menu and the quit prompt, covering the menu
        // background with their own.
        if (loadlevel)
        {
            GUI.DrawTexture(new Rect(0, 0, SW, SH), levelbg);
            GUI.DrawTexture(new Rect(SW * 0.385f, SH * 0.079f, SW * 0.28f, SH * 0.17f), leveltex);
            // Loads build index 1; the static flag is cleared so the page does not reappear after
            // the scene change.
            if (GUI.Button(new Rect(SW * 0.39f, SH * 0.78f, SW * 0.28f, SH * 0.17f), string.Empty, mySkin.customStyles[10]))
            {
                Application.LoadLevel(1);
                loadlevel = false;
            }

            // Switches to the second level page; clearing loadlevel keeps the two pages from
            // drawing together.
            if (GUI.Button(new Rect(SW * 0.85f, SH * 0.428f, SW * 0.13f, SH * 0.11f), string.Empty, mySkin.customStyles[11]))
            {
                nextlevel = true;
                loadlevel = false;
            }

            // Loads build index 0 and closes the page.
            if (GUI.Button(new Rect(SW * 0.010f, SH * 0.12f, SW * 0.9f, SH * 0.20f), levelmenu, mySkin.customStyles[6]))
            {
                Application.LoadLevel(0);
                loadlevel = false;
            }
        }

        if (nextlevel)
        {
            GUI.DrawTexture(new Rect(0, 0, SW, SH), levelbg);
            // Level 2 counts as unlocked only when the stored "Level1" value is exactly 1; a
            // missing key reads as 0 and shows the locked page.
            int level1 = PlayerPrefs.GetInt("Level1");
            if (level1 == 1)
            {
                if (GUI.Button(new Rect(SW * 0.010f, SH * 0.120f, SW * 0.2f, SH * 0.1f), levelmenu, mySkin.customStyles[6]))
                {
                    Application.LoadLevel(0);
                    nextlevel = false;
                }

                GUI.DrawTexture(new Rect(SW * 0.385f, SH * 0.079f, SW * 0.28f, SH * 0.17f), leveltex2);
                if (GUI.Button(new Rect(SW * 0.39f, SH * 0.78f, SW * 0.28f, SH * 0.17f), string.Empty, mySkin.customStyles[10]))
                {
                    Application.LoadLevel(2);
                    nextlevel = false;
                }

                // Back arrow returns to the first level page by swapping the two flags.
                if (GUI.Button(new Rect(SW * 0.07f, SH * 0.428f, SW * 0.13f, SH * 0.11f), string.Empty, mySkin.customStyles[12]))
                {
                    nextlevel = false;
                    loadlevel = true;
                }
            }

            else
            {
                // The locked page draws a padlock and offers no play button, only the arrow back.
                GUI.DrawTexture(new Rect(SW * 0.450f, SH * 0.71f, SW * 0.1f, SH * 0.17f), LockTex);
                GUI.DrawTexture(new Rect(SW * 0.385f, SH * 0.079f, SW * 0.28f, SH * 0.17f), leveltex2);
                if (GUI.Button(new Rect(SW * 0.07f, SH * 0.428f, SW * 0.13f, SH * 0.11f), string.Empty, mySkin.customStyles[12]))
                {
                    nextlevel = false;
                    loadlevel = true;
                }
            }
        }

        // Since SoundTimer starts at 3.3, the first icon appears after the first Update, the
        // second after 1.1 seconds and the third after 2.0 seconds, and all stay drawn as the
        // timer keeps falling.
        if (SoundTimer < 3.3f)
        {
            GUI.DrawTexture(new Rect(SW * 0.490f, SH * 0.66f, SW * 0.020f, SH * 0.020f), Bullet1);
        }

        if (SoundTimer < 2.2f)
        {
            GUI.DrawTexture(new Rect(SW * 0.515f, SH * 0.653f, SW * 0.020f, SH * 0.020f), Bullet2);
        }

        if (SoundTimer < 1.3f)
        {
            GUI.DrawTexture(new Rect(SW * 0.538f, SH * 0.658f, SW * 0.015f, SH * 0.015f), Bullet3);
        }
    }

    public virtual void LoadMyResources()
    {
    }

    public virtual void Main()
    {
    }
}
