// Builds the game's scene in code, as the engine loads it from the scene file: every script of
// src/ on objects named and nested as the scripts look them up, with its inspector fields set.
// Clips are blank placeholder clips of a set length and textures blank placeholders.
using CustomCode;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// The twelve note names from C to B; element i names the clips of note i, as in Xylo_C or
    /// Note_C#.
    /// </summary>
    static readonly string[] Notes = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

    /// <summary>Starts the game afresh on its scene, level 1, on a 640x960 screen.</summary>
    public static void Open()
    {
        // The size is set before the build, which reads it for BG_texture: 640x960.
        Screen.width = 640;
        Screen.height = 960;
        Screen.orientation = ScreenOrientation.Portrait;
        // Engine.Open drops the old objects and runs this builder for level 1, so every call to
        // Open starts afresh.
        Engine.Levels[1] = Build;
        Engine.Open(1);
    }

    static void Build()
    {
        // UI Root is the only top-level object made here, and every other object goes under it;
        // the order objects are made in is the order Commands.Find counts NAME#N in.
        GameObject root = Obj("UI Root", null);
        MainGameScript main = Add<MainGameScript>(root);
        LAFM_MainScr lafm = Add<LAFM_MainScr>(root);
        Add<Localization>(root);
        Add<ConfigParserNGUI>(root);
        Add<FullScreenBannerCustom>(root);
        // The Shutter clip lasts 0.4 s, which is 17640 samples at 44100 Hz.
        Audio(root, Clip("Shutter", 0.4f));
        main.Splash = Widget("Splash", root, 0);
        lafm.isVolAnalyze = true;
        lafm.Obj_VolAnalyze = Widget("VolumeMeter", root, 1);
        lafm.isProgressBar = true;
        lafm.Obj_ProgressBar = Widget("ProgressBar", root, 0);
        // Sized to the screen, 640x960 here; the screen command resizes it the same way.
        UIWidget bg = Widget("BG_texture", root, 1).GetComponent<UIWidget>();
        bg.width = Screen.width;
        bg.height = Screen.height;
        Add<MainAnchorScr>(Widget("MainColumn", root, 1));

        GameObject black = Obj("BlackPanel", root);
        Add<BlackPanelScr>(black);
        Add<BlackPanel_dop>(black);
        Widget("Black", black, 0);
        main.Obj_black = black;

        GameObject sliders = Obj("SliderSystem_Main", root);
        SliderSystem_Main system = Add<SliderSystem_Main>(sliders);
        // Every slot is blanked first, because the array lengths come from SliderSystem_Main; only
        // slot 0 is then filled.
        for (int a = 0; a < system.V_name.Length; a++) system.V_name[a] = system.V_SaveTo[a] = string.Empty;
        system.V_name[0] = system.V_SaveTo[0] = "Volume";
        // Slot 0 gets x 0, y 100 and z 80.
        system.V_min_max_start[0] = new Vector3(0, 100, 80);

        // Home, state 0.
        GameObject downer = Panel("DownerPanel", root, false, -100, true, "DownerBar");
        Panel("UpperPanel", root, false, 180, true, "UpperBar");
        GameObject left = Panel("Leftpanel", root, true, -150, true, "LeftBar");
        GameObject right = Panel("Rightpanel_13", root, true, 250, true, "RightBar");
        // Each DownerButtons gets the state it leads to: PlayGame_1 the mini-game (3),
        // PianoButton_2 the piano (2) and XylophoneButton the xylophone (1).
        Button(downer, "PlayGame_1", 3);
        Button(downer, "PianoButton_2", 2);
        Button(downer, "XylophoneButton", 1);
        Button(downer, "PhotoButton", 12);

        GameObject cat = Obj("Cat", root);
        cat.transform.localPosition = new Vector3(0, -111, 0);
        // The head's AudioSource starts with no clip; Purr is played by PlayOneShot, so it does
        // not take audio.clip.
        GameObject head = Add<UITexture>(Obj("Cat_head", cat)).gameObject;
        Audio(head, null);
        Add<CatSpeakingScr>(head).Snd_clos = Clip("Purr", 1.2f);

        GameObject record = Widget("RecordButton", left, 1);
        Audio(record, null);
        // The recorder is linked to UI Root, which holds LAFM_MainScr, and to the cat's head.
        LAFM_ButtonSample recorder = Add<LAFM_ButtonSample>(record);
        recorder.Obj_LAFM = root;
        recorder.Obj_target = head;
        UITexture loop = Add<UITexture>(Obj("LoopButton", left));
        loop.mainTexture = Tex("Loop_off");
        // Hidden at the start, with alpha 0 and the off texture; Tex_on holds the other look.
        loop.alpha = 0;
        Add<LoopButtonScript>(loop.gameObject).Tex_on = Tex("Loop_on");
        // Each costume button dresses one slot under Cat, and both Hat and Glasses take two
        // textures.
        Costume(left, "HatButton", Add<UITexture>(Obj("Hat", cat)).gameObject, "Hat", "Hat_red", "Hat_blue");
        Costume(left, "GlassesButton", Add<UITexture>(Obj("Glasses", cat)).gameObject, string.Empty, "Glasses_round", "Glasses_star");
        GameObject sound = Widget("SoundButton", left, 1);
        Audio(sound, Clip("Meow", 0.8f));
        Add<PlaySoundScr>(sound);
        BlackPanel_GoTo exit = Add<BlackPanel_GoTo>(Widget("ExitButton", left, 1));
        exit.Obj_black = black;
        exit.SceneNum = -2;

        GameObject slider = Widget("VolumeSlider", right, 1);
        // Width 200 sets the drag scale: SliderMainScript moves Value by the drag over the width,
        // so "drag VolumeSlider 50" adds 0.25, and Value stays between 0 and 1.
        slider.GetComponent<UIWidget>().width = 200;
        Add<SliderMainScript>(slider);
        SliderWithButtonAdapter adapter = Add<SliderWithButtonAdapter>(slider);
        adapter.Obj_slider_main = sliders;
        GameObject caught = Obj("Caught", Obj("Basket", right));
        Add<BallCaptureScr>(caught);
        // The three items lie on a diagonal, at (0,0), (40,-60) and (80,-120).
        for (int i = 0; i < 3; i++) Widget("Item_" + (i + 1), caught, 1).transform.localPosition = new Vector3(40 * i, -60 * i, 0);

        // The xylophone, state 1, with the panels it shares with the piano.
        GameObject xylophone = Panel("DownerPanel2_4", root, false, -100, false, "XylophoneBar");
        QsilophoneMain bars = Add<QsilophoneMain>(xylophone);
        // One clip per note, from Xylo_C on, each lasting 1 s, for every Snd_q slot.
        for (int i = 0; i < bars.Snd_q.Length; i++) bars.Snd_q[i] = Clip("Xylo_" + Notes[i], 1);
        bars.Obj_sounder = Obj("Xylo_sounder", Obj("Xylo_sounders", xylophone));
        Audio(bars.Obj_sounder, null);
        // Its grandparent is XylophoneBar, which holds no A12KeysScr, so A12KeysSounderScr finds
        // none and leaves this source's volume, pitch and pan as they are.
        Add<A12KeysSounderScr>(bars.Obj_sounder);
        GameObject row = Obj("Row", Obj("Bars", xylophone));
        int[] notes = { 0, 2, 4, 5, 7, 9, 11, 12 };
        for (int i = 0; i < notes.Length; i++)
        {
            UITexture bar = Add<UITexture>(Obj("Bar_" + (i + 1), row));
            bar.mainTexture = Tex("Bar_off");
            QsilophoneKey key = Add<QsilophoneKey>(bar.gameObject);
            key.Tex_on = Tex("Bar_on");
            // Bar_1 to Bar_8 get V_snd 0, 2, 4, 5, 7, 9, 11 and 12 in turn, so Bar_3 gets 4.
            key.V_snd = notes[i];
        }
        // BackButton leads to state 0, the home screen; the mini-game later takes this same object
        // as Obj_back.
        GameObject back = Button(Panel("Leftpanel2_5", root, true, -150, false, "LeftBar2"), "BackButton", 0);
        GameObject tracks = Obj("TrackRow", Obj("TrackBox", Panel("Rightpanel2_12", root, true, 250, false, "TracksBar")));
        for (int i = 1; i <= 3; i++)
        {
            UITexture track = Add<UITexture>(Obj("Track_" + i, tracks));
            track.mainTexture = Tex("Track_off");
            // Each track has its own clip of 8 s, which is 352800 samples.
            Audio(track.gameObject, Clip("Track_" + i, 8));
            Add<PianoLoopButton>(track.gameObject).Tex_on = Tex("Track_on");
        }

        // The piano, state 2.
        GameObject piano = Obj("A12Keys", Panel("DownerPanel3_6", root, false, -100, false, "PianoBar"));
        UIWidget bg2 = Widget("BG_texture2", root, 1).GetComponent<UIWidget>();
        // The top and bottom anchors are both offset by -148.
        bg2.topAnchor.absolute = bg2.bottomAnchor.absolute = -148;
        Widget("A12Keys_BG", root, 0);
        A12KeysScr keys = Add<A12KeysScr>(piano);
        keys.isKeyboard_test = true;
        for (int i = 0; i < 12; i++) keys.Keys_sounds[i] = Clip("Note_" + Notes[i], 1.5f);
        keys.Tex_white_left_off = Tex("White_left_off");
        keys.Tex_white_left_on = Tex("White_left_on");
        keys.Tex_white_middle_off = Tex("White_middle_off");
        keys.Tex_white_middle_on = Tex("White_middle_on");
        keys.Tex_white_right_off = Tex("White_right_off");
        keys.Tex_white_right_on = Tex("White_right_on");
        keys.Tex_black_off = Tex("Black_off");
        keys.Tex_black_on = Tex("Black_on");
        // 12Keys_key, under 12Keys_anchor, carries the key scripts and has two collider children
        // below it.
        GameObject template = Obj("12Keys_key", Widget("12Keys_anchor", piano, 1));
        Add<UITexture>(template);
        Add<A12KeysKeyScr>(template);
        Add<A12KeysKeyboard>(template);
        for (int i = 1; i <= 2; i++)
        {
            GameObject collider = Obj("12Keys_key_collider" + i, template);
            Add<UISprite>(collider);
            Add<A12KeysColliderScr>(collider);
        }
        GameObject sounder = Obj("12Keys_sounder_element", Obj("12Keys_sounder_anchor", piano));
        Audio(sounder, null);
        // Its grandparent is A12Keys, so A12KeysSounderScr finds the A12KeysScr there and follows
        // its volume, pitch and pan on each Update.
        Add<A12KeysSounderScr>(sounder);
        GameObject help = Obj("12Keys_anchor_HelpPanel", Widget("12Keys_anchor_Help", piano, 1));
        for (int i = 1; i <= 12; i++) Add<UILabel>(Obj("Label_" + i, help));

        // The mini-game, state 3.
        GameObject game = Panel("DownerPanel4_10", root, false, -100, false, "alpha");
        GameObject scores = Panel("UpperPanel4_8", root, false, 180, false, "ScoreBar");
        Widget("BG_texture3", root, 0);
        // MainGameScript gets the widget that Panel returned, not the panel itself.
        main.MiniGameObj = game;
        Audio(game, null);
        MiniGameScr mini = Add<MiniGameScr>(game);
        // Music clips of 60 s each fill every Snd_m slot.
        for (int i = 0; i < mini.Snd_m.Length; i++) mini.Snd_m[i] = Clip("Music_" + (i + 1), 60);
        mini.Obj_timer_label = Label("TimerLabel", game);
        mini.Obj_timer_label_start = Label("TimerStart", game);
        mini.Obj_BIGtimer = Label("BigTimer", scores);
        mini.Obj_scores = Label("Scores", scores);
        mini.Obj_back = back;
        mini.Obj_cat = cat;
        // One Texture serves both as the last entry of Tex_ball and as the ball's AntiFood, so the
        // two are the same object.
        Texture pepper = Tex("Pepper");
        mini.Tex_ball = new[] { Tex("Apple"), Tex("Carrot"), Tex("Cheese"), Tex("Seeds"), pepper };
        GameObject hamster = Add<UITexture>(Obj("Hamster", scores)).gameObject;
        Add<HamsterScript>(hamster);
        GameObject prefabs = Obj("Prefabs", root);
        // Because Prefabs is inactive, Engine neither wakes nor starts the Ball below it; the
        // mini-game holds that ball as Obj_ball.
        prefabs.SetActive(false);
        GameObject ball = Add<UITexture>(Obj("Ball", prefabs)).gameObject;
        Audio(ball, null);
        MiniGameBallScr food = Add<MiniGameBallScr>(ball);
        // Seven clips: four of 0.3 s, two of 1 s and one of 0.5 s.
        food.Snd = new[] { Clip("Yum_1", 0.3f), Clip("Yum_2", 0.3f), Clip("Yum_3", 0.3f), Clip("Yum_4", 0.3f), Clip("Hooray_1", 1), Clip("Hooray_2", 1), Clip("Yuck", 0.5f) };
        food.Obj_main = game;
        food.Obj_cat = cat;
        food.Obj_hamster = hamster;
        food.AntiFood = pepper;
        mini.Obj_ball = ball;
    }

    static GameObject Obj(string name, GameObject parent)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the top level; on a level change, Engine removes
        // top-level objects unless they are kept.
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

    static GameObject Widget(string name, GameObject parent, float alpha)
    {
        GameObject g = Obj(name, parent);
        // The alpha given is the widget's starting alpha: 0 hides it and 1 shows it.
        Add<UIWidget>(g).alpha = alpha;
        return g;
    }

    static GameObject Label(string name, GameObject parent) { return Add<UILabel>(Obj(name, parent)).gameObject; }
    /// <summary>
    /// Every texture is a 64x64 placeholder under the given name.
    /// </summary>
    static Texture Tex(string name) { return new Texture(name, 64, 64); }
    /// <summary>
    /// Mono at 44100 Hz, and the sample count is truncated: 0.4 s gives 17640.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false); }
    static void Audio(GameObject g, AudioClip clip) { Add<AudioSource>(g).clip = clip; }

    static GameObject Button(GameObject parent, string name, int state)
    {
        GameObject b = Widget(name, parent, 1);
        // SetState is the state that the button leads to.
        Add<DownerButtons>(b).SetState = state;
        return b;
    }

    /// <summary>A panel that MainGameScript.SetPose moves, with its first child widget: in on the
    /// home screen, out on the others, as SetPose leaves them.</summary>
    static GameObject Panel(string name, GameObject root, bool sideways, int outside, bool home, string child)
    {
        UIPanel panel = Add<UIPanel>(Obj(name, root));
        // For Leftpanel2_5 (sideways, outside -150, not home), the left and right anchors get -150
        // and the child widget gets alpha 0; a home panel gets 0 and alpha 1.
        int at = home ? 0 : outside;
        // Sideways panels move by their left and right anchors, and the others by top and bottom.
        if (sideways) panel.leftAnchor.absolute = panel.rightAnchor.absolute = at;
        else panel.topAnchor.absolute = panel.bottomAnchor.absolute = at;
        return Widget(child, panel.gameObject, home ? 1 : 0);
    }

    static void Costume(GameObject parent, string name, GameObject slot, string save, string first, string second)
    {
        CostumizationScript costume = Add<CostumizationScript>(Widget(name, parent, 1));
        // Two costumes, of 120x80 and 100x90, both go to the same slot, placed by index at x 0 or
        // 5 and y 120 or 125.
        costume.Tex_costume = new[] { new Texture(first, 120, 80), new Texture(second, 100, 90) };
        costume.Obj_costume = new[] { slot, slot };
        costume.V_x = new float[] { 0, 5 };
        costume.V_y = new float[] { 120, 125 };
        // V_save is the save key that was passed in, Hat for the hat.
        costume.V_save = save;
    }
}
