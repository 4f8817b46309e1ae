/*
 * Stores a record of three floats, a rotation, a timestamp to the minute and a text in
 * PlayerPrefs, under numbered slots. Each field gets its own key, built as "key" plus the slot
 * number plus the field name; slot 3's var1, for example, lives under "key3var1". The public load
 * and save methods take a slot number and forward to private overloads that work on the built
 * prefix. Reading a slot that was never written gives 1000 in every numeric field and empty text.
 */
using UnityEngine;
using System;

public struct SaveStruct { 
    public float var1, var2, var3, rot;
    public int day, month, year, hour, minute;
    public string text;
    /// <summary>
    /// Only day, month, year, hour and minute are kept, so seconds and smaller parts of the
    /// DateTime are dropped.
    /// </summary>
    public SaveStruct(float var1, float var2, float var3, float rot, DateTime dt, string text) {
        this.var1 = var1;
        this.var2 = var2;
        this.var3 = var3;
        this.rot = rot;
        this.day = dt.Day;
        this.month = dt.Month;
        this.year = dt.Year;
        this.hour = dt.Hour;
        this.minute = dt.Minute;
        this.text = text;
    }

    private static string mainKey = "key";
    private static string var1key = "var1", var2key = "var2", var3key = "var3", rotKey = "rot", dayKey = "day", monthKey = "month", 
                            yearKey = "year", hourKey = "hour", minuteKey = "minute", textKey = "text";
    public static SaveStruct loadStruct (int nr) {
        return loadStruct(mainKey + nr);
    }
    /// <summary>
    /// Each missing key falls back separately, so a partly written slot mixes stored values with
    /// the 1000 default.
    /// </summary>
    private static SaveStruct loadStruct (string key) {
        return new SaveStruct() {
            var1 = PlayerPrefs.GetFloat(key + var1key, 1000),
            var2 = PlayerPrefs.GetFloat(key + var2key, 1000),
            var3 = PlayerPrefs.GetFloat(key + var3key, 1000),
            rot = PlayerPrefs.GetFloat(key + rotKey, 1000),
            day = PlayerPrefs.GetInt(key + dayKey, 1000),
            month = PlayerPrefs.GetInt(key + monthKey, 1000),
            year = PlayerPrefs.GetInt(key + yearKey, 1000),
            hour = PlayerPrefs.GetInt(key + hourKey, 1000),
            minute = PlayerPrefs.GetInt(key + minuteKey, 1000),
            text = PlayerPrefs.GetString(key + textKey, string.Empty)
        };
    }

    public static void saveStruct(SaveStruct ss, int nr) {
        saveStruct(ss, mainKey + nr);
    }
    /// <summary>
    /// Writes ten separate keys, one per field, all under the same prefix the loader reads.
    /// </summary>
    private static void saveStruct(SaveStruct ss, string key) {
        PlayerPrefs.SetFloat(key + var1key, ss.var1);
        PlayerPrefs.SetFloat(key + var2key, ss.var2);
        PlayerPrefs.SetFloat(key + var3key, ss.var3);
        PlayerPrefs.SetFloat(key + rotKey, ss.rot);
        PlayerPrefs.SetInt(key + dayKey, ss.day);
        PlayerPrefs.SetInt(key + monthKey, ss.month);
        PlayerPrefs.SetInt(key + yearKey, ss.year);
        PlayerPrefs.SetInt(key + hourKey, ss.hour);
        PlayerPrefs.SetInt(key + minuteKey, ss.minute);
        PlayerPrefs.SetString(key + textKey, ss.text);
    }
}
