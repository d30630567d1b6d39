/*
 * Converts between DateTime and whole seconds since the Unix epoch; the int cast truncates
 * fractional seconds toward zero.
 */
using UnityEngine;
using System;

public static class UnixTimeCalculator {

    public static int ToUnixTime(DateTime time)
    {
        return (int) time.Subtract( new DateTime( 1970, 1, 1)).TotalSeconds;
    }

    public static DateTime FromUnixTime( int unixTime)
    {
        return new DateTime( 1970, 1, 1).AddSeconds( unixTime);
    }
}
