/*
 * Drives the voice recording feature through scripted Run calls, feeding microphone input built by
 * Wav and pressing the record button. The tests then check the clip left on Cat_head's
 * AudioSource, the UI widget anchors and the main screen's recording flag. Take and Peak read and
 * measure that clip's samples.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class VoiceTests : GameTest
{
    static float[] Take()
    {
        // Reads whichever clip Cat_head holds at call time.
        AudioClip clip = Get<AudioSource>("Cat_head").clip;
        var data = new float[clip.samples];
        clip.GetData(data, 0);
        return data;
    }

    /// <summary>
    /// Returns the largest absolute sample in the range from inclusive to to exclusive; an empty
    /// range makes Max throw.
    /// </summary>
    static float Peak(float[] data, int from, int to) { return data.Skip(from).Take(to - from).Max(Math.Abs); }

    [Fact]
    public void RecordingPlaysTheTrimmedTakeOnTheCatAndNeedsAMicrophone()
    {
        // With no mic command, pressing record only logs this message and leaves the flag false.
        Assert.Contains("Microphone not Connected", Run("press RecordButton", "wait 0.5"));
        Assert.False(Get<LAFM_MainScr>("UI Root").isRecording_sv);
        string take = Run("mic " + Wav(0.5, 1), "press RecordButton", "wait 2", "press RecordButton");
        Assert.Contains("Cat_head: plays NewClip (1.00 s)", take);
        // The first 2500 samples must be exact zeros.
        Assert.Equal(0, Peak(Take(), 0, 2500));
        Assert.True(Peak(Take(), 20000, 21000) > 0.45);
    }

    [Fact]
    public void CutClipTrimsSilenceAndFadesBothEnds()
    {
        Run("mic " + Wav(0.5, 1, 0.5), "press RecordButton", "wait 2", "press RecordButton");
        float[] take = Take();
        Assert.Equal(44098, take.Length);
        Assert.InRange(Peak(take, 9950, 10050), 0.24, 0.26);
        Assert.True(Peak(take, 30000, 31000) > 0.45);
        // The tail must be faded down but not fully silent.
        Assert.InRange(Peak(take, take.Length - 1000, take.Length), 0.001, 0.11);
    }

    [Fact]
    public void VolumeMeterFollowsLoudnessAndSilenceEndsTheTake()
    {
        Run("mic " + Wav(0.8, 2), "press RecordButton", "wait 0.5");
        Assert.InRange(Get<UIWidget>("VolumeMeter").rightAnchor.relative, 0.98, 1);
        Assert.InRange(Get<UIWidget>("ProgressBar").rightAnchor.relative, 0.22, 0.23);
        Scene.Open();
        Run("mic " + Wav(0.01, 2), "press RecordButton", "wait 0.5");
        Assert.InRange(Get<UIWidget>("VolumeMeter").rightAnchor.relative, 0.05, 0.07);
        Scene.Open();
        // Lowering the timeout to 1 lets silent input end the take within the 1.5 s wait.
        Get<LAFM_MainScr>("UI Root").V_timeout = 1;
        string log = Run("mic " + Wav(0, 3), "press RecordButton", "wait 1.5");
        Assert.Contains("Finished", log);
        Assert.DoesNotContain("Cat_head: plays", log);
        Assert.False(Get<LAFM_MainScr>("UI Root").isRecording_sv);
        Scene.Open();
        Get<LAFM_MainScr>("UI Root").V_timeout = 1;
        // With volume analysis off, the same timeout no longer stops recording.
        Get<LAFM_MainScr>("UI Root").isVolAnalyze = false;
        Run("mic " + Wav(0.5, 3), "press RecordButton", "wait 1.5");
        Assert.True(Get<LAFM_MainScr>("UI Root").isRecording_sv);
    }

    [Fact]
    public void LoopButtonShowsOnceATakeExistsAndLoopsIt()
    {
        Run("wait 1", "press LoopButton");
        // Before any take exists, the button stays invisible and pressing it leaves loop off.
        Assert.Equal(0, Alpha("LoopButton"));
        Assert.False(Get<AudioSource>("Cat_head").loop);
        Run("mic " + Wav(0.5, 1), "press RecordButton", "wait 1", "press RecordButton", "wait 2");
        Assert.True(Alpha("LoopButton") >= 0.95f);
        Run("press LoopButton", "wait 0.1");
        Assert.True(Get<AudioSource>("Cat_head").loop);
        Assert.Equal("Loop_on", Get<UITexture>("LoopButton").mainTexture.name);
    }
}
