/*
 * Records from the first listed microphone into a looping 44100 Hz clip and shows the take's
 * progress and input level on NGUI widgets by moving one anchor of each. When the take finishes,
 * it trims the silence, fades the ends and plays the result on the target's AudioSource. Callers
 * start a take with Init and may end it with FinishRec. Update also ends it after V_time_max
 * seconds or, if V_timeout is non-zero, after that many seconds of input quieter than
 * V_timeout_vol. FinishRec calls StopListening, which clears isRecording, then CutClip, which
 * builds clip from the microphone buffer _clip.
 */
using UnityEngine;

public class LAFM_MainScr : MonoBehaviour
{
    /// <summary>
    /// Short-peak level from GetMicrophoneData, between 0 and 1, decaying by 0.01 per frame.
    /// </summary>
    public float V_vol_level_sv
    {
        get
        {
            return V_vol_level;
        }
    }
    public bool isVolAnalyze;
    private float V_vol_level;
    public GameObject Obj_VolAnalyze;
    public E_lafm_side Ev_side_VolAnalyze;

    public bool isProgressBar;
    public GameObject Obj_ProgressBar;
    public E_lafm_side Ev_side_ProgressBar;
    private float V_time;

    //mic
    private int V_samp_pass;
    /// <summary>
    /// Converts between seconds and a sample count at 44100 samples per second: setting 0.5 stores
    /// 22050.
    /// </summary>
    public float V_samp_pass_sv
    {
        get
        {
            return (float)V_samp_pass / 44100;
        }
        set
        {
            V_samp_pass = (int)(value * 44100);
        }
    }
    private int V_samp_smooth_start;
    public float V_samp_smooth_start_sv
    {
        get
        {
            return (float)V_samp_smooth_start / 44100;
        }
        set
        {
            V_samp_smooth_start = (int)(value * 44100);
        }
    }
    private int V_samp_smooth_fin;
    public float V_samp_smooth_fin_sv
    {
        get
        {
            return (float)V_samp_smooth_fin / 44100;
        }
        set
        {
            V_samp_smooth_fin = (int)(value * 44100);
        }
    }

    private bool isRecording;
    public bool isRecording_sv
    {
        get
        {
            return isRecording;
        }
    }
    /// <summary>
    /// clip holds the trimmed take handed to the target; _clip is the raw looping buffer written by
    /// the microphone.
    /// </summary>
    private AudioClip clip;
    private AudioClip _clip;
    private GameObject Obj_target;


    private bool micIn;
    private string deviceName;

    private int position;
    private int start_pos;
    private int end_pos;
    /// <summary>
    /// Peak-hold RMS level of the last sample_size samples, refreshed each frame while recording
    /// and read by the silence timeout.
    /// </summary>
    public float average_volume;

    public float V_fixed_time_set;
    private float V_fixed_time;

    public float V_time_max = 15;
    public int sample_size = 712;
    public float V_timeout;
    private float V_timeout_step;
    public float V_timeout_vol = 0.1f;

    public float V_max_mic_volume;

    /// <summary>
    /// Returns false without changes while a take is running or when no microphone is found.
    /// Otherwise it replaces the target and any widgets passed in, and starts a new take.
    /// </summary>
    public bool Init(GameObject Obj, float V_fix_time = -1, GameObject Obj_progress_bar = null, GameObject Obj_volAn = null)
    {
        // Only the default -1 loads V_fixed_time from V_fixed_time_set; any other value leaves it
        // unchanged.
        if (V_fix_time == -1)
        {
            V_fixed_time = V_fixed_time_set;
        }
        if (!isRecording)
        {
            if (InitMicro())
            {

				Obj_target = Obj;
                if (Obj_progress_bar != null)
                {
                    Obj_ProgressBar = Obj_progress_bar;
                }
                if (Obj_volAn != null)
                {
                    Obj_VolAnalyze = Obj_volAn;
                }
				
                // Each direction sets the bar's moving anchor to the 20% mark; Update then
                // stretches it to 100% over V_time_max.
                if (isProgressBar && Obj_ProgressBar != null)
                {
                    if (Ev_side_ProgressBar == E_lafm_side.Left_right)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().rightAnchor.relative = 0.2f;
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Right_left)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().leftAnchor.relative = 0.8f;
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Down_up)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().topAnchor.relative = 0.2f;
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Up_down)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().bottomAnchor.relative = 0.8f;
                    }
                    Obj_ProgressBar.GetComponent<UIWidget>().alpha = 1;
                }


                position = 0;
                // The previous take's microphone clip is no longer read, so it is released.
                if (_clip != null) Destroy(_clip);
                // The buffer loops and its length is V_time_max truncated to whole seconds: 15
                // gives 661500 samples.
                _clip = Microphone.Start(deviceName, true, (int)V_time_max, 44100);
				isRecording = true;
                V_time = Time.time;
                return true;
            }
        }
        return false;
    }

    public void FinishRec()
    {
        if (isRecording)
        {
            // With no target set, the call does nothing and the take keeps running.
            if (Obj_target != null)
            {
                StopListening();
                CutClip();
                // If CutClip found no non-zero sample, clip is left as it was, so the previous
                // take, or null, is assigned.
                Obj_target.audio.clip = clip;
                if (isProgressBar && Obj_ProgressBar != null)
                {
                    Obj_ProgressBar.GetComponent<UIWidget>().alpha = 0;
                }
                Debug.Log("Finished");
                Obj_target.audio.Play();
            }
        }
    }

    public bool InitMicro()
    {
        micIn = false;
        isRecording = false;
        // Always uses the first device; its name is also passed to Microphone.GetPosition and
        // Microphone.End later.
        if (Microphone.devices.Length != 0)
        {
            micIn = true;
            deviceName = Microphone.devices[0];
            Debug.Log(deviceName);
        }
        else
        {
            micIn = false;
            Debug.Log("Microphone not Connected");
        }
        // Starts the silence clock at the beginning of the take.
        if (V_timeout != 0)
        {
            V_timeout_step = Time.time;
        }
        V_max_mic_volume = 0;
        return micIn;
    }


    
    private void Update()
    {
        // Outside a take the meter follows V_vol_level. During a take, the block further down
        // overwrites the same anchor with average_volume in the same frame.
        if (isVolAnalyze && Obj_VolAnalyze != null)
        {
            if (Ev_side_VolAnalyze == E_lafm_side.Left_right)
            {
                Obj_VolAnalyze.GetComponent<UIWidget>().rightAnchor.relative = V_vol_level;
            }
            if (Ev_side_VolAnalyze == E_lafm_side.Right_left)
            {
                Obj_VolAnalyze.GetComponent<UIWidget>().leftAnchor.relative = 1 - V_vol_level;
            }
            if (Ev_side_VolAnalyze == E_lafm_side.Down_up)
            {
                Obj_VolAnalyze.GetComponent<UIWidget>().topAnchor.relative = V_vol_level;
            }
            if (Ev_side_VolAnalyze == E_lafm_side.Up_down)
            {
                Obj_VolAnalyze.GetComponent<UIWidget>().bottomAnchor.relative = 1 - V_vol_level;
            }
        }
        // V_vol_level sinks toward zero each frame and is pushed up again by GetMicrophoneData, so
        // the value reflects recent peaks.
        if (V_vol_level > 0)
        {
            V_vol_level -= 0.01f;
        }
        if (isRecording)
        {
            // Reaching the time limit ends the take even if no button called FinishRec.
            if (Time.time - V_time > V_time_max)
            {
                FinishRec();
            }
            else
            {
                if (isProgressBar && Obj_ProgressBar != null)
                {
                    if (Ev_side_ProgressBar == E_lafm_side.Left_right)
                    {
                        // The elapsed share of V_time_max maps onto 0.2 to 1.0: 7.5 s of 15 gives
                        // 0.2 + 0.8 × 0.5 = 0.6.
                        Obj_ProgressBar.GetComponent<UIWidget>().rightAnchor.relative = 0.2f + 0.8f * ((Time.time - V_time) / V_time_max);
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Right_left)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().leftAnchor.relative = 1 - (0.2f + 0.8f * ((Time.time - V_time) / V_time_max));
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Down_up)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().topAnchor.relative = 0.2f + 0.8f * ((Time.time - V_time) / V_time_max);
                    }
                    if (Ev_side_ProgressBar == E_lafm_side.Up_down)
                    {
                        Obj_ProgressBar.GetComponent<UIWidget>().bottomAnchor.relative = 1 - (0.2f + 0.8f * ((Time.time - V_time) / V_time_max));
                    }
                }
            }
            // The silence timeout below reads average_volume too, so it is measured for either.
            if (isVolAnalyze || V_timeout != 0)
            {
                position = Microphone.GetPosition(deviceName);
                // Reads the sample_size samples just behind the write position; a negative start
                // is wrapped to the end of the looping buffer.
                int startPosition = position - sample_size;
                if (startPosition < 0)
                {
                    startPosition += _clip.samples;
                }
                float[] waveData = new float[sample_size];

                _clip.GetData(waveData, startPosition);
                float levelMax = 0;
                for (int i = 0; i < sample_size; ++i)
                {
                    levelMax += waveData[i] * waveData[i];
                }
                // RMS is mapped as 20·log10(rms + 1) and capped at 1: an RMS of 0.1 gives about
                // 0.83, and anything above about 0.122 reaches the cap.
                float level = Mathf.Log10(Mathf.Sqrt(levelMax / sample_size) + 1) * 20;
                if (level > 1)
                {
                    level = 1;
                }
                // Rises at once to a louder reading but falls by only 0.01 per frame, never below
                // 0.
                if (average_volume < level)
                {
                    average_volume = level;
                }
                else
                {
                    average_volume -= 0.01f;
                    if (average_volume < 0)
                    {
                        average_volume = 0;
                    }
                }

                if (isVolAnalyze && Obj_VolAnalyze != null)
                {
                    if (Ev_side_VolAnalyze == E_lafm_side.Left_right)
                    {
                        Obj_VolAnalyze.GetComponent<UIWidget>().rightAnchor.relative = average_volume;
                    }
                    if (Ev_side_VolAnalyze == E_lafm_side.Right_left)
                    {
                        Obj_VolAnalyze.GetComponent<UIWidget>().leftAnchor.relative = 1 - average_volume;
                    }
                    if (Ev_side_VolAnalyze == E_lafm_side.Down_up)
                    {
                        Obj_VolAnalyze.GetComponent<UIWidget>().topAnchor.relative = average_volume;
                    }
                    if (Ev_side_VolAnalyze == E_lafm_side.Up_down)
                    {
                        Obj_VolAnalyze.GetComponent<UIWidget>().bottomAnchor.relative = 1 - average_volume;
                    }
                }
            }

            // Tracks the loudest average_volume of the take; InitMicro resets it to 0.
            if (V_max_mic_volume < average_volume)
            {
                V_max_mic_volume = average_volume;
            }

            if (V_timeout != 0)
            {
                // The clock restarts on every loud frame, so only an unbroken quiet stretch longer
                // than V_timeout seconds ends the take.
                if (average_volume < V_timeout_vol)
                {
                    if (Time.time - V_timeout_step > V_timeout)
                    {
                        FinishRec();
                    }
                }
                else
                {
                    V_timeout_step = Time.time;
                }
            }
        }
        // Checked again because FinishRec above may have ended the take this frame, and then no
        // reading is done.
        if (isRecording)
        {
            GetMicrophoneData();
        }

    }

    public void StopListening()
    {
        if (isRecording)
        {
            Microphone.End(deviceName);
            isRecording = false;
        }
    }

    /// <summary>
    /// Uses the first non-zero sample as start. For end it takes the first zero sample past index
    /// 100 that is followed only by zeros, which is where the unwritten part of the looping buffer
    /// begins. If there is no such zero, the copy runs to the end of the buffer.
    /// </summary>
    private void CutClip()
    {
        int start = -1;
        int end = -1;
        float[] recordedData = new float[_clip.samples * _clip.channels];
        _clip.GetData(recordedData, 0);
        for (int i = 0; i < recordedData.Length; ++i)
        {
            if (recordedData[i] != 0)
            {
                if (start == -1)
                {
                    start = i;
                }
            }
            else
            {
                if (start != -1)
                {
                    if (i > 100)
                    {
                        float nextNonZero = 0;
                        for (int n = 0; i + n < recordedData.Length; ++n)
                        {
                            if (recordedData[i + n] != 0)
                            {
                                nextNonZero = recordedData[i + n];
                                break;
                            }
                        }
                        if (nextNonZero == 0)
                        {
                            end = i;
                            break;
                        }
                    }
                }
            }
        }
        if (start != -1)
        {
            if(end == -1)
            {
                end = recordedData.Length;
            }
            float[] waveData = new float[end - start];

            for (int i = 0; i < waveData.Length; ++i)
            {
                waveData[i] = recordedData[start + i];
                // The first 2500 samples are silenced and the next 15000 ramp up linearly: at i =
                // 10000 the factor is 1 − 7500/15000 = 0.5.
                if (i < 2500)
                {
                    waveData[i] = 0;
                }
                else
                {
                    if(i < 15000 + 2500)
                    {
                        waveData[i] = waveData[i] * (1 - ((float)(15000 - (i - 2500)) / 15000));
                    }
                }
                // The last 5000 samples fade out linearly: 2500 samples before the end, the factor
                // is 0.5.
                if (i > waveData.Length - 5000)
                {
                    waveData[i] = waveData[i] * (((float)waveData.Length - i) / 5000);
                }
            }
            // The trimmed clip keeps the channel count and frequency of the recording, and
            // replaces the previous take, which is released.
            if (clip != null) Destroy(clip);
            clip = AudioClip.Create("NewClip", waveData.Length, _clip.channels, _clip.frequency, false, false);
            clip.SetData(waveData, 0);
        }
    }

    /// <summary>
    /// Takes the largest squared sample among the last 128, times 10 and capped at 1: a sample of
    /// 0.2 gives 0.04 × 10 = 0.4. V_vol_level only rises here; the decay happens in Update.
    /// </summary>
    private void GetMicrophoneData()
    {
        int dec = 128;
        float[] waveData = new float[dec];
        // Near the start of the buffer the window is clamped to 0 instead of wrapping.
        int startPosition = Microphone.GetPosition(deviceName) - (dec + 1);
        if(startPosition < 0)
        {
            startPosition = 0;
        }
        _clip.GetData(waveData, startPosition);
        float levelMax = 0;
        for (int i = 0; i < dec; ++i)
        {
            float wavePeak = waveData[i] * waveData[i];
            if (levelMax < wavePeak)
            {
                levelMax = wavePeak;
            }
        }
        levelMax = levelMax * 10;
        if (levelMax > 1)
        {
            levelMax = 1;
        }
        if (V_vol_level < levelMax)
        {
            V_vol_level = levelMax;
        }
    }


}
