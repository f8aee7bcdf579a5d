/*
 * Wraps text in Unity rich-text tags: the colour tag innermost, then bold, then size outermost.
 * For example, Print("Hi", "green") logs "<b><color=green>Hi</color></b>".
 */
using UnityEngine;

/// <summary>
/// Rich-text logging through Debug.
/// </summary>
public static class Log
{
    public const string Magenta = "magenta";
    public const string Yellow = "yellow";
    public const string Blue = "blue";
    public const string Green = "green";

    public static void Print(string text, string color, bool bold = true, int size = 0)
    {
        var line = $"<color={color}>{text}</color>";
        if (bold)
        {
            line = $"<b>{line}</b>";
        }

        // A size of zero or less leaves out the size tag.
        if (size > 0)
        {
            line = $"<size={size}>{line}</size>";
        }

        Debug.Log(line);
    }

    public static void PrintError(string text)
    {
        Debug.LogError($"<color=red><b>{text}</b></color>");
    }
}
