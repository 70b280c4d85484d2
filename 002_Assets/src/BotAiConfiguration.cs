/*
 * Serializable tuning data for a bot, stored as Vector2 pairs with three Motion pairs by default.
 * BotAiModel embeds one, and ToString flattens it into one log line.
 */
using _GetOverIt.Content._Programmers.Scripts.Character.Bot;
using System;
using UnityEngine;

[Serializable]
public class BotAiConfiguration
{
    public Vector2 BotStartDelay = new Vector2(.0f, 3.0f);
    
    public Vector2 RadiusRange = new Vector2(1f, 4f);
    public Vector2 ActionDelay = new Vector2(.2f, .4f);
    public Vector2[] Motion = 
    { 
        new Vector2(60, 90),
        new Vector2(280, 330),
        new Vector2(190, 240)
    };
    
    public override string ToString()
    {
        string motionString = string.Empty;

        // Each entry gets a trailing " : ", so the joined string ends with that separator.
        foreach (var value in Motion)
        {
            motionString += string.Format("{0} : ", value);
        }

        return string.Format("Bot Configuration : DELAY {0} RANGE {1} ACTION {2} MOTION[{3}]", BotStartDelay, RadiusRange, ActionDelay, motionString);
    }
}
