using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private StringWriter output = new StringWriter();

    private string Log { get { return output.ToString(); } }

    private int Count(string text)
    {
        // Counts non-overlapping occurrences: splitting "a b a" on "a" gives three pieces, so the
        // count is 2.
        return Log.Split(text).Length - 1;
    }

    private void Start(int scene, string prefs = "")
    {
        // Each start gets a fresh temporary file, and setting file also drops the cached values,
        // so the prefs written next are read anew.
        PlayerPrefs.file = Path.GetTempFileName();
        File.WriteAllText(PlayerPrefs.file, prefs);
        menu_all.isQuit = menu_all.loadlevel = menu_all.nextlevel = false;
        Engine.quit = false;
        AudioListener.volume = 1;
        Application.platform = RuntimePlatform.Android;
        Engine.loadScene = Scenes.Build;
        // Redirected before the scene is built so that lines logged during Awake are captured too.
        Console.SetOut(output);
        Scenes.Build(scene);
        // One frame, so every script's Start and first OnGUI have run before the test acts.
        Engine.Frame();
    }

    private void Click(float x, float y)
    {
        Engine.Click(x, y);
        // Engine.Click ends on the release frame, in which a button reacts while the old screen is
        // still being drawn; this extra frame redraws the screen after the click, so Describe
        // shows it.
        Engine.Frame();
    }

    private menu_all Menu()
    {
        return GameObject.Find("menu").GetComponent<menu_all>();
    }

    [Fact]
    public void SettingsAtLaunchApplyTheSavedPrefsAndWriteOthersBackAsTrue()
    {
        Start(0, "MusicOn=False\n");
        Assert.False(Menu().music.enabled);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("SoundOn=True", File.ReadAllText(PlayerPrefs.file));
        // A value other than False, here off, leaves music on and is saved back as True, while
        // SoundOn=False sets the listener volume to 0.
        Start(0, "MusicOn=off\nSoundOn=False\n");
        Assert.True(Menu().music.enabled);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("MusicOn=True", File.ReadAllText(PlayerPrefs.file));
    }

    [Fact]
    public void IntroPlaysTheFireSoundThenLoopsTheMusicOnceAsTheBulletsAppear()
    {
        Start(0);
        Assert.Equal(1, Count("menu plays FireSound once"));
        Assert.Contains("Bullet1", Engine.Describe());
        Engine.Wait(1.2f);
        Assert.Contains("Bullet2", Engine.Describe());
        Assert.DoesNotContain("Bullet3", Engine.Describe());
        Assert.DoesNotContain("BGSound", Log);
        Engine.Wait(3);
        Assert.Contains("Bullet3", Engine.Describe());
        Assert.Equal(1, Count("menu plays BGSound"));
        Assert.True(Menu().audio.loop);
    }

    [Fact]
    public void SettingsDialogFlipsSavesAndAppliesMusicAndSound()
    {
        Start(0);
        Click(200, 420);
        Assert.Contains("soundDialogue [musicOnText] [texSoundOn]", Engine.Describe());
        Click(500, 300);
        Assert.False(Menu().music.enabled);
        Click(300, 260);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("[musicOffText] [texSoundOff]", Engine.Describe());
        // These two lines, in this order, make up the whole saved file.
        Assert.Equal(new[] { "MusicOn=False", "SoundOn=False" }, File.ReadAllLines(PlayerPrefs.file));
        Click(500, 300);
        Assert.True(Menu().music.enabled);
        Click(700, 300);
        Assert.DoesNotContain("soundDialogue", Engine.Describe());
    }

    [Fact]
    public void EscapeTogglesTheQuitPromptWhoseButtonsQuitOrReturn()
    {
        Start(0);
        Engine.Key(KeyCode.Escape);
        Assert.Contains("texQuit", Engine.Describe());
        Engine.Key(KeyCode.Escape);
        Assert.DoesNotContain("texQuit", Engine.Describe());
        Engine.Key(KeyCode.Escape);
        Click(490, 120);
        Assert.DoesNotContain("texQuit", Engine.Describe());
        Assert.False(Engine.quit);
        Engine.Key(KeyCode.Escape);
        // Engine.Click is used rather than the helper, so no frame runs after the quit.
        Engine.Click(350, 120);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HelpOpensFullScreenAndAnyKeyClosesIt()
    {
        Start(0);
        Click(400, 430);
        Assert.Contains("[style16]", Engine.Describe());
        Engine.Key(KeyCode.Space);
        Assert.DoesNotContain("[style16]", Engine.Describe());
    }

    [Fact]
    public void LevelPagesLoadLevelOneAndUnlockLevelTwoOnlyAfterLevelOne()
    {
        Start(0);
        Click(600, 420);
        Click(730, 230);
        Assert.Contains("LockTex", Engine.Describe());
        Click(420, 385);
        Assert.DoesNotContain("LoadLevel", Log);
        Click(100, 230);
        // Only the first button drawn under the release point takes a click, so the level button
        // here must not also open Help.
        Click(400, 420);
        Assert.DoesNotContain("Help", Log);
        Assert.Contains("LoadLevel 1", Log);
        Assert.NotNull(GameObject.Find("Soldier"));
        Start(0, "Level1=1\n");
        Click(600, 420);
        Click(730, 230);
        Assert.DoesNotContain("LockTex", Engine.Describe());
        // The store link sits at the same point on the menu, so no OpenURL may follow.
        Click(500, 430);
        Assert.Contains("LoadLevel 2", Log);
        Assert.DoesNotContain("OpenURL", Log);
        Start(0);
        Click(600, 420);
        Engine.Key(KeyCode.Escape);
        // On the level page, Escape and this button go back to the menu through LoadLevel 0
        // instead of quitting.
        Click(380, 120);
        Assert.False(Engine.quit);
        Assert.Contains("LoadLevel 0", Log);
        Assert.DoesNotContain("levelbg", Engine.Describe());
    }

    [Fact]
    public void LinksOpenTheStoreSearchOutsideTheWindowsEditorAndTheShareUrl()
    {
        Start(0);
        Click(500, 430);
        Click(300, 430);
        Application.platform = RuntimePlatform.WindowsEditor;
        // In the Windows editor the store link opens nothing, so the store URL is still counted
        // once.
        Click(500, 430);
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/search?q=qualetec&hl=en"));
        Assert.Equal(1, Count("OpenURL http://www.facebook.com/sharer.php?u="));
    }

    [Fact]
    public void SoldierWalksToThePlayerThenStopsFacesItAndAttacks()
    {
        Start(1);
        GameObject soldier = GameObject.Find("Soldier");
        Assert.True(soldier.animation.IsPlaying("walk"));
        // Sixty frames: at 0.2 units a frame, the 10 units from 15 down to the attack distance of
        // 5 take 50, and the lower bound of the range leaves room for the last step past 5.
        Engine.Wait(6);
        float distance = Vector3.Distance(soldier.transform.position, GameObject.Find("Player").transform.position);
        Assert.InRange(distance, 4.7f, 5);
        Assert.False(soldier.GetComponent<NavMeshAgent>().enabled);
        Assert.False(soldier.animation.IsPlaying("walk"));
        Assert.Equal(1, soldier.animation["attack"].layer);
        Assert.Contains("Player", Log);
        Assert.Contains("flame(Clone) made at " + soldier.transform.position, Log);
        Assert.Equal(Count("flame(Clone) made"), Count("flame(Clone) destroyed"));
        Quaternion rotation = soldier.transform.rotation;
        // Atan2(-9, -12), about -2.498, is the heading from (9, 0, 12) to the origin. For a turn
        // about y alone, 2·Atan2(y, w) gives the angle; LookRotation of (-9, 0, -12) gives y ≈
        // 0.949 and w ≈ -0.316, so 3.785, and subtracting 2π gives -2.498.
        Assert.Equal(Math.Atan2(-9, -12), 2 * Math.Atan2(rotation.y, rotation.w) - 2 * Math.PI, 3);
    }

    [Fact]
    public void DeathClipsStopTheWalkAndTheAgent()
    {
        Start(1);
        GameObject soldier = GameObject.Find("Soldier");
        foreach (string death in new[] { "Daying_on_belt", "Die_knocked_backward" })
        {
            soldier.animation.AddClip(new AnimationClip { length = 2 }, death);
            // Layer 2 differs from walk's layer 0, so Play itself does not stop walk; the frame
            // after each Play shows what the AI does.
            soldier.animation[death].layer = 2;
        }
        soldier.animation.Play("Daying_on_belt");
        Engine.Frame();
        Assert.False(soldier.animation.IsPlaying("walk"));
        soldier.animation.Play("Die_knocked_backward");
        Engine.Frame();
        Assert.False(soldier.GetComponent<NavMeshAgent>().enabled);
        Assert.False(soldier.animation.IsPlaying("walk"));
        // The agent logs this error when SetDestination is called while it is disabled, so its
        // absence shows the AI no longer asks it to move.
        Assert.DoesNotContain("SetDestination", Log);
    }

    [Fact]
    public void EnemySoundUnmutesTheEnemyFireSound()
    {
        Start(1);
        GameObject.Find("Soldier").SendMessage("EnemySound");
        Assert.False(GameObject.Find("EnemyFireSound").audio.mute);
    }

    [Fact]
    public void AdMobRequestsTheInterstitialAndDisplaysItOnce()
    {
        Start(0);
        Engine.Wait(1);
        Assert.Contains("AdMob: interstitial requested for YOUR_ADMOB_INTERSTITIAL_UNIT_ID", Log);
        Assert.Equal(1, Count("displayed"));
    }

    [Fact]
    public void ChartboostInitsAndShowsAgainWhenEscapeIsReleased()
    {
        Start(0);
        Assert.Contains("Chartboost: init app YOUR_CHARTBOOST_APP_ID, signature YOUR_CHARTBOOST_APP_SIGNATURE", Log);
        Assert.Equal(1, Count("Chartboost: interstitial shown at Default"));
        // Key runs a press frame and a release frame, and one more showing must come out of them.
        Engine.Key(KeyCode.Escape);
        Assert.Equal(2, Count("Chartboost: interstitial shown at Default"));
    }

    [Fact]
    public void HeyzapStartsWithoutOptionsAndShowsAnInterstitial()
    {
        Start(0);
        Assert.Contains("Heyzap: start YOUR_HEYZAP_PUBLISHER_ID, options " + HeyzapAds.FLAG_NO_OPTIONS + "\n", Log);
        Assert.Contains("Heyzap: interstitial shown, tag ''", Log);
    }

    [Fact]
    public void LeadboltLoadsADisplayAdWhenTheModuleFails()
    {
        Start(0);
        Assert.DoesNotContain("Leadbolt", Log);
        GameObject.Find("Leadbolt").SendMessage("onModuleFailedEvent");
        // EndsWith checks that these three lines are the last ones logged, in this order.
        Assert.EndsWith("Leadbolt: section YOUR_LEADBOLT_SECTION_ID, type " + AdController.TYPE_DISPLAY + "\nLeadbolt: ad cached for section YOUR_LEADBOLT_SECTION_ID\nLeadbolt: ad loaded for section YOUR_LEADBOLT_SECTION_ID\n", Log);
    }
}
