/*
 * Loads the build's localization setup from two JSON files in the streaming assets folder. Start
 * reads the project file, which fills the project's language list, and only then starts reading
 * the builds file, because its language check needs that list. The first entry of build_params
 * supplies the build languages, payment and unlock values. SetLanguages drops build languages the
 * project lacks, loads one TextAsset per remaining language into the attached Localization
 * component and picks the active language.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[RequireComponent(typeof(Localization))]
public class ConfigParserNGUI : MonoBehaviour
{
    /// <summary>
    /// Parallel to sys_languages: the same index pairs a code with its SystemLanguage, e.g. index 3
    /// is "FR" and French.
    /// </summary>
    string[] languages = { "CH", "DE", "ES", "FR", "IT", "JP", "KO", "PL", "PT", "EN", "RU" };
    SystemLanguage[] sys_languages = { SystemLanguage.Chinese, SystemLanguage.German, SystemLanguage.Spanish,
                                        SystemLanguage.French, SystemLanguage.Italian, SystemLanguage.Japanese,
                                        SystemLanguage.Korean, SystemLanguage.Polish, SystemLanguage.Portuguese,
                                        SystemLanguage.English, SystemLanguage.Russian};

    /// <summary>
    /// Only filled when the project file has project_info; SetLanguages reads it.
    /// </summary>
    List<string> avaliable_languages;
    public List<string> build_languages;
    public string payment;
    public bool unlock;

    void Start()
    {
        StartCoroutine("ParseProjectConfig");
    }

    IEnumerator ParseProjectConfig()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "am_project.txt");
        string text = string.Empty;

        // Paths with a scheme, such as jar or http URLs, cannot be read with File, so WWW is used
        // and the coroutine waits for it.
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            text = www.text;
        }
        else text = File.ReadAllText(filePath);

        doParseProjectConfig(text);
    }

    void doParseProjectConfig(string text)
    {
        JSONObject json_object = new JSONObject(text);

        if (json_object.HasField("project_info"))
        {
            JSONObject project_info_object = json_object.GetField("project_info");

            JSONObject langs = project_info_object.GetField("available_languages");
            avaliable_languages = new List<string>();
            for (int i = 0; i < langs.Count; i++) avaliable_languages.Add(langs[i].str);
      
        }

        // Started here, not from Start, so the available list is built before the build languages
        // are checked against it.
        StartCoroutine("ParseBuildsConfig");
    }

    IEnumerator ParseBuildsConfig()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "am_builds.txt");
        string text = string.Empty;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            text = www.text;
        }
        else text = File.ReadAllText(filePath);

        doParseBuildsConfig(text);
    }

    void doParseBuildsConfig(string text)
    {
        JSONObject json_object = new JSONObject(text);

        if (json_object.HasField("build_params"))
        {
            JSONObject params_object = json_object.GetField("build_params");

            // Only the first element of build_params is read; later entries are ignored.
            JSONObject langs = params_object[0].GetField("language");
            build_languages = new List<string>();
            for (int i = 0; i < langs.Count; i++) build_languages.Add(langs[i].str);

            // With an empty language array the Localization component is left untouched.
            if (build_languages.Count > 0) SetLanguages();

            JSONObject payment_type = params_object[0].GetField("payment");
            payment = payment_type.str;

            JSONObject unlock_type = params_object[0].GetField("unlock");
            // Reads the field's boolean value.
            unlock = unlock_type.b;
        }
    }

    void SetLanguages()
    {
        // Bad codes are collected first and removed after the loop, since removing inside the
        // indexed loop would shift entries and skip the one after each removal.
        List<string> bad_langs = new List<string>();

        for (int i = 0; i < build_languages.Count; i++)
        {
            if (!avaliable_languages.Contains(build_languages[i]))
            {
                Debug.LogError("Language " + build_languages[i] + " is not avaliable for this project");
                bad_langs.Add(build_languages[i]);
            }
        }

        foreach (string l in bad_langs)
        {
            build_languages.Remove(l);
        }

        if (build_languages.Count == 0)
        {
            Debug.Log("No avaliable languages found!");
            return;
        }
        
        

        // One slot per remaining build language, in the same order, so localizations[i] belongs to
        // build_languages[i].
        TextAsset[] localizations = new TextAsset[build_languages.Count];

        for (int i = 0; i < localizations.Length; i++)
        {
            // The asset is looked up by the same code string under Resources/Localization, e.g.
            // "DE" loads Localization/DE.
            localizations[i] = Resources.Load("Localization/" + languages[GetLangIndex(build_languages[i])], typeof(TextAsset)) as TextAsset;

            if (localizations[i] == null) 
                Debug.LogError("Localization file not found! language = " + languages[GetLangIndex(build_languages[i])]); 
        }

        gameObject.GetComponent<Localization>().languages = localizations;

        // With several languages the device language is picked when the build has it, falling back
        // to EN, or to the first build language when EN is not in the build.
        if (build_languages.Count > 1)
        {
            Localization.language = build_languages.Contains("EN") ? "EN" : build_languages[0];
            // Example: build DE and EN on a Japanese device gives EN, since JP is not in the
            // build; on a German device it gives DE.
            for (int i = 0; i < languages.Length; i++)
                if (Application.systemLanguage == sys_languages[i] && build_languages.Contains(languages[i]))
                {
                    Localization.language = languages[i];
                    break;
                }
        }
        else Localization.language = languages[GetLangIndex(build_languages[0])];
    }

    /// <summary>
    /// Returns the position of lang in languages, or -1 when it is not one of the listed codes.
    /// </summary>
    int GetLangIndex(string lang)
    {
        for (int i = 0; i < languages.Length; i++)
            if (lang == languages[i]) return i; 
        return -1;
    }
}
