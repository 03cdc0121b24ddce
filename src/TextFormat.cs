/*
 * Static display helpers with no shared state: they group the digits of money amounts, turn second
 * counts into hour:minute or minute:second text, and split date strings into three integers.
 */
using UnityEngine;
using System;

public class TextFormat {
    public const string MomeyFormat = "{0:0,00}";

    public static string ToMoneyNum(int value) {
        // Integer division makes this true only for values of 1000 or more, so smaller and
        // negative values are not grouped.
        if (value / 1000 >= 1) {
            return string.Format(MomeyFormat, value);
        } else {
            return value.ToString();
        }
    }

    public static string ToTimeMin(int time) {
        float value = time / 3600.0f;
        string h = ((int)value).ToString();
        value = (time % 3600) / 60.0f;
        string m = ((int)value).ToString();
        // For example, 7384 s gives "2:3", because minutes are truncated and not zero-padded.
        return h + ":" + m;
    }

    public static string ToTimeSecond(int time) {
        float value = time / 60.0f;
        string m = ((int)value).ToString();
        float v = value % 1;
        string s = (v * 60).ToString("00");
        return m + ":" + s;
    }

    public static int[] ToDate(string date) {
        int[] value = new int[3];
        if (date.IndexOf('-') >= 0) {
            string[] date_args = date.Split('-');
            value[0] = int.Parse(date_args[0]);
            value[1] = int.Parse(date_args[1]);
            value[2] = int.Parse(date_args[2]);
        } else if (date.IndexOf('/') >= 0) {
            string[] date_args = date.Split('/');
            value[0] = int.Parse(date_args[2]);
            value[1] = int.Parse(date_args[0]);
            value[2] = int.Parse(date_args[1]);
        }
        return value;
    }
}
