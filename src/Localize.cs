/*
 * Turns keys into text in the chosen language. The language name is read from PlayerPrefs on each
 * lookup, so ChangeLanguage applies to the next GetTextValue. Each language's table is parsed from
 * its Resources text on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// Looks keys up in the current language's table, a "key=value" text under Resources named after
/// the language. The choice is kept in PlayerPrefs; English at first.
/// </summary>
public class Localize
{
    private const string KEY_LANGUAGE = "keyLanguage";
    private const string DEFAULT_LANGUAGE = "English";

    private static Localize instance;
    /// <summary>
    /// Nothing is ever removed, so each language's resource is read at most once per instance.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

    public static Localize Instance
    {
        get { return instance ?? (instance = new Localize()); }
    }

    public static string currentLanguage
    {
        get { return PlayerPrefs.GetString(KEY_LANGUAGE, DEFAULT_LANGUAGE); }
    }

    public static string GetMemberName<T>(Expression<Func<T>> member)
    {
        // () => Messages.paused gives "paused"; a body that is not a member access fails the cast.
        return ((MemberExpression)member.Body).Member.Name;
    }

    public string GetTextValue(string key)
    {
        string value;
        return GetTable(currentLanguage).TryGetValue(key, out value) ? value : key;
    }

    public void ChangeLanguage(string name)
    {
        PlayerPrefs.SetString(KEY_LANGUAGE, name);
    }

    private Dictionary<string, string> GetTable(string language)
    {
        Dictionary<string, string> table;
        if (tables.TryGetValue(language, out table))
            return table;

        table = new Dictionary<string, string>();
        // With no such asset the empty table is still cached, so that language returns every key
        // unchanged.
        TextAsset asset = Resources.Load<TextAsset>(language);
        if (asset != null)
        {
            foreach (string line in asset.text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                // Lines with no '=' or starting with one are skipped, and a repeated key keeps its
                // last value; " a = b=c" followed by a carriage return gives key "a" and value
                // "b=c".
                if (separator > 0)
                    table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }
        tables[language] = table;
        return table;
    }
}

/// <summary>
/// One member per key of the language tables, named as the key.
/// </summary>
public static class Messages
{
    public static string paused;
    public static string resume_game;
    public static string oops;
    public static string there_was_a_problem_during_purchase;
    public static string congratulation;
    public static string removed_all_ad;
    public static string restored_all_items;
    public static string there_was_a_problem_during_restore_purchase;
    public static string best;
    public static string score;
    public static string just_managed_a_score;
    public static string download_this_amazing_game;
    public static string shared_title;
    public static string language;
}
