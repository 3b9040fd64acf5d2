using UnityEngine;

public class NTime
{
    /// <summary>
    /// Whole seconds as minutes and seconds in one number, so "#00:00" gives "mm:ss"; 299.5 gives
    /// "04:59".
    /// </summary>
    public static string FloatToTime(float seconds, string format)
    {
        int whole = Mathf.FloorToInt(seconds);
        return (whole / 60 * 100 + whole % 60).ToString(format);
    }
}
