/*
 * Turns colour types into Unity colours through a static lookup filled by the scene's instance in
 * Awake, so GetColorValue works only after that Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorHelper : MonoBehaviour 
{
    public enum ColorType
    {
        Red, Green, Blue, NoColor
    }

    private static ColorHelper Instance;

    Dictionary<ColorType, Color> ColorLookupDict;

	void Awake() 
    {
        Instance = this;

        ColorLookupDict = new Dictionary<ColorType, Color>();
        // NoColor gets no entry, so looking it up throws.
        ColorLookupDict.Add(ColorType.Red, Color.red);
        ColorLookupDict.Add(ColorType.Green, Color.green);
        ColorLookupDict.Add(ColorType.Blue, Color.blue);
    }

    public static Color GetColorValue(ColorType color)
    {
        return Instance.ColorLookupDict[color];
    }
}
