/*
 * Serializable toggle, label and address for an optional custom URL; the constructor sets only the
 * label.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class CustomUrlProperty
{
    public bool UseCustomUrl = false;
    public string UrlName = "";
    public string Url = "";

    public CustomUrlProperty(string urlName)
    {
        this.UrlName = urlName;
    }
}
