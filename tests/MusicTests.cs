/*
 * Plays the piano, xylophone, backing tracks and sound button through commands and checks the
 * lines the audio sources print. Pooled sounders are told apart by name, the copies carrying
 * (Clone). The piano tests also call its set-up and play methods directly to check key binding,
 * key textures and how the player pool is reused.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
    [Fact]
    public void PianoPlaysByTouchAndKeyboardAndIsMutedWhileRecording()
    {
        // A press then a release on the first key collider is expected to start Note_C, 1.50 s
        // long, on the first sounder and then stop it.
        string touch = Run("wait 0.1", "press 12Keys_key_collider1#0", "release 12Keys_key_collider1#0");
        Assert.Contains("12Keys_sounder_element: plays Note_C (1.50 s)", touch);
        Assert.Contains("12Keys_sounder_element: stops", touch);
        // S and W are expected to play on a copied sounder, so the first sounder is not the only
        // player.
        string keys = Run("key S", "keyup S", "key W");
        Assert.Contains("12Keys_sounder_element(Clone): plays Note_D ", keys);
        Assert.Contains("12Keys_sounder_element(Clone): stops", keys);
        Assert.Contains("12Keys_sounder_element(Clone): plays Note_C# ", keys);
        Assert.Equal("A", Get<UILabel>("Label_1").text);
        Assert.Equal("W", Get<UILabel>("Label_2").text);
        Assert.Equal(1, Get<AudioSource>("12Keys_sounder_element").volume);
        // A one-second tone of amplitude 0.5 is fed to the microphone before recording, and the
        // piano's volume is expected to drop from 1 to 0.
        Run("mic " + Wav(0.5, 1), "press RecordButton", "wait 0.1");
        Assert.Equal(0, Get<AudioSource>("12Keys_sounder_element").volume);
    }

    [Fact]
    public void PianoSetUpChangesWhatKeysAnswerToPlayAndShow()
    {
        Run("wait 0.1");
        var piano = Get<A12KeysScr>("A12Keys");
        var clips = new AudioClip[12];
        for (int i = 0; i < 12; i++) clips[i] = AudioClip.Create("New_" + i, 44100, 1, 44100, false, false);
        var textures = new Texture[8];
        for (int i = 0; i < 8; i++) textures[i] = new Texture("T" + i, 8, 8);
        // Setting isLoops before the first frame was expected to make every sounder loop; here the
        // keys, clips and textures are replaced and the old Note_ clips must no longer play.
        piano.Update_keyboards(new[] { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.N, KeyCode.M, KeyCode.Q, KeyCode.R, KeyCode.I, KeyCode.O, KeyCode.P });
        piano.Update_key_sounds(clips);
        piano.Update_key_textures(textures);
        string played = Run("key A", "key Z");
        Assert.Contains("plays New_3 ", played);
        Assert.DoesNotContain("Note_", played);
        Assert.Equal("Z", Get<UILabel>("Label_1").text);
        // The first key shows texture 0 while Z is held and texture 1 after it is released.
        Assert.Equal(textures[0], Get<UITexture>("12Keys_key(Clone)#0").mainTexture);
        Run("keyup Z");
        Assert.Equal(textures[1], Get<UITexture>("12Keys_key(Clone)#0").mainTexture);
    }

    [Fact]
    public void PianoPoolGoesRoundAndStopsEveryPlayerOfTheNote()
    {
        var piano = Get<A12KeysScr>("A12Keys");
        piano.isLoops = true;
        Run("wait 0.1");
        Assert.All(Engine.Objects.Where(g => g.name.StartsWith("12Keys_sounder_element")), g => Assert.True(g.audio.loop));
        AudioClip c = piano.Keys_sounds[0], d = piano.Keys_sounds[2];
        // Twelve plays of c and one of d: d is expected to take over the first sounder, so
        // stopping c prints 11 stops, not 12, and the first sounder keeps playing d.
        for (int i = 0; i < 12; i++) piano.Play_sound(c);
        piano.Play_sound(d);
        string stopped = Capture(() => piano.Stop_sound(c));
        Assert.Equal(11, Regex.Matches(stopped, "stops").Count);
        Assert.Equal(d, Get<AudioSource>("12Keys_sounder_element").clip);
        Assert.True(Get<AudioSource>("12Keys_sounder_element").isPlaying);
    }

    [Fact]
    public void XylophonePlaysOnPressAndSlideAndRefusesAMissingNote()
    {
        // Bar_1 is pressed and Bar_3 is slid over, giving exactly two plays; release and out play
        // nothing, and Bar_8 is expected to give the Russian error line instead of a sound.
        string played = Run("wait 0.1", "press Bar_1", "release Bar_1", "over Bar_3", "out Bar_3", "press Bar_8");
        Assert.Contains("Xylo_sounder(Clone): plays Xylo_C ", played);
        Assert.Contains("Xylo_sounder(Clone): plays Xylo_E ", played);
        Assert.Contains("Нет такого звука!", played);
        Assert.Equal(2, Regex.Matches(played, "plays").Count);
    }

    [Fact]
    public void OneBackingTrackPlaysAtATime()
    {
        Assert.Contains("Track_1: plays Track_1", Run("press Track_1", "wait 0.5"));
        // Pressing the second track is expected to stop the first one, so only one track plays.
        string switched = Run("press Track_2", "wait 0.5");
        Assert.Contains("Track_2: plays Track_2", switched);
        Assert.Contains("Track_1: stops", switched);
        Assert.False(Get<AudioSource>("Track_1").isPlaying);
    }

    [Fact]
    public void SoundButtonPlaysItsClip()
    {
        Assert.Contains("SoundButton: plays Meow (0.80 s)", Run("press SoundButton"));
        // Releasing the button must not play the clip again.
        Assert.DoesNotContain("plays", Run("release SoundButton"));
    }
}
